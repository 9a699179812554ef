/*
 * Decides whether a topic map entry should be tagged with a given event type and source type.
 * Monitor marks an entry for update only when its event type differs and its topic contains one of
 * the predicate strings. Update then writes the type pair into that entry. The fields carry
 * Monitor's result to Update, so the two must run in that order, as TryMap does.
 */
using System;

namespace JALNOBEX.Common.Events
{
    public class EventResolver
    {
        bool found;
        TopicMapItem item;

        string[] predicats;
        EventType eventType;
        SourceType sourceType;

        public EventResolver(string[] predicats, EventType eventType, SourceType sourceType)
        {
            this.predicats = predicats;
            this.eventType = eventType;
            this.sourceType = sourceType;
        }

        public void Monitor(string topic, TopicMapItem topicMapItem)
        {
            found = false;
            item = null;

            // We rebind items to avoid errors realated to access ot wrong event type.
            if (topicMapItem.eventType == eventType)
            {
                // An entry that already has this event type counts as found, but item stays null,
                // so Update returns false and leaves the entry unchanged.
                found = true;
                item = null;
            }

            //I don't want the whole logic inside these if's, so I'll come back and navigate in this aproach.
            if (!found)
            {
                foreach (string predic in predicats)
                {
                    // Lower-casing both sides makes the test case-insensitive, and the first
                    // matching predicate wins; for example, "motion" matches topic
                    // "VideoSource/MotionAlarm".
                    if (topic.ToLower().Contains(predic.ToLower()))
                    {
                        found = true;
                        item = topicMapItem;
                        return;
                    }
                }
            }
        }

        public bool Update()
        {
            var isMatch = item != null;

            if (isMatch)
            {
                // Changes the caller's TopicMapItem in place.
                item.eventType = eventType;
                item.sourceType = sourceType;
            }

            return isMatch;
        }

        public bool TryMap(string topic, TopicMapItem topicMapItem)
        {
            Monitor(topic, topicMapItem);
            return Update();
        }
    }
}
