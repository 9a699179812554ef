/*
 * Converts pan-tilt-zoom motion values between the NVR command and vector types and the Onvif
 * contract types, in both directions. Outbound, a command's Speed or Distance vector is rebuilt as
 * a contract PTZSpeed or PTZVector by converting its PanTilt and Zoom parts separately through the
 * Vector2D and Vector1D overloads. Inbound, contract vectors come back the same way through the
 * ToCommonType overloads. Every method returns null for a null input, so a missing part stays null
 * instead of throwing.
 */
using System;
using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class PTZCommandExtension
    {

        /// <summary>
        /// A null command and a null Speed both give null through the ?. chain; otherwise the NVR
        /// speed vector goes to the private ToSpeed overload below.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.PTZSpeed ToSpeed(this PtzBaseCommand command, String space)
        {
            var generic = command?.Speed;

            return generic?.ToSpeed(space);
        }

        /// <summary>
        /// Relative moves carry a distance rather than a speed, so the result is a contract
        /// position vector built by _ToOnvif.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.PTZVector ToPosition(this PtzRelativeCommand command, String space)
        {
            var generic = command?.Distance;

            return generic?._ToOnvif(space);
        }  

        /// <summary>
        /// Same shape as _ToOnvif, but the target is the contract PTZSpeed; a vector with only Zoom
        /// set gives a speed whose PanTilt is null.
        /// </summary>
        private static JALNOBEX.Onvif.Contract.Types.PTZSpeed ToSpeed(this PTZVector ptzItem, String space)
        {
            return ptzItem == null ? null : new JALNOBEX.Onvif.Contract.Types.PTZSpeed
            {
                PanTilt = ptzItem.PanTilt.ToOnvif(space),
                Zoom = ptzItem.Zoom.ToOnvif(space)
            };
        }

        public static JALNOBEX.Onvif.Contract.Types.PTZVector _ToOnvif(this PTZVector vector, String space = null)
        {
            return vector == null ? null : new JALNOBEX.Onvif.Contract.Types.PTZVector
            {
                PanTilt = vector.PanTilt.ToOnvif(space),
                Zoom = vector.Zoom.ToOnvif(space)
            };
        }

        public static JALNOBEX.Onvif.Contract.Types.Vector2D ToOnvif(this Vector2D vector, String space = null)
        {
            if (vector == null) return null;

            return new JALNOBEX.Onvif.Contract.Types.Vector2D
            {
                x = vector.X,
                y = vector.Y
            };
        }

        public static JALNOBEX.Onvif.Contract.Types.Vector1D ToOnvif(this Vector1D vector, String space = null)
        {
            if (vector == null) return null;

            return new JALNOBEX.Onvif.Contract.Types.Vector1D
            {
                x = vector.X
            };
        }

        /// <summary>
        /// Wraps the converted speed as the Speed of a new PtzContinuesCommand, so a contract speed
        /// becomes an NVR continuous-move command with nothing else set.
        /// </summary>
        public static PtzContinuesCommand ToPtzGenericCommand(this JALNOBEX.Onvif.Contract.Types.PTZSpeed vector)
        {
            if (vector == null) return null;

            return new PtzContinuesCommand
            {
                Speed = new PTZVector
                {
                    PanTilt = vector.PanTilt.ToCommonType(),
                    Zoom = vector.Zoom.ToCommonType()
                }
            };
        }

        public static PTZVector ToCommonType(this JALNOBEX.Onvif.Contract.Types.PTZSpeed vector)
        {
            if (vector == null) return null;

            return new PTZVector
            {
                PanTilt = vector.PanTilt.ToCommonType(),
                Zoom = vector.Zoom.ToCommonType()
            };
        }

        public static PTZVector ToCommonType(this JALNOBEX.Onvif.Contract.Types.PTZVector vector)
        {
            if (vector == null) return null;

            return new PTZVector
            {
                PanTilt = vector.PanTilt.ToCommonType(),
                Zoom = vector.Zoom.ToCommonType()
            };
        }

        /// <summary>
        /// Copies lower-case x and y into X and Y; for example x = 0.5, y = -0.2 gives X = 0.5, Y =
        /// -0.2.
        /// </summary>
        public static Vector2D ToCommonType(this JALNOBEX.Onvif.Contract.Types.Vector2D vector)
        {
            if (vector == null) return null;

            return new Vector2D
            {
                X = vector.x,
                Y = vector.y
            };
        }

        public static Vector1D ToCommonType(this JALNOBEX.Onvif.Contract.Types.Vector1D vector)
        {
            if (vector == null) return null;

            return new Vector1D
            {
                X = vector.x
            };
        }
    }

}
