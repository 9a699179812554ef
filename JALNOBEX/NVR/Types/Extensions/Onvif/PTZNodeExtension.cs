/*
 * Builds an NVR PTZ node from a contract node, returning null when the node or its token is null
 * or empty. Protocol holds the provider Guid as a string. The preset-tour limit is null unless
 * both Extension and SupportedPresetTour are present.
 */
using System;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class PTZNodeExtension
    {

        public static PTZNode ToCommonType(this JALNOBEX.Onvif.Contract.Types.PTZNode ptzNode, Guid providerId)
        {
            if (ptzNode == null) return null;

            if (String.IsNullOrEmpty(ptzNode.token)) return null;

            return new PTZNode
            {
                Name = ptzNode.Name,
                Token = ptzNode.token,
                Protocol = providerId.ToString(),

                AuxiliaryCommands = ptzNode.AuxiliaryCommands,

                FixedHomePosition = ptzNode.FixedHomePosition,
                HomeSupported = ptzNode.HomeSupported,
                MaximumNumberOfPresets = ptzNode.MaximumNumberOfPresets,
                MaximumNumberOfPresetTours = ptzNode.Extension?.SupportedPresetTour?.MaximumNumberOfPresetTours,
                SupportedPTZSpaces = PTZSpacesExtension.ToCommonType(ptzNode.SupportedPTZSpaces)
            };
        }

    }


}
