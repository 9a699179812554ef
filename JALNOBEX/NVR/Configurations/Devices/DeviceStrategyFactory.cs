/*
 * Maps a provider id to a device strategy whose recording settings depend on the provider:
 * schedule only for EventsFramework, neither schedule nor video for ValnebexNet, and schedule plus
 * video for every other provider, with audio never recorded.
 */
using System;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Configurations.Devices
{
  static class DeviceStrategyFactory
  {
    internal static DeviceStrategy GetDeviceStrategy(Guid providerId)
    {
      DeviceStrategy deviceStrategy = new DeviceStrategy();
      if (providerId == ProviderIdentifier.EventsFramework)
      {
        deviceStrategy.RecordingStrategy = new DeviceRecordingStrategy(createRecordingSchedule: true, recordVideo: false, recordAudio: false);
      }
      else if (providerId == ProviderIdentifier.ValnebexNet)
      {
        // ValnebexNet is the only provider whose strategy is not global.
        deviceStrategy.RecordingStrategy = new DeviceRecordingStrategy(createRecordingSchedule: false, recordVideo: false, recordAudio: false);
      }
      else
      {
        // Fallback for any provider id not matched above, including Guid.Empty, which gets
        // scheduled video recording.
        deviceStrategy.RecordingStrategy = new DeviceRecordingStrategy(createRecordingSchedule: true, recordVideo: true, recordAudio: false);
      }

      return deviceStrategy;
    }
  }
}
