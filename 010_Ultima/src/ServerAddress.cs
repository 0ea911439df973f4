/*
 * Holds a server endpoint's settings and builds a connection URL and a short host:port label from
 * them.
 */
namespace Ultima
{
	public class ServerAddress
	{

		public string Host { get; set; }
		public int Port { get; set; }
		public bool DuplexProtocol { get; set; }
		public int Quality { get; set; }
		public string ServiceName { get; set; }

		public string Url
		{
			get
			{
				// The scheme is tcpex when DuplexProtocol is set and tcp otherwise, and a null
				// ServiceName falls back to UltimaServer.
				return "{ServerProtocol}://{ServerHost}:{ServerPort}/{ServiceName}".FormatWith(new
					{
						ServerProtocol = DuplexProtocol ? "tcpex" : "tcp",
						ServerHost = Host,
						ServerPort = Port,
						ServiceName = ServiceName ?? "UltimaServer",
					});
			}
		}

		public override string ToString()
		{
			// Leaves out the scheme and service name, so host "a" and port 8080 give "a:8080".
			return Host + ":" + Port;
		}
	}
}
