/*
 * Optional event test that reads the device's event topics and tries to map each one to a known
 * event type through the shared EventTopicsMapper instance. Mapped items are collected for
 * GetData. If any topic has no mapping, the test fails and Error lists every unmapped topic on its
 * own line. A null properties object or an empty topic list also fails, before any mapping is
 * attempted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Extentions;

namespace CameraDiagnostics.Tests.Event
{
    [Event]
    class MapEventTopicsTest : ITest
    {
        public string Name { get { return "Map Event Topics"; } }

        public bool Succeeded { get; private set; }

        public bool Mandatory { get { return false; } }

        public string Error { get; private set; }

        private readonly EventTopicsMapper mapper = EventTopicsMapper.Instance;

        public TopicMapItem[] MappedItems { get; private set; }

        public async Task<bool> StartTest(Device device)
        {

            try
            {

                var properties = await device.deviceHandler.DeviceProvider.GetEventPropertiesAsync();
                if (properties == null)
                {
                    throw new Exception($"GetEventPropertiesAsync failed devie return null");
                }
                if (properties.Topics == null || !properties.Topics.Any())
                {
                    throw new Exception($"Error devie didn't return any event topic");
                }
                // Starts as true; any unmapped topic in the loop below flips it to false, so a
                // single miss fails the whole test.
                Succeeded = true;
                var items = new List<TopicMapItem>();
                var unmappedItems = new List<string>();
                foreach (var item in properties.Topics)
                {
                    TopicMapItem topicMapItem;
                    if (mapper.TryFindEventType(item, out topicMapItem))
                    {
                        items.Add(topicMapItem);
                    }
                    else
                    {
                        unmappedItems.Add(item);
                        Succeeded = false;
                    }
                }
                // Assigned before the failure check so that GetData still reports the topics that
                // did map when the test fails. Example: for topics A, B and C with only B
                // unmapped, MappedItems holds the items for A and C and Error names B.
                MappedItems = items.ToArray();
                if (!Succeeded)
                {
                    var bulder = new StringBuilder();
                    foreach (var item in unmappedItems)
                    {
                        bulder.AppendLine(item);
                    }
                    throw new Exception($"Error mapping topics:{Environment.NewLine}{bulder.ToString()}");
                }
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            return Succeeded;
        }
        public string GetData()
        {
            return MappedItems.ToJson();
        }
    }
}
