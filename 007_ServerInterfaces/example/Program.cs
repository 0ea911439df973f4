/*
 * Subscribes a console handler to each of the two Test events of one TestService, then raises both
 * once with the current time. The public Test event serves IFirstTestService, while
 * ISecondTestService.Test keeps its handlers in a private field, so Main casts to each interface
 * to choose which event it subscribes to.
 */
using System;

namespace ServerInterfaces.Example
{
    /// <summary>
    /// Implements both service interfaces in one class. Their events share the name Test, so
    /// ISecondTestService.Test is implemented explicitly.
    /// </summary>
    public class TestService : IFirstTestService, ISecondTestService
    {
        /// <summary>
        /// An explicitly implemented event cannot be field-like, so the add and remove accessors
        /// below combine its handlers into this field.
        /// </summary>
        private EventHandler<SecondTestEventArgs> secondTest;

        public event EventHandler<FirstTestEventArgs> Test;

        event EventHandler<SecondTestEventArgs> ISecondTestService.Test
        {
            add { secondTest += value; }
            remove { secondTest -= value; }
        }

        public void RaiseTests(DateTime date)
        {
            Test?.Invoke(this, new FirstTestEventArgs { Date = date });
            secondTest?.Invoke(this, new SecondTestEventArgs { Date = date });
        }
    }

    internal static class Program
    {
        private static void Main()
        {
            var service = new TestService();
            ((IFirstTestService)service).Test += (s, e) => Console.WriteLine("First Test event: {0:O}", e.Date);
            ((ISecondTestService)service).Test += (s, e) => Console.WriteLine("Second Test event: {0:O}", e.Date);
            service.RaiseTests(DateTime.Now);
        }
    }
}
