/*
 * Extension methods on the configuration context that insert, update or delete a single entity and
 * save at once, working through the underlying ObjectContext.
 */
using System;
using System.Linq;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public static class DBExtensions
    {
        public static object updateNsave(this NVRConfigurationEntities ldb, string entitySetName, object entity)
        {
            bool isNew;
            return updateNsave(ldb, entitySetName, entity, out isNew);
        }
        public static object updateNsave(this NVRConfigurationEntities ldb, string entitySetName, object entity, out bool isNew)
        {
            ObjectContext context = ((System.Data.Entity.Infrastructure.IObjectContextAdapter)ldb).ObjectContext;
            // If the entity's key is found, among tracked objects or in the store, its values are
            // copied onto the stored entity; otherwise the entity is added.
            isNew = !IsEntityExists(ldb, entitySetName, entity);
            if (isNew)
            {   // do insert
                context.AddObject(entitySetName, entity);
            }
            else
            {   // do update
                context.ApplyCurrentValues(entitySetName, entity);
            }
            ldb.SaveChanges();
            return entity;
        }

        public static bool IsEntityExists(this NVRConfigurationEntities ldb, string entitySetName, object entity)
        {
            ObjectContext context = ((System.Data.Entity.Infrastructure.IObjectContextAdapter)ldb).ObjectContext;
            EntityKey entityKey = context.CreateEntityKey(entitySetName, entity);
            bool result = false;
            object originalItem;
            if (entityKey.EntityKeyValues.Count() == 1)
            {   // for ordinary table with ID
                result = context.TryGetObjectByKey(entityKey, out originalItem); 
            }
            else
            {   // for link-tables (user-role)
                // For composite keys only the first key value is checked, and it must parse as an
                // int. A value of zero or below counts as new without a lookup, so a first key of
                // 0 leads to an insert.
                if(int.Parse(entityKey.EntityKeyValues.First().Value.ToString()) > 0)
                    result = context.TryGetObjectByKey(entityKey, out originalItem);
            }
            return result;
        }
        
        /// <summary>
        /// The entity has to be attached to this context, and the deletion is saved immediately.
        /// </summary>
        public static void deletedNsave(this NVRConfigurationEntities ldb, object entity)
        {
            ObjectContext context = ((System.Data.Entity.Infrastructure.IObjectContextAdapter)ldb).ObjectContext;
            context.DeleteObject(entity);
            context.SaveChanges();
        }
    }
}
