/*
 * Serializable record of the event types a source supports, keyed by SourceId and SourceType, with
 * every list access taken under one lock. The EventTypes getter returns a copy, and its setter
 * appends to the list rather than replacing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace JALNOBEX.Common.Events
{
	[DataContract]
	public class SourcesEventTypes
	{
		private List<EventType> eventTypes;
		private object locker;


		[DataMember]
		public Guid SourceId { get; set; }


		[DataMember]
		public SourceType SourceType { get; set; }


		[DataMember]
		public EventType[] EventTypes
		{
			get
			{
				lock (locker) {
					return eventTypes?.ToArray();
				}
			}
			set {
				lock (locker) 
					eventTypes.AddRange(value);
			}
		}


		public SourcesEventTypes() {
			OnDeserializing(new StreamingContext());
		}


        /// <summary>
        /// DataContractSerializer does not run constructors, so this hook creates the lock and the
        /// list before members are set; the constructor calls it for ordinary construction.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext c) {
            locker = new object();
            eventTypes = new List<EventType>();
        }


        public void AddEventType(EventType eType) {
            lock (locker) {
                eventTypes.Add(eType);
            }
        }


        public void RemoveEventType(EventType eventType) {
            lock (locker) {
                eventTypes.Remove(eventType);
            }
        }
	}
}
