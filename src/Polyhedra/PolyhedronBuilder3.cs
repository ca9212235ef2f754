/*
 * Builds an octahedron in the active AutoCAD drawing from a size, a shape name, a draw mode and an
 * orientation flag. The constructors turn their inputs into string settings and derive the edge
 * length. DrawPolyhedron then asks for a centre point, computes six vertices, optionally tilts and
 * shifts them, and lets the user rotate a line preview with a jig. The chosen angle is stored in a
 * field and applied to the vertices, and the draw mode selects one of three writers: twelve lines,
 * a surface converted from a triangle mesh, or a box cut down by eight planes. Each writer runs in
 * its own transaction and reports AutoCAD errors on the command line.
 */
using System;
using System.Collections.Generic;
using ExceptAutoCAD = Autodesk.AutoCAD.Runtime.Exception;


namespace Polyhedra
{
    internal sealed class PolyhedronBuilder3
    {
  
        /// <summary>
        /// Set only by ComputeEdgeLength from size and shapeName; every vertex offset and the
        /// solid's final shift scale from it.
        /// </summary>
        double edgeLength;
        /// <summary>
        /// Filled from the jig after a successful drag; DrawSolid reads it, so it must be set
        /// before that method runs.
        /// </summary>
        double rotationAngle;
        string shapeName;
        string drawMode;
        /// <summary>
        /// "S" adds the extra rotate, tilt and shift step to both vertices and solid; any other
        /// value skips it and changes the prompt text.
        /// </summary>
        string orientationFlag;
        double size;
        Autodesk.AutoCAD.Geometry.Point3d basePoint;
        /// <summary>
        /// Filled by DrawPolyhedron in the order bottom apex, top apex, then four equator points;
        /// every writer indexes it as 0 to 5.
        /// </summary>
        List<Autodesk.AutoCAD.Geometry.Point3d> vertices;

        public PolyhedronBuilder3()
        {
            // This shape name matches no case in ComputeEdgeLength, so the default branch makes
            // edgeLength equal to size.
            shapeName = "AreaArista";
            size = 10;
            drawMode = "Varilla";
            orientationFlag = "S";

            vertices = new List<Autodesk.AutoCAD.Geometry.Point3d>(6);
            basePoint = Poliedros.Geometría.kOrigen;

            ComputeEdgeLength();
        }

        public PolyhedronBuilder3(string shape, double polyhedronSize, int mode, int orientation)
        {
            shapeName = shape;
            size = polyhedronSize;

            // Mode 0 draws edges, 1 draws a surface, and any other value, negative ones included,
            // falls to "Area", which DrawPolyhedron sends to DrawSolid.
            switch (mode)
            {
                case 0:
                    drawMode = "Varilla";
                    break;
                case 1:
                    drawMode = "Perimetro";
                    break;
                default:
                    drawMode = "Area";
                    break;
            }

            // Only 0 keeps the extra reorientation; every non-zero value turns it off.
            if (orientation != 0)
            {
                orientationFlag = "N";
            }
            else
            {
                orientationFlag = "S";
            }

            vertices = new List<Autodesk.AutoCAD.Geometry.Point3d>(6);
            basePoint = Poliedros.Geometría.kOrigen;

            ComputeEdgeLength();
        }

        /// <summary>
        /// Must run after shapeName and size are set. Example: size 10 gives 11.547 for
        /// "Tetraedro", 7.071 for "Cubo" and "TetraedroRombico", 12.247 for "EstellaOctaangula",
        /// and 10 for every other name.
        /// </summary>
        void ComputeEdgeLength()
        {
            switch (shapeName)
            {
                case "Tetraedro":
                    edgeLength = size * 2 / Math.Sqrt(3);
                    break;
                case "Cubo":
                    edgeLength = size / Math.Sqrt(2);
                    break;
                case "Octaedro":
                    edgeLength = size;
                    break;
                case "TetraedroRombico":
                    edgeLength = size / Math.Sqrt(2);
                    break;
                case "EstellaOctaangula":
                    edgeLength = size * 3 / Math.Sqrt(6);
                    break;
                case "TetraedroTruncado":
                    edgeLength = size;
                    break;
                default:
                    edgeLength = size;
                    break;

            }
        }

        public void DrawPolyhedron()
        {
            Autodesk.AutoCAD.EditorInput.Editor editor = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;

            Autodesk.AutoCAD.EditorInput.PromptPointOptions ppo = new Autodesk.AutoCAD.EditorInput.PromptPointOptions("Elija un punto para centrar el Poliedro.");
            // With AllowNone, pressing Enter returns status None, which fails the OK check below,
            // so the command ends without drawing.
            ppo.AllowNone = true;
            if (orientationFlag != "S")
            {
               ppo.Message = "Elija un punto en la pantalla para centrar el Poliedro.";
            }
            Autodesk.AutoCAD.EditorInput.PromptPointResult ppr = editor.GetPoint(ppo);
            if (ppr.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
            {
                return;
            }

            // basePoint is the pick passed through BDatos.SCPenSCU; it becomes the jig base and,
            // through SCUenSCP, the solid's reference point.
            basePoint = Poliedros.BDatos.SCPenSCU(ppr.Value);

            //Cálculo de puntos.
            Autodesk.AutoCAD.Geometry.Point3d p3d = ppr.Value;
            vertices.Add(p3d);
            // semi is edgeLength divided by √2, so each apex-to-equator and equator-to-equator
            // distance, semi·√2, equals edgeLength. With size 10 and "Cubo", edgeLength is 7.071,
            // semi is 5, and the top apex sits 10 above the pick.
            double semi = edgeLength * 0.5 * Math.Sqrt(2);
            int i = 0;
            p3d = p3d.Add(new Autodesk.AutoCAD.Geometry.Vector3d(0, 0, semi * 2));
            vertices.Add(p3d);
            // Moving back down by semi from the top apex and out by semi along X gives the first
            // equator point at mid-height.
            p3d = p3d.Add(new Autodesk.AutoCAD.Geometry.Vector3d(semi, 0, semi * (-1)));
            vertices.Add(p3d);

            // Three quarter turns about the vertical axis through the pick produce the remaining
            // equator points, forming a square of diagonal 2·semi.
            for (i = 0; i < 3; i++)
            {
                p3d = p3d.RotateBy(Math.PI / 2, Poliedros.Geometría.kEjeZ, ppr.Value);
                vertices.Add(p3d);
            }

            // Point3d is a value type, so this copy keeps the untransformed pick-based positions.
            // DrawSolid uses them as slicing planes because its box is built in that same frame.
            List<Autodesk.AutoCAD.Geometry.Point3d> lpMostrar = new List<Autodesk.AutoCAD.Geometry.Point3d>(vertices);


            double anguloArista = 0;
            if (orientationFlag == "S")
            {
                // 0.5·3.5·π is 315°, a turn about Z through the pick; DrawSolid repeats the same
                // turn on the solid.
                double angulo = Math.PI * 0.5 * 3.5;
                Autodesk.AutoCAD.Geometry.Vector3d vec3d = Poliedros.Geometría.kEjeZ;
                Autodesk.AutoCAD.Geometry.Matrix3d wcs = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(angulo, vec3d, ppr.Value);

                for (i = 0; i < vertices.Count; i++)
                {
                    vertices[i] = vertices[i].TransformBy(wcs);
                }

                Autodesk.AutoCAD.Geometry.Point3d ptoa1 = vertices[0];
                Autodesk.AutoCAD.Geometry.Point3d ptob1 = Poliedros.Geometría.PuntoMedio(vertices[4], vertices[5]);
                // The tilt angle comes from ÁnguloLíneas over vertex 0, the midpoint of edge 4–5,
                // and a point 5 units along −X from the pick. It is kept in anguloArista so
                // DrawSolid can apply the same tilt about −Y.
                angulo = Poliedros.Geometría.ÁnguloLíneas(ptoa1, ptob1, ppr.Value.Add(new Autodesk.AutoCAD.Geometry.Vector3d(-5, 0, 0)));
                vec3d = new Autodesk.AutoCAD.Geometry.Vector3d(0, -1, 0);
                wcs = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(angulo, vec3d, ppr.Value);

                for (i = 0; i < vertices.Count; i++)
                {
                    vertices[i] = vertices[i].TransformBy(wcs);
                }

                anguloArista = angulo;

                // The shift of edgeLength·√3/3 along X follows the tilt; with edgeLength 10 it
                // moves every vertex by about 5.774.
                vec3d = new Autodesk.AutoCAD.Geometry.Vector3d(edgeLength * Math.Sqrt(3) / 3, 0, 0);

                for (i = 0; i < vertices.Count; i++)
                {
                    vertices[i] = vertices[i].Add(vec3d);
                }
            }

            // The conversion runs after the geometric steps, so the jig preview and the line
            // writers use converted points.
            for (i = 0; i < vertices.Count; i++)
            {
                vertices[i] = Poliedros.BDatos.SCPenSCU(vertices[i]);
            }

            //Conjunto de líneas para jig.
            Autodesk.AutoCAD.DatabaseServices.DBObjectCollection objects = new Autodesk.AutoCAD.DatabaseServices.DBObjectCollection();
            var l0 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[0], vertices[2]));
            var l1 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[0], vertices[3]));
            var l2 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[0], vertices[4]));
            var l3 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[0], vertices[5]));
            var l4 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[2], vertices[3]));
            var l5 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[3], vertices[4]));
            var l6 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[4], vertices[5]));
            var l7 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[5], vertices[2]));
            var l8 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[1], vertices[2]));
            var l9 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[1], vertices[3]));
            var l10 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[1], vertices[4]));
            var l11 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[1], vertices[5]));

            var ucs = editor.CurrentUserCoordinateSystem;

            var bdatos = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            // DIMZIN is cleared for the drag and restored right after it returns, whatever the
            // drag status.
            int d2 = bdatos.Dimzin;
            bdatos.Dimzin = 0;

            Poliedros.PoliedroJig pj = new Poliedros.PoliedroJig(objects, basePoint, 0, ucs);
            var ppr1 = editor.Drag(pj);

            bdatos.Dimzin = d2;

            if (ppr1.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
            {
                foreach (Autodesk.AutoCAD.DatabaseServices.DBObject obj in objects)
                {
                    obj.Dispose();
                }
                objects.Dispose();
                return;
            }

            // The drag angle turns the vertices about the current UCS Z axis through basePoint, so
            // DrawEdges and DrawSurface build from the rotated points.
            rotationAngle = pj.Ángulo();
            Autodesk.AutoCAD.Geometry.Matrix3d m3d = editor.CurrentUserCoordinateSystem;
            Autodesk.AutoCAD.Geometry.CoordinateSystem3d cs3d = m3d.CoordinateSystem3d;
            Autodesk.AutoCAD.Geometry.Vector3d vector3d = cs3d.Zaxis;
            Autodesk.AutoCAD.Geometry.Matrix3d wcs2 = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(rotationAngle, vector3d, basePoint);

            for (i = 0; i < vertices.Count; i++)
            {
                vertices[i] = vertices[i].TransformBy(wcs2);
            }

            foreach (Autodesk.AutoCAD.DatabaseServices.DBObject obj in objects)
            {
                obj.Dispose();
            }
            objects.Dispose();

            // The cube passed to DrawSolid has side 2·semi, the apex-to-apex span, so the
            // octahedron's vertices lie at its face centres.
            switch (drawMode)
            {
                case "Varilla":
                    DrawEdges();
                    break;
                case "Perimetro":
                    DrawSurface();
                    break;
                default:
                    DrawSolid(semi * 2, semi * 2, semi * 2, lpMostrar, anguloArista);
                    break;
            }
        }

    
        /// <summary>
        /// The twelve lines are four from the bottom apex, four around the equator and four from
        /// the top apex, all drawn from the final vertices.
        /// </summary>
        void DrawEdges()
        {
            Poliedros.Transacción ct = new Poliedros.Transacción();
            try
            {
                ct.Iniciar();

                try
                {
                    Autodesk.AutoCAD.DatabaseServices.DBObjectCollection objects = new Autodesk.AutoCAD.DatabaseServices.DBObjectCollection();

                    var l0 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[0], vertices[2]));
                    var l1 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[0], vertices[3]));
                    var l2 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[0], vertices[4]));
                    var l3 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[0], vertices[5]));
                    var l4 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[2], vertices[3]));
                    var l5 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[3], vertices[4]));
                    var l6 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[4], vertices[5]));
                    var l7 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[5], vertices[2]));
                    var l8 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[1], vertices[2]));
                    var l9 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[1], vertices[3]));
                    var l10 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[1], vertices[4]));
                    var l11 = objects.Add(new Autodesk.AutoCAD.DatabaseServices.Line(vertices[1], vertices[5]));

                    var obids = EntityWriter.AddToCurrentSpace(objects, ct.bdatos, ct.trans);

                    // Completar is reached only when no AutoCAD exception occurs; after an error
                    // the message is shown and the finally block still disposes the transaction.
                    ct.Completar();
                }
                catch (ExceptAutoCAD syserror)
                {
                    Poliedros.Interfaz.MostrarEnLíneaComando("Error de sistema al crear objeto: " + syserror.Message);
                }
            }
            finally
            {
                ct.Dispose();
            }
        }
        
        void DrawSurface()
        {
            Poliedros.Transacción ct = new Poliedros.Transacción();
            try
            {
                ct.Iniciar();

                try
                {
                    Autodesk.AutoCAD.Geometry.Point3dCollection pto_vér = new Autodesk.AutoCAD.Geometry.Point3dCollection();
                    Autodesk.AutoCAD.Geometry.Int32Collection i32_caras = new Autodesk.AutoCAD.Geometry.Int32Collection();

                    for (int i = 0; i < vertices.Count; i++)
                    {
                        var o = pto_vér.Add(vertices[i]);
                    }

                    // Each face is a count followed by that many vertex indices, so these 32
                    // values describe 8 triangles: four around the bottom apex and four around the
                    // top one.
                    int[] índices = { 3, 0, 2, 3, 3, 0, 3, 4, 3, 0, 4, 5, 3, 0, 5, 2, 3, 1, 2, 3, 3, 1, 3, 4, 3, 1, 4, 5, 3, 1, 5, 2 };

                    foreach (int índice in índices)
                    {
                        i32_caras.Add(índice);
                    }

                    Autodesk.AutoCAD.DatabaseServices.SubDMesh malla = new Autodesk.AutoCAD.DatabaseServices.SubDMesh();
                    malla.SetDatabaseDefaults();
                    // Smoothing level 0 keeps the mesh flat-faced before it is converted.
                    malla.SetSubDMesh(pto_vér, i32_caras, 0);
                    Autodesk.AutoCAD.DatabaseServices.Surface superficie = malla.ConvertToSurface(false, false);
                    superficie.SetDatabaseDefaults();
                    // Zero isoline density in U and V means the surface shows no interior
                    // isolines.
                    superficie.UIsoLineDensity = 0;
                    superficie.VIsoLineDensity = 0;

                    var um = EntityWriter.AddToCurrentSpace(superficie, ct.bdatos, ct.trans);
                    // Only the converted surface is added to the drawing, so the mesh is disposed
                    // once conversion is done.
                    malla.Dispose();

                    ct.Completar();
                }
                catch (ExceptAutoCAD syserror)
                {
                    Poliedros.Interfaz.MostrarEnLíneaComando("Error de sistema al crear objeto: " + syserror.Message);
                }
            }
            finally
            {
                ct.Dispose();
            }
        }

        void DrawSolid(double width, double length, double height, List<Autodesk.AutoCAD.Geometry.Point3d> points, double edgeAngle)
        {
            Poliedros.Transacción ct = new Poliedros.Transacción();
            try
            {
                ct.Iniciar();

                try
                {
                    Autodesk.AutoCAD.Geometry.Point3d ptoRef = Poliedros.BDatos.SCUenSCP(basePoint);
                    Autodesk.AutoCAD.DatabaseServices.Solid3d solid3d = new Autodesk.AutoCAD.DatabaseServices.Solid3d();
                    solid3d.RecordHistory = false;
                    // CreateBox centres the box on the origin, so (0, 0, −height/2) is its bottom
                    // face centre. Moving that point to ptoRef puts the box's base at the
                    // reference point, the same frame as the untransformed points.
                    solid3d.CreateBox(width, length, height);

                    Autodesk.AutoCAD.Geometry.Point3d tempPoint = new Autodesk.AutoCAD.Geometry.Point3d(0, 0, height * -0.5);
                    Autodesk.AutoCAD.Geometry.Vector3d v3d = tempPoint.GetVectorTo(ptoRef);

                    Autodesk.AutoCAD.Geometry.Matrix3d mOcs = Autodesk.AutoCAD.Geometry.Matrix3d.Displacement(v3d);
                    solid3d.TransformBy(mOcs);

                    // The order of each point triple sets the plane normal and so which half Slice
                    // keeps. The eight cuts follow the mesh's triangles, leaving the octahedron
                    // inscribed in the box.
                    Autodesk.AutoCAD.Geometry.Plane p = new Autodesk.AutoCAD.Geometry.Plane(points[0], points[3], points[2]);
                    var s0 = solid3d.Slice(p, false);

                    p = new Autodesk.AutoCAD.Geometry.Plane(points[0], points[4], points[3]);
                    var s1 = solid3d.Slice(p, false);

                    p = new Autodesk.AutoCAD.Geometry.Plane(points[0], points[5], points[4]);
                    var s2 = solid3d.Slice(p, false);

                    p = new Autodesk.AutoCAD.Geometry.Plane(points[0], points[2], points[5]);
                    var s3 = solid3d.Slice(p, false);

                    p = new Autodesk.AutoCAD.Geometry.Plane(points[1], points[2], points[3]);
                    var s4 = solid3d.Slice(p, false);

                    p = new Autodesk.AutoCAD.Geometry.Plane(points[1], points[3], points[4]);
                    var s5 = solid3d.Slice(p, false);

                    p = new Autodesk.AutoCAD.Geometry.Plane(points[1], points[4], points[5]);
                    var s6 = solid3d.Slice(p, false);

                    p = new Autodesk.AutoCAD.Geometry.Plane(points[1], points[5], points[2]);
                    var s7 = solid3d.Slice(p, false);

                    // These repeat, on the solid, the 315° turn, the −Y tilt by edgeAngle and the
                    // edgeLength·√3/3 shift that DrawPolyhedron applied to the vertices, but about
                    // ptoRef.
                    if (orientationFlag == "S")
                    {
                        mOcs = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(Math.PI * 0.5 * 3.5, Poliedros.Geometría.kEjeZ, ptoRef);
                        solid3d.TransformBy(mOcs);

                        v3d = new Autodesk.AutoCAD.Geometry.Vector3d(0, -1, 0);

                        mOcs = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(edgeAngle, v3d, ptoRef);
                        solid3d.TransformBy(mOcs);

                        v3d = new Autodesk.AutoCAD.Geometry.Vector3d(edgeLength * Math.Sqrt(3) / 3, 0, 0);
                        mOcs = Autodesk.AutoCAD.Geometry.Matrix3d.Displacement(v3d);
                        solid3d.TransformBy(mOcs);
                    }

                    // The jig angle is applied last, about Z through ptoRef, and the solid then
                    // goes through BDatos.TransformarEnSCU before being added.
                    Autodesk.AutoCAD.Geometry.Matrix3d mxí = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(rotationAngle, Poliedros.Geometría.kEjeZ, ptoRef);
                    solid3d.TransformBy(mxí);
                    Poliedros.BDatos.TransformarEnSCU(solid3d, ct.bdatos);

                    var obid = EntityWriter.AddToCurrentSpace(solid3d, ct.bdatos, ct.trans);
                    ct.Completar();
                }
                catch (ExceptAutoCAD syserror)
                {
                    Poliedros.Interfaz.MostrarEnLíneaComando("Error de sistema al crear objeto: " + syserror.Message);
                }
            }
            finally
            {
                ct.Dispose();
            }
        }
    }
}
