/*
 * Records which ONVIF services a device exposes, keyed by their service addresses. Each address
 * setter stores the string and sets the matching support flag to whether it is non-empty; the
 * media and media2 setters also append a ServiceVersion and republish the Versions array inherited
 * from SuportedServices. The flags keep public setters, so callers can still override them
 * afterwards, and assigning an address again re-derives its flag.
 */
using System.Collections.Generic;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class OnvifServicesData : SuportedServices
    {
        /// <summary>
        /// Protected backing fields: a subclass that writes them directly skips the setter, leaving
        /// the support flags and Versions unchanged.
        /// </summary>
        protected string deviceXAddr;
        protected string mediaXAddr;
        protected string media2XAddr;
        protected string mediaExtXAddr;
        protected string recordingXAddr;
        protected string recordingExtXAddr;
        protected string imagingXAddr;
        protected string ptzXAddr;
        protected string deviceIOXAddr;
        protected string eventXAddr;
        protected string searchXAddr;
        protected string searchExtXAddr;
        protected string receiverXAddr;
        protected string analyticsXAddr;
        protected string analyticsDeviceXAddr;
        protected string replayXAddr;
        protected string scheduleExtXAddr;
        protected string ruleExtXAddr;

        /// <summary>
        /// Grows with each non-empty media or media2 address assignment and is never cleared, so
        /// Versions only gains entries over the object's life.
        /// </summary>
        private List<ServiceVersion> versionList = new List<ServiceVersion>();

        public bool IsMediaExtSupported { get; set; }
        public bool IsMedia2Supported { get; set; }
        public bool IsSearchSupported { get; set; }
        public bool IsSearchExtSupported { get; set; }
        public bool IsReceiverSupported { get; set; }
        public bool IsRecordingExtSupported { get; set; }
        public bool IsAnalyticsDeviceSupported { get; set; }
        public bool IsReplaySupported { get; set; }
        public bool IsScheduleExtSupported { get; set; }
        public bool IsRuleExtSupported { get; set; }
        public bool IsRecordingSupported { get; set; }
        public bool IsAnalyticsSupported { get; set; }
        /// <summary>
        /// These two flags have no address behind them and change only when set directly.
        /// </summary>
        public bool IsDigitalInputOptionsSupported { get; set; }
        public bool ProfileTAuxCommand { get; set; }

        /// <summary>
        /// Copies the list into a fresh array each time, so Versions arrays handed out earlier keep
        /// their old contents. Duplicates are not checked: assigning a non-empty MediaXAddr twice
        /// leaves Media1 in Versions twice.
        /// </summary>
        private void AddVersion(ServiceVersion version)
        {
            versionList.Add(version);
            Versions = versionList.ToArray();
        }

        public string DeviceXAddr
        {
            get { return deviceXAddr; }
            set
            {
                deviceXAddr = value;
                // Example: null or an empty string gives false, while any other text, even
                // whitespace, gives true.
                IsDeviceSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string MediaXAddr
        {
            get { return mediaXAddr; }
            set
            {
                mediaXAddr = value;
                // A null or empty address clears the flag but leaves any Media1 entry already in
                // Versions.
                if (string.IsNullOrEmpty(mediaXAddr))
                {
                    IsMediaSupported = false;
                    return;
                }
                IsMediaSupported = true;
                // Until a media or media2 address is first set, this class never writes Versions,
                // so it keeps whatever the base holds, null by default.
                AddVersion(ServiceVersion.Media1);
            }
        }

        public string Media2XAddr
        {
            get { return media2XAddr; }
            set
            {
                media2XAddr = value;
                IsMedia2Supported = !string.IsNullOrEmpty(value);
                if (string.IsNullOrEmpty(media2XAddr))
                {
                    IsMedia2Supported = false;
                    return;
                }
                IsMedia2Supported = true;
                // Media2 is appended after any Media1 already present, so Versions lists versions
                // in the order their addresses were assigned.
                AddVersion(ServiceVersion.Media2);
            }
        }

        public string RecordingXAddr
        {
            get { return recordingXAddr; }
            set
            {
                // Each remaining setter follows the DeviceXAddr pattern: the flag mirrors
                // non-emptiness and Versions is untouched.
                recordingXAddr = value;
                IsRecordingSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string ImagingXAddr
        {
            get { return imagingXAddr; }
            set
            {
                imagingXAddr = value;
                IsImagingSupported = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// PTZXAddr drives IsPtzSupported from the base class, as DeviceIOXAddr drives
        /// IsIoSupported and EventXAddr drives IsEventsSupported.
        /// </summary>
        public string PTZXAddr
        {
            get { return ptzXAddr; }
            set
            {
                ptzXAddr = value;
                IsPtzSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string DeviceIOXAddr
        {
            get { return deviceIOXAddr; }
            set
            {
                deviceIOXAddr = value;
                IsIoSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string EventXAddr
        {
            get { return eventXAddr; }
            set
            {
                eventXAddr = value;
                IsEventsSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string SearchXAddr
        {
            get { return searchXAddr; }
            set
            {
                searchXAddr = value;
                IsSearchSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string AnalyticsXAddr
        {
            get { return analyticsXAddr; }
            set
            {
                analyticsXAddr = value;
                IsAnalyticsSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string AnalyticsDeviceXAddr
        {
            get { return analyticsDeviceXAddr; }
            set
            {
                analyticsDeviceXAddr = value;
                IsAnalyticsDeviceSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string ReceiverXAddr
        {
            get { return receiverXAddr; }
            set
            {
                receiverXAddr = value;
                IsReceiverSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string ReplayXAddr
        {
            get { return replayXAddr; }
            set
            {
                replayXAddr = value;
                IsReplaySupported = !string.IsNullOrEmpty(value);
            }
        }

        public string RecordingExtXAddr
        {
            get { return recordingExtXAddr; }
            set
            {
                recordingExtXAddr = value;
                IsRecordingExtSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string MediaExtXAddr
        {
            get { return mediaExtXAddr; }
            set
            {
                mediaExtXAddr = value;
                IsMediaExtSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string SearchExtXAddr
        {
            get { return searchExtXAddr; }
            set
            {
                searchExtXAddr = value;
                IsSearchExtSupported = !string.IsNullOrEmpty(value);
            }
        }

        public string ScheduleExtXAddr
        {
            get { return scheduleExtXAddr; }
            set
            {
                scheduleExtXAddr = value;
                IsScheduleExtSupported = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// RuleExtXAddr and ScheduleExtXAddr feed only their own flags; nothing in this class reads
        /// the flags back.
        /// </summary>
        public string RuleExtXAddr
        {
            get { return ruleExtXAddr; }
            set
            {
                ruleExtXAddr = value;
                IsRuleExtSupported = !string.IsNullOrEmpty(value);
            }
        }
    }
}
