namespace Poliedros
{
    /// <summary>
    /// Textos de PolyhedronCommand.
    /// </summary>
    internal static class Cadenas
    {
        // Poliedros que EscalaRad conoce.
        public const string Tetraedro = "Tetraedro";
        public const string Hexaedro = "Hexaedro";
        public const string Octaedro = "Octaedro";
        public const string Dodecaedro = "Dodecaedro";
        public const string Icosaedro = "Icosaedro";
        public const string Cuboctaedro = "Cuboctaedro";
        public const string EligePoliedro = "Elija un poliedro";

        // Formas de dibujar el poliedro.
        public const string Aristas = "Aristas";
        public const string Superficie = "Superficie";
        public const string Sólido = "Sólido";

        // Orientación del poliedro: apoyado en una cara o en una arista.
        public const string ApoyoCara = "Cara";
        public const string ApoyoArista = "Arista";

        public const string PideCentroCara = "\nCentro de la cara de apoyo: ";
        public const string PideMedioArista = "\nPunto medio de la arista de apoyo: ";
        public const string Error = "Error: ";
    }
}
