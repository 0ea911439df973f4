/*
 * Gives code that holds an untyped IDictionaryManager a typed view for one record type T. The
 * static helpers either build a fresh DictionaryManagerWrapper<T> on each call and delegate to it,
 * or pass a runtime type straight to the manager. The wrapper stores only the underlying manager,
 * supplies typeof(T) to each call, and casts the untyped result back to T or DictionaryTable<T>.
 * Its Async methods run the same synchronous call inside a started task. Its events subscribe
 * filtered delegates on the shared manager, so a handler sees only events whose dictionary type
 * passes the test against T.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Collections.Generic;
using Ultima.Collections;
using Ultima.EditableObjects;
using Ultima.Toolbox;

namespace Ultima.Dictionaries
{
    public static class IDictionaryManagerExtensions
    {
        /// <summary>
        /// Allocates a new wrapper on every call; the wrapper keeps no state beyond the manager
        /// reference, so the helpers below creating one per call cost only that allocation.
        /// </summary>
        public static DictionaryManagerWrapper<T> For<T>(this IDictionaryManager manager) where T : class, IDictionaryRecord, new()
        {
            return new DictionaryManagerWrapper<T>(manager);
        }

        /// <summary>
        /// A null template is passed through unchanged to the manager, which decides what a
        /// template means.
        /// </summary>
        public static T NewRecord<T>(this IDictionaryManager manager, T template = null) where T : class, IDictionaryRecord, new()
        {
            return For<T>(manager).NewRecord(template);
        }

        public static T GetRecord<T>(this IDictionaryManager manager, Int64 id, bool withInnerObjects = false) where T : class, IDictionaryRecord, new()
        {
            return For<T>(manager).GetRecord(id, withInnerObjects);
        }
        
        /// <summary>
        /// A null recordList is forwarded as is; this overload and the filter overload differ only
        /// in which wrapper method they reach.
        /// </summary>
        public static DictionaryTable<T> GetRecords<T>(this IDictionaryManager manager, IDList recordList = null) where T : class, IDictionaryRecord, new()
        {
            return For<T>(manager).GetRecords(recordList);
        }

        public static DictionaryTable<T> GetRecords<T>(this IDictionaryManager manager, Expression<Func<T, bool>> filter) where T : class, IDictionaryRecord, new()
        {
            return For<T>(manager).GetRecords(filter);
        }

        /// <summary>
        /// Uses the record's runtime type, not a compile-time T, so a record of a derived class is
        /// saved under its own type; a null record throws NullReferenceException at GetType.
        /// </summary>
        public static void SaveRecord(this IDictionaryManager manager, IDictionaryRecord record)
        {
            manager.SaveRecord(record.GetType(), record);
        }

        public static void SaveRecords(this IDictionaryManager manager, IDictionaryTable table)
        {
            // The dictionary type comes from the table's descriptor, not from the rows it holds.
            manager.SaveRecords(table.DictionaryDescriptor.Type, table);
        }

        public static void DeleteRecord<T>(this IDictionaryManager manager, long id) where T : class, IDictionaryRecord, new()
        {
            For<T>(manager).DeleteRecord(id);
        }

        public static IDictionaryTable GetRecords(this IDictionaryManager manager, Type dictionaryType, IDList recordList = null)
        {
            // Untyped reads pass null for the select expression, as the typed wrapper does when no
            // select is given.
            return manager.GetRecords(dictionaryType, null, recordList);
        }

        public static IDictionaryTable GetRecords(this IDictionaryManager manager, Type dictionaryType, LambdaExpression filterExpression)
        {
            return manager.GetRecords(dictionaryType, null, filterExpression);
        }


        /// <summary>
        /// Adapts the untyped manager to IDictionaryManager&lt;T&gt;. An explicit cast throws
        /// InvalidCastException if the manager returns an object of another type, while a null
        /// result stays null.
        /// </summary>
        public class DictionaryManagerWrapper<T> : IDictionaryManager<T> where T : class, IDictionaryRecord, new()
        {
            IDictionaryManager realManager;

            public DictionaryManagerWrapper(IDictionaryManager mgr)
            {
                realManager = mgr;
            }

            public T GetRecord(Int64 id, bool withInnerObjects = false)
            {
                return (T)realManager.GetRecord(typeof(T), id, withInnerObjects);
            }

            public Task<T> GetRecordAsync(Int64 id, bool withInnerObjects = false)
            {
                // Exceptions thrown by the manager are captured in the returned task and surface
                // when it is awaited, not at this call; StartNew runs the work on the current task
                // scheduler.
                return Task.Factory.StartNew(() => GetRecord(id, withInnerObjects));
            }


            public DictionaryTable<T> GetRecords(Expression<Func<T, T>> selectExpression, IDList records = null)
            {
                return (DictionaryTable<T>)realManager.GetRecords(typeof(T), selectExpression, records);
            }

            public Task<DictionaryTable<T>> GetRecordsAsync(Expression<Func<T, T>> selectExpression, IDList records = null)
            {
                return Task.Factory.StartNew(() => GetRecords(selectExpression, records));
            }


            public DictionaryTable<T> GetRecords(IDList records = null)
            {
                return (DictionaryTable<T>)realManager.GetRecords(typeof(T), null, records);
            }

            public Task<DictionaryTable<T>> GetRecordsAsync(IDList records = null)
            {
                // With an IDList second argument, overload resolution picks the select-expression
                // overload, so the manager gets the same null select and record list as the
                // synchronous GetRecords(records).
                return Task.Factory.StartNew(() => GetRecords(null, records));
            }


            public DictionaryTable<T> GetRecords(Expression<Func<T, T>> selectExpression, Expression<Func<T, bool>> filterExpression)
            {
                return (DictionaryTable<T>)realManager.GetRecords(typeof(T), selectExpression, filterExpression);
            }

            public Task<DictionaryTable<T>> GetRecordsAsync(Expression<Func<T, T>> selectExpression, Expression<Func<T, bool>> filterExpression)
            {
                return Task.Factory.StartNew(() => GetRecords(selectExpression, filterExpression));
            }


            public DictionaryTable<T> GetRecords(Expression<Func<T, bool>> filterExpression)
            {
                return (DictionaryTable<T>)realManager.GetRecords(typeof(T), null, filterExpression);
            }

            public Task<DictionaryTable<T>> GetRecordsAsync(Expression<Func<T, bool>> filterExpression)
            {
                // The null resolves to the select-and-filter overload because the second argument
                // is a filter expression, so the manager receives the same arguments as
                // GetRecords(filterExpression).
                return Task.Factory.StartNew(() => GetRecords(null, filterExpression));
            }


            public DictionaryTable<T> GetLookup(IDList records = null)
            {
                return (DictionaryTable<T>)realManager.GetLookup(typeof(T), records);
            }

            public Task<DictionaryTable<T>> GetLookupAsync(IDList records = null)
            {
                // The cast happens inside the task, so a failed cast also surfaces from the task
                // rather than from this call.
                return Task.Factory.StartNew(() => (DictionaryTable<T>)realManager.GetLookup(typeof(T), records));
            }

            public DictionaryTable<T> GetLookup(Expression<Func<T, bool>> filterExpression)
            {
                return (DictionaryTable<T>)realManager.GetLookup(typeof(T), filterExpression);
            }


            public T NewRecord(IDictionary<string, object> parameters, T record = null)
            {
                return (T)realManager.NewRecord(typeof(T), parameters, record);
            }

            public T NewRecord(T record = null)
            {
                // Same as the parameters overload with parameters set to null.
                return (T)realManager.NewRecord(typeof(T), null, record);
            }

            public Task<T> NewRecordAsync(IDictionary<string, object> parameters, T record = null)
            {
                return Task.Factory.StartNew(() => (T)realManager.NewRecord(typeof(T), parameters, record));
            }

            public Task<T> NewRecordAsync(T record = null)
            {
                return Task.Factory.StartNew(() => (T)realManager.NewRecord(typeof(T), null, record));
            }


            public void SaveRecord(T record, params ILinkTable[] linkTables)
            {
                realManager.SaveRecord(typeof(T), record, linkTables);
            }

            public Task SaveRecordAsync(T record, params ILinkTable[] linkTables)
            {
                // Save and delete methods use Task.Run, which queues to the default scheduler,
                // unlike the StartNew used by the read methods above.
                return Task.Run(() => realManager.SaveRecord(typeof(T), record, linkTables));
            }


            public void SaveRecords(DictionaryTable<T> records)
            {
                realManager.SaveRecords(typeof(T), records);
            }

            public Task SaveRecordsAsync(DictionaryTable<T> records)
            {
                return Task.Run(() => realManager.SaveRecords(typeof(T), records));
            }


            public void SaveRecords(params IEntity[] records)
            {
                // These overloads forward without typeof(T), so T places no limit on which
                // entities are saved.
                realManager.SaveRecords(records);
            }

            public Task SaveRecordsAsync(params IEntity[] records)
            {
                return Task.Run(() => realManager.SaveRecords(records));
            }


            public void SaveRecords(RecordSet recordSet)
            {
                // Also forwarded without typeof(T); the record set goes to the manager unchanged.
                realManager.SaveRecords(recordSet);
            }

            public Task SaveRecordsAsync(RecordSet recordSet)
            {
                return Task.Run(() => realManager.SaveRecords(recordSet));
            }


            public void DeleteRecord(Int64 id)
            {
                realManager.DeleteRecord(typeof(T), id);
            }

            public Task DeleteRecordAsync(Int64 id)
            {
                return Task.Run(() => realManager.DeleteRecord(typeof(T), id));
            }


            /// <summary>
            /// Wraps a handler so it only fires when the event's dictionary type passes the
            /// assignability test against T. Events for other dictionaries on the shared manager
            /// are dropped. Equal handlers always get the same wrapper (kept for the life of the
            /// process), so remove finds what add subscribed, whichever wrapper instance is used.
            /// </summary>
            EventHandler<DictionaryEventArgs> Filter(EventHandler<DictionaryEventArgs> handler)
            {
                // The factory runs only when the handler has no cached wrapper; under concurrent
                // first adds GetOrAdd may build two wrappers, but every caller receives the single
                // stored one, which is what lets a later remove match.
                return filters.GetOrAdd(handler, h => (sender, args) =>
                {
                    if (args.DictionaryType.IsAssignableTo(typeof(T)))
                    {
                        h(sender, args);
                    }
                });
            }

            /// <summary>
            /// Static inside a generic class, so each closed type T has its own cache; one handler
            /// subscribed through wrappers for two different T gets two distinct filters, each
            /// testing its own T.
            /// </summary>
            static readonly System.Collections.Concurrent.ConcurrentDictionary<EventHandler<DictionaryEventArgs>, EventHandler<DictionaryEventArgs>> filters =
                new System.Collections.Concurrent.ConcurrentDictionary<EventHandler<DictionaryEventArgs>, EventHandler<DictionaryEventArgs>>();

            public event EventHandler<DictionaryEventArgs> RecordSaved
            {
                // Each add subscribes the handler's wrapping delegate on the underlying manager.
                add { realManager.RecordSaved += Filter(value); }
                // A handler never added through this T gets a new cached wrapper here that matches
                // no subscription, so the removal does nothing.
                remove { realManager.RecordSaved -= Filter(value); }
            }

            public event EventHandler<DictionaryEventArgs> RecordDeleted
            {
                // Shares the cache with RecordSaved, so one handler attached to both events uses a
                // single wrapper.
                add { realManager.RecordDeleted += Filter(value); }
                remove { realManager.RecordDeleted -= Filter(value); }
            }
        }
    }
}
