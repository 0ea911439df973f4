using System;

using Metadata = Ultima.Metadata;

namespace Ultima.Client.Tracing
{
    /// <summary>
    /// Аргументы подсистемы событий, сообщающих об окончании выполнения обработчика
    /// </summary>
    [Serializable]
    public class HandlerEventArgs : TraceEventArgs
    {
        public HandlerEventArgs() : base()
        {
        }
    }

	/// <summary>
    /// Аргументы подсистемы событий, сообщающих об окончании работы предикат. Используется для формирования аудита.
    /// </summary>
    [Serializable]
    public class PredicateEventArgs : TraceEventArgs
    {
        /// <summary>
        /// Time comes from the caller, not from the clock at construction.
        /// </summary>
        public PredicateEventArgs(string predicatesList, DateTime time)
            :base()
        {
            this.PredicatesList = predicatesList;
            this.Time = time;
        }
        
        /// <summary>
        /// Предикаты
        /// </summary>
        public string PredicatesList { get; set; }

        /// <summary>
        /// Время вызова
        /// </summary>

        public DateTime Time { get; private set; }

    }

	/// <summary>
    /// Аргументы события сообщающего об операции с правами доступа на суботыпы
    /// </summary>
    [Serializable]
    public class SubTypePermissionEventArgs : BasePermissionEventArgs
    {
        public SubTypePermissionEventArgs(long subTypeId, Metadata.AccessOperation accOperation, PermissionCheckResult checkResult)
            : base(checkResult)
        {
            this.SubtypeID = subTypeId;
            this.AccOperation = accOperation;
        }
        /// <summary>
        /// ID субтипа
        /// </summary>
        public long SubtypeID { get; private set; }

        public Metadata.AccessOperation AccOperation { get; private set; }

        public override string Description
        {
            get
            {
                // For SubtypeID 42 this reads "Subtype identity: 42; " followed by the enum member
                // name of AccOperation.
                return string.Format("Subtype identity: {0}; {1}", this.SubtypeID, this.AccOperation.ToString());
            }
        }
    }

	/// <summary>
    /// Реализация фильтра событий на основе тегов (фильтрация при отправке)
    /// </summary>
    /// <typeparam name="T">Тип фильтруемых событий</typeparam>
    [Serializable]
    public class TraceEventFilter<T> : Zyan.Communication.Delegates.EventFilterBase<T> where T : TraceEventArgs
    {
        public TraceEventFilter(bool withStackTrace)
        {
            this.WithStackTrace = withStackTrace;
        }
        private bool WithStackTrace { get; set; }

        protected override bool AllowInvocation(object sender, T args)
        {
            // The args object is shared by all subscribers, so each filter sets the trace its own
            // subscriber gets; one that leaves it out does not take it from the next one.
            args.StackTrace = WithStackTrace ? args.CapturedStackTrace : null;

            // Always allows the invocation: this filter only trims events and never drops them.
            return true;
        }
    }
}
