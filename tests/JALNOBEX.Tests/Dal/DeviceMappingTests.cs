/*
 * Maps a fully filled DeviceInfo to a Device entity and back, checking the conversions on the way:
 * Guids to text, the int port to long, enums and flag sets to their numbers, Secured to IsHttps,
 * and the user to a username and a password that is not stored as given but comes back unchanged.
 * A device with no user maps to empty credentials.
 */
using System;
using System.Runtime.CompilerServices;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.DAL.Configuration;
using Xunit;

namespace JALNOBEX.Tests.Dal
{
    /// <summary>
    /// The data layer's mapping of one device between the business type (DeviceInfo) and the
    /// database entity (Device), as DBDevice registers it.
    /// </summary>
    public class DeviceMappingTests
    {
        /// <summary>
        /// A class constructor runs only once per application domain, so calling this for each test
        /// adds no work after the first.
        /// </summary>
        public DeviceMappingTests()
        {
            // DB's static constructor registers the shared conversions and runs every data
            // class's static constructor, as the first use of the data layer does.
            RuntimeHelpers.RunClassConstructor(typeof(DB).TypeHandle);
        }

        /// <summary>
        /// Every field gets a value other than its default, so a field that the mapping drops shows
        /// up in the round trip.
        /// </summary>
        private static DeviceInfo NewDevice()
        {
            return new DeviceInfo
            {
                Id = Guid.NewGuid(),
                ProviderId = Guid.NewGuid(),
                SystemId = Guid.NewGuid(),
                VendorName = "Vendor",
                ModelName = "Model",
                Host = "192.0.2.10",
                Port = 8080,
                Secured = true,
                Status = DeviceStates.Online,
                EventMode = EventModes.PullPoint,
                MaxProfiles = 3,
                Properties = DeviceProperties.PixelSearchData | DeviceProperties.AuxSupported,
                PreferredServiceVersion = ServiceVersion.Media2,
                User = new User { Name = "admin", Password = "secret" }
            };
        }

        [Fact]
        public void DeviceInfoBecomesAnEntityWithNumbersForItsEnumsAndIdsAsText()
        {
            DeviceInfo info = NewDevice();

            Device entity = Mapper.Map<Device>(info);

            Assert.Equal(info.Id.ToString(), entity.Id);
            Assert.Equal(info.ProviderId.ToString(), entity.ProviderId);
            Assert.Equal(8080L, entity.Port);
            Assert.True(entity.IsHttps);
            Assert.Equal((long)DeviceStates.Online, entity.Status);
            Assert.Equal((long)EventModes.PullPoint, entity.EventMode);
            // The flag values stay combined in one number.
            Assert.Equal((long)(DeviceProperties.PixelSearchData | DeviceProperties.AuxSupported), entity.Properties);
            Assert.Equal((long)ServiceVersion.Media2, entity.PreferredServiceVersion);
            Assert.Equal("admin", entity.Username);
            // The stored password differs from the plain one; the round-trip test shows that
            // mapping back restores it.
            Assert.NotEqual("secret", entity.Password);
        }

        [Fact]
        public void EntityBecomesTheSameDeviceInfoAgain()
        {
            DeviceInfo info = NewDevice();

            // Mapping there and back must restore each field, the password included.
            DeviceInfo back = Mapper.Map<DeviceInfo>(Mapper.Map<Device>(info));

            Assert.Equal(info.Id, back.Id);
            Assert.Equal(info.ProviderId, back.ProviderId);
            Assert.Equal(info.Host, back.Host);
            Assert.Equal(info.Port, back.Port);
            Assert.Equal(info.Secured, back.Secured);
            Assert.Equal(info.Status, back.Status);
            Assert.Equal(info.EventMode, back.EventMode);
            Assert.Equal(info.MaxProfiles, back.MaxProfiles);
            Assert.Equal(info.Properties, back.Properties);
            Assert.Equal(info.PreferredServiceVersion, back.PreferredServiceVersion);
            Assert.Equal("admin", back.User.Name);
            Assert.Equal("secret", back.User.Password);
        }

        [Fact]
        public void DeviceWithoutUserGetsEmptyCredentials()
        {
            DeviceInfo info = NewDevice();
            info.User = null;

            Device entity = Mapper.Map<Device>(info);

            // A missing user gives empty strings, not null, for both credentials.
            Assert.Equal("", entity.Username);
            Assert.Equal("", entity.Password);
        }
    }
}
