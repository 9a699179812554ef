/*
 * Updates a generic device's address, and also moves every stored stream URI in the device's
 * created data to the new host and port. The created data is read, its source arrays are rewritten
 * in place, and then the whole object is written back with SetCreateData. Profile URIs and
 * credentials are handled the same way as in DeviceConnectionDataUpdater.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Configurations.StateMonitor
{
    class GenericConnectionDataUpdater: DeviceConnectionDataUpdater
    {
        /// <summary>
        /// The base class's DBDevice field is private, so this class needs its own instance.
        /// </summary>
        private readonly DBDevice dbDevice = new DBDevice();

        public GenericConnectionDataUpdater(Guid serverId, ConnectionData connectionData) : base(serverId, connectionData) { }

        private void UpdateStreamsEndPoint(GenericSource[] sources, string host, int port)
        {
            if (sources == null) return;

            foreach (var videoSource in sources)
            {
                if (videoSource.StreamsUri == null) continue;

                var streamsUriNew = new List<string>();
                foreach (var streamUrl in videoSource.StreamsUri)
                {
                    var uriBuilder = new UriBuilder(streamUrl);
                    uriBuilder.Host = host;
                    uriBuilder.Port = port;
                    streamsUriNew.Add(uriBuilder.ToString());
                }

                // The new array only reaches storage when the caller passes the containing object
                // to SetCreateData.
                videoSource.StreamsUri = streamsUriNew.ToArray();
            }
        }

        /// <summary>
        /// Steps run in this order: device record, then created data, then profiles. If no created
        /// data is stored, only the record and the profiles change. Every stream URI is given the
        /// device port, whatever port it had before.
        /// </summary>
        protected override Task UpdateServerEndPoint(string host, int port, bool secured)
        {
            dbDevice.UpdateHostName(this.ServerId, host, port, secured);

            var onvifCreatedData = dbDevice.GetCreateData<GenericCreatedData>(this.ServerId);
            if (onvifCreatedData != null)
            {
                UpdateStreamsEndPoint(onvifCreatedData.VideoSources, host, port);
                UpdateStreamsEndPoint(onvifCreatedData.AudioSources, host, port);

                dbDevice.SetCreateData(this.ServerId, onvifCreatedData);
            }

            //Update profiles Source URI so PTZ Service can connect to device.
            var dbProfile = new DBProfile();
            dbProfile.UpdateProfilesUris(host, ServerId);
            return TaskExtension.VoidTaskResult();
        }

        protected override Task UpdateDBServerCredentials(Credentials credentials, bool userOperation)
        {
            dbDevice.UpdateUser(this.ServerId, credentials.Username, credentials.Password);

            return TaskExtension.VoidTaskResult();
        }
    }
}
