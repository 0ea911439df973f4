using System;

namespace Ultima.Server
{
    /// <summary>
    /// Handler of IServerSettings.SettingsLoaded.
    /// </summary>
    public delegate void SettingsLoadedEventHandler(object sender, EventArgs e);
}
