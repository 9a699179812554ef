using System;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Collections
{
    /// <summary>
    /// Publish/subscribe of items of one type: SubmitItem hands the item to every subscriber, on
    /// the submitting thread, in subscription order. A subscriber that throws is logged and does
    /// not stop the others.
    /// </summary>
    public class PubSub<T>
    {
        private readonly object locker = new object();
        private Action<T>[] subscribers = new Action<T>[0];
        private readonly ILogger logger = TenantLocator.ResolveLog("Common.PubSub");

        public void Subscribe(Action<T> onItem)
        {
            if (onItem == null)
                throw new ArgumentNullException(nameof(onItem));

            lock (locker)
            {
                var list = new Action<T>[subscribers.Length + 1];
                subscribers.CopyTo(list, 0);
                list[subscribers.Length] = onItem;
                subscribers = list;
            }
        }

        /// <summary>
        /// Removes one subscription of the delegate; unknown delegates are ignored.
        /// </summary>
        public void Unsbscribe(Action<T> onItem)
        {
            lock (locker)
            {
                var index = Array.IndexOf(subscribers, onItem);
                if (index < 0)
                    return;

                var list = new Action<T>[subscribers.Length - 1];
                Array.Copy(subscribers, 0, list, 0, index);
                Array.Copy(subscribers, index + 1, list, index, subscribers.Length - index - 1);
                subscribers = list;
            }
        }

        public virtual void SubmitItem(T item)
        {
            foreach (var subscriber in subscribers)
            {
                try
                {
                    subscriber(item);
                }
                catch (Exception ex)
                {
                    logger.Error($"PubSub<{typeof(T).Name}> - a subscriber failed. ", ex);
                }
            }
        }
    }
}
