/*
 * Converts preset tours and their nested parts between the common types and the contract types, in
 * both directions. A tour mapper hands its starting condition, status and spots to the matching
 * mappers here. Spots in turn map their preset detail, and status and condition use the enum
 * mappers for state and direction. Null objects and null arrays map to null. The enum mappers
 * throw NotImplementedException for values outside their cases. Optional contract fields travel as
 * a value plus a Specified flag, which becomes a nullable value on the common side and back.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.Common;
using Contract = JALNOBEX.Onvif.Contract;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class PresetTourExtension
    {
        /// <summary>
        /// A null array gives null, not an empty array. Order and length are kept, and a null
        /// element becomes a null entry, since the element mapper is a static extension that
        /// returns null for a null receiver.
        /// </summary>
        public static Contract.Types.PresetTour[] ToOnvif(this PresetTour[] tours)
        {
            if(tours == null) return null;

            List<Contract.Types.PresetTour> listTours = new List<Contract.Types.PresetTour>();

            foreach (PresetTour tour in tours)
            {
                listTours.Add(tour.ToOnvif());
            }

            return listTours.ToArray();
        }

        /// <summary>
        /// The common Token lands in the contract's lower-case token field. Each nested part is
        /// converted by its own mapper, so null nested parts stay null.
        /// </summary>
        public static Contract.Types.PresetTour ToOnvif(this PresetTour tour)
        {
            if (tour == null) return null;

            return new JALNOBEX.Onvif.Contract.Types.PresetTour
            {
                AutoStart = tour.AutoStart,
                Name = tour.Name,
                StartingCondition = tour.StartingCondition.ToOnvif(),
                Status = tour.Status.ToOnvif(),
                token = tour.Token,
                TourSpot = tour.TourSpots.ToOnvif()
            };
        }

        /// <summary>
        /// The current spot goes through the spot mapper, so a status without a current spot maps
        /// with a null CurrentTourSpot.
        /// </summary>
        public static Contract.Types.PTZPresetTourStatus ToOnvif(this PTZPresetTourStatus status)
        {
            if (status == null)
                return null;

            return new JALNOBEX.Onvif.Contract.Types.PTZPresetTourStatus
            {
                State = status.State.ToOnvif(),
                CurrentTourSpot = status.CurrentTourSpot.ToOnvif()
            };
        }

        /// <summary>
        /// Same shape as the tour array mapper: null in gives null out, and null elements give null
        /// entries.
        /// </summary>
        public static Contract.Types.PTZPresetTourSpot[] ToOnvif(this PTZPresetTourSpot[] spots)
        {
            if (spots == null)
                return null;

            List<Contract.Types.PTZPresetTourSpot> listTours = new List<Contract.Types.PTZPresetTourSpot>();

            foreach (PTZPresetTourSpot spot in spots)
            {
                listTours.Add(spot.ToOnvif());
            }

            return listTours.ToArray();
        }

        /// <summary>
        /// Speed is rebuilt only when the source has one. Its pan/tilt and zoom parts are passed to
        /// their own converters. StayTime is copied as is.
        /// </summary>
        public static Contract.Types.PTZPresetTourSpot ToOnvif(this PTZPresetTourSpot spot)
        {
            if (spot == null)
                return null;

            return new JALNOBEX.Onvif.Contract.Types.PTZPresetTourSpot
            {
                PresetDetail = spot.PresetDetail.ToOnvif(),
                Speed = spot.Speed != null ? new JALNOBEX.Onvif.Contract.Types.PTZSpeed()
                {
                    PanTilt = spot.Speed.PanTilt.ToOnvif(),
                    Zoom =  spot.Speed.Zoom.ToOnvif()
                } : null,
                StayTime = spot.StayTime
            };
        }

        /// <summary>
        /// The concrete type is tested in a fixed order: home, preset token, position. The first
        /// match fills exactly one field. An implementation matching none of them yields an empty
        /// detail object, not null.
        /// </summary>
        public static Contract.Types.PTZPresetTourPresetDetail ToOnvif(this IPTZPresetTourPresetDetail detail)
        {
            if (detail == null) return null;

            Contract.Types.PTZPresetTourPresetDetail detailOnvif = new JALNOBEX.Onvif.Contract.Types.PTZPresetTourPresetDetail();
            if (detail is PTZPresetTourPresetDetailHome)
            {
                detailOnvif.Home = (detail as PTZPresetTourPresetDetailHome).Item;
                // Setting HomeSpecified makes the Home value count on the contract side even when
                // Item is false.
                detailOnvif.HomeSpecified = true;
            }
            else if (detail is PTZPresetTourPresetDetailPresetToken)
                detailOnvif.PresetToken = (detail as PTZPresetTourPresetDetailPresetToken).Item;
            else if (detail is PTZPresetTourPresetDetailPTZPosition)
                detailOnvif.PTZPosition = PTZCommandExtension._ToOnvif((detail as PTZPresetTourPresetDetailPTZPosition).Item, null);

            return detailOnvif;
        }

        /// <summary>
        /// Maps the three known states by name. Any other value, such as an undefined cast integer,
        /// throws.
        /// </summary>
        public static Contract.Types.PTZPresetTourState ToOnvif(this PTZPresetTourState state)
        {
            switch (state)
            {
                case PTZPresetTourState.Idle:
                    return Contract.Types.PTZPresetTourState.Idle;
                case PTZPresetTourState.Touring:
                    return Contract.Types.PTZPresetTourState.Touring;
                case PTZPresetTourState.Paused:
                    return Contract.Types.PTZPresetTourState.Paused;
                default:
                    throw new NotImplementedException("PTZPresetTourState - ToOnvif, unknown value, value:" + state);
            }
        }

        public static Contract.Types.PTZPresetTourStartingCondition ToOnvif(this PTZPresetTourStartingCondition condition)
        {
            if (condition == null)
                return null;

            // A missing Direction sets DirectionSpecified false and puts Forward as a placeholder.
            // A missing RecurringTime likewise leaves 0 with its flag false. Example: Direction
            // null and RecurringTime 5 give DirectionSpecified false, Direction Forward,
            // RecurringTimeSpecified true and RecurringTime 5.
            return new JALNOBEX.Onvif.Contract.Types.PTZPresetTourStartingCondition
            {
                DirectionSpecified = condition.Direction != null,
                Direction = condition.Direction != null ? condition.Direction.Value.ToOnvif() : Contract.Types.PTZPresetTourDirection.Forward,
                RecurringDuration = condition.RecurringDuration,
                RecurringTimeSpecified = condition.RecurringTime != null,
                RecurringTime = condition.RecurringTime != null ? condition.RecurringTime.Value : 0
            };
        }

        /// <summary>
        /// Only Backward and Forward are handled; anything else throws.
        /// </summary>
        public static Contract.Types.PTZPresetTourDirection ToOnvif(this PTZPresetTourDirection direction)
        {
            switch (direction)
            {
                case PTZPresetTourDirection.Backward:
                    return Contract.Types.PTZPresetTourDirection.Backward;
                case PTZPresetTourDirection.Forward:
                    return Contract.Types.PTZPresetTourDirection.Forward;
                default:
                    throw new NotImplementedException("PTZPresetTourDirection - ToOnvif, unknown value, value:" + direction);
            }
        }

        /// <summary>
        /// Inverse of the tour array mapper. Null gives null, and null elements become null
        /// entries.
        /// </summary>
        public static PresetTour[] ToCommonType(this Contract.Types.PresetTour[] tours)
        {
            if (tours == null) return null;

            List<PresetTour> listTours = new List<PresetTour>();

            foreach (Contract.Types.PresetTour tour in tours)
            {
                listTours.Add(tour.ToCommonType());
            }

            return listTours.ToArray();
        }

        /// <summary>
        /// Mirrors the outgoing tour mapper, moving the contract token into Token and converting
        /// each nested part back.
        /// </summary>
        public static PresetTour ToCommonType(this Contract.Types.PresetTour tour)
        {
            if (tour == null) return null;

            return new PresetTour
            {
                AutoStart = tour.AutoStart,
                Name = tour.Name,
                StartingCondition = tour.StartingCondition.ToCommonType(),
                Status = tour.Status.ToCommonType(),
                Token = tour.token,
                TourSpots = tour.TourSpot.ToCommonType()
            };
        }

        /// <summary>
        /// The Specified flags decide whether a value or null is produced. The placeholders written
        /// by the outgoing mapper therefore round-trip to null rather than to Forward or 0.
        /// </summary>
        public static PTZPresetTourStartingCondition ToCommonType(this Contract.Types.PTZPresetTourStartingCondition condition)
        {
            if (condition == null)
                return null;

            return new PTZPresetTourStartingCondition
            {
                Direction = !condition.DirectionSpecified ? (PTZPresetTourDirection?) null : condition.Direction.ToCommonType(),
                RecurringDuration = condition.RecurringDuration,
                RecurringTime = !condition.RecurringTimeSpecified ? (int?) null : condition.RecurringTime
            };
        }

        public static PTZPresetTourDirection ToCommonType(this Contract.Types.PTZPresetTourDirection direction)
        {
            switch (direction)
            {
                case Contract.Types.PTZPresetTourDirection.Forward:
                    return PTZPresetTourDirection.Forward;
                case Contract.Types.PTZPresetTourDirection.Backward:
                    return PTZPresetTourDirection.Backward;
                default:
                    throw new NotImplementedException("PTZPresetTourDirection - ToCommonType, unknown value, value:" + direction);
            }
        }

        /// <summary>
        /// State goes through the enum mapper and the current spot through the spot mapper, so a
        /// null spot stays null.
        /// </summary>
        public static PTZPresetTourStatus ToCommonType(this Contract.Types.PTZPresetTourStatus status)
        {
            if (status == null)
                return null;

            return new PTZPresetTourStatus
            {
                State = status.State.ToCommonType(),
                CurrentTourSpot = status.CurrentTourSpot.ToCommonType()
            };
        }

        /// <summary>
        /// Contract states outside Idle, Touring and Paused throw instead of being mapped to a
        /// default.
        /// </summary>
        public static PTZPresetTourState ToCommonType(this Contract.Types.PTZPresetTourState state)
        {
            switch (state)
            {
                case Contract.Types.PTZPresetTourState.Idle:
                    return PTZPresetTourState.Idle;
                case Contract.Types.PTZPresetTourState.Touring:
                    return PTZPresetTourState.Touring;
                case Contract.Types.PTZPresetTourState.Paused:
                    return PTZPresetTourState.Paused;
                default:
                    throw new NotImplementedException("PTZPresetTourState - ToCommonType, unknown value, value:" + state);
            }
        }

        /// <summary>
        /// Speed conversion is left entirely to the speed type's own mapper; StayTime is copied
        /// unchanged.
        /// </summary>
        public static PTZPresetTourSpot ToCommonType(this Contract.Types.PTZPresetTourSpot spot)
        {
            if (spot == null)
                return null;

            return new PTZPresetTourSpot
            {
                PresetDetail = spot.PresetDetail.ToCommonType(),
                Speed = spot.Speed.ToCommonType(),
                StayTime = spot.StayTime
            };
        }

        /// <summary>
        /// Precedence is a home flag that is both specified and true, then a non-empty preset
        /// token, then a position. A specified but false Home does not count and falls through.
        /// Example: HomeSpecified true, Home false and PresetToken "P1" give a preset-token detail
        /// holding "P1". If nothing matches the result is null, unlike the outgoing mapper's empty
        /// object.
        /// </summary>
        public static IPTZPresetTourPresetDetail ToCommonType(this Contract.Types.PTZPresetTourPresetDetail detail)
        {
            if (detail == null)
                return null;

            IPTZPresetTourPresetDetail detailCommon = null;

            if (detail.HomeSpecified && detail.Home)
            {
                // Item is always true here because the condition required Home to be true.
                detailCommon = new PTZPresetTourPresetDetailHome {Item = detail.Home};
            }
            else if (!string.IsNullOrEmpty(detail.PresetToken))
            {
                detailCommon = new PTZPresetTourPresetDetailPresetToken {Item = detail.PresetToken};
            }
            else if (detail.PTZPosition != null)
            {
                detailCommon = new PTZPresetTourPresetDetailPTZPosition {Item = detail.PTZPosition.ToCommonType()};
            }

            return detailCommon;
        }

        /// <summary>
        /// Keeps array length and order, and null elements become null entries.
        /// </summary>
        public static PTZPresetTourSpot[] ToCommonType(this Contract.Types.PTZPresetTourSpot[] spots)
        {
            if (spots == null)
                return null;

            List<PTZPresetTourSpot> spotsCommon = new List<PTZPresetTourSpot>();

            foreach (Contract.Types.PTZPresetTourSpot spot in spots)
            {
                spotsCommon.Add(spot.ToCommonType());
            }

            return spotsCommon.ToArray();
        }
    }
}
