namespace Poliedros
{
    /// <summary>
    /// Textos de PolyhedronCommand.
    /// </summary>
    internal static class Cadenas
    {
        // Poliedros que EscalaRad conoce.
        public const string nerTetraedro = "Tetraedro";
        public const string nerHexaedro = "Hexaedro";
        public const string nerOctaedro = "Octaedro";
        public const string nerDodecaedro = "Dodecaedro";
        public const string nerIcosaedro = "Icosaedro";
        public const string nerCuboctaedro = "Cuboctaedro";
        public const string c2000_EligePol = "Elija un poliedro";

        // Formas de dibujar el poliedro.
        public const string i0000_Universo = "Aristas";
        public const string esc477_Porta = "Superficie";
        public const string i0000_Sólido = "Sólido";

        // Orientación del poliedro: apoyado en una cara o en una arista.
        public const string i0000_OrObtVert = "Cara";
        public const string i0000_OrConsVert = "Arista";

        public const string i0000_BaseInf = "\nCentro de la cara de apoyo: ";
        public const string i0000_ObtPtos = "\nPunto medio de la arista de apoyo: ";
        public const string i0000_ErrorS = "Error: ";
    }
}
