/*
 * Declares one operation that runs a user task by id at a given time.
 */
using System;
namespace Ultima.Scripting
{
    public interface ITaskExecutor
    {
        void ExecuteUserTask(long taskId, DateTime time);
    }
}
