/*
 * Builds a regular dodecahedron in the active drawing. It asks for a point, computes 20 vertices
 * from an edge length derived from a size and a mode, and lets the user turn a 30-line preview by
 * dragging. It then writes edge lines, a surface or a sliced solid. The constructors set the mode,
 * size, form and tilt, and CalcularArista turns the size into nArista before DrawPolyhedron runs.
 * DrawPolyhedron fills lstVértices and nGiro, which DrawEdges and DrawSurface read directly.
 * DrawSolid instead reshapes a box using an untilted copy of the vertices plus the tilt and turn
 * angles, and all outputs share one vertex numbering 0–19.
 */
using System;
using System.Collections.Generic;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Poliedros;

namespace Polyhedra
{
    /// <summary>
    /// Builds a 20-vertex solid with 12 five-sided faces and 30 edges around a picked point. The
    /// output is edge lines, a surface or a sliced solid, chosen by sForma.
    /// </summary>
    internal sealed class RegularPolyhedron
    {
        /// <summary>
        /// Edge length set by CalcularArista from nDiámetro and sModo; every vertex offset in
        /// DrawPolyhedron scales with it.
        /// </summary>
        private double nArista;
        /// <summary>
        /// Turn about the Z axis chosen in the drag preview; DrawPolyhedron sets it and DrawSolid
        /// reads it again.
        /// </summary>
        private double nGiro;
        /// <summary>
        /// Decides in CalcularArista which measure of the solid nDiámetro describes; an unlisted
        /// value makes nDiámetro the edge length itself.
        /// </summary>
        private string sModo;
        /// <summary>
        /// "i", "c" or anything else selects lines, surface or solid at the end of DrawPolyhedron;
        /// it also changes the point prompt text when tilting.
        /// </summary>
        private string sForma;
        /// <summary>
        /// "-" skips the tilt step; any other value tilts the vertices, and the solid, so that
        /// vertex 0 lands on the picked point.
        /// </summary>
        private string sOrientación;
        private double nDiámetro;
        private Point3d ptCentro;
        /// <summary>
        /// Fixed numbering: 0–4 lower pentagon, 5–9 upper pentagon turned 36°, 10–14 outer apexes
        /// of the faces bordering the lower pentagon, 15–19 those bordering the upper one.
        /// </summary>
        private List<Point3d> lstVértices;

        /// <summary>
        /// Defaults are mode "R", size 10, lines and no tilt; CalcularArista then gives nArista =
        /// 20 / sqrt(5 + 2√5) ≈ 20 / 3.078 ≈ 6.498.
        /// </summary>
        public RegularPolyhedron()
        {
            #region Inicializar y establecer valores por defecto

            sModo = "R";
            nDiámetro = 10;
            sForma = "i";
            sOrientación = "-";
            lstVértices = new List<Point3d>(20);
            ptCentro = Geometría.kOrigen;

            // nArista has to be set before DrawPolyhedron, because every vertex position is a
            // multiple of it.
            CalcularArista();

            #endregion Inicializar y establecer valores por defecto
        }

        /// <summary>
        /// paramForma 0 gives lines ("i"), 1 gives a surface ("c"), and any other value gives a
        /// solid ("e"). paramOrientación 0 disables the tilt step and any other value enables
        /// it.
        /// </summary>
        public RegularPolyhedron(string paramModo, double paramDiámetro, int paramForma, int paramOrientación)
        {
            #region Asignar según parámetros pasados

            sModo = paramModo;
            nDiámetro = paramDiámetro;

            switch (paramForma)
            {
                case 0:
                    sForma = "i";
                    break;

                case 1:
                    sForma = "c";
                    break;

                default:
                    sForma = "e";
                    break;
            }

            sOrientación = paramOrientación == 0 ? "-" : "+";
            lstVértices = new List<Point3d>(20);
            ptCentro = Geometría.kOrigen;

            #endregion Asignar según parámetros pasados

            // Runs after sModo and nDiámetro are assigned, since CalcularArista reads both.
            CalcularArista();
        }

        /// <summary>
        /// Prompts for the centre, builds the vertices, runs the drag preview, applies the chosen
        /// turn and dispatches to one of the three writers; returns without drawing if the prompt
        /// or the drag is not accepted.
        /// </summary>
        public void DrawPolyhedron()
        {
            #region Petición centro

            Editor eEditor = Autodesk.AutoCAD.ApplicationServices.Application.
                DocumentManager.MdiActiveDocument.Editor;
            PromptPointOptions ppPromptOptions = new PromptPointOptions("\nCENTRO: ");
            // A None reply still fails the OK check below, so pressing Enter ends the command
            // without drawing.
            ppPromptOptions.AllowNone = true;

            if (sOrientación != "-")
                ppPromptOptions.Message = "\nCENTRO BASE (" + ((sForma == "i") ? "cara inferior" : ((sForma == "c") ? "caras laterales" : "cara superior")) + "): ";

            PromptPointResult pprPointRes = eEditor.GetPoint(ppPromptOptions);
            if (pprPointRes.Status != PromptStatus.OK) return;
            // ptCentro keeps the converted point for the drag base and turn centre, while the
            // vertices below are built around the unconverted pprPointRes.Value.
            ptCentro = BDatos.SCPenSCU(pprPointRes.Value);

            #endregion Petición centro

            #region Cálculos vértices

            double r = nArista * 0.5;
            Double nAngAlante = Geometría.GradosEnRadianes(36);
            double h = 0;

            // r / sin 36° is the circumradius of a pentagon with edge nArista; for an edge of 1
            // this is 0.8507, so vertex 0 lies 0.8507 along +X from the picked point and four 72°
            // turns give vertices 1–4.
            Point3d ptTemp = pprPointRes.Value.Add(new Vector3d((r / Math.Sin(nAngAlante)), 0, 0));
            lstVértices.Add(ptTemp);

            for (int i = 0; i < 4; i++)
            {
                ptTemp = ptTemp.RotateBy(nAngAlante * 2, Geometría.kEjeZ, pprPointRes.Value);
                lstVértices.Add(ptTemp);
            }

            // h = a·sqrt((25 + 11√5) / 10) is the distance between opposite faces, 2.2270 for a =
            // 1; vertex 5 is vertex 0 raised by h and turned 36°, because the opposite pentagon is
            // offset by half a step.
            h = nArista * Math.Sqrt((25 + (11 * Math.Sqrt(5))) / 10);
            ptTemp = new Point3d(lstVértices[0].X, lstVértices[0].Y, lstVértices[0].Z + h);
            ptTemp = ptTemp.RotateBy(nAngAlante, Geometría.kEjeZ, pprPointRes.Value);
            lstVértices.Add(ptTemp);

            for (int i = 0; i < 4; i++)
            {
                ptTemp = ptTemp.RotateBy(nAngAlante * 2, Geometría.kEjeZ, pprPointRes.Value);
                lstVértices.Add(ptTemp);
            }

            double sqrt5 = Math.Sqrt(5);

            // The arcsine is 58.28°; π minus twice it is 63.43°, which is 180° minus the 116.57°
            // dihedral angle, i.e. how steeply a neighbouring face rises from a pentagon's plane.
            double arcsenAng = Math.Asin((3 + sqrt5) / (2 * Math.Sqrt(5 + (2 * sqrt5))));
            arcsenAng = Math.PI - arcsenAng - arcsenAng;
            // a1 is the pentagon height (apothem plus circumradius), 1.5388 for a = 1, so desplazX
            // = a1·(1 + cos 63.43°) = 2.2270 and desplazZ = a1·sin 63.43° = 1.3764.
            double a1 = (nArista * 0.5) * Math.Sqrt(5 + 2 * sqrt5);
            double desplazX = a1 + (a1 * Math.Cos(arcsenAng));
            double desplazZ = a1 * Math.Sin(arcsenAng);

            // Moving from vertex 0 along -X by a1 reaches the midpoint of the opposite edge 2–3,
            // and continuing a1 up the tilted neighbour face reaches its far apex, vertex 10, at X
            // = 0.8507 − 2.2270 = −1.3764, Z = 1.3764 for a = 1.
            ptTemp = new Point3d(lstVértices[0].X - desplazX, lstVértices[0].Y, lstVértices[0].Z + desplazZ);
            lstVértices.Add(ptTemp);

            for (int i = 0; i < 4; i++)
            {
                ptTemp = ptTemp.RotateBy(nAngAlante * 2, Geometría.kEjeZ, pprPointRes.Value);
                lstVértices.Add(ptTemp);
            }
            // The same construction from the top: vertex 7, at 180°, moves +X and down to vertex
            // 15, apex of the face across edge 9–5, at X = 1.3764, Z = 2.2270 − 1.3764 = 0.8507.
            ptTemp = lstVértices[7];
            ptTemp = new Point3d(ptTemp.X + desplazX, ptTemp.Y, ptTemp.Z - desplazZ);
            lstVértices.Add(ptTemp);

            for (int i = 0; i < 4; i++)
            {
                ptTemp = ptTemp.RotateBy(nAngAlante * 2, Geometría.kEjeZ, pprPointRes.Value);
                lstVértices.Add(ptTemp);
            }

            // Snapshot taken before the tilt and the conversion; DrawSolid sizes the box and
            // builds its slicing planes from these untouched coordinates.
            List<Point3d> lstTempVértices = new List<Point3d>(lstVértices);
            double nGiroY = 0.0;

            #endregion Cálculos vértices

            #region CuandoCaraInferiorApuntaSCU

            if (sOrientación != "-")
            {
                // The tilt angle is what Geometría.ÁnguloLíneas returns for vertex 0, vertex 7 and
                // a point straight above vertex 0.
                double anguloseno = Geometría.ÁnguloLíneas(lstVértices[0], lstVértices[7], lstVértices[0].Add(new Vector3d(0, 0, 5)));

                Vector3d dirX = Geometría.kEjeY;
                // The rotation pivots on vertex 0, and the shift below then moves vertex 0 onto
                // the picked point; nGiroY keeps the angle so DrawSolid can repeat both moves on
                // the box.
                var matrizRot = Matrix3d.Rotation(anguloseno, dirX, lstVértices[0]);
                for (int i = 0; i < lstVértices.Count; i++)
                {
                    lstVértices[i] = lstVértices[i].TransformBy(matrizRot);
                }
                nGiroY = anguloseno;
                Vector3d vDifPuntos = lstVértices[0].GetVectorTo(pprPointRes.Value);
                for (int i = 0; i < lstVértices.Count; i++)
                {
                    lstVértices[i] = lstVértices[i].Add(vDifPuntos);
                }
            }

            #endregion CuandoCaraInferiorApuntaSCU

            #region Pasar a SCU vértices

            // Conversion happens only after the tilt, so the tilt pivot and shift use the same
            // frame the vertices were built in.
            for (int i = 0; i < lstVértices.Count; i++)
            {
                lstVértices[i] = BDatos.SCPenSCU(lstVértices[i]);
            }

            #endregion Pasar a SCU vértices

            #region Líneas vértices

            // Preview lines held in memory only, in the same order as DrawEdges: 5 lower edges, 5
            // upper, 5 rising from 0–4 to 15–19, 5 falling from 5–9 to 13, 14, 10, 11, 12, and a
            // 10-segment zigzag 19-12-15-13-16-14-17-10-18-11-19.
            DBObjectCollection entCol = new DBObjectCollection();
            entCol.Add(new Line(lstVértices[0], lstVértices[1]));
            entCol.Add(new Line(lstVértices[1], lstVértices[2]));
            entCol.Add(new Line(lstVértices[2], lstVértices[3]));
            entCol.Add(new Line(lstVértices[3], lstVértices[4]));
            entCol.Add(new Line(lstVértices[4], lstVértices[0]));

            entCol.Add(new Line(lstVértices[7], lstVértices[8]));
            entCol.Add(new Line(lstVértices[8], lstVértices[9]));
            entCol.Add(new Line(lstVértices[9], lstVértices[5]));
            entCol.Add(new Line(lstVértices[5], lstVértices[6]));
            entCol.Add(new Line(lstVértices[6], lstVértices[7]));

            entCol.Add(new Line(lstVértices[0], lstVértices[15]));
            entCol.Add(new Line(lstVértices[1], lstVértices[16]));
            entCol.Add(new Line(lstVértices[2], lstVértices[17]));
            entCol.Add(new Line(lstVértices[3], lstVértices[18]));
            entCol.Add(new Line(lstVértices[4], lstVértices[19]));

            entCol.Add(new Line(lstVértices[5], lstVértices[13]));
            entCol.Add(new Line(lstVértices[6], lstVértices[14]));

            entCol.Add(new Line(lstVértices[7], lstVértices[10]));
            entCol.Add(new Line(lstVértices[8], lstVértices[11]));
            entCol.Add(new Line(lstVértices[9], lstVértices[12]));

            entCol.Add(new Line(lstVértices[19], lstVértices[12]));
            entCol.Add(new Line(lstVértices[12], lstVértices[15]));
            entCol.Add(new Line(lstVértices[15], lstVértices[13]));
            entCol.Add(new Line(lstVértices[13], lstVértices[16]));
            entCol.Add(new Line(lstVértices[16], lstVértices[14]));
            entCol.Add(new Line(lstVértices[14], lstVértices[17]));
            entCol.Add(new Line(lstVértices[17], lstVértices[10]));
            entCol.Add(new Line(lstVértices[10], lstVértices[18]));
            entCol.Add(new Line(lstVértices[18], lstVértices[11]));
            entCol.Add(new Line(lstVértices[11], lstVértices[19]));

            #endregion Líneas vértices

            #region Jig rotar giro

            Matrix3d ucsEd = eEditor.CurrentUserCoordinateSystem;
            Database dbActual = Autodesk.AutoCAD.ApplicationServices.Application.
                DocumentManager.MdiActiveDocument.Database;
            // DIMZIN is set to 0 only for the drag and restored before the status is checked, so a
            // cancelled drag also gets the old value back.
            int nDimzin = dbActual.Dimzin;
            dbActual.Dimzin = 0;
            PoliedroJig jig = new PoliedroJig(entCol, ptCentro, 0, ucsEd);
            PromptResult pr = eEditor.Drag(jig);
            dbActual.Dimzin = nDimzin;

            // The preview lines were never added to the database, so on cancel they are disposed
            // here and nothing is drawn.
            if (pr.Status != PromptStatus.OK)
            {
                foreach (DBObject entTemp in entCol)
                {
                    entTemp.Dispose();
                }
                entCol.Dispose();
                return;
            }

            // This is the rotation the user chose in the preview, in radians. DrawSolid uses
            // it again.
            nGiro = jig.Ángulo();

            #endregion Jig rotar giro

            #region Girar vértices

            // Turns about the current UCS Z axis through ptCentro, the same base point the preview
            // used.
            Vector3d ejeZ = eEditor.CurrentUserCoordinateSystem.CoordinateSystem3d.Zaxis;
            Matrix3d matrizGiro = Matrix3d.Rotation(nGiro, ejeZ, ptCentro);
            for (int i = 0; i < lstVértices.Count; i++)
            {
                lstVértices[i] = lstVértices[i].TransformBy(matrizGiro);
            }

            // The preview lines are freed after an accepted drag too; the written entities are
            // rebuilt from the turned lstVértices.
            foreach (DBObject entTemp in entCol)
            {
                entTemp.Dispose();
            }
            entCol.Dispose();

            #endregion Girar vértices

            switch (sForma)
            {
                case "i":
                    DrawEdges();
                    break;

                case "c":
                    DrawSurface();
                    break;

                default:
                    // For a = 1 the untilted copy gives width 15.X − 10.X = 2.7528, length 16.Y −
                    // 19.Y = 2·1.3764·sin 72° = 2.6180 and height 5.Z − 0.Z = 2.2270, so the box
                    // encloses the solid and its top and bottom lie on the two pentagon planes.
                    double nAncho = lstTempVértices[15].X - lstTempVértices[10].X;
                    double nLargo = lstTempVértices[16].Y - lstTempVértices[19].Y;
                    double nAlto = lstTempVértices[5].Z - lstTempVértices[0].Z;
                    DrawSolid(nAncho, nLargo, nAlto, lstTempVértices, nGiroY);
                    break;
            }
        }

        /// <summary>
        /// Writes the 30 edges as separate lines in one transaction; Completar is reached only
        /// after all are added, and AutoCAD runtime errors are reported on the command line instead
        /// of being thrown.
        /// </summary>
        private void DrawEdges()
        {
            using (Transacción myT = new Transacción())
            {
                myT.Iniciar();

                try
                {
                    DBObjectCollection entCol = new DBObjectCollection();
                    entCol.Add(new Line(lstVértices[0], lstVértices[1]));
                    entCol.Add(new Line(lstVértices[1], lstVértices[2]));
                    entCol.Add(new Line(lstVértices[2], lstVértices[3]));
                    entCol.Add(new Line(lstVértices[3], lstVértices[4]));
                    entCol.Add(new Line(lstVértices[4], lstVértices[0]));

                    entCol.Add(new Line(lstVértices[7], lstVértices[8]));
                    entCol.Add(new Line(lstVértices[8], lstVértices[9]));
                    entCol.Add(new Line(lstVértices[9], lstVértices[5]));
                    entCol.Add(new Line(lstVértices[5], lstVértices[6]));
                    entCol.Add(new Line(lstVértices[6], lstVértices[7]));

                    entCol.Add(new Line(lstVértices[0], lstVértices[15]));
                    entCol.Add(new Line(lstVértices[1], lstVértices[16]));
                    entCol.Add(new Line(lstVértices[2], lstVértices[17]));
                    entCol.Add(new Line(lstVértices[3], lstVértices[18]));
                    entCol.Add(new Line(lstVértices[4], lstVértices[19]));

                    entCol.Add(new Line(lstVértices[5], lstVértices[13]));
                    entCol.Add(new Line(lstVértices[6], lstVértices[14]));

                    entCol.Add(new Line(lstVértices[7], lstVértices[10]));
                    entCol.Add(new Line(lstVértices[8], lstVértices[11]));
                    entCol.Add(new Line(lstVértices[9], lstVértices[12]));

                    entCol.Add(new Line(lstVértices[19], lstVértices[12]));
                    entCol.Add(new Line(lstVértices[12], lstVértices[15]));
                    entCol.Add(new Line(lstVértices[15], lstVértices[13]));
                    entCol.Add(new Line(lstVértices[13], lstVértices[16]));
                    entCol.Add(new Line(lstVértices[16], lstVértices[14]));
                    entCol.Add(new Line(lstVértices[14], lstVértices[17]));
                    entCol.Add(new Line(lstVértices[17], lstVértices[10]));
                    entCol.Add(new Line(lstVértices[10], lstVértices[18]));
                    entCol.Add(new Line(lstVértices[18], lstVértices[11]));
                    entCol.Add(new Line(lstVértices[11], lstVértices[19]));

                    ObjectIdCollection oids = EntityWriter.AddToCurrentSpace(entCol, myT.bdatos, myT.trans);

                    myT.Completar();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception err)
                {
                    Interfaz.MostrarEnLíneaComando("ERROR: " + err.Message);
                }

            }

        }

        private void DrawSurface()
        {
            using (Transacción myT = new Transacción())
            {
                myT.Iniciar();

                try
                {
                    // Points go in lstVértices order, so the indices in the face list below refer
                    // to the same numbering.
                    Point3dCollection fPoints = new Point3dCollection();
                    Int32Collection fCounts = new Int32Collection();

                    for (int i = 0; i < lstVértices.Count; i++)
                    {
                        int index1 = fPoints.Add(lstVértices[i]);
                    }
                    // The face list holds, for each of 12 faces, a count of 5 followed by five
                    // vertex indices traced along the face's edges (72 entries): five faces around
                    // the lower pentagon, five around the upper one, then pentagons 0–4 and 5–9.
                    int c1 = fCounts.Add(5);
                    int c2 = fCounts.Add(4);
                    int c3 = fCounts.Add(0);
                    int c4 = fCounts.Add(15);
                    int c5 = fCounts.Add(12);
                    int c6 = fCounts.Add(19);
                    int c7 = fCounts.Add(5);
                    int c8 = fCounts.Add(0);
                    int c9 = fCounts.Add(1);
                    int c10 = fCounts.Add(16);
                    int c11 = fCounts.Add(13);
                    int c12 = fCounts.Add(15);
                    int c13 = fCounts.Add(5);
                    int c14 = fCounts.Add(1);
                    int c15 = fCounts.Add(2);
                    int c16 = fCounts.Add(17);
                    int c17 = fCounts.Add(14);
                    int c18 = fCounts.Add(16);
                    int c19 = fCounts.Add(5);
                    int c20 = fCounts.Add(2);
                    int c21 = fCounts.Add(3);
                    int c22 = fCounts.Add(18);
                    int c23 = fCounts.Add(10);
                    int c24 = fCounts.Add(17);
                    int c25 = fCounts.Add(5);
                    int c26 = fCounts.Add(3);
                    int c27 = fCounts.Add(4);
                    int c28 = fCounts.Add(19);
                    int c29 = fCounts.Add(11);
                    int c30 = fCounts.Add(18);
                    int c31 = fCounts.Add(5);
                    int c32 = fCounts.Add(9);
                    int c33 = fCounts.Add(5);
                    int c34 = fCounts.Add(13);
                    int c35 = fCounts.Add(15);
                    int c36 = fCounts.Add(12);
                    int c37 = fCounts.Add(5);
                    int c38 = fCounts.Add(5);
                    int c39 = fCounts.Add(6);
                    int c40 = fCounts.Add(14);
                    int c41 = fCounts.Add(16);
                    int c42 = fCounts.Add(13);
                    int c43 = fCounts.Add(5);
                    int c44 = fCounts.Add(6);
                    int c45 = fCounts.Add(7);
                    int c46 = fCounts.Add(10);
                    int c47 = fCounts.Add(17);
                    int c48 = fCounts.Add(14);
                    int c49 = fCounts.Add(5);
                    int c50 = fCounts.Add(7);
                    int c51 = fCounts.Add(8);
                    int c52 = fCounts.Add(11);
                    int c53 = fCounts.Add(18);
                    int c54 = fCounts.Add(10);
                    int c55 = fCounts.Add(5);
                    int c56 = fCounts.Add(8);
                    int c57 = fCounts.Add(9);
                    int c58 = fCounts.Add(12);
                    int c59 = fCounts.Add(19);
                    int c60 = fCounts.Add(11);
                    int c61 = fCounts.Add(5);
                    int c62 = fCounts.Add(0);
                    int c63 = fCounts.Add(1);
                    int c64 = fCounts.Add(2);
                    int c65 = fCounts.Add(3);
                    int c66 = fCounts.Add(4);
                    int c67 = fCounts.Add(5);
                    int c68 = fCounts.Add(5);
                    int c69 = fCounts.Add(6);
                    int c70 = fCounts.Add(7);
                    int c71 = fCounts.Add(8);
                    int c72 = fCounts.Add(9);

                    SubDMesh subdMesh1 = new SubDMesh();
                    subdMesh1.SetDatabaseDefaults();
                    // Smoothing level 0 keeps the mesh faces flat.
                    subdMesh1.SetSubDMesh(fPoints, fCounts, 0);

                    // false asks for an unsmoothed conversion, so the surface keeps the flat
                    // pentagons; isoline densities of 0 show no isolines across them.
                    Autodesk.AutoCAD.DatabaseServices.Surface surface1 = subdMesh1.ConvertToSurface(false, true);
                    surface1.SetDatabaseDefaults();
                    surface1.UIsoLineDensity = 0;
                    surface1.VIsoLineDensity = 0;

                    ObjectId oId = EntityWriter.AddToCurrentSpace(surface1, myT.bdatos, myT.trans);

                    // The mesh only feeds the conversion and is never added to the database, so it
                    // is disposed here while the surface stays with the drawing.
                    subdMesh1.Dispose();

                    myT.Completar();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception err)
                {
                    Interfaz.MostrarEnLíneaComando("ERROR: " + err.Message);
                }

            }

        }
        /// <summary>
        /// Creates a box matching the solid's bounds, cuts it with ten side-face planes (its top
        /// and bottom already lie on the two pentagons), then applies the same tilt and turn as the
        /// vertices before writing it.
        /// </summary>
        private void DrawSolid(double nAncho, double nLargo, double nAlto, List<Point3d> lstTempVértices, double rotar)
        {
            using (Transacción myT = new Transacción())
            {
                myT.Iniciar();

                try
                {
                    // Converts the centre back with SCUenSCP so the box is placed in the same
                    // frame as lstTempVértices.
                    Point3d ptCentroSCU = BDatos.SCUenSCP(ptCentro);

                    Solid3d sol = new Solid3d();
                    sol.RecordHistory = false;
                    // CreateBox centres the box on the origin; moving (0, 0, −nAlto/2) to
                    // ptCentroSCU puts the base centre on that point, level with vertices 0–4.
                    sol.CreateBox(nAncho, nLargo, nAlto);

                    Point3d newPt = new Point3d(0, 0, nAlto * -0.5);
                    Vector3d dif = newPt.GetVectorTo(ptCentroSCU);
                    Matrix3d matrix = Matrix3d.Displacement(dif);
                    sol.TransformBy(matrix);

                    Solid3d sli1, sli2, sli3, sli4, sli5, sli11, sli12, sli13, sli14, sli15;

                    // Each plane passes through three vertices of one side face: p1–p5 for the
                    // faces around the lower pentagon, p11–p15 for those around the upper one. The
                    // point order fixes each normal, which decides which half Slice keeps.
                    Plane p1 = new Plane(lstTempVértices[4], lstTempVértices[0], lstTempVértices[12]);
                    sli1 = sol.Slice(p1, false);

                    Plane p2 = new Plane(lstTempVértices[0], lstTempVértices[1], lstTempVértices[13]);
                    sli2 = sol.Slice(p2, false);

                    Plane p3 = new Plane(lstTempVértices[1], lstTempVértices[2], lstTempVértices[14]);
                    sli3 = sol.Slice(p3, false);

                    Plane p4 = new Plane(lstTempVértices[2], lstTempVértices[3], lstTempVértices[10]);
                    sli4 = sol.Slice(p4, false);

                    Plane p5 = new Plane(lstTempVértices[3], lstTempVértices[4], lstTempVértices[11]);
                    sli5 = sol.Slice(p5, false);

                    Plane p11 = new Plane(lstTempVértices[5], lstTempVértices[9], lstTempVértices[15]);
                    sli11 = sol.Slice(p11, false);

                    Plane p12 = new Plane(lstTempVértices[6], lstTempVértices[5], lstTempVértices[16]);
                    sli12 = sol.Slice(p12, false);

                    Plane p13 = new Plane(lstTempVértices[7], lstTempVértices[6], lstTempVértices[17]);
                    sli13 = sol.Slice(p13, false);

                    Plane p14 = new Plane(lstTempVértices[8], lstTempVértices[7], lstTempVértices[18]);
                    sli14 = sol.Slice(p14, false);

                    Plane p15 = new Plane(lstTempVértices[9], lstTempVértices[8], lstTempVértices[19]);
                    sli15 = sol.Slice(p15, false);

                    // Repeats the vertex tilt on the solid: turn by rotar about kEjeY through
                    // untilted vertex 0, then shift vertex 0 onto the centre.
                    if (sOrientación != "-")
                    {
                        Vector3d dirY = Geometría.kEjeY;
                        Matrix3d mat = Matrix3d.Rotation(rotar, dirY, lstTempVértices[0]);
                        sol.TransformBy(mat);

                        dif = lstTempVértices[0].GetVectorTo(ptCentroSCU);
                        matrix = Matrix3d.Displacement(dif);
                        sol.TransformBy(matrix);
                    }

                    // The drag turn comes after the tilt, in the same order as for the vertices in
                    // DrawPolyhedron.
                    Matrix3d mat1 = Matrix3d.Rotation(nGiro, Geometría.kEjeZ, ptCentroSCU);
                    sol.TransformBy(mat1);

                    // Built in the picked-point frame, the solid passes through
                    // BDatos.TransformarEnSCU before being added, as the vertices pass through
                    // SCPenSCU for the other outputs.
                    BDatos.TransformarEnSCU(sol, myT.bdatos);

                    ObjectId oId = EntityWriter.AddToCurrentSpace(sol, myT.bdatos, myT.trans);

                    myT.Completar();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception err)
                {
                    Interfaz.MostrarEnLíneaComando("ERROR: " + err.Message);
                }

            }
        }

        /// <summary>
        /// Reads nDiámetro as a different measure of the solid for each mode and solves for the
        /// edge; the figures below are for nDiámetro = 10.
        /// </summary>
        private void CalcularArista()
        {
            double dRaizDeCinco = Math.Sqrt(5);

            switch (sModo)
            {
                case "R":
                    // nDiámetro is the pentagon height a·sqrt(5 + 2√5)/2, so 10 gives an edge of
                    // 6.498.
                    nArista = (nDiámetro * 2) / Math.Sqrt(5 + (2 * dRaizDeCinco));
                    break;

                case "C":
                    // nDiámetro is the face diagonal a·(1 + √5)/2, so 10 gives 6.180.
                    nArista = (nDiámetro * 2) / (1 + dRaizDeCinco);
                    break;

                case "H":
                    // nDiámetro is the diameter of the sphere through all vertices, a·sqrt(18 +
                    // 6√5)/2, so 10 gives 3.568.
                    nArista = (nDiámetro * 2) / Math.Sqrt(18 + (6 * dRaizDeCinco));
                    break;

                case "A":
                    // nDiámetro is a·(3 + √5)/2, the diameter of the sphere touching the edge
                    // midpoints, so 10 gives 3.820.
                    nArista = (nDiámetro * 2) / (3 + dRaizDeCinco);
                    break;

                case "V":
                    // Same formula as "H": 10 gives 3.568.
                    nArista = (nDiámetro * 2) / Math.Sqrt(18 + (6 * dRaizDeCinco));
                    break;

                case "E":
                    // nDiámetro is the face-to-face height h itself, with no doubling, so 10 gives
                    // 4.490, and the h computed in DrawPolyhedron comes back as 10.
                    nArista = nDiámetro / Math.Sqrt((25 + (11 * dRaizDeCinco)) / 10);
                    break;

                case "Z":
                    // Same formula as "A": 10 gives 3.820.
                    nArista = (nDiámetro * 2) / (3 + dRaizDeCinco);
                    break;

                default:
                    // Any other mode string, null included, takes nDiámetro as the edge length
                    // unchanged.
                    nArista = nDiámetro;
                    break;
            }
        }
    }
}
