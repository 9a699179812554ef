/*
 * Names the fixed provider ids and groups them: IsOnvifDevice and IsGenericDevice test a provider
 * id against these values.
 */
using System;

namespace JALNOBEX.NVR.Types
{
    public static class ProviderIdentifier
    {
        /// <summary>
        /// Each getter parses its string into a new Guid on every read; Guid compares by value, so
        /// == against these works.
        /// </summary>
        public static Guid Onvif
        {
            get { return new Guid("93BDA14A-3764-4767-8E0B-0E0456A10439"); }
        }

        public static Guid LocalSerial
        {
            get { return new Guid("9AA9B69C-972A-41A9-9748-677A58032A29"); }
        }

        public static Guid GenericRTSP
        {
            get { return new Guid("66ca5a8c-49cd-4492-8ed9-4b8a891e93c8"); }
        }

        public static Guid Adam
        {
            get { return new Guid("82D072E8-05A4-49F9-B6A8-FB27288EEEBA"); }
        }

        public static Guid EventsFramework
        {
            get { return new Guid("5346b5c3-2b6a-4a93-9146-775192482095"); }
        }

        public static Guid ValnebexNet
        {
            get { return new Guid("69204d7c-8d5a-4447-8cd2-b5a11e920764"); }
        }

        public static Guid Simulator
        {
            get { return new Guid("21857C90-2291-47A7-9961-62E995DF2CA6"); }
        }

        public static bool IsOnvifDevice(Guid providerId)
        {
            // Devices of both the Onvif and ValnebexNet providers are treated as ONVIF devices.
            return providerId == Onvif || providerId == ValnebexNet;
        }

        /// <summary>
        /// Only EventsFramework and GenericRTSP count as generic; LocalSerial, Adam and Simulator
        /// match neither helper, so both return false for them.
        /// </summary>
        public static bool IsGenericDevice(Guid providerId)
        {
            return providerId == EventsFramework || providerId == GenericRTSP;
        }
    }
}
