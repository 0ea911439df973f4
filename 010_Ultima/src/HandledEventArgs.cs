using System;

namespace Ultima
{
	/// <summary>
	/// Предоставляет данные для события, при котором может быть указано, что оно было обработано.
	/// </summary>
	public class HandledEventArgs : EventArgs
	{
		private bool m_handled;

		/// <summary>
		/// Возвращает или устанавливает самостоятельно ли обработчик (true) обработал событие
		/// или данная работа должна быть выполнена процедурой по умолчанию (false).
		/// </summary>
		public bool Handled
		{
			// The default is false, meaning the default procedure should still run unless a
			// handler sets it to true.
			get { return m_handled; }
			set { m_handled = value; }
		}
	}
}
