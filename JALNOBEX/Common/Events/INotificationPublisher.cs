/*
 * Declares how to announce that an item, keyed by Guid and SourceType, was created, updated or
 * deleted.
 */
namespace JALNOBEX.Common.Events
{
    public interface INotificationPublisher
    {
        void NotifyCreate(System.Guid id, SourceType sourceType);
        void NotifyCreate(System.Guid id, SourceType sourceType, object sourceObject, string objectName);
        void NotifyUpdate(System.Guid id, SourceType sourceType);
        void NotifyUpdate(System.Guid id, SourceType sourceType, object sourceObject, string objectName);
        /// <summary>
        /// Unlike create and update, delete has no overload carrying the object or its name.
        /// </summary>
        void NotifyDelete(System.Guid id, SourceType sourceType);
    }
}
