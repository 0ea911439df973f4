/*
 * Supports a clustered service and the document and totals model around it.
 * ServerAddressCollection picks one server at random, weighted by each server's Quality.
 * IClusterServiceExtensions turns an event expression into a "TypeFullName.EventName" string and
 * passes it to the string-based subscribe, unsubscribe and broadcast calls of IClusterService.
 * TablePart creates records already stamped with its DocumentID and TablePartEntryID.
 * TransactionBase keeps named long coordinates and decimal values in two dictionaries, where a
 * missing key means null, and orders, prints, clones and converts entries against the
 * TotalDescriptor of the runtime type; TransactionInitializer stamps an entry's document data and
 * then rejects it unless every operational field is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ultima
{
    /// <summary>
    /// Набор серверов кластерного сервиса.
    /// </summary>
    public class ServerAddressCollection : List<ServerAddress>
    {
        /// <summary>
        /// Позволяет получить конкретный сервер из множества.
        /// </summary>
        /// <returns>Объект типа <see cref="ServerAddress"/>, содержащий данные сервера.</returns>
        public ServerAddress GetServer()
        {
            // Running total of the qualities; after the loop it equals the sum of all weights and
            // bounds the random draw.
            int sumQuality = 0;
            // Cumulative qualities in list order, so entry i is the upper bound of server i's
            // slice of the range [0, sumQuality).
            List<int> qualityList = new List<int>();

            // A single server needs no draw; with zero servers the else branch's Single throws
            // InvalidOperationException.
            if (this.Count > 1)
            {
                ForEach(
                    delegate(ServerAddress s)
                    {
                        sumQuality += s.Quality;
                        qualityList.Add(sumQuality);
                    });

                // For qualities 2, 3, 5 the list is 2, 5, 10 and rand falls in 0..9; rand 4
                // selects the first bound above it, 5, which is server index 1, so each server's
                // chance is proportional to its quality.
                int rand = new Random().Next(sumQuality);

                foreach (int quality in qualityList)
                {
                    if (quality > rand)
                    {
                        // IndexOf returns the first position holding this bound; a zero-quality
                        // server repeats the previous bound, so only the earlier server is
                        // returned and the zero-quality one is never chosen.
                        return this[qualityList.IndexOf(quality)];
                    }
                }

                // Reached when no bound exceeds the draw, for example when all qualities are 0:
                // Next(0) gives 0, no bound is above 0, and a server is then picked uniformly.
                return this[new Random().Next(this.Count)];
            }
            else
            {
                return this.Single();
            }
        }
    }
}

namespace Ultima.Server
{
	public static class IClusterServiceExtensions
	{
		static string GetEventName<TSource>(System.Linq.Expressions.Expression<Func<TSource, Delegate>> eventExpression)
		{
			// Builds the key as the full name of TSource, a dot, and the name that
			// ExpressionHelper extracts from the expression; if the helper yields Changed for type
			// Ultima.Foo, the key is "Ultima.Foo.Changed".
			return string.Format("{0}.{1}", typeof(TSource).FullName, Toolbox.ExpressionHelper.GetEventName(eventExpression));
		}

		/// <summary>
		/// Subscribe, Unsubscribe and both Broadcast overloads build their key the same way, so a
		/// handler registered through one of them matches broadcasts sent through the others for
		/// the same source type and event.
		/// </summary>
		public static void Subscribe<TSource>(this IClusterService clusterService, System.Linq.Expressions.Expression<Func<TSource, Delegate>> eventExpression, Delegate handler)
		{
			string eventName = GetEventName(eventExpression);

			clusterService.Subscribe(eventName, handler);
		}

		public static void Unsubscribe<TSource>(this IClusterService clusterService, System.Linq.Expressions.Expression<Func<TSource, Delegate>> eventExpression, Delegate handler)
		{
			string eventName = GetEventName(eventExpression);

			clusterService.Unsubscribe(eventName, handler);
		}

		public static void Broadcast<TSource>(this IClusterService clusterService, System.Linq.Expressions.Expression<Func<TSource, Delegate>> eventExpression, bool cascade, EventArgs eventArgs)
		{
			string eventName = GetEventName(eventExpression);

			clusterService.Broadcast(eventName, cascade, eventArgs);
		}

		/// <summary>
		/// Uses the service's overload without the cascade flag, leaving its handling to that
		/// overload.
		/// </summary>
		public static void Broadcast<TSource>(this IClusterService clusterService, System.Linq.Expressions.Expression<Func<TSource, Delegate>> eventExpression, EventArgs eventArgs)
		{
			string eventName = GetEventName(eventExpression);

			clusterService.Broadcast(eventName, eventArgs);
		}
	}
}

namespace Ultima.Server
{
    /// <summary>
    /// Содержит данные параметра, который мог быть изменен.
    /// </summary>
    [Serializable]
    public class SettingChangedEventArgs : EventArgs
    {
        /// <summary>
        /// SettingName can be set only here, so the value stays fixed after construction.
        /// </summary>
        public SettingChangedEventArgs(string settingName)
        {
            SettingName = settingName;
        }

        public string SettingName { get; private set; }
    }
}

namespace Ultima
{
    /// <summary>
    /// Типизированная структура, представляющая записи и данные табличной части объекта.
    /// </summary>
    /// <typeparam name="T">Тип записи табличной части.</typeparam>
    [Serializable]
    public class TablePart<T> : EditableObjects.EditableList<T>, ITablePart
        where T : class, ITablePartRecord, new()
    {
        /// <summary>
        /// Settable after construction; AddNew copies its current value into each new record, and
        /// this class does not push later changes to records already added.
        /// </summary>
        public long DocumentID { get; set; }

        /// <summary>
        /// Fixed at construction and copied into every record created by AddNew.
        /// </summary>
        public long TablePartEntryID { get; private set; }

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        /// <param name="tablePartEntryId">Уникальный идентификатор описания таблицы.</param>
        public TablePart(long tablePartEntryId)
        {
            TablePartEntryID = tablePartEntryId;
        }

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        /// <param name="tablePartEntryId">Уникальный идентификатор описания таблицы.</param>
        /// <param name="records">Коллекция записей табличной части.</param>
        public TablePart(long tablePartEntryId, IEnumerable<T> records)
            : base(records)
        {
            TablePartEntryID = tablePartEntryId;
        }

        public ClassDescriptors.TablePartDescriptor TablePartDescriptor
        {
            get
            {
                // Looked up from the record type T on every read; this class does not cache it.
                return ClassDescriptors.TablePartDescriptor.For(typeof(T));
            }
        }

        /// <summary>
        /// Позволяет добавить новую запись в табличную часть.
        /// </summary>
        /// <returns>Новая запись табличной части <see cref="ITablePartRecord"/>.</returns>
        public T AddNew()
        {
            // The object initializer sets both identifiers before the record is added to the list,
            // so it never sits in the list without them.
            var c = new T
				{
					DocumentID = DocumentID,
					TablePartEntryID = TablePartEntryID
				};

			Add(c);

			return c;
        }

		/// <summary>
		/// The explicit interface member routes callers that only know ITablePart to the same
		/// stamping and adding logic.
		/// </summary>
		ITablePartRecord ITablePart.AddNew()
        {
			return AddNew();
        }
    }
}

namespace Ultima.Totals
{
    /// <summary>
    /// Заполняет общие данные проводок документа.
    /// </summary>
    public class TransactionInitializer
    {
        public long ScriptID { get; set; }

        public long DocumentID { get; set; }

        public DateTime TransactionDate { get; set; }

        /// <summary>
        /// Overwrites the three fields on the entry first, so they are already changed even when
        /// the check below throws.
        /// </summary>
        public void Initialize(TransactionValue entry)
        {
            entry.DocumentID = DocumentID;
            entry.ScriptID = ScriptID;
            entry.TransactionDate = TransactionDate;

			// Only operational dimensions and variables must be set here; the inner exception's
			// message includes the entry's ToString text.
			if (!entry.IsRegisterComplete)
				throw new Exceptions.UltimaException(Interfaces.Properties.Strings.Transactions.DocumentGeneratesBadTransactions(entry.DocumentID), new InvalidOperationException("Not all operational coordinates or values are set. Transaction: " + entry));
        }
    }

    /// <summary>
    /// Базовый класс проводки.
    /// </summary>
    [Serializable]
    public abstract class TransactionBase : IEquatable<TransactionBase>, IComparable<TransactionBase>
    {
        /// <summary>
        /// A dimension with no key here counts as null; GetCoordinate throws for it, so callers
        /// check IsCoordinateNull first.
        /// </summary>
        private Dictionary<string, long> coordinates = new Dictionary<string, long>();
        /// <summary>
        /// Same null-by-absence rule as coordinates, for the decimal variables.
        /// </summary>
        private Dictionary<string, decimal> values = new Dictionary<string, decimal>();

        /// <summary>
        /// Дескриптор итога, представленного данной проводкой.
        /// </summary>
        public ClassDescriptors.TotalDescriptor TotalDescriptor
        {
            get
            {
                // Resolved once per instance from the runtime type and then cached; the cast
                // throws InvalidCastException if the descriptor for that type is not a
                // TotalDescriptor.
                return totalDescriptor ?? (totalDescriptor = (ClassDescriptors.TotalDescriptor)ClassDescriptors.ClassDescriptor.For(GetType(), true));
            }
        }
        private ClassDescriptors.TotalDescriptor totalDescriptor;

        #region Методы

        /// <summary>
        /// Позволяет получить значение координаты итога.
        /// </summary>
        /// <param name="dimensionName">Имя координаты итога.</param>
        /// <returns>Значение координаты типа <see cref="long"/>.</returns>
        /// <exception cref="Ultima.Exceptions.UltimaException">Значение координаты не задано.</exception>
        public long GetCoordinate(String dimensionName)
        {
            long result;
            if (coordinates.TryGetValue(dimensionName, out result))
                return result;
            else
                throw new Ultima.Exceptions.UltimaException("Dimension " + dimensionName + " value not set!");
        }

        /// <summary>
        /// Позволяет установить значение координаты.
        /// </summary>
        /// <param name="dimensionName">Имя координаты итога.</param>
        /// <param name="value">Значение координаты.</param>
        public void SetCoordinate(String dimensionName, long value)
        {
            // Adds or overwrites the value; SetCoordinateNull is the only way to make it null
            // again.
            coordinates[dimensionName] = value;
        }

        /// <summary>
        /// Позволяет получить значение показателя итога.
        /// </summary>
        /// <param name="variableName">Имя показателя итога.</param>
        /// <returns>Значение показателя типа <see cref="decimal"/>.</returns>
        public decimal GetValue(String variableName)
        {
            decimal result;
            if (values.TryGetValue(variableName, out result))
                return result;
            else
                throw new Ultima.Exceptions.UltimaException("Variable " + variableName + " value not set!");
        }

        /// <summary>
        /// Позволяет установить значение показателя итога.
        /// </summary>
        /// <param name="variableName">Имя показателя итога.</param>
        /// <param name="value">Значение показателя.</param>
        public void SetValue(String variableName, decimal value)
        {
            values[variableName] = value;
        }

        public void SetCoordinateNull(String dimensionName)
        {
            // Removing the key is what marks the coordinate as null; removing a key that is absent
            // changes nothing.
            coordinates.Remove(dimensionName);
        }

        public void SetValueNull(String variableName)
        {
            values.Remove(variableName);
        }

        public bool IsCoordinateNull(String dimensionName)
        {
            return !coordinates.ContainsKey(dimensionName);
        }

        public bool IsValueNull(String variableName)
        {
            return !values.ContainsKey(variableName);
        }

        /// <summary>
        /// Определяет, все ли значения и координаты заполнены.
        /// </summary>
        public virtual bool IsComplete
        {
            get
            {
                // Checks only the names listed in the descriptor; extra keys set outside it do not
                // affect the result.
                return
                    TotalDescriptor.Variables.All(v => !IsValueNull(v.Name))
                    &&
                    TotalDescriptor.Dimensions.All(d => !IsCoordinateNull(d.Name));
            }
        }

        /// <summary>
        /// Определяет, заполнены ли все операционные значения и координаты.
        /// </summary>
        public virtual bool IsRegisterComplete
        {
            get
            {
                // Uses the operational subset of the check in IsComplete, so an entry that passes
                // IsComplete also passes this check unless either property is overridden.
                return
                    TotalDescriptor.Variables.Where(v => v.IsOperational).All(v => !IsValueNull(v.Name))
                    &&
                    TotalDescriptor.Dimensions.Where(d => d.IsOperational).All(d => !IsCoordinateNull(d.Name));
            }
        }

        /// <summary>
        /// Создает копию текущего объекта.
        /// </summary>
        /// <returns>Объект производного типа <see cref="TransactionBase"/>.</returns>
        public virtual TransactionBase Clone()
        {
            // Requires a parameterless constructor on the runtime type; the cached descriptor is
            // not copied and is looked up again on first use.
            var result = (TransactionBase)Activator.CreateInstance(GetType());
            // New dictionaries, so setting or clearing entries on the clone does not touch the
            // original.
            result.coordinates = new Dictionary<string, long>(coordinates);
            result.values = new Dictionary<string, decimal>(values);
            return result;
        }

        /// <summary>
        /// Позволяет инвертировать знак показателя проводки.
        /// </summary>
        public TransactionBase ChangeSign()
        {
            // Loops over a copy of the keys so that writing values back does not run against an
            // enumeration of the same dictionary.
            foreach (var name in new List<String>(values.Keys))
                values[name] = -values[name];

            // Negates in place (5 becomes -5, 0 stays 0) and returns this instance, so
            // Clone().ChangeSign() is needed to keep the original unchanged.
            return this;
        }

        public bool Equals(TransactionBase other)
        {
            // Entries of different runtime types are never equal, even if CompareTo would return 0
            // for them.
            if (other == null || other.GetType() != GetType())
            {
                return false;
            }

            return CompareTo(other) == 0;
        }

        public int CompareTo(TransactionBase other)
        {
            if (other == null)
            {
                // Any entry sorts after null.
                return 1;
            }

            ClassDescriptors.TotalDescriptor otherDescriptor = other.TotalDescriptor;
            if (otherDescriptor.ID != TotalDescriptor.ID)
            {
                // Entries of different totals are ordered only by descriptor ID; their fields are
                // not compared.
                return TotalDescriptor.ID.CompareTo(otherDescriptor.ID);
            }

            // Goes by name order, not descriptor order, so the ordering of fields is stable; keys
            // missing from the descriptor are ignored.
            foreach (var d in otherDescriptor.Dimensions.OrderBy(d => d.Name))
            {
                var isNull = IsCoordinateNull(d.Name);
                var isOtherNull = other.IsCoordinateNull(d.Name);

                if (isNull != isOtherNull)
                {
                    // false sorts before true, so when this coordinate is null and the other's is
                    // set the result is 1, which places a set coordinate before a null one.
                    return isNull.CompareTo(isOtherNull);
                }
                else if (!isNull)
                {
                    var value = GetCoordinate(d.Name);
                    var otherValue = other.GetCoordinate(d.Name);
                    if (value != otherValue)
                    {
                        return value.CompareTo(otherValue);
                    }
                }
            }

            // Variables are compared only after every dimension is equal, using the same
            // null-first-is-greater rule.
            foreach (var v in otherDescriptor.Variables.OrderBy(d => d.Name))
            {
                var isNull = IsValueNull(v.Name);
                var isOtherNull = other.IsValueNull(v.Name);

                if (isNull != isOtherNull)
                {
                    return isNull.CompareTo(isOtherNull);
                }
                else if (!isNull)
                {
                    var value = GetValue(v.Name);
                    var otherValue = other.GetValue(v.Name);
                    if (value != otherValue)
                    {
                        return value.CompareTo(otherValue);
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Produces text such as "oper dim Store: 12, dim Item: null; var Qty: 3"; with
        /// operationalOnly set, non-operational fields are left out.
        /// </summary>
        protected virtual string GetToStringText(bool operationalOnly = false)
        {
            ClassDescriptors.TotalDescriptor descriptor = TotalDescriptor;

            var dims = descriptor.Dimensions;
            if (operationalOnly)
            {
                dims = dims.Where(d => d.IsOperational).ToList();
            }

            var sb = new System.Text.StringBuilder();
            foreach (var dim in dims)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }

                if (dim.IsOperational)
                {
                    sb.Append("oper ");
                }

                sb.Append("dim ");
                sb.Append(dim.Name);
                sb.Append(": ");
                if (IsCoordinateNull(dim.Name))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(GetCoordinate(dim.Name));
                }
            }

            // The "; " separator is written only if at least one dimension was printed.
            if (sb.Length > 0)
            {
                sb.Append("; ");
            }

            var vars = descriptor.Variables;
            if (operationalOnly)
            {
                vars = vars.Where(v => v.IsOperational).ToList();
            }

            var sb2 = new System.Text.StringBuilder();
            foreach (var var in vars)
            {
                if (sb2.Length > 0)
                {
                    sb2.Append(", ");
                }

                if (var.IsOperational)
                {
                    sb2.Append("oper ");
                }

                sb2.Append("var ");
                sb2.Append(var.Name);
                sb2.Append(": ");
                if (IsValueNull(var.Name))
                {
                    sb2.Append("null");
                }
                else
                {
                    sb2.Append(GetValue(var.Name));
                }
            }
            sb.Append(sb2);

            return sb.ToString();
        }

        public override string ToString()
        {
            ClassDescriptors.TotalDescriptor descriptor = TotalDescriptor;

            // Prints all fields, giving for example "Stock(dim Item: 7; var Qty: 3)".
            return string.Format("{0}({1})", descriptor.Name, GetToStringText());
        }

        #endregion

        #region Вспомогательные

        protected void CopyTo(TransactionBase value)
        {
            // Copying is allowed only between entries of the same total; a null target throws
            // NullReferenceException here.
            if (TotalDescriptor.ID != value.TotalDescriptor.ID)
                throw new ArgumentException(string.Format("Incompatible total: {0}", value.TotalDescriptor.Name), "value");

            // Copies only the fields set in the source and overwrites them in the target; fields
            // set in the target but null in the source stay as they were.
            foreach (KeyValuePair<string, long> c in coordinates)
                value.SetCoordinate(c.Key, c.Value);

            foreach (KeyValuePair<string, decimal> v in values)
                value.SetValue(v.Key, v.Value);
        }
        #endregion

        #region Фабрика

        public virtual TransactionValue CreateTransactionValue()
        {
            // The descriptor supplies the concrete class for each kind of entry; if that class is
            // not a TransactionValue, the as cast gives null and CopyTo fails.
            Type type = TotalDescriptor.TransactionType;
            var result = Activator.CreateInstance(type) as TransactionValue;
            CopyTo(result);
            return result;
        }

        /// <summary>
        /// Same pattern as CreateTransactionValue, using the balance type named in the descriptor.
        /// </summary>
        public virtual BalanceValue CreateBalanceValue()
        {
            Type type = TotalDescriptor.BalanceType;
            var result = Activator.CreateInstance(type) as BalanceValue;
            CopyTo(result);
            return result;
        }

        /// <summary>
        /// Same pattern, using the detailed transaction type named in the descriptor.
        /// </summary>
        public virtual DetailedTransactionValue CreateDetailedTransactionValue()
        {
            Type type = TotalDescriptor.DetailedTransactionType;
            var result = Activator.CreateInstance(type) as DetailedTransactionValue;
            CopyTo(result);
            return result;
        }
        #endregion
    }
}
