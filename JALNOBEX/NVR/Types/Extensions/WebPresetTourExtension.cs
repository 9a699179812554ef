/*
 * Converts PTZ preset tours to and from the web API shape. ToWebApiType keeps only tour spots
 * whose detail is a preset token or the home position, and it copies the recurring time from the
 * starting condition. ToCommonType rebuilds the spots from the web presets and always sets the
 * direction to Forward. Spots of other detail kinds, and any direction other than Forward, are
 * lost on a round trip.
 */
using System.Collections.Generic;
using System.Linq;

using JALNOBEX.NVR.Types.Extensions;

namespace JALNOBEX.NVR.Types.Extensions
{
    public static class WebPresetTourExtension
    {
        public static WebPresetTour[] ToWebApiType(
            this PresetTour[] tours)
        {
            // A null array gives null, while a null element becomes an empty WebPresetTour through
            // the single-tour overload.
            if (tours == null)
            {
                return null;
            }

            var outer = new List<WebPresetTour>();

            foreach (var t in tours)
            {
                outer.Add(t.ToWebApiType());
            }

            return outer.ToArray();
        }

        public static WebPresetTour ToWebApiType(
            this PresetTour tour)
        {
            if (tour == null)
            {
                // A null tour gives an empty object rather than null, so array results never hold
                // null entries.
                return new WebPresetTour();
            }

            var wTour = new WebPresetTour()
            {
                AutoStart = tour.AutoStart,
                Name = tour.Name,
                Token = tour.Token,
                Presets = new List<WebTourSpot>()
            };

            if (tour.TourSpots != null)
            {
                foreach (var spot in tour.TourSpots)
                {
                    // A null spot element throws NullReferenceException, and a spot with no detail
                    // is dropped.
                    if (spot.PresetDetail != null)
                    {
                        var wts = new WebTourSpot()
                        {
                            Speed = spot.Speed,
                            StayTime = spot.StayTime
                        };

                        // Example: spots holding token "P1", then home, then a null detail give
                        // two presets. The first has Token "P1"; the second has IsHome true and no
                        // token.
                        if (spot.PresetDetail is PTZPresetTourPresetDetailPresetToken)
                        {
                            wts.Token = ((PTZPresetTourPresetDetailPresetToken)spot.PresetDetail).Item;
                            wTour.Presets.Add(wts);
                        }
                        else if (spot.PresetDetail is PTZPresetTourPresetDetailHome)
                        {
                            wts.IsHome = true;
                            wTour.Presets.Add(wts);
                        }
                    }
                }
            }

            // Without a starting condition, RecurringTime keeps its default.
            if (tour.StartingCondition != null)
            {
                wTour.RecurringTime = tour.StartingCondition.RecurringTime;
            }

            return wTour;
        }

        public static PresetTour ToCommonType(
            this WebPresetTour tour)
        {
            // tour and its Presets list must both be non-null, or this throws
            // NullReferenceException.
            var pTour = new PresetTour()
            {
                AutoStart = tour.AutoStart,
                Name = tour.Name,
                Token = tour.Token,
                StartingCondition = new PTZPresetTourStartingCondition()
                {
                    Direction = PTZPresetTourDirection.Forward,
                    RecurringTime = tour.RecurringTime
                }
            };

            var tourSpots = new List<PTZPresetTourSpot>();

            foreach (var preset in tour.Presets)
            {
                var spot = new PTZPresetTourSpot()
                {
                    Speed = preset.Speed,
                    StayTime = preset.StayTime,
                    PresetDetail =
                      preset.IsHome
                        ? new PTZPresetTourPresetDetailHome() { Item = true } as IPTZPresetTourPresetDetail
                        : new PTZPresetTourPresetDetailPresetToken() { Item = preset.Token } as IPTZPresetTourPresetDetail
                };

                tourSpots.Add(spot);
            }

            pTour.TourSpots = tourSpots.ToArray();

            return pTour;
        }
    }
}
