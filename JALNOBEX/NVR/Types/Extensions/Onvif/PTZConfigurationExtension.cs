/*
 * Maps a contract PTZ configuration to its NVR form, keeping only the configuration token and a
 * node that holds just NodeToken; null gives null.
 */
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class PTZConfigurationExtension
    {
        public static PTZConfiguration ToCommonType(this JALNOBEX.Onvif.Contract.Types.PTZConfiguration ptzConf)
        {
            return ptzConf == null ? null : new PTZConfiguration
            {
                ConfigToken = ptzConf.token,
                NodeConfig = new PTZNode
                {
                    Token = ptzConf.NodeToken,
                }
            };
        }

    }
}
