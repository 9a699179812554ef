/*
 * Reads a whole configuration database into one ExternalDbData through a reader from the injected
 * factory. Create targets a database file by path, and CreateLocalNvrDataExtractor restricts
 * reading to the given device ids. ExtractAllData opens the reader, runs each query in turn and
 * disposes the reader when done.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.DAL.Configuration;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    public class ExternalDbDataExtractor : IExternalDbDataExtractor
    {
        private readonly INvrDbReaderFactory dbReaderFactory;

        public static IExternalDbDataExtractor Create(string filePath)
        {
            return new ExternalDbDataExtractor(new NvrDbReaderFactory(filePath));
        }

        internal static IExternalDbDataExtractor CreateLocalNvrDataExtractor(IEnumerable<System.Guid> devicesIds)
        {
            return new ExternalDbDataExtractor(new LocalNvrDbReaderFactory(devicesIds));
        }

        public ExternalDbDataExtractor(INvrDbReaderFactory dbReaderFactory)
        {
            this.dbReaderFactory = dbReaderFactory;
        }

        public async Task<ExternalDbData> ExtractAllData()
        {
            using (var reader = dbReaderFactory.GetNvrDevicesReader())
            {
                // OpenRead must run before any query. The queries are awaited one after another on
                // the single reader rather than started together.
                await reader.OpenRead();
                var devicesData = BuildDevicesData(await reader.GetAllDevices());
                var devicesOpts = await reader.GetDevicesOptions();
                var schedules = await reader.GetAllNotPredefinedSchedules();
                var recordings = await reader.GetRecordings();
                var version = await reader.GetDbVersion();
                
                return new ExternalDbData(devicesData, devicesOpts, schedules, recordings, version);
            }
        }

        /// <summary>
        /// ToList forces every device to be wrapped, built and given its device info immediately,
        /// while the reader is still open, rather than lazily after disposal.
        /// </summary>
        private static IEnumerable<IBaseDeviceData> BuildDevicesData(IEnumerable<Device> allDevices) =>
            allDevices.Select(device =>
            {
                var deviceData = new ExternalDbDeviceData(device);
                deviceData.Build();
                deviceData.CreateDeviceInfo();
                return deviceData;
            }).ToList();
    }
}
