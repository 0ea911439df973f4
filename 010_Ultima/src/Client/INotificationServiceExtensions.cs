using System;
using System.Threading.Tasks;

namespace Ultima.Client
{
    /// <summary>
    /// Дополняет интерфейс INotificationService методом GetNotificationsAsync.
    /// </summary>
    public static class INotificationServiceExtensions
	{
        /// <summary>
        /// Получить уведомления из диапазона дат. Параметр userId позволяет задать ID пользователя, для которого получаются уведомления.
        /// Если параметр не указан, уведомления возвращаются для текущего пользователя.
        /// </summary>
        /// <param name="userId">ID пользователя, для которого получаются уведомления (по умолчанию получаются для текущего пользователя)</param>
        public static Task<Metadata.Notification[]> GetNotificationsAsync(this INotificationService service, DateTime? fromDate, DateTime? toDate, long? categoryId = null, bool unreadOnly = true, long? userId = null)
        {
            // Runs the synchronous GetNotifications on a pool thread. Errors, including a null
            // service, surface only through the returned task, never at the call itself.
            return Task.Factory.StartNew(() => service.GetNotifications(fromDate, toDate, categoryId, unreadOnly, userId));
        }
	}
}
