using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Poliedros;
// Prevenimos los conflictos de nombres eligiendo los tipos que se usarán de la libreria
using CADDb = Autodesk.AutoCAD.DatabaseServices;

namespace Polyhedra
{
    // Guarda los valores del poliedro regular
    internal sealed class PolyhedronBuilder2
    {
        double Arista;
        double Rotación;
        string NombrePoliedro;
        string Forma;
        string Orientación;
        double Precisión;
        // El punto online 1 de la primera cara
        Point3d Online1;
        // Los puntos que se obtienen al dibujar el poliedro
        List<Point3d> _ListaPuntos3d;

        public PolyhedronBuilder2()
        {
            NombrePoliedro = "Tetraedro";
            Precisión = 10;
            Forma = "Triangulos";
            Orientación = "Conjunto";
            // Capacity 12 matches the fixed vertex layout used everywhere below: 0 is the first
            // apex, 1-5 its ring, 6 the opposite apex, 7-11 the opposite ring. Every hard-coded
            // index assumes exactly this order.
            _ListaPuntos3d = new List<Point3d>(12);
            Online1 = Geometría.kOrigen;
            AsignarVariables();
        }

        // El constructor es un método que se usarán para construir las instancias. Sirve para inicializar el estado de un objeto con valores predefinidos
        public PolyhedronBuilder2(string PoliedroRegular, double Precision, int TipoForma, int TipoOrientación)
        {
            NombrePoliedro = PoliedroRegular;
            Precisión = Precision;
            // Any value other than 0 or 1 selects pentagons.
            switch (TipoForma)
            {
                case 0:
                    Forma = "Triangulos"; break;
                case 1:
                    Forma = "Cuadrados"; break;
                default:
                    Forma = "Pentagonos"; break;
            }
            // Any nonzero TipoOrientación selects Solido.
            Orientación = TipoOrientación == 0 ? "Conjunto" : "Solido";
            _ListaPuntos3d = new List<Point3d>(12);
            Online1 = Geometría.kOrigen;
            AsignarVariables();
        }

        // Calcular las propiedades del poliedro regular con los datos precargados
        void AsignarVariables()
        {
            // Names not listed fall to the default, which uses the same formula as Octahedro. For
            // example, Precisión = 10 gives about 11.547 for Tetraedro, 5.257 for Icosaedro and
            // Dodecaedro, 6.180 for Octahedro and the default, and 6.616 for Cubo.
            double SquareRoot5 = Math.Sqrt(5);
            switch (NombrePoliedro)
            {
                case "Tetraedro":
                    Arista = (Precisión * 2) / Math.Sqrt(3);
                    break;
                case "Icosaedro":
                    Arista = (Precisión * 2) / Math.Sqrt(10 + (2 * SquareRoot5));
                    break;
                case "Octahedro":
                    Arista = (Precisión * 2) / (1 + SquareRoot5);
                    break;
                case "Dodecaedro":
                    Arista = (Precisión * 2) / Math.Sqrt(10 + (2 * SquareRoot5));
                    break;
                case "Cubo":
                    Arista = Precisión / Math.Sqrt((7 + (3 * SquareRoot5)) / 6);
                    break;
                default:
                    Arista = (Precisión * 2) / (1 + SquareRoot5);
                    break;
            }
        }

        public void DrawInteractively()
        {
            Editor Ed = Application.DocumentManager.MdiActiveDocument.Editor;

            // Pedir al usuario el punto online 1 de la primera cara
            PromptPointOptions Pd = new PromptPointOptions("\nOnline Cara 1: ");
            Pd.AllowNone = true;

            // Solo mostrar el mensaje si la configuración actual es diferente de la por defecto
            if (Orientación != "Conjunto")
            {
                Pd.Message = "\nTecle <intro> para terminar la generación del solido.";
            }

            // Obtener lo escrito
            PromptPointResult Pr = Ed.GetPoint(Pd);
            // With AllowNone, pressing Enter returns None, which also ends here without drawing
            // anything.
            if (Pr.Status != PromptStatus.OK)
                return; // Retornar por que el usuario no ha clicado

            // Online1 holds the converted click, while Punto keeps the raw value for building the
            // geometry.
            Online1 = BDatos.SCPenSCU(Pr.Value);
            Point3d Punto = Pr.Value;
            _ListaPuntos3d.Add(Punto); // Añadiremos el punto al primer vertice de la cara uno

            // Creamos un punto y lo giramos respecto del punto seleccionado
            double Gira72 = Geometría.GradosEnRadianes(72);
            // CaraL1 is the circumradius of a regular pentagon whose side is Arista, because
            // R / (2·sin 36°) ≈ 0.8507·R. CaraL2 is the rise that puts point 1 exactly Arista
            // away from point 0. For example, R = 6.180 gives CaraL1 ≈ 5.257 and CaraL2 ≈ 3.249.
            double CaraL1 = Arista * 0.5 / Math.Sin(Gira72 * 0.5);
            int i = 0;
            double CaraL2 = Math.Sqrt((Arista * Arista) - (CaraL1 * CaraL1));
            Punto = Punto.Add(new Vector3d(CaraL1, 0.0, CaraL2));
            _ListaPuntos3d.Add(Punto);
            // Four turns of 72° are enough for the 1→5 ring, because a fifth turn would land back
            // on point 1. The turns pivot on Pr.Value (the raw click), not on the converted
            // Online1.
            for (i = 0; i < 4; i++) // Este for es para completar el circulo de grados, es igual a 360 grados
            {
                Punto = Punto.RotateBy(Gira72, Geometría.kEjeZ, Pr.Value);
                _ListaPuntos3d.Add(Punto);
            }

            // This height is R·0.5·√(10+2√5) ≈ 1.902·R, the distance between opposite vertices
            // when the edge is R. Point 6 therefore sits straight above point 0 as the far apex.
            // For example, R = 6.180 gives about 11.76.
            double Altura72y36 = Arista * 0.5 * Math.Sqrt(10 + (2 * Math.Sqrt(5)));
            Point3d Cara2PrimerPunto = _ListaPuntos3d[0];
            Punto = Cara2PrimerPunto.Add(new Vector3d(0.0, 0.0, Altura72y36));
            _ListaPuntos3d.Add(Punto);
            // This is the mirror of the first offset. Point 7 drops from apex 6 by the same
            // pentagon radius and rise, so the second ring is built upside down relative to the
            // first.
            Vector3d CaraM2 = new Vector3d((CaraL1 * -1), 0.0, (CaraL2 * -1));

            Punto = Punto.Add(CaraM2);
            _ListaPuntos3d.Add(Punto);
            for (i = 0; i < 4; i++) // Este for es para completar el circulo de grados, es igual a 360 grados
            {
                Punto = Punto.RotateBy(Gira72, Geometría.kEjeZ, Pr.Value);
                _ListaPuntos3d.Add(Punto);
            }

            // Creamos un nuevo punto con la Lista De Puntos y podremos cambiarlos lo que queramos.
            List<Point3d> _Guardar = new List<Point3d>(_ListaPuntos3d);

            // Creamos una variable para almacenar los grados de fracción del dodecaedro y el cubo
            double CubeAngle = 0.0;

            // The alignment transforms run only for Conjunto. In Solido mode the points keep the
            // as-built orientation.
            if (Orientación == "Conjunto")
            {
                // Calcularemos los angulos del dodecaedro a partir del vertice de cada cara
                double _324Grados = Geometría.GradosEnRadianes(324);
                Vector3d Eje = Geometría.kEjeZ;
                Matrix3d _Matriz = Matrix3d.Rotation(_324Grados, Eje, _ListaPuntos3d[0]);
                for (int j = 0; j < _ListaPuntos3d.Count; j++)
                {
                    _ListaPuntos3d[j] = _ListaPuntos3d[j].TransformBy(_Matriz);
                }
                // This is the angle between the line from point 0 to the midpoint of edge 1-2 and
                // the X axis through point 0. It is stored in CubeAngle so DrawSolid can tilt the
                // box by the same amount.
                double Ángulo = Geometría.ÁnguloLíneas(_ListaPuntos3d[0], Geometría.PuntoMedio(_ListaPuntos3d[1], _ListaPuntos3d[2]), _ListaPuntos3d[0].Add(new Vector3d(5.0, 0.0, 0.0)));
                Eje = Geometría.kEjeY;
                _Matriz = Matrix3d.Rotation(Ángulo, Eje, _ListaPuntos3d[0]);
                for (int j = 0; j < _ListaPuntos3d.Count; j++)
                {
                    _ListaPuntos3d[j] = _ListaPuntos3d[j].TransformBy(_Matriz);
                }
                CubeAngle = Ángulo;

                // −R/√3 ≈ −0.577·R, for example −3.568 for R = 6.180. DrawSolid applies the same
                // shift, so both formulas must stay identical.
                var mul = Arista * Math.Sqrt(3) / -3.0;
                Vector3d vec = new Vector3d(mul, 0.0, 0.0);
                for (int j = 0; j < _ListaPuntos3d.Count; j++)
                {
                    _ListaPuntos3d[j] = _ListaPuntos3d[j].Add(vec);
                }

                // Convertir el origen hacia el centro
                Eje = Geometría.kEjeZ;
                // The half turn about the clicked point is the last Conjunto step. DrawSolid
                // performs it last as well, around GuardarP1.
                _Matriz = Matrix3d.Rotation(Math.PI, Eje, Pr.Value);
                for (int j = 0; j < _ListaPuntos3d.Count; j++)
                {
                    _ListaPuntos3d[j] = _ListaPuntos3d[j].TransformBy(_Matriz);
                }
            }

            // This conversion runs whether or not the Conjunto block ran. _Guardar is not
            // converted.
            for (int j = 0; j < _ListaPuntos3d.Count; j++)
            {
                _ListaPuntos3d[j] = BDatos.SCPenSCU(_ListaPuntos3d[j]); // Convertir la lista de puntos a Coordenadas del usuario
            }

            // Para crear un contorno, debe tener las LÍNEAS reales del poliedro
            DBObjectCollection Solids = new DBObjectCollection(); // Añadiremos todas las líneas de el poliedro aquí
            // Thirty edges in all: 5 spokes from 0, the 1-5 ring, 10 zigzag edges between the
            // rings, the 7-11 ring, and 5 spokes from 6. DrawEdges repeats this list and
            // must stay in step with it.
            int ColOcr1 = Solids.Add(new Line(_ListaPuntos3d[0], _ListaPuntos3d[1]));
            int ColOcr2 = Solids.Add(new Line(_ListaPuntos3d[0], _ListaPuntos3d[2]));
            int ColOcr3 = Solids.Add(new Line(_ListaPuntos3d[0], _ListaPuntos3d[3]));
            int ColOcr4 = Solids.Add(new Line(_ListaPuntos3d[0], _ListaPuntos3d[4]));
            int ColOcr5 = Solids.Add(new Line(_ListaPuntos3d[0], _ListaPuntos3d[5]));
            int ColOcr6 = Solids.Add(new Line(_ListaPuntos3d[1], _ListaPuntos3d[2]));
            int ColOcr7 = Solids.Add(new Line(_ListaPuntos3d[2], _ListaPuntos3d[3]));
            int ColOcr8 = Solids.Add(new Line(_ListaPuntos3d[3], _ListaPuntos3d[4]));
            int ColOcr9 = Solids.Add(new Line(_ListaPuntos3d[4], _ListaPuntos3d[5]));
            int ColOcr10 = Solids.Add(new Line(_ListaPuntos3d[5], _ListaPuntos3d[1]));
            int ColOcr11 = Solids.Add(new Line(_ListaPuntos3d[1], _ListaPuntos3d[10]));
            int ColOcr12 = Solids.Add(new Line(_ListaPuntos3d[10], _ListaPuntos3d[2]));
            int ColOcr13 = Solids.Add(new Line(_ListaPuntos3d[2], _ListaPuntos3d[11]));
            int ColOcr14 = Solids.Add(new Line(_ListaPuntos3d[11], _ListaPuntos3d[3]));
            int ColOcr15 = Solids.Add(new Line(_ListaPuntos3d[3], _ListaPuntos3d[7]));
            int ColOcr16 = Solids.Add(new Line(_ListaPuntos3d[7], _ListaPuntos3d[4]));
            int ColOcr17 = Solids.Add(new Line(_ListaPuntos3d[4], _ListaPuntos3d[8]));
            int ColOcr18 = Solids.Add(new Line(_ListaPuntos3d[8], _ListaPuntos3d[5]));
            int ColOcr19 = Solids.Add(new Line(_ListaPuntos3d[5], _ListaPuntos3d[9]));
            int ColOcr20 = Solids.Add(new Line(_ListaPuntos3d[9], _ListaPuntos3d[1]));
            int ColOcr21 = Solids.Add(new Line(_ListaPuntos3d[7], _ListaPuntos3d[8]));
            int ColOcr22 = Solids.Add(new Line(_ListaPuntos3d[8], _ListaPuntos3d[9]));
            int ColOcr23 = Solids.Add(new Line(_ListaPuntos3d[9], _ListaPuntos3d[10]));
            int ColOcr24 = Solids.Add(new Line(_ListaPuntos3d[10], _ListaPuntos3d[11]));
            int ColOcr25 = Solids.Add(new Line(_ListaPuntos3d[11], _ListaPuntos3d[7]));

            int ColOcr26 = Solids.Add(new Line(_ListaPuntos3d[6], _ListaPuntos3d[7]));
            int ColOcr27 = Solids.Add(new Line(_ListaPuntos3d[6], _ListaPuntos3d[8]));
            int ColOcr28 = Solids.Add(new Line(_ListaPuntos3d[6], _ListaPuntos3d[9]));
            int ColOcr29 = Solids.Add(new Line(_ListaPuntos3d[6], _ListaPuntos3d[10]));
            int ColOcr30 = Solids.Add(new Line(_ListaPuntos3d[6], _ListaPuntos3d[11]));

            // Iniciaremos la clase de jig y en en las listas de puntos nos diran las técnicas que trabajan sobre él
            // También guardaremos la UCS
            Matrix3d UCS = Ed.CurrentUserCoordinateSystem;
            // This assumes a document is active. The same document provides both the editor and
            // the database.
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            // DIMZIN is set to 0 only while the jig runs. It is restored before the status check,
            // so it is reset both when the drag is accepted and when it is cancelled.
            int v_Dimzin = db.Dimzin;
            db.Dimzin = 0;
            PoliedroJig jig = new PoliedroJig(Solids, Online1, 0.0, UCS);
            PromptResult res = Ed.Drag(jig);
            db.Dimzin = v_Dimzin;

            // The preview lines were never added to the database, so on cancel they are disposed
            // here and nothing is written.
            if (res.Status != PromptStatus.OK)
            {
                foreach (DBObject obj in Solids)
                    obj.Dispose();
                Solids.Dispose();
                return;
            }

            Rotación = jig.Ángulo();

            // Para rotar correctamente, la 2ª coordenada Z también debe rotarse respecto del punto de partida 1 de la cara por que estará apuntando a un nuevo punto.
            int RotarSobreZ1 = 0;
            Vector3d Ejeh = Ed.CurrentUserCoordinateSystem.CoordinateSystem3d.Zaxis; // La rotación se hará respecto al sistema UCS actual en el eje z
            // The user's rotation turns the points about the current UCS Z axis through Online1,
            // which is the same pivot the jig was given.
            Matrix3d _MatrizGiro = Matrix3d.Rotation(Rotación, Ejeh, Online1);
            for (RotarSobreZ1 = 0; RotarSobreZ1 < _ListaPuntos3d.Count; RotarSobreZ1++) // Ejecutar el proceso para todos los puntos
            {
                _ListaPuntos3d[RotarSobreZ1] = _ListaPuntos3d[RotarSobreZ1].TransformBy(_MatrizGiro); // Transformar cada punto de la lista de puntos
            }
            // The preview lines are disposed on success too. The output is rebuilt from the
            // rotated points, not reused from this collection.
            foreach (DBObject obj in Solids)
                obj.Dispose();
            Solids.Dispose();

            switch (Forma)
            {
                // Caras triángulares
                case "Triangulos":
                    DrawEdges();
                    break;

                // Caras cuadradas, sub datos de mallas
                case "Cuadrados":
                    DrawSurface();
                    break;

                // Any face type other than Triangulos or Cuadrados reaches the solid path. The box
                // extents are differences of coordinates in the unrotated snapshot.
                default:
                    {
                        // Obtener todos los puntos 3d para el eje z y lo largo de él
                        double componentX = _Guardar[1].X - _Guardar[7].X;
                        double componentY = _Guardar[2].Y - _Guardar[5].Y;
                        double componentZ = _Guardar[6].Z - _Guardar[0].Z;
                        DrawSolid(componentX, componentY, componentZ, _Guardar, CubeAngle); // Crear una cuña de los puntos seleccionados del poliedro
                        break;
                    }
            }
        }

        private void DrawEdges()
        {
            // Iniciar la transacción de la base de datos
            using (Transacción T = new Transacción())
            {
                T.Iniciar();
                try
                {
                    DBObjectCollection Solids = new DBObjectCollection();

                    Solids.Add(new Line(_ListaPuntos3d[0], _ListaPuntos3d[1]));
                    Solids.Add(new Line(_ListaPuntos3d[0], _ListaPuntos3d[2]));
                    Solids.Add(new Line(_ListaPuntos3d[0], _ListaPuntos3d[3]));
                    Solids.Add(new Line(_ListaPuntos3d[0], _ListaPuntos3d[4]));
                    Solids.Add(new Line(_ListaPuntos3d[0], _ListaPuntos3d[5]));

                    Solids.Add(new Line(_ListaPuntos3d[1], _ListaPuntos3d[2]));
                    Solids.Add(new Line(_ListaPuntos3d[2], _ListaPuntos3d[3]));
                    Solids.Add(new Line(_ListaPuntos3d[3], _ListaPuntos3d[4]));
                    Solids.Add(new Line(_ListaPuntos3d[4], _ListaPuntos3d[5]));
                    Solids.Add(new Line(_ListaPuntos3d[5], _ListaPuntos3d[1]));

                    Solids.Add(new Line(_ListaPuntos3d[1], _ListaPuntos3d[10]));
                    Solids.Add(new Line(_ListaPuntos3d[10], _ListaPuntos3d[2]));
                    Solids.Add(new Line(_ListaPuntos3d[2], _ListaPuntos3d[11]));
                    Solids.Add(new Line(_ListaPuntos3d[11], _ListaPuntos3d[3]));
                    Solids.Add(new Line(_ListaPuntos3d[3], _ListaPuntos3d[7]));
                    Solids.Add(new Line(_ListaPuntos3d[7], _ListaPuntos3d[4]));
                    Solids.Add(new Line(_ListaPuntos3d[4], _ListaPuntos3d[8]));
                    Solids.Add(new Line(_ListaPuntos3d[8], _ListaPuntos3d[5]));
                    Solids.Add(new Line(_ListaPuntos3d[5], _ListaPuntos3d[9]));
                    Solids.Add(new Line(_ListaPuntos3d[9], _ListaPuntos3d[1]));

                    Solids.Add(new Line(_ListaPuntos3d[7], _ListaPuntos3d[8]));
                    Solids.Add(new Line(_ListaPuntos3d[8], _ListaPuntos3d[9]));
                    Solids.Add(new Line(_ListaPuntos3d[9], _ListaPuntos3d[10]));
                    Solids.Add(new Line(_ListaPuntos3d[10], _ListaPuntos3d[11]));
                    Solids.Add(new Line(_ListaPuntos3d[11], _ListaPuntos3d[7]));

                    Solids.Add(new Line(_ListaPuntos3d[6], _ListaPuntos3d[7]));
                    Solids.Add(new Line(_ListaPuntos3d[6], _ListaPuntos3d[8]));
                    Solids.Add(new Line(_ListaPuntos3d[6], _ListaPuntos3d[9]));
                    Solids.Add(new Line(_ListaPuntos3d[6], _ListaPuntos3d[10]));
                    Solids.Add(new Line(_ListaPuntos3d[6], _ListaPuntos3d[11]));

                    // Añadir los sólidos a la base de datos con la técnica.
                    ObjectIdCollection ECT2 = EntityWriter.AddToCurrentSpace(Solids, T.bdatos, T.trans);

                    // The transaction is committed only if every step succeeded. An AutoCAD
                    // exception is reported on the command line, and other exception types
                    // propagate out of the using block.
                    T.Completar();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception errorelemento)
                {
                    // Si hay un error, lanzar el mensaje del error en la consola
                    Interfaz.MostrarEnLíneaComando("\nError: " + errorelemento.Message);
                }
            }
        }

        private void DrawSurface()
        {
            using (Transacción T = new Transacción())
            {
                T.Iniciar();
                try
                {
                    // List of verticies
                    Point3dCollection PointList = new Point3dCollection();
                    for (int i = 0; i < _ListaPuntos3d.Count; i++)
                    {
                        PointList.Add(_ListaPuntos3d[i]);
                    }
                    // List of indexes
                    Int32Collection IndexList = new Int32Collection();
                    // Each face is written as a count (3) followed by three indexes into
                    // PointList, so 20 triangles give 80 entries. The indexes follow the fixed
                    // 0-11 vertex layout.
                    IndexList.Add(3);
                    IndexList.Add(0);
                    IndexList.Add(1);
                    IndexList.Add(2);
                    IndexList.Add(3);
                    IndexList.Add(0);
                    IndexList.Add(2);
                    IndexList.Add(3);
                    IndexList.Add(3);
                    IndexList.Add(0);
                    IndexList.Add(3);
                    IndexList.Add(4);
                    IndexList.Add(3);
                    IndexList.Add(0);
                    IndexList.Add(4);
                    IndexList.Add(5);
                    IndexList.Add(3);
                    IndexList.Add(0);
                    IndexList.Add(5);
                    IndexList.Add(1);
                    IndexList.Add(3);
                    IndexList.Add(1);
                    IndexList.Add(2);
                    IndexList.Add(10);
                    IndexList.Add(3);
                    IndexList.Add(2);
                    IndexList.Add(3);
                    IndexList.Add(11);
                    IndexList.Add(3);
                    IndexList.Add(3);
                    IndexList.Add(4);
                    IndexList.Add(7);
                    IndexList.Add(3);
                    IndexList.Add(4);
                    IndexList.Add(5);
                    IndexList.Add(8);
                    IndexList.Add(3);
                    IndexList.Add(5);
                    IndexList.Add(1);
                    IndexList.Add(9);
                    IndexList.Add(3);
                    IndexList.Add(7);
                    IndexList.Add(8);
                    IndexList.Add(4);
                    IndexList.Add(3);
                    IndexList.Add(8);
                    IndexList.Add(9);
                    IndexList.Add(5);
                    IndexList.Add(3);
                    IndexList.Add(9);
                    IndexList.Add(10);
                    IndexList.Add(1);
                    IndexList.Add(3);
                    IndexList.Add(10);
                    IndexList.Add(11);
                    IndexList.Add(2);
                    IndexList.Add(3);
                    IndexList.Add(11);
                    IndexList.Add(7);
                    IndexList.Add(3);
                    IndexList.Add(3);
                    IndexList.Add(6);
                    IndexList.Add(7);
                    IndexList.Add(8);
                    IndexList.Add(3);
                    IndexList.Add(6);
                    IndexList.Add(8);
                    IndexList.Add(9);
                    IndexList.Add(3);
                    IndexList.Add(6);
                    IndexList.Add(9);
                    IndexList.Add(10);
                    IndexList.Add(3);
                    IndexList.Add(6);
                    IndexList.Add(10);
                    IndexList.Add(11);
                    IndexList.Add(3);
                    IndexList.Add(6);
                    IndexList.Add(11);
                    IndexList.Add(7);

                    // SubD mesh surface
                    SubDMesh subMesh = new SubDMesh();
                    subMesh.SetDatabaseDefaults();
                    // Smoothing level 0 keeps the faces flat, so the surface follows the vertices
                    // exactly.
                    subMesh.SetSubDMesh(PointList, IndexList, 0);

                    // Create a surface from the mesh
                    CADDb.Surface surface = subMesh.ConvertToSurface(false, false);
                    surface.SetDatabaseDefaults();

                    // To clear edges
                    surface.UIsoLineDensity = 0;
                    surface.VIsoLineDensity = 0;

                    // Add the new object to AutoCAD
                    EntityWriter.AddToCurrentSpace(surface, T.bdatos, T.trans);

                    // The mesh is only an intermediate and is never added to the database, so it
                    // is disposed once the surface exists.
                    subMesh.Dispose();

                    T.Completar();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception errorelemento)
                {
                    // Si hay un error, lanzar el mensaje del error en la consola
                    Interfaz.MostrarEnLíneaComando("\nError: " + errorelemento.Message);
                }
            }
        }

        private void DrawSolid(double LargeX, double LargeY, double LargeZ, List<Point3d> Local, double rot2)
        {
            // Iniciamos la transacción de acceso a la base de datos abierta, necesaria para modificar las entidades
            using (Transacción T = new Transacción())
            {
                T.Iniciar();
                try
                {
                    // Transform into the UCS from Coords
                    Point3d GuardarP1 = BDatos.SCUenSCP(Online1);
                    Solid3d CrearCubo = new Solid3d();
                    // History is not kept, so the cuts leave a plain solid.
                    CrearCubo.RecordHistory = false;
                    CrearCubo.CreateBox(LargeX, LargeY, LargeZ);
                    // The box is centred on the origin by CreateBox. Moving the point (0,0,−Z/2)
                    // onto GuardarP1 places the centre of the box's bottom face on the clicked
                    // point.
                    Point3d punto4 = new Point3d(0.0, 0.0, LargeZ * -1d / 2d);
                    Vector3d VectDesplaza = punto4.GetVectorTo(GuardarP1);
                    Matrix3d Desplaza = Matrix3d.Displacement(VectDesplaza);
                    CrearCubo.TransformBy(Desplaza);

                    // Rectangular Cube
                    Plane p1 = new Plane(Local[0], Local[2], Local[1]);
                    Solid3d PlanoCara1 = CrearCubo.Slice(p1, false);

                    Plane p2 = new Plane(Local[0], Local[3], Local[2]);
                    Solid3d PlanoCara2 = CrearCubo.Slice(p2, false);

                    Plane p3 = new Plane(Local[0], Local[4], Local[3]);
                    Solid3d PlanoCara3 = CrearCubo.Slice(p3, false);

                    Plane p4 = new Plane(Local[0], Local[5], Local[4]);
                    Solid3d PlanoCara4 = CrearCubo.Slice(p4, false);

                    Plane p5 = new Plane(Local[0], Local[1], Local[5]);
                    Solid3d PlanoCara5 = CrearCubo.Slice(p5, false);

                    Plane plano1 = new Plane(Local[1], Local[2], Local[10]);
                    Solid3d Planobase = CrearCubo.Slice(plano1, false);

                    Plane plano2 = new Plane(Local[2], Local[3], Local[11]);
                    Solid3d Planobase2 = CrearCubo.Slice(plano2, false);

                    Plane plano3 = new Plane(Local[3], Local[4], Local[7]);
                    Solid3d Planobase3 = CrearCubo.Slice(plano3, false);

                    Plane plano4 = new Plane(Local[4], Local[5], Local[8]);
                    Solid3d Planobase4 = CrearCubo.Slice(plano4, false);

                    Plane plano5 = new Plane(Local[5], Local[1], Local[9]);
                    Solid3d Planobase5 = CrearCubo.Slice(plano5, false);

                    Plane plano6 = new Plane(Local[7], Local[4], Local[8]);
                    Solid3d Planobase6 = CrearCubo.Slice(plano6, false);

                    Plane plano7 = new Plane(Local[8], Local[5], Local[9]);
                    Solid3d Planobase7 = CrearCubo.Slice(plano7, false);

                    Plane plano8 = new Plane(Local[9], Local[1], Local[10]);
                    Solid3d Planobase8 = CrearCubo.Slice(plano8, false);

                    Plane plano9 = new Plane(Local[10], Local[2], Local[11]);
                    Solid3d Planobase9 = CrearCubo.Slice(plano9, false);

                    Plane plano10 = new Plane(Local[11], Local[3], Local[7]);
                    Solid3d Planobase10 = CrearCubo.Slice(plano10, false);

                    Plane plano11 = new Plane(Local[6], Local[7], Local[8]);
                    Solid3d Planobase11 = CrearCubo.Slice(plano11, false);

                    Plane plano12 = new Plane(Local[6], Local[8], Local[9]);
                    Solid3d Planobase12 = CrearCubo.Slice(plano12, false);

                    Plane plano13 = new Plane(Local[6], Local[9], Local[10]);
                    Solid3d Planobase13 = CrearCubo.Slice(plano13, false);

                    Plane plano14 = new Plane(Local[6], Local[10], Local[11]);
                    Solid3d Planobase14 = CrearCubo.Slice(plano14, false);

                    Plane plano15 = new Plane(Local[6], Local[11], Local[7]);
                    Solid3d Planobase15 = CrearCubo.Slice(plano15, false);

                    // This replays the Conjunto moves from DrawInteractively in the same order:
                    // 324° about Z, the CubeAngle tilt about Y, the −R/√3 shift, then the half
                    // turn.
                    if (Orientación == "Conjunto")
                    {
                        double _324GradoCub = Geometría.GradosEnRadianes(324);
                        Vector3d RotarCuadrado = Geometría.kEjeZ;
                        Matrix3d RotarCub = Matrix3d.Rotation(_324GradoCub, RotarCuadrado, Local[0]);
                        CrearCubo.TransformBy(RotarCub);
                        RotarCub = Matrix3d.Rotation(rot2, Geometría.kEjeY, Local[0]);
                        CrearCubo.TransformBy(RotarCub);
                        double mul = Arista * Math.Sqrt(3) / -3.0;
                        RotarCuadrado = new Vector3d(mul, 0.0, 0.0);
                        Desplaza = Matrix3d.Displacement(RotarCuadrado);
                        CrearCubo.TransformBy(Desplaza);
                        // Transform orgin to the center
                        _324GradoCub = Math.PI;
                        RotarCuadrado = Geometría.kEjeZ;
                        RotarCub = Matrix3d.Rotation(_324GradoCub, RotarCuadrado, GuardarP1);
                        CrearCubo.TransformBy(RotarCub);
                    }

                    // This will transform the cube to our UCS
                    Matrix3d RotarCuña = Matrix3d.Rotation(Rotación, Geometría.kEjeZ, GuardarP1);
                    CrearCubo.TransformBy(RotarCuña);
                    BDatos.TransformarEnSCU(CrearCubo, T.bdatos);

                    // Add our cube to the database
                    ObjectId IDBol = EntityWriter.AddToCurrentSpace(CrearCubo, T.bdatos, T.trans);

                    // Save the solid on the database.
                    T.Completar();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception errorelemento)
                {
                    // Si hay un error, lanzar el mensaje del error en la consola
                    Interfaz.MostrarEnLíneaComando("\nError: " + errorelemento.Message);
                }
            }
        }
    }
}
