/*
 * Declares task execution, active-task lookup for a time, and task statistics. CreateStatistics
 * returns a long statistics id, which the UpdateStatistics overloads take along with a task event
 * and optional comments and exception.
 */
using System;
using Ultima.Collections;
using Ultima.Metadata;

namespace Ultima.Scripting
{
    public interface IUltimaTaskService
    {
        int TaskStatSyncInterval { get; }
        void ExecuteTask(long taskId, DateTime currentTime);
        long CreateStatistics(long taskId, string comments = null);
        void UpdateStatistics(long statId, TaskEvents taskEvent, string comments = null);
        void SynchronizeTaskEndTime(IDList list);
        IDList GetActiveTasks(DateTime time);
        void WriteLog(string taskName, TaskEvents taskEvent, string comments = null, Exception exception = null);
        void UpdateStatistics(long statId, TaskEvents taskEvent, string comments = null, Exception exception = null);
        /// <summary>
        /// This overload also takes the task name, as WriteLog does.
        /// </summary>
        void UpdateStatistics(string taskName, long statId, TaskEvents taskEvent, string comments = null, Exception exception = null);
    }
}
