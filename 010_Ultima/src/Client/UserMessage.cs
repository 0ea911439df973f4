using System;

namespace Ultima.Client
{
	/// <summary>
	/// A message to a user; it is sent to the client inside <see cref="UserMessageEventArgs"/>.
	/// </summary>
	[Serializable]
	public class UserMessage
	{
	}
}
