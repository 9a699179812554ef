/*
 * Converts the set of PTZ coordinate spaces a device reports between the Onvif contract and NVR
 * forms. There are eight space slots: absolute, continuous and relative for both pan-tilt and
 * zoom, plus the two speed spaces. Each slot passes through ConverterHellper with a
 * per-description converter, and the overload that runs depends on whether the argument is a
 * sequence or a single description. Space descriptions are copied field by field, with each X or Y
 * range rebuilt only when present. Pan-tilt speed uses the one-dimensional converters in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common.Types;
using Space1DDescription = JALNOBEX.NVR.Types.Space1DDescription;
using Space2DDescription = JALNOBEX.NVR.Types.Space2DDescription;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class PTZSpacesExtension
    {
        /// <summary>
        /// A null options object gives null. Otherwise each slot is converted on its own, so a
        /// device reporting only absolute spaces yields a result whose continuous, relative and
        /// speed slots are null.
        /// </summary>
        public static PTZSpaces ToCommonType(this JALNOBEX.Onvif.Contract.Types.PTZSpaces options)
        {
            if (options == null) return null;

            return new PTZSpaces
            {
                AbsolutePanTiltSpace = ConverterHellper(options.AbsolutePanTiltPositionSpace, ToCommonTypeSpace2D),
                AbsoluteZoomSpace = ConverterHellper(options.AbsoluteZoomPositionSpace, ToCommonTypeSpace1D),
                ContinuousPanTiltSpace = ConverterHellper(options.ContinuousPanTiltVelocitySpace, ToCommonTypeSpace2D),
                ContinuousZoomSpace = ConverterHellper(options.ContinuousZoomVelocitySpace, ToCommonTypeSpace1D),
                RelativePanTiltSpace = ConverterHellper(options.RelativePanTiltTranslationSpace, ToCommonTypeSpace2D),
                RelativeZoomSpace = ConverterHellper(options.RelativeZoomTranslationSpace, ToCommonTypeSpace1D),

                ZoomSpeedSpace = ConverterHellper(options.ZoomSpeedSpace, ToCommonTypeSpace1D),
                PanTiltSpeedSpace = ConverterHellper(options.PanTiltSpeedSpace, ToCommonTypeSpace1D)
            };
        }

        /// <summary>
        /// Used when the argument is a single value. A value equal to default(S), which is null for
        /// a reference type, gives null. Anything else is converted and wrapped as a one-element
        /// array, so one description becomes an array of length one.
        /// </summary>
        private static T[] ConverterHellper<T, S>(S onvifTypes, Func<S, T> func)
        {
            return EqualityComparer<S>.Default.Equals(onvifTypes, default(S)) ? null : new[] { func(onvifTypes) };
        }

        /// <summary>
        /// Used when the argument is a sequence. Only its first element is converted and the rest
        /// are dropped, so an array of three descriptions yields the first one alone. A null
        /// sequence gives default(T), and an empty one makes First throw InvalidOperationException.
        /// </summary>
        private static T ConverterHellper<T, S>(IEnumerable<S> onvifTypes, Func<S, T> func)
        {
            return onvifTypes != null ? func(onvifTypes.First()) : default(T);
        }

        /// <summary>
        /// A missing XRange or YRange stays null instead of becoming an empty range; URI is copied
        /// unchanged.
        /// </summary>
        private static Space2DDescription ToCommonTypeSpace2D(JALNOBEX.Onvif.Contract.Types.Space2DDescription contractSpace2DDescription)
        {
            if (contractSpace2DDescription == null) return null;

            return new Space2DDescription
            {
                URI = contractSpace2DDescription.URI,
                XRange = contractSpace2DDescription.XRange == null ? null : new FloatRange
                {
                    Max = contractSpace2DDescription.XRange.Max,
                    Min = contractSpace2DDescription.XRange.Min
                },
                YRange = contractSpace2DDescription.YRange == null ? null : new FloatRange
                {
                    Max = contractSpace2DDescription.YRange.Max,
                    Min = contractSpace2DDescription.YRange.Min
                }
            };
        }

        private static Space1DDescription ToCommonTypeSpace1D(JALNOBEX.Onvif.Contract.Types.Space1DDescription contractSpace1DDescription)
        {
            if (contractSpace1DDescription == null) return null;

            return new Space1DDescription
            {
                URI = contractSpace1DDescription.URI,
                XRange = contractSpace1DDescription.XRange == null ? null : new FloatRange
                {
                    Max = contractSpace1DDescription.XRange.Max,
                    Min = contractSpace1DDescription.XRange.Min
                },
            };
        }

        /// <summary>
        /// Mirror of ToCommonTypeSpace2D, producing contract FloatRange objects only for the ranges
        /// that are present.
        /// </summary>
        private static JALNOBEX.Onvif.Contract.Types.Space2DDescription ToOnvifSpace2D(Space2DDescription contractSpace2DDescription)
        {
            if (contractSpace2DDescription == null) return null;

            return new JALNOBEX.Onvif.Contract.Types.Space2DDescription
            {
                URI = contractSpace2DDescription.URI,
                XRange = contractSpace2DDescription.XRange == null ? null : new JALNOBEX.Onvif.Contract.Types.FloatRange
                {
                    Max = contractSpace2DDescription.XRange.Max,
                    Min = contractSpace2DDescription.XRange.Min
                },
                YRange = contractSpace2DDescription.YRange == null ? null : new JALNOBEX.Onvif.Contract.Types.FloatRange
                {
                    Max = contractSpace2DDescription.YRange.Max,
                    Min = contractSpace2DDescription.YRange.Min
                }
            };
        }

        private static JALNOBEX.Onvif.Contract.Types.Space1DDescription ToOnfivSpace1D(Space1DDescription contractSpace1DDescription)
        {
            if (contractSpace1DDescription == null) return null;

            return new JALNOBEX.Onvif.Contract.Types.Space1DDescription
            {
                URI = contractSpace1DDescription.URI,
                XRange = contractSpace1DDescription.XRange == null ? null : new JALNOBEX.Onvif.Contract.Types.FloatRange
                {
                    Max = contractSpace1DDescription.XRange.Max,
                    Min = contractSpace1DDescription.XRange.Min
                },
            };
        }

        /// <summary>
        /// Reverse of ToCommonType. When the NVR slots hold single descriptions, each is wrapped
        /// back into a one-element array, so a contract list of several spaces sent through
        /// ToCommonType and back keeps only its first entry.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.PTZSpaces ToOnvif(this PTZSpaces options)
        {
            if (options == null) return null;

            return new JALNOBEX.Onvif.Contract.Types.PTZSpaces
            {
                AbsolutePanTiltPositionSpace = ConverterHellper(options.AbsolutePanTiltSpace, ToOnvifSpace2D),
                AbsoluteZoomPositionSpace = ConverterHellper(options.AbsoluteZoomSpace, ToOnfivSpace1D),
                ContinuousPanTiltVelocitySpace = ConverterHellper(options.ContinuousPanTiltSpace, ToOnvifSpace2D),
                ContinuousZoomVelocitySpace = ConverterHellper(options.ContinuousZoomSpace, ToOnfivSpace1D),
                RelativePanTiltTranslationSpace = ConverterHellper(options.RelativePanTiltSpace, ToOnvifSpace2D),
                RelativeZoomTranslationSpace = ConverterHellper(options.RelativeZoomSpace, ToOnfivSpace1D),

                ZoomSpeedSpace = ConverterHellper(options.ZoomSpeedSpace, ToOnfivSpace1D),
                PanTiltSpeedSpace = ConverterHellper(options.PanTiltSpeedSpace, ToOnfivSpace1D)
            };
        }
    }
}
