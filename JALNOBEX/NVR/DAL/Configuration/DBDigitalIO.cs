/*
 * Reads and writes device relays, digital inputs and other digital IO points in the DigitalIO
 * table. It converts between the entity and the transport types with AutoMapper maps registered
 * once in the static constructor. The IO type is stored as a long, and the type filters compare
 * against DigitalIOType values cast the same way. Each public method opens and disposes its own
 * database context, except the GetDigitalIO overload that takes one. SetDeviceComponent and
 * GetConfig delegate to SetDigitalIO and GetDigitalIO to serve as the IDBBaseDeviceComponent for
 * digital IO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBDigitalIO : DB, IDBBaseDeviceComponent<Types.DigitalIO>
    {
        static DBDigitalIO()
        {
            CreateMapping();
        }

        /// <summary>
        /// The enum and the long column are converted explicitly in both directions. The extra maps
        /// to DigitalInput and Relay let query results be mapped straight into those transport
        /// types.
        /// </summary>
        private static void CreateMapping()
        {
            Mapper.CreateMap<Types.DigitalIO, DigitalIO>().ForMember(dest => dest.Type, 
                opt => opt.MapFrom(src => (long)src.Type));

            Mapper.CreateMap<DigitalIO, JALNOBEX.NVR.Types.DigitalIO>().ForMember(dest => dest.Type, 
                opt => opt.MapFrom(src => (Types.DigitalIOType)src.Type));

            Mapper.CreateMap<DigitalIO, Types.DigitalInput>().ForMember(dest => dest.Type,
                 opt => opt.MapFrom(src => (Types.DigitalIOType)src.Type));
            Mapper.CreateMap<DigitalIO, Types.Relay>().ForMember(dest => dest.Type,
                opt => opt.MapFrom(src => (Types.DigitalIOType)src.Type));
        }

        /// <summary>
        /// A devToken that is null or not a parsable Guid returns the relays of every device,
        /// unordered. A valid token is normalized with Guid.ToString, so an uppercase or braced
        /// token still matches the lowercase hyphenated DeviceId, and the results are ordered by
        /// Token. Returns an empty array, never null, when there are no relays.
        /// </summary>
        public Relay[] GetRelaysOuts(string devToken = null)
        {
            using (var ctx = NvrDatabaseContext.Get())
            {
                var db = ctx.Entities;
                Guid deviceOId;
                IQueryable<DigitalIO> relays;

                if (devToken != null && Guid.TryParse(devToken, out deviceOId))
                {                    
                    var deviceProId = deviceOId.ToString();
                    relays = from io in db.DigitalIO
                             where io.DeviceId == deviceProId && io.Type == (long)DigitalIOType.Relay
                             orderby io.Token
                             select io;
                }
                else
                {
                    relays = from io in db.DigitalIO
                             where io.Type == (long)DigitalIOType.Relay
                             select io;
                }
                var outs = new List<JALNOBEX.NVR.Types.Relay>();              
                if (!relays.Any())
                    return outs.ToArray();
                // Each row is converted with the DigitalIO-to-Relay map registered in
                // CreateMapping.
                foreach (var dio in relays)
                {
                    outs.Add(Mapper.Map<Relay>(dio));
                }
                return outs.ToArray();
            }
        }

        /// <summary>
        /// Returns null when the id is absent or belongs to an IO point whose type is not Relay.
        /// </summary>
        public Relay GetRelayOut(Guid relayId)
        {
            using (var ctx = NvrDatabaseContext.Get())
            {
                var db = ctx.Entities;
                var propId = relayId.ToString();
                var outs = from io in db.DigitalIO
                        where io.Type == (long)DigitalIOType.Relay && io.Id == propId
                        select io;
                if (!outs.Any())
                    return null;
                return Mapper.Map<Relay>(outs.First());
            }
        }

        /// <summary>
        /// Follows the same devToken rules as GetRelaysOuts, but returns null rather than an empty
        /// array when no inputs match.
        /// </summary>
        public JALNOBEX.NVR.Types.DigitalInput[] GetDigitalInputs(string devToken = null)
        {
            using (var ctx = NvrDatabaseContext.Get())
            {
                var db = ctx.Entities;
                Guid deviceOId;
                IQueryable<DigitalIO> digitalInputs;

                if (devToken != null && Guid.TryParse(devToken, out deviceOId))
                {
                    var deviceProId = deviceOId.ToString();
                    digitalInputs = from io in db.DigitalIO
                             where io.DeviceId == deviceProId && io.Type == (long)DigitalIOType.DigitalInput
                             orderby io.Token
                             select io;
                }
                else
                {
                    digitalInputs = from io in db.DigitalIO
                             where io.Type == (long)DigitalIOType.DigitalInput
                             select io;
                }
                if (!digitalInputs.Any())
                    return null;
                var inputs = new List<DigitalInput>();
                foreach (var dio in digitalInputs)
                {
                    inputs.Add(Mapper.Map<DigitalInput>(dio));
                }
                return inputs.ToArray();
            }
        }

        /// <summary>
        /// Returns points of every type, unordered, for one device, or for all devices when
        /// devToken is null or not a Guid. An empty array is returned when none exist.
        /// </summary>
        public JALNOBEX.NVR.Types.DigitalIO[] GetDigitalIOs(string devToken = null)
        {
            var ios = new List<JALNOBEX.NVR.Types.DigitalIO>();
            using (var ctx = NvrDatabaseContext.Get())
            {
                var db = ctx.Entities;
                Guid deviceOId;
                IQueryable<DigitalIO> digitalInputs;

                if (devToken != null && Guid.TryParse(devToken, out deviceOId))
                {
                    var deviceProId = deviceOId.ToString();
                    digitalInputs = from io in db.DigitalIO
                                    where io.DeviceId == deviceProId
                                    select io;
                }
                else
                {
                    digitalInputs = from io in db.DigitalIO
                                    select io;
                }
                if (!digitalInputs.Any())
                    return ios.ToArray();                
                foreach (var dio in digitalInputs)
                {
                    ios.Add(Mapper.Map<JALNOBEX.NVR.Types.DigitalIO>(dio));
                }
                return ios.ToArray();
            }
        }

        /// <summary>
        /// Maps the transport object to an entity and lets SetId from the base class fill the
        /// entity Id. It then inserts or updates by key and saves. Guid.Parse throws
        /// FormatException if the resulting Id is not a Guid string.
        /// </summary>
        public Guid SetDigitalIO(JALNOBEX.NVR.Types.DigitalIO io)
        {
            using (var ctx = NvrDatabaseContext.Get())
            {
                var db = ctx.Entities;
                DigitalIO digitalIO = Mapper.Map<DigitalIO>(io);
                SetId(digitalIO, io);
                db.updateNsave("DigitalIO", digitalIO);
                return Guid.Parse(digitalIO.Id);
            }
        }

        /// <summary>
        /// The argument is a device id, not an IO id, so every IO row of that device is removed.
        /// The Count check avoids opening a transaction when there is nothing to delete.
        /// </summary>
        public void DeleteDigitalIO(Guid deviceId)
        {
            using (var ctx = NvrDatabaseContext.Get())
            {
                var db = ctx.Entities;
                var propId = deviceId.ToString();
                var query = from io in db.DigitalIO
                             where io.DeviceId == propId
                             select io;
                if (query.Count() != 0)
                {
                    using (var transaction = ctx.BeginTransaction())
                    {
                        db.DigitalIO.RemoveRange(query);
                        db.SaveChanges();
                        transaction.Commit();
                    }
                }
            }
        }

        public Guid? SetDeviceComponent(Types.DigitalIO deviceComponent, Guid deviceId, bool isSynced)
        {
            // Writes the device id into the caller's object before saving, so the passed instance
            // is changed.
            deviceComponent.DeviceId = deviceId;
            return SetDigitalIO(deviceComponent);
        }

        public Types.DigitalIO GetConfig(Guid configId)
        {
            return GetDigitalIO(configId);
        }
        /// <summary>
        /// Works in the caller's context so it can run inside an existing unit of work. Returns
        /// null when the id is not found.
        /// </summary>
        public Types.DigitalIO GetDigitalIO(NVRConfigurationEntities db, Guid id)
        {
            var propId = id.ToString();
            var ios = from o in db.DigitalIO
                       where o.Id == propId
                       select o;
            if (!ios.Any())
                return null;
            return Mapper.Map<Types.DigitalIO>(ios.First());
        }
        public Types.DigitalIO GetDigitalIO(Guid id)
        {
            using (var ctx = NvrDatabaseContext.Get())
            {
                var db = ctx.Entities;
                return GetDigitalIO(db, id);
            }
        }
        public void SetConfigSyncState(Guid configId, bool IsSynced)
        {
        }
    }
}
