/*
 * Gives the same typed view for link tables: For<T> wraps an untyped ILinkTableManager in a
 * LinkTableManagerWrapper<T>, which passes typeof(T) to each call and casts results to
 * LinkTable<T>. Each Async method starts a task that calls the matching synchronous method, so
 * manager exceptions surface when the task is awaited. The wrapper holds only the manager
 * reference and has no events or caching.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
namespace Ultima.Dictionaries
{
    public static class ILinkTableManagerExtensions
    {
        public static LinkTableManagerWrapper<T> For<T>(this ILinkTableManager manager) where T : class, ILinkTableRecord, new()
        {
            return new LinkTableManagerWrapper<T>(manager);
        }

        /// <summary>
        /// An explicit cast of a non-null result of another type throws InvalidCastException; a
        /// null result passes through.
        /// </summary>
        public class LinkTableManagerWrapper<T> : ILinkTableManager<T> where T : class, ILinkTableRecord, new()
        {
            ILinkTableManager realManager;

            public LinkTableManagerWrapper(ILinkTableManager mgr)
            {
                realManager = mgr;
            }

            public LinkTable<T> GetRecords(Expression<Func<T, T>> selectExpression, Expression<Func<T, bool>> filterExpression)
            {
                return (LinkTable<T>)realManager.GetRecords(typeof(T), selectExpression, filterExpression);
            }

            public Task<LinkTable<T>> GetRecordsAsync(Expression<Func<T, T>> selectExpression, Expression<Func<T, bool>> filterExpression)
            {
                return Task.Factory.StartNew(() => GetRecords(selectExpression, filterExpression));
            }


            /// <summary>
            /// Selects rows by a single key column name and value; the name string is passed to the
            /// manager without any check here.
            /// </summary>
            public LinkTable<T> GetRecords(Expression<Func<T, T>> selectExpression, string dictionaryKeyName, long dictionaryKeyValue)
            {
                return (LinkTable<T>)realManager.GetRecords(typeof(T), selectExpression, dictionaryKeyName, dictionaryKeyValue);
            }

            public Task<LinkTable<T>> GetRecordsAsync(Expression<Func<T, T>> selectExpression, string dictionaryKeyName, long dictionaryKeyValue)
            {
                return Task.Factory.StartNew(() => GetRecords(selectExpression, dictionaryKeyName, dictionaryKeyValue));
            }


            public void SaveRecords(LinkTable<T> recordCollection)
            {
                realManager.SaveRecords(typeof(T), recordCollection);
            }

            public Task SaveRecordsAsync(LinkTable<T> recordCollection)
            {
                // Saves and deletes here also use Task.Factory.StartNew, so they run on the
                // current task scheduler rather than always on the default one as in the
                // dictionary wrapper.
                return Task.Factory.StartNew(() => SaveRecords(recordCollection));
            }


            public void SaveRecord(T record)
            {
                realManager.SaveRecord(typeof(T), record);
            }

            public Task SaveRecordAsync(T record)
            {
                return Task.Factory.StartNew(() => SaveRecord(record));
            }


            public void DeleteRecords(LinkTable<T> recordCollection)
            {
                // Two delete forms exist: the rows of a given table, or the rows the filter
                // matches; both pass typeof(T) to the manager.
                realManager.DeleteRecords(typeof(T), recordCollection);
            }

            public Task DeleteRecordsAsync(LinkTable<T> recordCollection)
            {
                return Task.Factory.StartNew(() => DeleteRecords(recordCollection));
            }

            public void DeleteRecords(Expression<Func<T, bool>> filterExpression)
            {
                realManager.DeleteRecords(typeof(T), filterExpression);
            }

            public Task DeleteRecordsAsync(Expression<Func<T, bool>> filterExpression)
            {
                return Task.Factory.StartNew(() => DeleteRecords(filterExpression));
            }
        }
    }
}
