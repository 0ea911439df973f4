/*
 * Same single-event contract shape, but its event passes SecondTestEventArgs instead.
 */
using System;

namespace ServerInterfaces
{
    public interface ISecondTestService
    {
        event EventHandler<SecondTestEventArgs> Test;
    }
}
