// Stand-in for the Zyan Communication Framework: the client protocol setup (binary over TCP).
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;

namespace Zyan.Communication.Protocols
{
    public interface IClientProtocolSetup
    {
        /// <summary>
        /// Returns the registered channel that carries calls to the server and its events back.
        /// </summary>
        IChannel CreateChannel();
    }
}

namespace Zyan.Communication.Protocols.Tcp
{
    public class TcpBinaryClientProtocolSetup : IClientProtocolSetup
    {
        // One per process; it listens on a free port of 127.0.0.1 so that the server can call back with events.
        private static readonly Lazy<IChannel> channel = new Lazy<IChannel>(() =>
        {
            var properties = new Hashtable { ["name"] = "zyan-client", ["port"] = 0, ["bindTo"] = "127.0.0.1", ["machineName"] = "127.0.0.1" };
            var tcpChannel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(),
                new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full });
            ChannelServices.RegisterChannel(tcpChannel, false);
            return tcpChannel;
        });

        public IChannel CreateChannel() => channel.Value;
    }
}
