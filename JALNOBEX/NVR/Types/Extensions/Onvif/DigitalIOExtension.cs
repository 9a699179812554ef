/*
 * Converts digital inputs and relay outputs in both directions between the ONVIF contract types
 * and the program's common DigitalInput and Relay models. Every converter returns null for null
 * input. The ToOnvif variants take setIdAsToken, which chooses whether the contract token is the
 * common object's Id as text or its stored Token. Idle state and mode are mapped field by field,
 * and the relay delay passes through TimeSpanConvertor in both directions.
 */
using System;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class DigitalIOExtension
    {
        public static DigitalInput ToCommon(JALNOBEX.Onvif.Contract.Types.DigitalInput input)
        {
            // An unspecified idle state becomes IOIdleState.None. When it is specified, closed
            // maps to Closed and any other value maps to Open.
            if (input == null)
                return null;

            var result =
                new DigitalInput
                {
                    Token = input.token,
                    Type = DigitalIOType.DigitalInput,
                    IdleState =
                        input.IdleStateSpecified
                            ? (input.IdleState == DigitalIdleState.closed ? IOIdleState.Closed : IOIdleState.Open)
                            : IOIdleState.None
                };
            return result;
        }

        public static JALNOBEX.Onvif.Contract.Types.DigitalInput ToOnvif(DigitalInput input, bool setIdAsToken)
        {
            if (input == null)
                return null;

            var result =
                new JALNOBEX.Onvif.Contract.Types.DigitalInput
                {
                    token = setIdAsToken ? input.Id.ToString() : input.Token
                };
            // None means there is no idle state, so IdleStateSpecified is left unset and the
            // private ToOnvif is called only for Open or Closed.
            if (input.IdleState != IOIdleState.None)
            {
                result.IdleStateSpecified = true;
                result.IdleState = ToOnvif(input.IdleState);
            }

            return result;
        }

        private static DigitalIdleState ToOnvif(IOIdleState inputIdleState)
        {
            // Only Open and Closed are mapped, and None or an undefined value throws
            // ArgumentOutOfRangeException. The None check in the caller keeps None from reaching
            // this point.
            switch (inputIdleState)
            {
                case IOIdleState.Open:
                    return DigitalIdleState.open;
                case IOIdleState.Closed:
                    return DigitalIdleState.closed;
                default:
                    throw new ArgumentOutOfRangeException(nameof(inputIdleState), inputIdleState, null);
            }
        }

        public static Relay RelayToCommon(this JALNOBEX.Onvif.Contract.Types.RelayOutput relay)
        {
            if (relay == null)
                return null;

            var result =
                new Relay
                {
                    Token = relay.token,
                    Type = DigitalIOType.Relay
                };

            result.Settings = new IOSettings();
            // Settings is always created, so every returned Relay has non-null Settings. The delay
            // is read from the contract's DelayTime text with a zero TimeSpan passed as the
            // default, and any mode other than Monostable becomes Bistable.
            if (relay.Properties != null)
            {
                result.Settings.Delay = TimeSpanConvertor.TryISOToTimeSpan(relay.Properties.DelayTime, TimeSpan.FromSeconds(0.0));
                // closed maps to Closed and open maps to Open. ToOnvif reverses this exactly.
                result.Settings.IdleState = relay.Properties.IdleState == RelayIdleState.closed ? IOIdleState.Closed : IOIdleState.Open;
                result.Settings.Mode = relay.Properties.Mode == RelayMode.Monostable ? DigitalIOMode.Monostable : DigitalIOMode.Bistable;
            }
            else
            {
                // When no properties are present, the defaults are zero delay, Open and
                // Bistable.
                result.Settings.Delay = TimeSpan.FromSeconds(0.0);
                result.Settings.IdleState = IOIdleState.Open;
                result.Settings.Mode = DigitalIOMode.Bistable;
            }

            return result;
        }

        public static RelayOutput ToOnvif(this Relay relay, bool setIdAsToken)
        {
            if (relay == null)
                return null;

            // Settings is read without a null check, so the relay must carry Settings, as every
            // Relay built by RelayToCommon does. Delay is formatted back to text through
            // ToISOTimeFormat, and any idle state other than Open, including None, becomes closed.
            var result =
                new RelayOutput
                {
                    token = setIdAsToken ? relay.Id.ToString() : relay.Token,
                    Properties = new RelayOutputSettings()
                    {
                        DelayTime = TimeSpanConvertor.ToISOTimeFormat(relay.Settings.Delay),
                        IdleState = relay.Settings.IdleState == IOIdleState.Open ? RelayIdleState.open : RelayIdleState.closed,
                        Mode = relay.Settings.Mode == DigitalIOMode.Monostable ? RelayMode.Monostable : RelayMode.Bistable,
                    },

                };
            return result;
        }

        public static RelayOutput RelayToMediaOnvif(this Relay relay, bool setIdAsToken)
        {
            if (relay == null)
                return null;

            // Builds a RelayOutput with the same token choice and the same properties as ToOnvif,
            // field for field.
            var result =
                new RelayOutput
                {
                    token = setIdAsToken ? relay.Id.ToString() : relay.Token,
                    Properties = new RelayOutputSettings()
                    {
                        DelayTime = TimeSpanConvertor.ToISOTimeFormat(relay.Settings.Delay),
                        IdleState = relay.Settings.IdleState == IOIdleState.Open ? RelayIdleState.open : RelayIdleState.closed,
                        Mode = relay.Settings.Mode == DigitalIOMode.Monostable ? RelayMode.Monostable : RelayMode.Bistable,
                    },

                };
            return result;
        }
    }
}
