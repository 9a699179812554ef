/*
 * Routes system events to one of two paths. Events in ONOFF mode whose state is On or Off, and
 * that are not analytic, go through a toggle suppressor built with the minimum time. Every other
 * event goes straight to the wrapped publisher. The suppressor also forwards to that publisher's
 * Publish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common.Events;
using JALNOBEX.Log;

namespace JALNOBEX.Gateway.NVR.Event
{
	public class SupressedEventPublisher : IEventPublisher, IDisposable
	{
		private readonly IEventPublisher publisher;
		private readonly ToggleEventsSupressor supressor;
		private readonly HashSet<EventType> IgnoreTypes = new HashSet<EventType>{EventType.AnalyticEvent};

		public SupressedEventPublisher(IEventPublisher publisher, TimeSpan minTime, ILogger log = null)
		{
			this.publisher = publisher;
			supressor = new ToggleEventsSupressor(publisher.Publish, minTime, log);
		}

		public void Dispose()
		{
		}

		public void Publish(SystemEvent sysEvent)
		{
			// An event must pass all three checks to be pushed; for example, an AnalyticEvent in
			// ONOFF mode with state On still goes straight through.
			if (IgnoreTypes.All(type => type != sysEvent.EventType)
				&& sysEvent.EventMode == EventMode.ONOFF
				&& (sysEvent.EventState == Common.Types.EventState.On ||
				 sysEvent.EventState == Common.Types.EventState.Off))
				supressor.Push(sysEvent);
			else
				publisher.Publish(sysEvent);
		}
	}
}
