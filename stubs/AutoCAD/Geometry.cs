// Stand-in for AutoCAD's geometry library (Autodesk.AutoCAD.Geometry): points, vectors and
// affine matrices computed for real, with only the members that the plug-in calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);

        public double Length => Math.Sqrt(DotProduct(this));

        public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;

        public Vector3d CrossProduct(Vector3d v) =>
            new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);

        public Vector3d GetNormal() => this * (1.0 / Length);

        /// <summary>The angle between the two vectors, from 0 to pi.</summary>
        public double GetAngleTo(Vector3d v) => Math.Atan2(CrossProduct(v).Length, DotProduct(v));

        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        public static Vector3d operator *(Vector3d v, double f) => new Vector3d(v.X * f, v.Y * f, v.Z * f);
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Point3d Origin => new Point3d(0, 0, 0);

        public Point3d Add(Vector3d v) => new Point3d(X + v.X, Y + v.Y, Z + v.Z);

        public Vector3d GetVectorTo(Point3d p) => new Vector3d(p.X - X, p.Y - Y, p.Z - Z);

        public Point3d TransformBy(Matrix3d m) => m.Apply(this);

        public Point3d RotateBy(double angle, Vector3d axis, Point3d center) =>
            TransformBy(Matrix3d.Rotation(angle, axis, center));

        public override string ToString() => $"({X},{Y},{Z})";
    }

    /// <summary>An affine transformation: a 3x3 linear part and a translation.</summary>
    public struct Matrix3d
    {
        // Rows of the 3x4 matrix [A | t].
        readonly double[] m;

        /// <summary>
        /// A default(Matrix3d) has a null array here, so any use of it throws; AutoCAD's Matrix3d
        /// holds its values directly, so its default is all zeros.
        /// </summary>
        Matrix3d(double[] values)
        {
            m = values;
        }

        double this[int row, int col] => m[row * 4 + col];

        public static Matrix3d Identity => new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 });

        public static Matrix3d Displacement(Vector3d v) =>
            new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z });

        /// <summary>Turns by angle (radians, counter-clockwise seen from the tip of axis) about the
        /// axis through center.</summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            Vector3d u = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), k = 1 - c;
            double[] r =
            {
                c + u.X * u.X * k, u.X * u.Y * k - u.Z * s, u.X * u.Z * k + u.Y * s, 0,
                u.Y * u.X * k + u.Z * s, c + u.Y * u.Y * k, u.Y * u.Z * k - u.X * s, 0,
                u.Z * u.X * k - u.Y * s, u.Z * u.Y * k + u.X * s, c + u.Z * u.Z * k, 0,
            };
            Matrix3d rot = new Matrix3d(r);
            Point3d moved = rot.Apply(center);
            r[3] = center.X - moved.X;
            r[7] = center.Y - moved.Y;
            r[11] = center.Z - moved.Z;
            return rot;
        }

        /// <summary>The coordinate system whose axes are the matrix's columns.</summary>
        public CoordinateSystem3d CoordinateSystem3d => new CoordinateSystem3d(new Vector3d(this[0, 2], this[1, 2], this[2, 2]));

        public Matrix3d Inverse()
        {
            double a = this[0, 0], b = this[0, 1], c = this[0, 2];
            double d = this[1, 0], e = this[1, 1], f = this[1, 2];
            double g = this[2, 0], h = this[2, 1], i = this[2, 2];
            double det = a * (e * i - f * h) - b * (d * i - f * g) + c * (d * h - e * g);
            double[] r =
            {
                (e * i - f * h) / det, (c * h - b * i) / det, (b * f - c * e) / det, 0,
                (f * g - d * i) / det, (a * i - c * g) / det, (c * d - a * f) / det, 0,
                (d * h - e * g) / det, (b * g - a * h) / det, (a * e - b * d) / det, 0,
            };
            Matrix3d inv = new Matrix3d(r);
            Point3d t = inv.Apply(new Point3d(this[0, 3], this[1, 3], this[2, 3]));
            r[3] = -t.X;
            r[7] = -t.Y;
            r[11] = -t.Z;
            return inv;
        }

        internal Point3d Apply(Point3d p) => new Point3d(
            this[0, 0] * p.X + this[0, 1] * p.Y + this[0, 2] * p.Z + this[0, 3],
            this[1, 0] * p.X + this[1, 1] * p.Y + this[1, 2] * p.Z + this[1, 3],
            this[2, 0] * p.X + this[2, 1] * p.Y + this[2, 2] * p.Z + this[2, 3]);

        /// <summary>Maps a plane's normal: the inverse transpose of the linear part.</summary>
        internal Vector3d ApplyToNormal(Vector3d n)
        {
            Matrix3d inv = Inverse();
            return new Vector3d(
                inv[0, 0] * n.X + inv[1, 0] * n.Y + inv[2, 0] * n.Z,
                inv[0, 1] * n.X + inv[1, 1] * n.Y + inv[2, 1] * n.Z,
                inv[0, 2] * n.X + inv[1, 2] * n.Y + inv[2, 2] * n.Z).GetNormal();
        }
    }

    /// <summary>
    /// Only the Z axis is kept, unlike AutoCAD's CoordinateSystem3d, which also has Origin, Xaxis
    /// and Yaxis.
    /// </summary>
    public struct CoordinateSystem3d
    {
        internal CoordinateSystem3d(Vector3d zAxis)
        {
            Zaxis = zAxis;
        }

        public Vector3d Zaxis { get; }
    }

    /// <summary>The plane through a, b and c, with normal (b - a) x (c - a).</summary>
    public class Plane
    {
        public Plane(Point3d a, Point3d b, Point3d c)
        {
            PointOnPlane = a;
            Normal = a.GetVectorTo(b).CrossProduct(a.GetVectorTo(c)).GetNormal();
        }

        public Point3d PointOnPlane { get; }
        public Vector3d Normal { get; }
    }

    public class Point3dCollection : IEnumerable<Point3d>
    {
        readonly List<Point3d> items = new List<Point3d>();

        public int Add(Point3d p)
        {
            items.Add(p);
            return items.Count - 1;
        }

        public IEnumerator<Point3d> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Int32Collection : IEnumerable<int>
    {
        readonly List<int> items = new List<int>();

        public int Add(int value)
        {
            items.Add(value);
            return items.Count - 1;
        }

        public IEnumerator<int> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
