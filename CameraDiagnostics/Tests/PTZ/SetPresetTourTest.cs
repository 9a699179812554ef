/*
 * Creates a preset tour on a PTZ device, fills it from the options the device reports and checks
 * that the device stores it. StartTest requires a PTZ address and a profile with a PTZ
 * configuration, asks the device for a new tour token, reads the tour options for that token,
 * builds a PresetTour with CreatTourSpots, sends it with ModifyPresetTour and reads it back by
 * token. The tour is removed afterwards only when the test was built with deleteTour set; any
 * failure along the way is caught and its message kept in Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Configurations.Config;

using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Extensions;

namespace CameraDiagnostics.Tests.PTZ
{
    [PresetTour]
    public class SetPresetTourTest : ITest
    {
        public string Name => "Create and Update Preset Tour";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }
        public PresetTour Tour { get; private set; }
        /// <summary>
        /// False with the parameterless constructor, so that form leaves the created tour on the
        /// device.
        /// </summary>
        private readonly bool deleteTour;

        public SetPresetTourTest()
        {

        }
        public SetPresetTourTest(bool deleteTour)
        {
            this.deleteTour = deleteTour;
        }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                if (String.IsNullOrEmpty(device.deviceHandler.DeviceProvider.GetPTZUri()))
                    throw new Exception("PTZ is not supported");

                var provider = device.GetPtzProvider();

                var data = await device.LoadDeviceData();
                var profile = data.Profiles.FirstOrDefault(x => x.PTZConfiguration != null);

                if (profile == null)
                    throw new Exception("There is no profile with PTZ configuration");

                var token = await provider.CreatePresetTour(profile.Token);

                // Without a token nothing can be read back, modified or removed, so the test stops
                // here.
                if (String.IsNullOrEmpty(token))
                    throw new Exception("CreatePresetTour failed devie didn't return token");

                var options = await provider.GetPresetTourOptions(profile.Token,token);

                if (options == null)
                    throw new Exception("GetPresetTourOptions failed devie didn't return any options");

                // Each option range is turned into a single value: the maximum recurring duration,
                // the maximum recurring time and the first allowed direction. With no starting
                // condition options the field stays null.
                Tour = new PresetTour()
                {
                    Name = "JalnobexTourTest",
                    Token = token,
                    AutoStart = options.AutoStart,
                    StartingCondition = options.StartingCondition!=null? new PTZPresetTourStartingCondition()
                    {
                       RecurringDuration = options.StartingCondition.RecurringDuration?.Max,
                       RecurringTime = options.StartingCondition.RecurringTime?.Max,
                       Direction = options.StartingCondition.Direction?.FirstOrDefault()
                    }:null,


                    TourSpots = CreatTourSpots(options)
                    
                };

                await provider.ModifyPresetTour(profile.Token, Tour);

                // Only presence is checked; the read-back tour is not compared field by field with
                // the one sent.
                var modified = await provider.GetPresetTour(profile.Token, Tour.Token);

                if (modified == null)
                    throw new Exception("Device didn't save tour");

                // Removal errors are swallowed so that cleanup cannot turn a saved tour into a
                // failed test.
                try
                {
                    if(deleteTour)
                        await provider.RemovePresetTour(profile.Token, Tour.Token);
                }
                catch (Exception)
                {
                }

                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            return Succeeded;
        }

        /// <summary>
        /// Builds at most two spots that share one speed vector and stay time: a home spot when the
        /// options allow home, and a spot for the first listed preset token. If neither applies,
        /// the array is empty.
        /// </summary>
        private PTZPresetTourSpot[] CreatTourSpots(PTZPresetTourOptions options)
        {
            if (options.PresetDetail == null)
                throw new Exception("No PresetDetail options");

            var spots = new List<PTZPresetTourSpot>();
            var ptz = new PTZVector();

            // Either range is enough; a missing one becomes 0, so an X maximum of 1 with no Y
            // range gives a pan-tilt of (1, 0).
            if (options.PresetDetail.PanTiltPositionSpace?.XRange != null ||
                options.PresetDetail.PanTiltPositionSpace?.YRange != null)
            {
                ptz.PanTilt = new Vector2D
                {
                    X = options.PresetDetail.PanTiltPositionSpace?.XRange?.Max ?? 0,
                    Y = options.PresetDetail.PanTiltPositionSpace?.YRange?.Max ?? 0
                };
            }

            if (options.PresetDetail.ZoomPositionSpace?.XRange != null)
            {
                ptz.Zoom = new Vector1D()
                {
                    X = options.PresetDetail.ZoomPositionSpace.XRange.Max,
                };

            }
            // The minimum allowed stay time, or null when the options give no stay time range.
            var stayTime = options.PresetDetail.StayTime?.Min;
            if(options.PresetDetail.Home)
                spots.Add(new PTZPresetTourSpot
                {
                   PresetDetail = new PTZPresetTourPresetDetailHome
                   {
                       Item = true,
                   },
                   Speed = ptz,
                    StayTime = stayTime
                });

            if (options.PresetDetail.PresetToken != null && options.PresetDetail.PresetToken.Any())
                spots.Add(new PTZPresetTourSpot
                {
                    Speed = ptz,
                    StayTime = stayTime,
                    PresetDetail = new PTZPresetTourPresetDetailPresetToken
                    {
                      Item  = options.PresetDetail.PresetToken.First(),
                    }

                });


            return spots.ToArray();
        }

        public string GetData()
        {
            return Tour.ToJson();
        }
    }
}
