using System;
using Autodesk.AutoCAD.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Poliedros
{
    /// <summary>
    /// Una transacción sobre el dibujo activo. Lo añadido en ella queda en el dibujo solo si se
    /// completa antes de Dispose.
    /// </summary>
    internal sealed class Transacción : IDisposable
    {
        public Database bdatos;
        public Transaction trans;

        public void Iniciar()
        {
            bdatos = Application.DocumentManager.MdiActiveDocument.Database;
            trans = bdatos.TransactionManager.StartTransaction();
        }

        public void Completar()
        {
            trans.Commit();
        }

        public void Dispose()
        {
            trans?.Dispose();
        }
    }
}
