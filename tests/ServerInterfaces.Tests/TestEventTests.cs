/*
 * Sends both test event argument types through a BinaryFormatter, as remoting would between
 * processes, and checks that each returns as its own type with its Date unchanged.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ServerInterfaces;
using Xunit;

namespace ServerInterfaces.Tests
{
    public class TestEventTests
    {
        [Fact]
        public void EventArgsSurviveTheTripBetweenProcesses()
        {
            var date = new DateTime(2020, 5, 17, 8, 30, 0);
            var formatter = new BinaryFormatter();
            foreach (EventArgs args in new EventArgs[] { new FirstTestEventArgs { Date = date }, new SecondTestEventArgs { Date = date } })
            {
                var stream = new MemoryStream();
                formatter.Serialize(stream, args);
                // Rewinds so Deserialize reads from the start of what was just written.
                stream.Position = 0;
                object copy = formatter.Deserialize(stream);
                Assert.IsType(args.GetType(), copy);
                // Date is read by reflection because the copy is typed as object.
                Assert.Equal(date, copy.GetType().GetProperty("Date").GetValue(copy));
            }
        }
    }
}
