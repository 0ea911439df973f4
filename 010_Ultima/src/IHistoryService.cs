/*
 * Declares control of change history for database tables. Logging is switched on or off per table,
 * optionally qualified by schema and narrowed to listed columns. A log ID is found from a table's
 * primary key values and then used to read changes, filtered by column, user and date range. Other
 * members read version changes, list tables, build a settings script from enabled and disabled
 * table sets, and name the current schema.
 */
using System;
using System.Collections.Generic;
using Ultima.History;

namespace Ultima
{
    public interface IHistoryService
    {
        void EnableLogging(string tableName);

        void EnableLogging(string schemaName, string tableName);

        void EnableLogging(string schemaName, string tableName, params string[] columnList);

        void DisableLogging(string tableName);

        void DisableLogging(string schemaName, string tableName);

        void DisableLogging(string schemaName, string tableName, params string[] columnList);

        long? GetLogID(string tableName, IDictionary<string, object> primaryKeyValues);

        LogChange[] GetLogChanges(long logId, string dbColumnName, long? userId = null, DateTime? dateFrom = null, DateTime? dateTo = null);

        VersionChange[] GetVersionChanges(long objectId, long branchId, string tableName, string columnName);

        DbTableInfo[] GetLogTables();

        string[] GetKernelLogTables();

        DbTableInfo[] GetDatabaseSchema();

        string GetHistorySettingsScript(DbTableInfo[] enabledTables, DbTableInfo[] disabledTables);

        string GetCurrentSchemaName();
    }
}
