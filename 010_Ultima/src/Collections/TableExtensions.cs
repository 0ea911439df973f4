/*
 * Extension methods that turn dictionary tables, link tables and table parts into an IDList of
 * 64-bit identifiers, and that run an action over each record. Identifiers come either from each
 * record's ID or from a named property. The property-based ToIDList overloads read each record's
 * value by name, drop null values and convert the rest with Convert.ToInt64, so a record with no
 * value adds nothing to the list. ForEach overloads come in pairs: one passes only the record, the
 * other also passes a zero-based index. Every ForEach checks both table and action with
 * Guard.NotNull before iterating, while the ToIDList overloads make no such check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Ultima.EditableObjects;
using Ultima.Toolbox;

namespace Ultima.Collections
{
	/// <summary>
	/// Представляет методы расширения для работы с таблицами.
	/// </summary>
	public static class TableExtensions
	{
		#region Методы

		#region ToIDList

		public static IDList ToIDList(this IEnumerable<IDictionaryRecord> dictionaryRecords)
		{
			return dictionaryRecords.Select(r => r.ID).ToIDList();
		}

		public static IDList ToIDList(this IDictionaryTable dictionaryTable)
		{
			// OfType is needed because this table is enumerated without a record type; it also
			// silently skips any item that is not an IDictionaryRecord.
			return dictionaryTable.OfType<IDictionaryRecord>().Select(r => r.ID).ToIDList();
		}

		public static IDList ToIDList<T>(this DictionaryTable<T> dictionaryTable)
			where T : class, IDictionaryRecord, new()
		{
			return dictionaryTable.Select(r => r.ID).ToIDList();
		}

		public static IDList ToIDList(this IDictionaryTable dictionaryTable, string propertyName)
		{
			// For property values 5, null and "7", the result holds 5 and 7; a string that is not
			// a number makes Convert.ToInt64 throw FormatException.
			return dictionaryTable.OfType<IDictionaryRecord>()
				.Select(record => record[propertyName])
				.Where(value => value != null)
				.Select(value => Convert.ToInt64(value))
				.ToIDList();
		}

		public static IDList ToIDList(this ILinkTable linkTable, string propertyName)
		{
			// Follows the same rule as the dictionary overload: nulls are skipped, and every other
			// value must convert to long.
			return linkTable.OfType<ILinkTableRecord>()
				.Select(record => record[propertyName])
				.Where(value => value != null)
				.Select(value => Convert.ToInt64(value))
				.ToIDList();
		}

		public static IDList ToIDList(this IEnumerable<ITablePartRecord> tablePartRecords)
		{
			return tablePartRecords.Select(r => r.ID).ToIDList();
		}

		public static IDList ToIDList(this ITablePart tablePart)
		{
			// Items that are not ITablePartRecord are skipped rather than causing an error.
			return tablePart.OfType<ITablePartRecord>().Select(r => r.ID).ToIDList();
		}

		public static IDList ToIDList<T>(this TablePart<T> tablePart)
			where T : class, ITablePartRecord, new()
		{
			return tablePart.Select(r => r.ID).ToIDList();
		}

		public static IDList ToIDList(this ITablePart tablePart, string propertyName)
		{
			return tablePart.OfType<ITablePartRecord>()
				.Select(record => record[propertyName])
				.Where(value => value != null)
				.Select(value => Convert.ToInt64(value))
				.ToIDList();
		}

		#endregion

		#region ForEach

		public static void ForEach(this IDictionaryTable table, Action<IDictionaryRecord> action)
		{
			Guard.NotNull(() => table, table);
			Guard.NotNull(() => action, action);

			foreach (IDictionaryRecord record in table)
				action(record);
		}

		public static void ForEach(this IDictionaryTable table, Action<IDictionaryRecord, int> action)
		{
			Guard.NotNull(() => table, table);
			Guard.NotNull(() => action, action);

			// The index starts at 0 and counts records in enumeration order, so the third record
			// receives 2.
			int i = 0;

			foreach (IDictionaryRecord record in table)
				action(record, i++);
		}

		public static void ForEach<T>(this IDictionaryTable table, Action<T> action)
		{
			Guard.NotNull(() => table, table);
			Guard.NotNull(() => action, action);

			// foreach casts each element to T, so a record of another type throws
			// InvalidCastException instead of being skipped.
			foreach (T t in table)
				action(t);
		}

		public static void ForEach<T>(this DictionaryTable<T> table, Action<T, int> action)
			where T : class, IDictionaryRecord, new()
		{
			Guard.NotNull(() => table, table);
			Guard.NotNull(() => action, action);

			int i = 0;

			foreach (T t in table)
				action(t, i++);
		}

		public static void ForEach(this ILinkTable table, Action<ILinkTableRecord> action)
		{
			Guard.NotNull(() => table, table);
			Guard.NotNull(() => action, action);

			foreach (ILinkTableRecord record in table)
				action(record);
		}

		public static void ForEach(this ILinkTable table, Action<ILinkTableRecord, int> action)
		{
			Guard.NotNull(() => table, table);
			Guard.NotNull(() => action, action);

			int i = 0;

			foreach (ILinkTableRecord record in table)
				action(record, i++);
		}

		public static void ForEach(this ITablePart table, Action<ITablePartRecord> action)
		{
			Guard.NotNull(() => table, table);
			Guard.NotNull(() => action, action);

			foreach (ITablePartRecord record in table)
				action(record);
		}

		public static void ForEach(this ITablePart table, Action<ITablePartRecord, int> action)
		{
			Guard.NotNull(() => table, table);
			Guard.NotNull(() => action, action);

			int i = 0;

			foreach (ITablePartRecord record in table)
				action(record, i++);
		}

		#endregion

		#endregion
	}
}
