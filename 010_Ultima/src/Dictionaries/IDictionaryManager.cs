/*
 * Declares two views of the dictionary record store. The untyped view names the dictionary by Type
 * and takes LambdaExpression arguments. The typed view for a record class T takes Expression
 * arguments and adds Task-returning variants of most calls. Both views read records, read lookups,
 * create, save and delete, and raise RecordSaved and RecordDeleted.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

using Ultima.Collections;
using Ultima.EditableObjects;

namespace Ultima.Dictionaries
{
    /// <summary>
    /// Reads and writes dictionary records of any dictionary type; the typed view is
    /// IDictionaryManagerExtensions.For&lt;T&gt;(). A null select expression means no projection.
    /// </summary>
    public interface IDictionaryManager
    {
        IDictionaryRecord GetRecord(Type dictionaryType, long id, bool withInnerObjects);

        /// <summary>
        /// Records are chosen either by an explicit ID list, as here, or by a filter expression, as
        /// in the next overload.
        /// </summary>
        IDictionaryTable GetRecords(Type dictionaryType, LambdaExpression selectExpression, IDList records);

        IDictionaryTable GetRecords(Type dictionaryType, LambdaExpression selectExpression, LambdaExpression filterExpression);

        /// <summary>
        /// Lookups take no select expression, only the records or the filter.
        /// </summary>
        IDictionaryTable GetLookup(Type dictionaryType, IDList records);

        IDictionaryTable GetLookup(Type dictionaryType, LambdaExpression filterExpression);

        /// <summary>
        /// Takes named parameters plus a template record; in the typed view the template is an
        /// optional T that defaults to null.
        /// </summary>
        IDictionaryRecord NewRecord(Type dictionaryType, IDictionary<string, object> parameters, IDictionaryRecord template);

        /// <summary>
        /// Link tables are passed as params, so a record can also be saved with none.
        /// </summary>
        void SaveRecord(Type dictionaryType, IDictionaryRecord record, params ILinkTable[] linkTables);

        void SaveRecords(Type dictionaryType, IDictionaryTable records);

        /// <summary>
        /// Unlike the other saves, this overload takes no dictionary type, so the entities need not
        /// share one.
        /// </summary>
        void SaveRecords(params IEntity[] records);

        void SaveRecords(RecordSet recordSet);

        void DeleteRecord(Type dictionaryType, long id);

        /// <summary>
        /// Both events carry DictionaryEventArgs, whose DictionaryType and Records tell subscribers
        /// which records were affected.
        /// </summary>
        event EventHandler<DictionaryEventArgs> RecordSaved;

        event EventHandler<DictionaryEventArgs> RecordDeleted;
    }

    /// <summary>
    /// Typed dictionary manager for records of type T.
    /// </summary>
    public interface IDictionaryManager<T> where T : class, IDictionaryRecord, new()
    {
        /// <summary>
        /// In the typed view, withInnerObjects defaults to false and the IDList arguments default
        /// to null.
        /// </summary>
        T GetRecord(long id, bool withInnerObjects = false);

        Task<T> GetRecordAsync(long id, bool withInnerObjects = false);

        /// <summary>
        /// A call of GetRecords() with no arguments binds here and passes a null IDList.
        /// </summary>
        DictionaryTable<T> GetRecords(IDList records = null);

        Task<DictionaryTable<T>> GetRecordsAsync(IDList records = null);

        /// <summary>
        /// The select expression maps a record to a record of the same type T.
        /// </summary>
        DictionaryTable<T> GetRecords(Expression<Func<T, T>> selectExpression, IDList records = null);

        Task<DictionaryTable<T>> GetRecordsAsync(Expression<Func<T, T>> selectExpression, IDList records = null);

        DictionaryTable<T> GetRecords(Expression<Func<T, T>> selectExpression, Expression<Func<T, bool>> filterExpression);

        Task<DictionaryTable<T>> GetRecordsAsync(Expression<Func<T, T>> selectExpression, Expression<Func<T, bool>> filterExpression);

        /// <summary>
        /// A bare null argument would match this overload, the IDList overload and the select
        /// overload equally, so the call cannot compile without a cast.
        /// </summary>
        DictionaryTable<T> GetRecords(Expression<Func<T, bool>> filterExpression);

        Task<DictionaryTable<T>> GetRecordsAsync(Expression<Func<T, bool>> filterExpression);

        DictionaryTable<T> GetLookup(IDList records = null);

        Task<DictionaryTable<T>> GetLookupAsync(IDList records = null);

        /// <summary>
        /// This is the only typed read without a Task-returning twin.
        /// </summary>
        DictionaryTable<T> GetLookup(Expression<Func<T, bool>> filterExpression);

        T NewRecord(IDictionary<string, object> parameters, T record = null);

        /// <summary>
        /// The optional record takes the template role of the untyped NewRecord.
        /// </summary>
        T NewRecord(T record = null);

        Task<T> NewRecordAsync(IDictionary<string, object> parameters, T record = null);

        Task<T> NewRecordAsync(T record = null);

        void SaveRecord(T record, params ILinkTable[] linkTables);

        Task SaveRecordAsync(T record, params ILinkTable[] linkTables);

        void SaveRecords(DictionaryTable<T> records);

        Task SaveRecordsAsync(DictionaryTable<T> records);

        void SaveRecords(params IEntity[] records);

        Task SaveRecordsAsync(params IEntity[] records);

        void SaveRecords(RecordSet recordSet);

        Task SaveRecordsAsync(RecordSet recordSet);

        void DeleteRecord(long id);

        Task DeleteRecordAsync(long id);

        /// <summary>
        /// The typed view declares its own events with the same args type as the untyped one.
        /// </summary>
        event EventHandler<DictionaryEventArgs> RecordSaved;

        event EventHandler<DictionaryEventArgs> RecordDeleted;
    }
}
