using System;

namespace Ultima.Client
{
    /// <summary>
    /// Reads the notifications of a user.
    /// </summary>
    public interface INotificationService
    {
        /// <summary>
        /// Notifications in the date range, optionally of one category and unread only; a null
        /// userId means the current user.
        /// </summary>
        Metadata.Notification[] GetNotifications(DateTime? fromDate, DateTime? toDate, long? categoryId, bool unreadOnly, long? userId);
    }
}
