using System;

namespace Ultima.Client
{
    /// <summary>
    /// Аргумент события информирующего об изменении состояния уведомлений
    /// </summary>
    [Serializable]
	public class NotificationEventArgs : EventArgs
	{
        /// <summary>
        /// ID пользователя, для которого предназначено уведомление. Получатели события не связанные с UserId не информируются.
        /// </summary>
        public long ToUserID { get; private set; }

        /// <summary>
        /// Уведомление
        /// </summary>
        public long NotificationID { get; private set; }

        /// <summary>
        /// Конструктор с полным списком параметров
        /// </summary>
        public NotificationEventArgs(long toUserId, long notificationId)
        {
            // The setters are private, so both IDs are fixed once the serializable args are built
            // and sent to clients.
            this.ToUserID = toUserId;
            this.NotificationID = notificationId;
        }
	}
}
