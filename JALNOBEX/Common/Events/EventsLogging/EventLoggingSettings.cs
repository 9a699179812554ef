/*
 * Settings object with one unsigned PurgeDays value backed by a private field.
 */
namespace JALNOBEX.Common.Events.EventsLogging
{
	public class EventLoggingSettings
	{
        uint purgeDays;

        public uint PurgeDays
        {
            get { return purgeDays; }
            set { purgeDays = value; }
        }
	}
}
