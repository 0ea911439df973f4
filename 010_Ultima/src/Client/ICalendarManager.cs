using System;
using System.Collections.Generic;

using Ultima.Collections;

namespace Ultima.Client
{
	/// <summary>
	/// Служба управления календарём.
	/// </summary>
	public interface ICalendarManager
	{
		/// <summary>
		/// Returns, for each of the given dates, the IDs of the documents of that day.
		/// </summary>
		IDictionary<DateTime, IDList> GetDayStatuses(List<DateTime> dates);
	}
}
