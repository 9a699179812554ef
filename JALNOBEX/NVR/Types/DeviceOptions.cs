/*
 * Stores one option record for a device, with ids as strings, a numeric version and option type,
 * and the option body as XML text.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.NVR.Types
{
    public class DeviceOptions
    {
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public long Version { get; set; }
        public long OptionType { get; set; }
        public string OptionXml { get; set; }
    }
}
