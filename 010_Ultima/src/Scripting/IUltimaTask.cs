using System;

namespace Ultima.Scripting
{
    /// <summary>
    /// Scheduled task as seen by the scheduler, including checks for execution time, running state
    /// and server placement.
    /// </summary>
    public interface IUltimaTask
    {
        void Execute(DateTime time);

        /// <summary>
        /// ID задачи
        /// </summary>
        long ID { get; }


        /// <summary>
        /// Имя файла скрипта задачи
        /// </summary>
        string DisplayName { get; }


        /// <summary>
        /// Признак, что по данной задаче не нужно делать проверок на подход времени выполнения и факт уже выполняющейся задачи
        /// </summary>
        bool IsActive { get; }
        
        /// <summary>
        /// Признак уинакального выполнения
        /// </summary>
        bool ExecuteSingle { get; }
        
        /// <summary>
        /// Можно ли запускать задачу на указанном сервере.
        /// </summary>
        /// <param name="appServerId"></param>
        /// <returns></returns>
        bool CanExecute(long appServerId);
        /// <summary>
        /// Reports whether the given moment is a time at which the task is due to run.
        /// </summary>
        bool IsExecutionTime(DateTime dateTime);
        bool IsRunning { get; }

    }
}
