using System;

using Zyan.Communication;
using Zyan.Communication.Delegates;

namespace Ultima.Client
{
	/// <summary>
	/// Аргументы события, сигнализирующего пользователю об отправленном сообщении.
	/// </summary>
	[Serializable]
	public class UserMessageEventArgs : SessionEventArgs
	{
		private UserMessage m_message;

		/// <summary>
		/// Инициализирует новый экземпляр класса UserMessageEventArgs используя указанное сообщение.
		/// </summary>
		public UserMessageEventArgs(UserMessage message)
			: base(ServerSession.CurrentSession != null ? ServerSession.CurrentSession.SessionID : Guid.Empty)
		{
			// The session ID is taken from the calling server session; outside a session
			// Guid.Empty is passed to the base class.
			Message = message;
		}

		/// <summary>
		/// Возвращает сообщение пользователю.
		/// </summary>
		public UserMessage Message
		{
			get { return m_message; }
			private set { m_message = value; }
		}
	}
}
