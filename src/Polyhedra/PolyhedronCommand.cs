namespace Polyhedra;

using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Poliedros;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

/// <summary>
/// Orden que sitúa y dibuja un poliedro regular.
/// </summary>
internal sealed class PolyhedronCommand
{
    // Ángulo de giro elegido por el usuario al arrastrar el poliedro
    private double dGiro;
    // Radio del poliedro
    private double dRad;
    // Forma de dibujar el poliedro: aristas, malla o sólido
    private string cForma;
    // Orientación deseada del centro de la cara de apoyo
    // del poliedro sobre el plano de apoyo respecto al
    // origen de coordenadas del sistema de coordenadas del usuario.
    private string cOrientación;
    // Poliedro regular seleccionado por el usuario
    private string cpolsel;
    private double cave;
    // Coordenadas del punto correspondiente al centro de la cara de apoyo
    // del poliedro último trazado en coordenadas del universo, que obstenemos
    // para representar en 3D dicho poliedro en el mismo lugar.
    private Point3d last;
    // Coordenadas de los vértices del poliedro
    private List<Point3d> caras;

    /// <summary>
    /// Constructor por defecto.
    /// </summary>
    public PolyhedronCommand()
    {
        cpolsel = Cadenas.EligePoliedro;
        cave = 10;
        cForma = Cadenas.Aristas;
        cOrientación = Cadenas.ApoyoCara;
        caras = new List<Point3d>(4);
        last = Geometría.kOrigen;
        // EscalaRad reads cpolsel and cave, so it must run after both are assigned.
        EscalaRad();
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="s">Poliedro a construir</param>
    /// <param name="e">Apotema del poliedro</param>
    /// <param name="u">Forma de dibujar el poliedro</param>
    /// <param name="o">Orientación deseada</param>
    public PolyhedronCommand(string s, double e, int u, int o)
    {
        cpolsel = s;
        cave = e; // Distancia desde el centro de la cara 
        // de apoyo hasta el medio de lado contiguo.
        switch (u)
        {
            case 0:
                cForma = Cadenas.Aristas;
                break;

            case 1:
                cForma = Cadenas.Superficie;
                break;

            // Any value other than 0 or 1 selects the solid output.
            default:
                cForma = Cadenas.Sólido;
                break;
        }
        if (o == 0)
        {
            cOrientación = Cadenas.ApoyoCara;
            caras = new List<Point3d>(4);
            last = Geometría.kOrigen;
            // Both branches reset the vertex list and the base point the same way and differ only
            // in the orientation text.
            EscalaRad();
        }
        else
        {
            cOrientación = Cadenas.ApoyoArista;
            caras = new List<Point3d>(4);
            last = Geometría.kOrigen;
            EscalaRad();
        }
    }

    /// <summary>
    /// Método que establece la escala de la altura del poliedro a partir de la distancia del centro
    /// de la cara de apoyo al punto medio del lado de la cara.
    /// </summary>
    private void EscalaRad()
    {
        switch (cpolsel)
        {
            case Cadenas.Tetraedro:
                // Each case turns the apothem in cave into dRad, which later sizes the base (paso)
                // and the height (lado). With cave = 10, the first case gives 2 * 10 / 1.732,
                // about 11.55.
                dRad = 2 * cave / Math.Sqrt(3.0);
                break;
            case Cadenas.Hexaedro:
                dRad = (cave * Math.Sqrt(3)) / (Math.Sqrt(2));
                break;
            case Cadenas.Octaedro:
                dRad = (2 * cave) / Math.Sqrt(2);
                break;
            case Cadenas.Dodecaedro:
                dRad = (2 * cave) / Math.Sqrt(6);
                break;
            case Cadenas.Icosaedro:
                dRad = (cave * Math.Sqrt(6));
                break;
            case Cadenas.Cuboctaedro:
                dRad = (2 * cave) / Math.Sqrt(2);
                break;
            // Any selection not listed, including the default prompt text, falls back to dRad
            // equal to the apothem.
            default:
                dRad = cave;
                break;
        }
    }

    /// <summary>
    /// Método que pide el punto de apoyo, deja girar el poliedro al usuario
    /// y lo dibuja en pantalla.
    /// </summary>
    public void Execute()
    {
        // Pedimos por pantalla el punto donde asentar la base del poliedro.
        Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
        PromptPointOptions ppo = new PromptPointOptions(
            Cadenas.PideCentroCara);
        ppo.AllowNone = true;
        if (cOrientación != Cadenas.ApoyoCara)
        {
            ppo.Message = Cadenas.PideMedioArista;
        }

        PromptPointResult ppr = ed.GetPoint(ppo);
        if (ppr.Status != PromptStatus.OK)
        {
            return;
        }
        // The base point is kept in world coordinates because the jig and the final rotation use
        // it as the centre of turn.
        last = BDatos.SCPenSCU(ppr.Value);

        // Obtenemos los valores de las coordenadas de los 4 puntos 
        // de la cara de apoyo en SCP.
        double paso = dRad * Math.Sqrt(3) / 3.0;
        double lado = dRad * Math.Sqrt(2) / Math.Sqrt(3);
        double angulo = Geometría.GradosEnRadianes(120);
        int i = 0;

        // Only four points are built, so the shape drawn, meshed and sliced always has four
        // vertices: index 0 is the apex at height lado above the picked point, and indices 1 to 3
        // lie in the base plane 120 degrees apart around it.
        caras.Add(ppr.Value.Add(new Vector3d(0, 0, lado)));
        caras.Add(ppr.Value.Add(new Vector3d(paso, 0, 0)));
        caras.Add(caras[1].RotateBy(angulo, Geometría.kEjeZ, ppr.Value));
        caras.Add(caras[2].RotateBy(angulo, Geometría.kEjeZ, ppr.Value));

        // Copia de los vértices antes de girarlos
        List<Point3d> ptosescb = new List<Point3d>(caras);
        double gradosgiro = 0;

        if (cOrientación != Cadenas.ApoyoCara)
        {
            // Traslado los puntos del poliedro para que el punto medio
            // de la base quede en el punto designado.
            Point3d paraTras = Geometría.PuntoMedio(caras[1], caras[3]);
            Vector3d desp = paraTras.GetVectorTo(ppr.Value);
            do
            {
                caras[i] = caras[i].Add(desp);
                i++;
            }
            while (i < caras.Count);

            // Giramos el poliedro 330 grados alrededor del eje Z.
            double nuevo = Geometría.GradosEnRadianes(330.0);
            Vector3d ejeeje = Geometría.kEjeZ;
            Matrix3d matriz = Matrix3d.Rotation(nuevo, ejeeje, ppr.Value);
            i = 0;
            do
            {
                caras[i] = caras[i].TransformBy(matriz);
                i++;
            }
            while (i < caras.Count);

            // This angle tilts the shape about X until the midpoint of vertices 2 and 0 lines up
            // with the vertical through the picked point. The value is stored because the solid
            // has to repeat the same tilt.
            double giro = Geometría.ÁnguloLíneas(ppr.Value, 
                Geometría.PuntoMedio(caras[2], caras[0]), 
                new Point3d(ppr.Value.X, ppr.Value.Y, ppr.Value.Z + 5));
            ejeeje = Geometría.kEjeX;
            matriz = Matrix3d.Rotation(giro, ejeeje, ppr.Value);
            i = 0;
            do
            {
                caras[i] = caras[i].TransformBy(matriz);
                i++;
            }
            while (i < caras.Count);

            gradosgiro = giro;
        }
        
        // Transformamos las coordenadas de los vértices del SCP al SCU
        // para poder editar la BD y dibujar en pantalla.
        i = 0;
        do
        {
            // The vertices are converted one at a time in place. After this point caras holds
            // world coordinates, and the rest of the method relies on that.
            caras[i] = BDatos.SCPenSCU(caras[i]);
            i++;
        } while (i < caras.Count);

        // Creo las 6 aristas del poliedro para poder mostrar
        // interactivamente el resultado al usuario.
        DBObjectCollection doc = new DBObjectCollection();
            doc.Add(new Line(caras[0], caras[1]));
            doc.Add(new Line(caras[0], caras[2]));
            doc.Add(new Line(caras[0], caras[3]));
            doc.Add(new Line(caras[1], caras[2]));
            doc.Add(new Line(caras[1], caras[3]));
            doc.Add(new Line(caras[2], caras[3]));

            Matrix3d usuAct = ed.CurrentUserCoordinateSystem;
            
            Database bdatos = AcApp.DocumentManager.MdiActiveDocument.Database;
            // Dimzin is set to zero only while dragging and is restored right after, on both the
            // accepted and the cancelled paths.
            int iDibz = bdatos.Dimzin;
            bdatos.Dimzin = 0;

            PoliedroJig j = new PoliedroJig(doc, last, 0, usuAct);
            PromptResult pr = ed.Drag(j);
            bdatos.Dimzin = iDibz;

            if (pr.Status != PromptStatus.OK)
            {
                // Borro la geometría adherida al cursor
                foreach (DBObject o in doc)
                {
                    // The preview lines are never added to the database, so they are disposed here
                    // on the cancel path and again after an accepted drag.
                    o.Dispose();
                }
                doc.Dispose();

                return;
            }

            // The chosen angle is applied about the current user Z axis, through the world base
            // point, to match what the jig showed.
            dGiro = j.Ángulo();
            // Giramos los vértices el ángulo elegido alrededor del eje Z del SCU.
            Matrix3d ucsMatrixCS = ed.CurrentUserCoordinateSystem;
            CoordinateSystem3d ucs = ucsMatrixCS.CoordinateSystem3d;
            Vector3d vector3d = ucs.Zaxis;
            Matrix3d matGiro = Matrix3d.Rotation(this.dGiro, vector3d, 
                last);

            i = 0;
            do
            {
                this.caras[i] = this.caras[i].TransformBy(matGiro);
                i++;
            } while (i < this.caras.Count);


            foreach (DBObject o in doc)
            {
                o.Dispose();
            }
            doc.Dispose();

            // The output mode chooses how the shape is written: edge lines, a mesh-based surface,
            // or a sliced solid.
            if (cForma == Cadenas.Aristas)
            {
                DrawEdges();
            }
            else if (cForma == Cadenas.Superficie)
            {
                DrawSurface();
            }
            else
            {
                // The box length is paso * 1.5, so with paso = 1.732 the box is about 2.598 long.
                // The vertices passed here are the copy taken before the rotations and before the
                // conversion to world coordinates, so the planes must be built from them and not
                // from the field.
                DrawSolid(paso * 1.5, dRad, lado, ptosescb, gradosgiro);
            }
    }

    // Añade al dibujo las aristas del poliedro como líneas.
    private void DrawEdges()
    {
        Transacción tr = new Transacción();
        try
        {
            tr.Iniciar();
            // Creamos las variables para dibujar en pantalla.
            try
            {

                DBObjectCollection doc = new DBObjectCollection();
                doc.Add(new Line(caras[0], caras[1]));
                doc.Add(new Line(caras[0], caras[2]));
                doc.Add(new Line(caras[0], caras[3]));
                doc.Add(new Line(caras[1], caras[2]));
                doc.Add(new Line(caras[1], caras[3]));
                doc.Add(new Line(caras[2], caras[3]));

                // The six lines join every pair of the four vertices.
                ObjectIdCollection oid = EntityWriter.AddToCurrentSpace(doc, tr.bdatos, tr.trans);

                tr.Completar();
            }

            catch (Autodesk.AutoCAD.Runtime.Exception er)
            {
                // A failure is reported on the command line. The transaction is then disposed
                // without being completed, so nothing is added to the drawing.
                Interfaz.MostrarEnLíneaComando(Cadenas.Error + er.Message);
            }
        }
        finally
        {
            tr?.Dispose();
        }
    }

    // Añade al dibujo el poliedro como superficie obtenida de una malla.
    private void DrawSurface()
    {
        Transacción tr = new Transacción();
        try
        {
            tr.Iniciar();
            
            try
            {
                // Guardamos en objetos de la clase Point3dCollection las coordenadas de los vértices de las caras del poliedro.
                // También guardamos en objetos de la clase Int32Collection los índices de los vértices de cada cara para construir la malla en la clase SubDMesh.
                Point3dCollection mallaV = new Point3dCollection();
                Int32Collection mallaI = new Int32Collection();

                // Guardamos en el objeto de la clase Point3dCollection llamado mallaV las coordenadas de los vértices del poliedro.
                int i = 0;
                do
                {
                    int c = mallaV.Add(caras[i]);
                    i++;
                } while (i < caras.Count);

                // Guardamos en el objeto de la clase Int32Collection los índices de los puntos que delimitan las caras de la malla.
                int id0 = mallaI.Add(3);
                int id1 = mallaI.Add(1);
                int id2 = mallaI.Add(2);
                int id3 = mallaI.Add(3);
                int id4 = mallaI.Add(3);
                int id5 = mallaI.Add(1);
                int id6 = mallaI.Add(2);
                int id7 = mallaI.Add(0);
                int id8 = mallaI.Add(3);
                int id9 = mallaI.Add(2);
                int id10 = mallaI.Add(3);
                int id11 = mallaI.Add(0);
                int id12 = mallaI.Add(3);
                int id13 = mallaI.Add(3);
                int id14 = mallaI.Add(1);
                int id15 = mallaI.Add(0);

                SubDMesh sdm = new SubDMesh();

                // Asignamos al SubDMesh las propiedades por defecto del dibujo.
                sdm.SetDatabaseDefaults();
                // Creamos un SubDMesh a partir de los puntos y los índices guardados en las variables mallaV y mallaI del tipo Point3dCollection y Int32Collection
                sdm.SetSubDMesh(mallaV, mallaI, 0);

                // Convertimos el SubDMesh en una superficie.
                Autodesk.AutoCAD.DatabaseServices.Surface s = sdm.ConvertToSurface(false, false);
                s.SetDatabaseDefaults();

                // Liberamos la superficie de los isocontornos que lo acompañan.
                s.UIsoLineDensity = 0;
                s.VIsoLineDensity = 0;

                // Añadimos la superficie a la base de datos.
                ObjectId obId = EntityWriter.AddToCurrentSpace(s, tr.bdatos, tr.trans);

                // Only the mesh is disposed here. It is never added to the database and serves
                // only to produce the surface.
                sdm.Dispose();

                tr.Completar();
            }

            catch (Autodesk.AutoCAD.Runtime.Exception er)
            {
                Interfaz.MostrarEnLíneaComando(Cadenas.Error + er.Message);
            }
        }
        finally
        {
            tr?.Dispose();
        }
    }

    // Añade al dibujo el poliedro como sólido obtenido recortando una caja.
    private void DrawSolid(double paso, double dRad, double lado, List<Point3d> caras, 
        double gradosgiro)
    {
        Transacción tr = new Transacción();
        try
        {
            tr.Iniciar();
            // Creamos una caja y la recortamos con los planos que definen
            // las caras del poliedro.
            try
            {
                // Obtenemos el punto de apoyo del poliedro en el SCP.
                Point3d pptos0 = BDatos.SCUenSCP(last);

                // Creamos la caja y nos aseguramos de que esté alineada correctamente.
                Solid3d emba = new Solid3d();
                emba.RecordHistory = false;
                emba.CreateBox(paso, dRad, lado);

                // This offset puts the point (-paso/6, 0, -lado/2) of the centred box onto the
                // base point.
                Point3d ptopoli = new Point3d((paso / -6.0), 0, ((lado / 2.0) * -1));
                Vector3d Vecto01 = ptopoli.GetVectorTo(pptos0);
                Matrix3d MatDesp = Matrix3d.Displacement(Vecto01);
                emba.TransformBy(MatDesp);

                // Creamos las caras por recorte
                Plane pla001 = new Plane(caras[0], caras[1], caras[2]);
                // Each slice cuts the box with the plane through the apex and one base edge. The
                // order of the points decides which side of the plane is kept.
                Solid3d cuatr001 = emba.Slice(pla001, false);
                Plane pla002 = new Plane(caras[0], caras[2], caras[3]);
                Solid3d cuatr002 = emba.Slice(pla002, false);
                Plane pla003 = new Plane(caras[0], caras[3], caras[1]);
                Solid3d cuatr003 = emba.Slice(pla003, false);

                // Colocamos y giramos el sólido igual que los vértices
                if (cOrientación != Cadenas.ApoyoCara)
                {
                    // The same moves made to the vertices are repeated here, in the same order:
                    // translate, rotate 330 degrees about Z, then tilt by gradosgiro about X.
                    Vecto01 = Geometría.PuntoMedio(caras[1], caras[3]).GetVectorTo(pptos0);
                    MatDesp = Matrix3d.Displacement(Vecto01);
                    emba.TransformBy(MatDesp);
                        
                    double deggir = Geometría.GradosEnRadianes(330);
                    Vector3d ejeWCS = Geometría.kEjeZ;
                    MatDesp = Matrix3d.Rotation(deggir, ejeWCS, pptos0);
                    emba.TransformBy(MatDesp);
                    
                    ejeWCS = Geometría.kEjeX;
                    MatDesp = Matrix3d.Rotation(gradosgiro, ejeWCS, pptos0);
                    emba.TransformBy(MatDesp);
                }

                // Giramos el sólido el ángulo elegido por el usuario
                MatDesp = Matrix3d.Rotation(dGiro, Geometría.kEjeZ, pptos0);
                emba.TransformBy(MatDesp);

                // This conversion must come after every rotation, since all the rotations above
                // are expressed in user coordinates.
                BDatos.TransformarEnSCU(emba, tr.bdatos);
                    
                // Añadimos el sólido al espacio activo para que quede dibujado en la pantalla
                ObjectId currId = EntityWriter.AddToCurrentSpace(emba, tr.bdatos, tr.trans);

                tr.Completar();
            }

            catch (Autodesk.AutoCAD.Runtime.Exception er)
            {
                Interfaz.MostrarEnLíneaComando(Cadenas.Error + er.Message);
            }
        }
        finally
        {
            tr?.Dispose();
        }
    }
}
