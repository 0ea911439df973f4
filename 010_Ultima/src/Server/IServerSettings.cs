using System;
using System.Configuration;

namespace Ultima.Server
{
    /// <summary>
    /// Настройки серверного приложения, которые можно поменять без перезапуска приложения
    /// </summary>
    public interface IServerSettings
    {
        /// <summary>
        /// Values are re-read by Reload, and SettingsLoaded fires afterward, so cached copies go
        /// stale.
        /// </summary>
        String ServiceHostName { get; }
        Int32 TcpPort { get; }
        String ConnectionString { get; }
        Boolean DuplexProtocol { get; }
        String AssembliesFolderName { get; }
        String ScriptCacheFolderName { get; }
        String LicenseFileName { get; }
        /// <summary>
        /// Identifies this server, for example when a task is checked with CanExecute.
        /// </summary>
        long AppServerID { get; }
        int TaskStatSyncInterval { get; }
        string TaskExecutorLogin { get; }
        string TaskExecutorPassword { get; }
        Boolean TaskSchedulerActive { get; }
        /// <summary>
        /// Это событие срабатывает когда настройки перезагружаются 
        /// </summary>
        event SettingsLoadedEventHandler SettingsLoaded;
        void Reload();
    }
}
