/*
 * Converts a video source between the NVR model and the ONVIF contract model, with each direction
 * returning null for null input.
 */
using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class VideoSourceExtension
    {
        /// <summary>
        /// The ONVIF token is the source Id rendered with ToString, and width and height are
        /// wrapped into a Resolution object.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.VideoSource ToOnvif(this JALNOBEX.NVR.Types.VideoSource source)
        {
            if (source != null)
            {
                return new JALNOBEX.Onvif.Contract.Types.VideoSource()
                {
                    Framerate = source.Framerate,
                    Resolution = new JALNOBEX.Onvif.Contract.Types.VideoResolution()
                    {
                        Height = source.Height,
                        Width = source.Width
                    },
                    token = source.Id.ToString()
                };
            }
            return null;
        }

        /// <summary>
        /// Token is copied as it stands and Id is not set. A missing Resolution yields a width and
        /// height of 0.
        /// </summary>
        public static JALNOBEX.NVR.Types.VideoSource ToCommonType(this JALNOBEX.Onvif.Contract.Types.VideoSource source)
        {
            if (source != null)
            {
                return new NVR.Types.VideoSource()
                {
                    Token = source.token,
                    Framerate = source.Framerate,
                    Width = source.Resolution != null ? source.Resolution.Width : 0,
                    Height = source.Resolution != null ? source.Resolution.Height : 0
                };
            }
            return null;
        }
    }
}
