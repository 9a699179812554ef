/*
 * Registers process-wide AutoMapper conversions between Guid, string and numeric types, and gives
 * derived data-access classes the current tenant and an id helper. The static constructor
 * registers the conversions, then runs the static initializer of each concrete DB subclass in this
 * assembly; each instance records the tenant from TenantLocator and registers the conversions
 * again.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using AutoMapper;
using JALNOBEX.Common;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public abstract class DB
    {
        /// <summary>
        /// Captured at construction, so an instance keeps the tenant current when it was created.
        /// </summary>
        protected Guid TenantId { get; private set; }

        static DB()
        {
            try
            {
                CreateMapping();

                ExecuteAllMappings();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // Rethrowing leaves DB's type initialization failed, so later use of DB or its
                // subclasses throws.
                throw;
            }

        }

        public DB()
        {
            TenantId = TenantLocator.TenantId;

            CreateMapping();
        }

        /// <summary>
        /// An empty source Id is replaced in place, so source and destination end up sharing one
        /// id.
        /// </summary>
        protected static void SetId(dynamic dest, dynamic src)
        {
            try
            {
                dynamic realSource = src;

                if (realSource.Id == Guid.Empty)
                {
                    realSource.Id = Guid.NewGuid();
                }

                dest.Id = realSource.Id.ToString();
            }
            catch
            {
                // Any binder failure, such as a missing Id member, surfaces as this generic
                // exception.
                throw new Exception($"DB.SetId - Failed to set Id property dynamically");
            }

        }

        private static void CreateMapping()
        {
            Mapper.CreateMap<Guid?, string>().ConvertUsing(g => g.ToSafeString());
            Mapper.CreateMap<Guid, string>().ConvertUsing(g => g.ToString());
            // Null or empty strings become Guid.Empty; other malformed text throws from
            // Guid.Parse.
            Mapper.CreateMap<string, Guid>().ConvertUsing(s => string.IsNullOrEmpty(s) ? Guid.Empty : Guid.Parse(s));
            Mapper.CreateMap<string, Guid?>().ConvertUsing(s => string.IsNullOrEmpty(s) ? (Guid?)null : Guid.Parse(s));

            Mapper.CreateMap<int, long>().ConvertUsing(i => Convert.ToInt64(i));
            // Values outside int range, e.g. 3000000000, throw OverflowException.
            Mapper.CreateMap<long, int>().ConvertUsing(l => Convert.ToInt32(l));

            Mapper.CreateMap<float, double>().ConvertUsing(f => Convert.ToDouble(f));
            Mapper.CreateMap<double, float>().ConvertUsing(d => Convert.ToSingle(d));
        }

        private static void ExecuteAllMappings()
        {
            // Subclass static initializers run here, once, instead of on first use.
            var types = Assembly.GetExecutingAssembly().GetTypes().Where(t => !t.IsAbstract && typeof(DB).IsAssignableFrom(t));
            foreach (var type in types)
            {
                // Forces static constructor execution
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            }
        }

    }
}
