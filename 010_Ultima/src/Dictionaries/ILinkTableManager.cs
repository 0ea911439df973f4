using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Ultima.Dictionaries
{
    /// <summary>
    /// Reads and writes link table rows of any link table type; the typed view is
    /// ILinkTableManagerExtensions.For&lt;T&gt;().
    /// </summary>
    public interface ILinkTableManager
    {
        ILinkTable GetRecords(Type linkTableType, LambdaExpression selectExpression, LambdaExpression filterExpression);

        /// <summary>
        /// The rows whose dictionary key column (named by dictionaryKeyName) equals the value.
        /// </summary>
        ILinkTable GetRecords(Type linkTableType, LambdaExpression selectExpression, string dictionaryKeyName, long dictionaryKeyValue);

        void SaveRecords(Type linkTableType, ILinkTable records);

        void SaveRecord(Type linkTableType, ILinkTableRecord record);

        void DeleteRecords(Type linkTableType, ILinkTable records);

        void DeleteRecords(Type linkTableType, LambdaExpression filterExpression);
    }

    /// <summary>
    /// Typed link table manager for rows of type T.
    /// </summary>
    public interface ILinkTableManager<T> where T : class, ILinkTableRecord, new()
    {
        LinkTable<T> GetRecords(Expression<Func<T, T>> selectExpression, Expression<Func<T, bool>> filterExpression);

        Task<LinkTable<T>> GetRecordsAsync(Expression<Func<T, T>> selectExpression, Expression<Func<T, bool>> filterExpression);

        LinkTable<T> GetRecords(Expression<Func<T, T>> selectExpression, string dictionaryKeyName, long dictionaryKeyValue);

        Task<LinkTable<T>> GetRecordsAsync(Expression<Func<T, T>> selectExpression, string dictionaryKeyName, long dictionaryKeyValue);

        void SaveRecords(LinkTable<T> recordCollection);

        Task SaveRecordsAsync(LinkTable<T> recordCollection);

        void SaveRecord(T record);

        Task SaveRecordAsync(T record);

        void DeleteRecords(LinkTable<T> recordCollection);

        Task DeleteRecordsAsync(LinkTable<T> recordCollection);

        void DeleteRecords(Expression<Func<T, bool>> filterExpression);

        Task DeleteRecordsAsync(Expression<Func<T, bool>> filterExpression);
    }
}
