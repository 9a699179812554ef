/*
 * Reads the system-info record and converts it to the application model, adding the system's
 * unique id from a separate file, and works out which kind of server is running. The static
 * constructor registers the AutoMapper maps between the entity and the model once, before any
 * member of the class runs.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types.Discovery;
using JALNOBEX.NVR.Types;
using System.Threading.Tasks;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBSystemInfo : DB
    {
        static DBSystemInfo()
        {
            CreateMapping();
        }

        private static void CreateMapping()
        {
            Mapper.CreateMap<JALNOBEX.Application.SystemInfo, SystemInfo>()
                .ForMember(dest => dest.Version, opt => opt.MapFrom(src => src.DBVersion.ToString()))
                .ForMember(dest => dest.SystemVersion, opt => opt.MapFrom(src => src.SystemVersion.ToString()));
            Mapper.CreateMap<SystemInfo, JALNOBEX.Application.SystemInfo>()
                .ForMember(dest => dest.DBVersion, opt => opt.MapFrom(src => new Version(src.Version)))
                .ForMember(dest => dest.SystemVersion, opt => opt.MapFrom(src => new Version(src.SystemVersion)));
        }

        public async Task<JALNOBEX.Application.SystemInfo> GetSystemInfo()
        {
            JALNOBEX.Application.SystemInfo res = null;
            using (var context = NvrDatabaseContext.Get())
            {
                // Only the first row is read; an empty table is an error.
                var nfo = await context.Entities.SystemInfo.FirstOrDefaultAsync();
                if (nfo == null)
                    throw new KeyNotFoundException("SystemInfo record missing");
                res = Mapper.Map<JALNOBEX.Application.SystemInfo>(nfo);
            }
            // Set after the context is disposed; the unique id comes from the SystemInfoFile
            // instance, not from the database.
            res.SystemUniqueId = TenantInstance<SystemInfoFile>.Instance.Get().SystemUniqueId;
            return res;
        }

        public static DiscoveryDeviceType GetServerType()
        {
            // The gateway flag defaults to false when the setting is absent, and redundancy
            // depends only on whether the redundancy file exists.
            bool isGateway = JALNOBEX.Configurations.Configuration.Get<bool>("Configuration/NVR/IsGateway",false);
            bool isRedundant = TenantInstance<RedundancyFile>.Instance.Exists();
            // Both roles together are rejected with an error; otherwise the checks return gateway,
            // then redundant, then a plain NVR.
            if (isGateway && isRedundant)
                throw ErrorException.NVRModelNameMismatch("127.0.0.1", 80, "ValnebexNet Gateway & Redundant");
            
            if (isGateway)
                return DiscoveryDeviceType.ValnebexNetGateway;
            
            if (isRedundant)
                return DiscoveryDeviceType.RNVR;
            
            return DiscoveryDeviceType.NVR;
        }
    }
}
