/*
 * Two serializable event argument types, each carrying only a date with its event.
 */
using System;

namespace ServerInterfaces
{
    [Serializable]
    public class SecondTestEventArgs : EventArgs
    {
        public DateTime Date { get; set; }
    }

    [Serializable]
    public class FirstTestEventArgs : EventArgs
    {
        public DateTime Date { get; set; }
    }
}
