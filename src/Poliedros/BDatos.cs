using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Poliedros
{
    /// <summary>
    /// Paso entre las coordenadas del SCP actual del editor y las del universo.
    /// </summary>
    internal static class BDatos
    {
        static Matrix3d SCP
        {
            get { return Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem; }
        }

        // De coordenadas del usuario a coordenadas del universo.
        public static Point3d SCPenSCU(Point3d punto)
        {
            return punto.TransformBy(SCP);
        }

        // De coordenadas del universo a coordenadas del usuario.
        public static Point3d SCUenSCP(Point3d punto)
        {
            return punto.TransformBy(SCP.Inverse());
        }

        // Lleva un sólido construido en coordenadas del usuario a las del universo.
        public static void TransformarEnSCU(Solid3d sólido, Database bdatos)
        {
            sólido.TransformBy(SCP);
        }
    }
}
