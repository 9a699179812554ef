/*
 * Holds the HTTP and HTTPS URIs of one service.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Common
{
    public class ServiceData
    {
        public String HttpUri { get; set; }
        public String HttpsUri { get; set; }
    }
}
