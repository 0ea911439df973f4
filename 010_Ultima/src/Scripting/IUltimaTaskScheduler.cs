using System;

namespace Ultima.Scripting
{
    /// <summary>
    /// Отвечает за запуск ультима-задач и соответствующую обработку сбоев
    /// </summary>
    public interface IUltimaTaskScheduler : IDisposable
    {
        /// <summary>
        /// Запускает работу планировщика
        /// </summary>
        void Start();
    }
}
