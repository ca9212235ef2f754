/*
 * Writes the given message to the active drawing's command line, starting it on a new line.
 */
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Poliedros
{
    internal static class Interfaz
    {
        public static void MostrarEnLíneaComando(string mensaje)
        {
            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + mensaje);
        }
    }
}
