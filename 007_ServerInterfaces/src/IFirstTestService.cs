/*
 * Service contract exposing a single event whose arguments carry a date.
 */
using System;

namespace ServerInterfaces
{
    public interface IFirstTestService
    {
        event EventHandler<FirstTestEventArgs> Test;
    }
}
