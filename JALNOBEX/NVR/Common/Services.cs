/*
 * Per-tenant registry that maps each service to its URIs; it is filled through Add and read
 * through GetUri.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.Common;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Common
{
    /// <summary>
    /// Keep all services data.
    /// </summary>
    public class Services : TenantInstance<Services>
    {
        private Dictionary<ServiceEnum, ServiceData> services = new Dictionary<ServiceEnum, ServiceData>();

        public Services() : base ("NVR.Common.Services") { }

        public void Add(ServiceEnum serviceEnum, ServiceData serviceData)
        {
            // Dictionary.Add throws ArgumentException if the same service is added twice.
            services.Add(serviceEnum, serviceData);
        }

        public String GetUri(ServiceEnum serviceEnum, Boolean isSecure)
        {
            // A service that was never added throws KeyNotFoundException here. isSecure false
            // returns HttpUri, and true returns HttpsUri.
            ServiceData serviceData = services[serviceEnum];
            if (!isSecure)
                return serviceData.HttpUri;
            return serviceData.HttpsUri;
        }
    }
}
