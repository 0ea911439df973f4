/*
 * Declares cluster configuration loading and link refresh. It also covers named event subscription
 * and broadcast with delegate handlers, and access to the current cluster, its version and its
 * configuration.
 */
using System;
using Ultima.Metadata;

namespace Ultima.Server
{
    public interface IClusterService
    {
        void LoadClusterConfiguration();
        void RefreshClusterLink(bool cascade);
        void Subscribe(string eventName, Delegate handler);
        void Unsubscribe(string eventName, Delegate handler);
        void Broadcast(string eventName, bool cascade, EventArgs eventArgs);
        void Broadcast(string eventName, EventArgs eventArgs);
        AppCluster GetCurrentCluster();
        long GetCurrentClusterVersion();
        ClusterConfiguration GetCurrentConfig();
    }
}
