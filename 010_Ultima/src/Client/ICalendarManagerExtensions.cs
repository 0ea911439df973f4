using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Ultima.Collections;

namespace Ultima.Client
{
	/// <summary>
	/// Методы расширения для интерфейса <see cref="ICalendarManager"/>.
	/// </summary>
	public static class ICalendarManagerExtensions
	{
		#region Публичные методы

		/// <summary>
		/// Асинхронно возвращает список документов, бывших в указанные дни, для указанных дат.
		/// </summary>
		/// <param name="service">Служба управления календарём.</param>
		/// <param name="dates">Даты, которые будут проверяться на наличие любых событий в указанные дни.</param>
		public static Task<IDictionary<DateTime, IDList>> GetDayStatusesAsync(this ICalendarManager service, List<DateTime> dates)
		{
			// The synchronous call runs on a thread-pool task; exceptions from GetDayStatuses
			// surface when the task is awaited or its Result is read.
			return Task.Factory.StartNew(() => service.GetDayStatuses(dates));
		}

		#endregion
	}
}
