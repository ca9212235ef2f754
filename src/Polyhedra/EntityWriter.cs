/*
 * Appends new entities to the current space of the given database and registers each with the
 * caller's transaction, returning their ids. The collection overload adds the entities one at a
 * time through the single-entity overload. The transaction must still be open, and the caller
 * decides whether to commit it.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace Polyhedra
{
    /// <summary>
    /// Adds new entities to the current space of the drawing, inside the caller's transaction.
    /// </summary>
    internal static class EntityWriter
    {
        public static ObjectId AddToCurrentSpace(Entity entity, Database database, Transaction transaction)
        {
            BlockTableRecord space = (BlockTableRecord)transaction.GetObject(database.CurrentSpaceId, OpenMode.ForWrite);
            ObjectId id = space.AppendEntity(entity);
            // Registering the entity hands it to the transaction, so it is committed or dropped
            // along with the transaction.
            transaction.AddNewlyCreatedDBObject(entity, true);
            return id;
        }

        public static ObjectIdCollection AddToCurrentSpace(DBObjectCollection entities, Database database, Transaction transaction)
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            // The foreach casts each item to Entity, so an item that is not an Entity throws
            // InvalidCastException.
            foreach (Entity entity in entities)
            {
                ids.Add(AddToCurrentSpace(entity, database, transaction));
            }
            return ids;
        }
    }
}
