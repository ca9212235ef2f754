/*
 * Prompts for a point in the active drawing, builds the eight corners of a square-based box around
 * it, lets the user turn that box with a drag jig, and then adds it to the current space as twelve
 * lines, a surface or a 3D solid. Construction derives the edge length s_LongA from s_LongR and
 * the type name. DrawPolyhedron is the entry point and must run first, because it fills s_Co and
 * s_Ángulo, which the drawing methods read. DrawEdges and DrawSurface use the transformed corners
 * directly, while DrawSolid rebuilds the shape from a box primitive and replays the same moves on
 * it.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Poliedros;

namespace Polyhedra
{
    internal sealed class PolyhedronBuilder
    {
        /// <summary>
        /// Edge length derived from s_LongR by AdaptarParámetros; it sets both the side of the
        /// square base and the height.
        /// </summary>
        private double s_LongA;
        /// <summary>
        /// Rotation angle read from the jig after a successful drag, reused by DrawSolid.
        /// </summary>
        private double s_Ángulo;
        private string s_Tipo;
        private string s_Forma;
        private string s_Inscripción;
        private double s_LongR;
        private Point3d s_PtoIns;
        /// <summary>
        /// Corners 0–3 form the base ring, each turned 90° about Geometría.kEjeZ from the previous
        /// one; corners 4–7 repeat those turns starting s_LongA above corner 0.
        /// </summary>
        private List<Point3d> s_Co;

        /// <summary>
        /// With no type name the default case applies, so s_LongA stays 10; output is edge lines
        /// with inscribed placement.
        /// </summary>
        public PolyhedronBuilder()
        {
            s_Tipo = "";
            s_LongR = 10;
            s_Forma = CPoliedros.Aristas;
            s_Inscripción = CPoliedros.Inscritos;
            s_Co = new List<Point3d>(8);
            s_PtoIns = Geometría.kOrigen;

            AdaptarParámetros();
        }
        /// <summary>
        /// sis picks the output: 0 gives edges, 1 a surface and any other value a solid. inscir 0
        /// keeps inscribed placement, and any other value selects circumscribed.
        /// </summary>
        public PolyhedronBuilder(string tipo, double lon, int sis, int inscir)
        {
            s_Tipo = tipo;
            s_LongR = lon;

            if (sis == 0)
                s_Forma = CPoliedros.Aristas;
            else if (sis == 1)
                s_Forma = CPoliedros.Superficie;
            else
                s_Forma = CPoliedros.Sólido;

            if (inscir == 0)
                s_Inscripción = CPoliedros.Inscritos;
            else
                s_Inscripción = CPoliedros.Circunscritos;

            s_Co = new List<Point3d>(8);
            s_PtoIns = Geometría.kOrigen;

            AdaptarParámetros();
        }
        /// <summary>
        /// Divides s_LongR by a per-type factor. With s_LongR 10, Tetraedro, Cubo and Pirámide give
        /// 10/√2 ≈ 7.071; Octaedro and Icosaedro give 10/√3 ≈ 5.774; Dodecaedro gives 30/√6 ≈
        /// 12.247; Prisma and any unlisted name keep 10.
        /// </summary>
        private void AdaptarParámetros()
        {
            switch (s_Tipo)
            {
                case "Tetraedro":
                    s_LongA = s_LongR / Math.Sqrt(2);
                    break;
                case "Octaedro":
                    s_LongA = s_LongR / Math.Sqrt(3);
                    break;
                case "Cubo":
                    s_LongA = s_LongR / Math.Sqrt(2);
                    break;
                case "Dodecaedro":
                    s_LongA = (s_LongR * 3) / Math.Sqrt(6);
                    break;
                case "Icosaedro":
                    s_LongA = s_LongR / Math.Sqrt(3);
                    break;
                case "Prisma":
                    s_LongA = s_LongR;
                    break;
                case "Pirámide":
                    s_LongA = s_LongR / Math.Sqrt(2);
                    break;
                default:
                    s_LongA = s_LongR;
                    break;
            }
        }
        public void DrawPolyhedron()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            // Posición y geometría
            PromptPointOptions ppo = new PromptPointOptions("\nPunto de inserción");
            // With AllowNone set, pressing Enter yields a status other than OK, which the check
            // below treats like a cancel.
            ppo.AllowNone = true;
            if (s_Inscripción != CPoliedros.Inscritos)
                ppo.Message = "\nCentro / <Punto de inserción>: ";
            PromptPointResult r = ed.GetPoint(ppo);

            if (r.Status != PromptStatus.OK) return;
            s_PtoIns = BDatos.SCPenSCU(r.Value);
            // Half-diagonal of a square whose side is s_LongA. For s_LongA 7.071, lado is 5, so
            // base corners sit 5 units from the picked point and neighbouring corners are 5√2 ≈
            // 7.071 apart.
            double lado = (s_LongA * 0.5) * Math.Sqrt(2);

            // Crear los 8 vértices iniciales
            int i;
            // Corners are built from the raw picked value and only go through BDatos.SCPenSCU
            // after all placement moves.
            Point3d ptoObj = r.Value.Add(new Vector3d(lado, 0, 0));
            s_Co.Add(ptoObj);
            for (i = 0; i < 3; i++)
            {
                ptoObj = ptoObj.RotateBy((Math.PI / 2), Geometría.kEjeZ, r.Value);
                s_Co.Add(ptoObj);
            }

            // The top ring starts s_LongA above corner 0, so the height equals the base side.
            ptoObj = s_Co[0].Add(new Vector3d(0, 0, s_LongA));
            s_Co.Add(ptoObj);
            for (i = 0; i < 3; i++)
            {
                ptoObj = ptoObj.RotateBy((Math.PI / 2), Geometría.kEjeZ, r.Value);
                s_Co.Add(ptoObj);
            }

            // Copy of the corners before any shift, passed to DrawSolid so it can recompute the
            // same displacement vector.
            List<Point3d> cpto = new List<Point3d>(s_Co); 
            double angulo = 0;
            // For non-inscribed placement, the whole box is moved so corner 0 lands on the picked
            // point. It is then tilted about Geometría.kEjeY through that point by the angle
            // ÁnguloLíneas returns for corners 0, 6 and 4.
            if (s_Inscripción != CPoliedros.Inscritos)
            {
                Vector3d desp = s_Co[0].GetVectorTo(r.Value);
				for (i = 0; i < s_Co.Count; i++)
					s_Co[i] = s_Co[i].Add(desp); // desplazar
                angulo = Geometría.ÁnguloLíneas(s_Co[0], s_Co[6], s_Co[4]);
                Matrix3d rotar = Matrix3d.Rotation(angulo, Geometría.kEjeY, r.Value);
				for (i = 0; i < s_Co.Count; i++)
					s_Co[i] = s_Co[i].TransformBy(rotar);  // girar al plano del Poliedro
            }

			for (i = 0; i < s_Co.Count; i++)
                s_Co[i] = BDatos.SCPenSCU(s_Co[i]);

            // Poliedro-------------------------------------------------------------
            DBObjectCollection aristas = new DBObjectCollection();

            // Preview edges: the base ring, the top ring, then four edges joining corner i to
            // corner i+4. They are only given to the jig and are never added to the database.
            aristas.Add(new Line(s_Co[0], s_Co[1]));
            aristas.Add(new Line(s_Co[1], s_Co[2]));
            aristas.Add(new Line(s_Co[2], s_Co[3]));
            aristas.Add(new Line(s_Co[3], s_Co[0]));
            aristas.Add(new Line(s_Co[4], s_Co[5]));
            aristas.Add(new Line(s_Co[5], s_Co[6]));
            aristas.Add(new Line(s_Co[6], s_Co[7]));
            aristas.Add(new Line(s_Co[7], s_Co[4]));
            aristas.Add(new Line(s_Co[0], s_Co[4]));
            aristas.Add(new Line(s_Co[1], s_Co[5]));
            aristas.Add(new Line(s_Co[2], s_Co[6]));
            aristas.Add(new Line(s_Co[3], s_Co[7]));

            Matrix3d sistema = ed.CurrentUserCoordinateSystem;

            Database bd = Application.DocumentManager.MdiActiveDocument.Database;
            // Dimzin is 0 only for the duration of the drag; the saved value is restored right
            // after, whatever the drag result.
            int f = bd.Dimzin;
            bd.Dimzin = 0;

            PoliedroJig pj = new PoliedroJig(aristas, s_PtoIns, 0, sistema);
            PromptResult rslt = ed.Drag(pj);

            bd.Dimzin = f;

            if (rslt.Status != PromptStatus.OK)
            {
                // On cancel the preview lines are disposed, because nothing else owns them.
                foreach (DBObject dbo in aristas) dbo.Dispose();
                aristas.Dispose();
                return;
            }
            s_Ángulo = pj.Ángulo();
            // Girar el poliedro sobre el eje sistema.Zaxis un ángulo igual que en el jig
            Matrix3d mat = ed.CurrentUserCoordinateSystem;
            // Applies the jig angle to the converted corners about the current Z axis through the
            // insertion point, so the committed shape matches the preview.
            Matrix3d rot = Matrix3d.Rotation(s_Ángulo, mat.CoordinateSystem3d.Zaxis, s_PtoIns);

			for (i = 0; i < s_Co.Count; i++)
                s_Co[i] = s_Co[i].TransformBy(rot);

            // The preview lines are no longer needed; DrawEdges builds new lines from the rotated
            // corners.
            foreach (DBObject dbo in aristas) dbo.Dispose();
            aristas.Dispose();

            switch (s_Forma)
            {
                // Edge-line mode adds twelve separate lines; surface mode adds a surface; any other
                // mode adds a 3D solid.
                case CPoliedros.Aristas:
                    DrawEdges();
                    break;
                case CPoliedros.Superficie:
                    DrawSurface();
                    break;
                default:
                    DrawSolid(cpto, angulo);
                    break;
            }
        }
        /// <summary>
        /// Adds twelve new lines from the final corners in one transaction. Completar is reached
        /// only if adding succeeds; an AutoCAD exception is shown on the command line instead.
        /// </summary>
        private void DrawEdges()
        {
            using (Transacción tr = new Transacción())
            {
                tr.Iniciar();
                try
                {
                    DBObjectCollection aristas = new DBObjectCollection();

                    aristas.Add(new Line(s_Co[0], s_Co[1]));
                    aristas.Add(new Line(s_Co[1], s_Co[2]));
                    aristas.Add(new Line(s_Co[2], s_Co[3]));
                    aristas.Add(new Line(s_Co[3], s_Co[0]));
                    aristas.Add(new Line(s_Co[4], s_Co[5]));
                    aristas.Add(new Line(s_Co[5], s_Co[6]));
                    aristas.Add(new Line(s_Co[6], s_Co[7]));
                    aristas.Add(new Line(s_Co[7], s_Co[4]));
                    aristas.Add(new Line(s_Co[0], s_Co[4]));
                    aristas.Add(new Line(s_Co[1], s_Co[5]));
                    aristas.Add(new Line(s_Co[2], s_Co[6]));
                    aristas.Add(new Line(s_Co[3], s_Co[7]));

                    ObjectIdCollection ids = EntityWriter.AddToCurrentSpace(aristas, tr.bdatos, tr.trans);
                    tr.Completar();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    Interfaz.MostrarEnLíneaComando("Poliedros. " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Builds a box solid of edge s_LongA rather than using s_Co. Caras is the unshifted corner
        /// copy and ángulo is the tilt from DrawPolyhedron; both are needed to repeat the
        /// non-inscribed placement.
        /// </summary>
        private void DrawSolid(List<Point3d> Caras, double ángulo)
        {
            using (Transacción tr = new Transacción())
            {
                tr.Iniciar();
                try
                {
                    Point3d ptini = BDatos.SCUenSCP(s_PtoIns);
                    Solid3d poly = new Solid3d();
                    // Crear el cubo centrado en el origen
                    poly.RecordHistory = false;
                    // CreateBox centres the box on the origin. Moving the point (0,0,-s_LongA/2)
                    // to ptini puts the centre of the bottom face on the insertion point, matching
                    // the base ring of the corner list.
                    poly.CreateBox(s_LongA, s_LongA, s_LongA);
                    Point3d PtoCentroPoly = new Point3d(0, 0, s_LongA * 0.5 * -1);
                    Vector3d velocidad = PtoCentroPoly.GetVectorTo(ptini);
                    Matrix3d mover = Matrix3d.Displacement(velocidad);
                    poly.TransformBy(mover);
                    // Girar sobre el eje z 45º
                    velocidad = Geometría.kEjeZ;
                    // The box sides lie along the axes, while the corner list puts corner 0 along
                    // X from the centre. A 45° turn about Geometría.kEjeZ lines the two up.
                    Matrix3d girar45 = Matrix3d.Rotation(Math.PI / 4, velocidad, ptini);
                    poly.TransformBy(girar45);
                    if (s_Inscripción != CPoliedros.Inscritos)
                    {
                        // Same displacement and tilt as applied to the corners, in the same order,
                        // so the solid lands where the preview was.
                        velocidad = Caras[0].GetVectorTo(ptini);
                        mover = Matrix3d.Displacement(velocidad);
                        poly.TransformBy(mover);
                        Matrix3d rotar = Matrix3d.Rotation(ángulo, Geometría.kEjeY, ptini);
                        poly.TransformBy(rotar);
                    }
                    // Girar el poliedro sobre z un ángulo igual que en el cálculo del trazado
                    Matrix3d girar = Matrix3d.Rotation(s_Ángulo, Geometría.kEjeZ, ptini);
                    poly.TransformBy(girar);
                    BDatos.TransformarEnSCU(poly, tr.bdatos);
                    ObjectId ido = EntityWriter.AddToCurrentSpace(poly, tr.bdatos, tr.trans);
                    tr.Completar();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    Interfaz.MostrarEnLíneaComando("Poliedros. " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Builds a six-face mesh from the final corners and converts it to a surface.
        /// </summary>
        private void DrawSurface()
        {
            using (Transacción tr = new Transacción())
            {
                tr.Iniciar();
                try
                {
                    Point3dCollection vertices = new Point3dCollection();
                    Int32Collection indices = new Int32Collection();
                    for (int i = 0; i < s_Co.Count; i++)
                        vertices.Add(s_Co[i]);

                    // Each face is its vertex count, 4, followed by corner indices: the base, four
                    // sides joining corners i and i+1 to the two corners above them, then the top
                    // ring.
                    indices.Add(4); indices.Add(0); indices.Add(1); indices.Add(2); indices.Add(3);
                    indices.Add(4); indices.Add(0); indices.Add(1); indices.Add(5); indices.Add(4);
                    indices.Add(4); indices.Add(1); indices.Add(2); indices.Add(6); indices.Add(5);
                    indices.Add(4); indices.Add(2); indices.Add(3); indices.Add(7); indices.Add(6);
                    indices.Add(4); indices.Add(3); indices.Add(0); indices.Add(4); indices.Add(7);
                    indices.Add(4); indices.Add(4); indices.Add(5); indices.Add(6); indices.Add(7);

                    SubDMesh subD = new SubDMesh();
                    subD.SetDatabaseDefaults();
                    // Smoothing level 0 keeps the faces flat.
                    subD.SetSubDMesh(vertices, indices, 0);
                    Autodesk.AutoCAD.DatabaseServices.Surface surface = subD.ConvertToSurface(false, false);
                    surface.SetDatabaseDefaults();
                    surface.UIsoLineDensity = 0;
                    surface.VIsoLineDensity = 0;
                    ObjectId ido = EntityWriter.AddToCurrentSpace(surface, tr.bdatos, tr.trans);

                    // Only the converted surface goes into the drawing; the mesh was never added,
                    // so it is disposed here.
                    subD.Dispose();
                    tr.Completar();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    Interfaz.MostrarEnLíneaComando("Poliedros. " + ex.Message);
                }
            }
        }
    }
}
