using System.Drawing;

namespace Poliedros
{
    /// <summary>
    /// The preview images of the dialog, 1 for lines and 2 for solids. The art is not part of
    /// this build: each is a blank placeholder of the preview's size.
    /// </summary>
    internal static class SolidImages
    {
        public static readonly Bitmap Tetraedro1 = new Bitmap(198, 197);
        public static readonly Bitmap Tetraedro2 = new Bitmap(198, 197);
        public static readonly Bitmap Hexaedro1 = new Bitmap(198, 197);
        public static readonly Bitmap Hexaedro2 = new Bitmap(198, 197);
        public static readonly Bitmap Octaedro1 = new Bitmap(198, 197);
        public static readonly Bitmap Octaedro2 = new Bitmap(198, 197);
        public static readonly Bitmap Dodecaedro1 = new Bitmap(198, 197);
        public static readonly Bitmap Dodecaedro2 = new Bitmap(198, 197);
        public static readonly Bitmap Icosaedro1 = new Bitmap(198, 197);
        public static readonly Bitmap Icosaedro2 = new Bitmap(198, 197);
    }
}
