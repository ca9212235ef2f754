namespace Poliedros
{
    /// <summary>
    /// Formas de dibujo y orientaciones de PolyhedronBuilder.
    /// </summary>
    internal static class CPoliedros
    {
        public const string Aristas = "Aristas";
        public const string Superficie = "Superficie";
        public const string Sólido = "Sólido";
        public const string Inscritos = "Inscritos";
        public const string Circunscritos = "Circunscritos";
    }
}
