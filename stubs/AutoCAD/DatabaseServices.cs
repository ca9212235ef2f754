// Stand-in for AutoCAD's drawing database (Autodesk.AutoCAD.DatabaseServices): one drawing whose
// current space holds the entities, transactions that keep what they added only when committed,
// and the entities the plug-in makes, with only the members that it calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite,
    }

    public struct ObjectId
    {
        internal ObjectId(DBObject target)
        {
            Target = target;
        }

        internal DBObject Target { get; }
    }

    public class ObjectIdCollection
    {
        readonly List<ObjectId> ids = new List<ObjectId>();

        public int Add(ObjectId id)
        {
            ids.Add(id);
            return ids.Count - 1;
        }
    }

    public abstract class DBObject : IDisposable
    {
        /// <summary>
        /// Dispose does nothing in this stub, unlike AutoCAD, where it releases the object's native
        /// counterpart.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public abstract class Entity : DBObject
    {
        /// <summary>Layer, colour and the like are not modelled here, so there is nothing to set.</summary>
        public void SetDatabaseDefaults()
        {
        }
    }

    public class DBObjectCollection : IEnumerable, IDisposable
    {
        readonly List<DBObject> items = new List<DBObject>();

        public int Add(DBObject value)
        {
            items.Add(value);
            return items.Count - 1;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public void Dispose()
        {
        }
    }

    public class BlockTableRecord : DBObject
    {
        internal List<Entity> Entities { get; } = new List<Entity>();

        /// <summary>
        /// There is no check that the entity is new, unlike AutoCAD, which refuses an entity that
        /// is already in a database.
        /// </summary>
        public ObjectId AppendEntity(Entity entity)
        {
            Entities.Add(entity);
            return new ObjectId(entity);
        }
    }

    public class Database
    {
        readonly BlockTableRecord modelSpace = new BlockTableRecord();

        public Database()
        {
            TransactionManager = new TransactionManager(this);
        }

        public int Dimzin { get; set; }

        public bool TileMode => true;

        /// <summary>
        /// In this stub the current space is always the one model space, since TileMode is fixed at
        /// true; in AutoCAD it follows the active layout.
        /// </summary>
        public ObjectId CurrentSpaceId => new ObjectId(modelSpace);

        public TransactionManager TransactionManager { get; }

        internal List<Entity> Entities => modelSpace.Entities;
    }

    public class TransactionManager
    {
        readonly Database database;

        internal TransactionManager(Database database)
        {
            this.database = database;
        }

        public Transaction StartTransaction() => new Transaction(database);
    }

    /// <summary>What it added is dropped again when it is disposed without Commit.</summary>
    public class Transaction : IDisposable
    {
        readonly Database database;
        readonly List<DBObject> added = new List<DBObject>();
        bool committed;

        internal Transaction(Database database)
        {
            this.database = database;
        }

        /// <summary>
        /// The open mode is ignored and the target object is handed back as is, unlike AutoCAD,
        /// which opens the object for read or write and refuses writes to an object opened only for
        /// read.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode) => id.Target;

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add)
            {
                added.Add(obj);
            }
        }

        public void Commit()
        {
            committed = true;
        }

        /// <summary>
        /// Without Commit, only the entities this transaction added are removed, whereas AutoCAD's
        /// abort undoes every change made in the transaction.
        /// </summary>
        public void Dispose()
        {
            if (!committed)
            {
                database.Entities.RemoveAll(e => added.Contains(e));
            }
            added.Clear();
        }
    }

    public class Line : Entity
    {
        public Line(Point3d start, Point3d end)
        {
            StartPoint = start;
            EndPoint = end;
        }

        public Point3d StartPoint { get; }
        public Point3d EndPoint { get; }
    }

    public class SubDMesh : Entity
    {
        Point3d[] vertices = new Point3d[0];
        int[] faceList = new int[0];

        /// <summary>faces holds each face as its vertex count followed by its vertex indices.</summary>
        public void SetSubDMesh(Point3dCollection vertexArray, Int32Collection indexArray, int smoothLevel)
        {
            // The smoothLevel argument is ignored in this stub.
            vertices = vertexArray.ToArray();
            faceList = indexArray.ToArray();
        }

        /// <summary>
        /// Both flags are ignored: each face becomes a flat polygon of its vertices, not a real
        /// AutoCAD surface.
        /// </summary>
        public Surface ConvertToSurface(bool convertAsSmooth, bool optimize)
        {
            List<Point3d[]> faces = new List<Point3d[]>();
            for (int i = 0; i < faceList.Length; i += faceList[i] + 1)
            {
                faces.Add(faceList.Skip(i + 1).Take(faceList[i]).Select(k => vertices[k]).ToArray());
            }
            return new Surface(faces);
        }
    }

    public class Surface : Entity
    {
        internal Surface(List<Point3d[]> faces)
        {
            Faces = faces;
        }

        internal List<Point3d[]> Faces { get; }

        public int UIsoLineDensity { get; set; }
        public int VIsoLineDensity { get; set; }
    }

    /// <summary>A convex solid kept as the planes that bound it: each keeps the points p with
    /// Normal . p &lt;= Offset.</summary>
    public class Solid3d : Entity
    {
        const double Tolerance = 1e-7;
        List<(Vector3d Normal, double Offset)> planes = new List<(Vector3d, double)>();

        public bool RecordHistory { get; set; }

        /// <summary>The box of the given sides, centred on the origin and along the axes.</summary>
        public void CreateBox(double lengthAlongX, double lengthAlongY, double lengthAlongZ)
        {
            planes = new List<(Vector3d, double)>
            {
                (Vector3d.XAxis, lengthAlongX / 2), (Vector3d.XAxis * -1, lengthAlongX / 2),
                (Vector3d.YAxis, lengthAlongY / 2), (Vector3d.YAxis * -1, lengthAlongY / 2),
                (Vector3d.ZAxis, lengthAlongZ / 2), (Vector3d.ZAxis * -1, lengthAlongZ / 2),
            };
        }

        public void TransformBy(Matrix3d transform)
        {
            planes = planes.Select(p =>
            {
                Vector3d normal = transform.ApplyToNormal(p.Normal);
                Point3d onPlane = transform.Apply(Point3d.Origin.Add(p.Normal * p.Offset));
                return (normal, normal.DotProduct(Point3d.Origin.GetVectorTo(onPlane)));
            }).ToList();
        }

        /// <summary>Keeps the part on the side opposite the plane's normal; the other part is
        /// returned when getNegHalfToo is set.</summary>
        public Solid3d Slice(Plane plane, bool getNegHalfToo)
        {
            double offset = plane.Normal.DotProduct(Point3d.Origin.GetVectorTo(plane.PointOnPlane));
            Solid3d other = null;
            if (getNegHalfToo)
            {
                other = new Solid3d { planes = new List<(Vector3d, double)>(planes) };
                other.planes.Add((plane.Normal * -1, -offset));
            }
            planes.Add((plane.Normal, offset));
            return other;
        }

        /// <summary>The points where three of the planes meet and that lie inside all the others.</summary>
        internal List<Point3d> Corners()
        {
            List<Point3d> corners = new List<Point3d>();
            for (int i = 0; i < planes.Count; i++)
                for (int j = i + 1; j < planes.Count; j++)
                    for (int k = j + 1; k < planes.Count; k++)
                    {
                        Vector3d a = planes[i].Normal, b = planes[j].Normal, c = planes[k].Normal;
                        double det = a.DotProduct(b.CrossProduct(c));
                        if (Math.Abs(det) < Tolerance)
                        {
                            continue;
                        }
                        Vector3d v = (b.CrossProduct(c) * planes[i].Offset + c.CrossProduct(a) * planes[j].Offset
                            + a.CrossProduct(b) * planes[k].Offset) * (1 / det);
                        double scale = 1 + v.Length;
                        if (planes.All(p => p.Normal.DotProduct(v) <= p.Offset + Tolerance * scale)
                            && !corners.Any(q => q.GetVectorTo(Point3d.Origin.Add(v)).Length < Tolerance * 10 * scale))
                        {
                            corners.Add(Point3d.Origin.Add(v));
                        }
                    }
            return corners;
        }
    }
}
