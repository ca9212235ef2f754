using System;
using Autodesk.AutoCAD.Geometry;

namespace Poliedros
{
    internal static class Geometría
    {
        public static readonly Point3d kOrigen = Point3d.Origin;
        public static readonly Vector3d kEjeX = Vector3d.XAxis;
        public static readonly Vector3d kEjeY = Vector3d.YAxis;
        public static readonly Vector3d kEjeZ = Vector3d.ZAxis;

        public static double GradosEnRadianes(double grados)
        {
            return grados * Math.PI / 180.0;
        }

        public static Point3d PuntoMedio(Point3d a, Point3d b)
        {
            return a.Add(a.GetVectorTo(b) * 0.5);
        }

        /// <summary>
        /// El ángulo en el vértice entre las líneas que van a a y a b, de 0 a pi.
        /// </summary>
        public static double ÁnguloLíneas(Point3d vértice, Point3d a, Point3d b)
        {
            return vértice.GetVectorTo(a).GetAngleTo(vértice.GetVectorTo(b));
        }
    }
}
