using System;
using System.Runtime.Remoting.Messaging;

namespace Ultima.SessionMgmt
{
	/// <summary>
	/// Information about an ongoing server call, as shown in a server call monitor
	/// </summary>
	[Serializable]
	public class ServerCallDetails
	{
		/// <summary>
		/// The name of the logical call context data slot where the server call group ID is stored
		/// </summary>
		public const string ServerCallGroupSlotName = "UltimaServerCallGroupID";

		/// <summary>
		/// Construct a new ServerCallDetails instance
		/// </summary>
		public ServerCallDetails(Guid trackingId, string interfaceName, string methodName)
		{
			// Outside a session, SessionID stays Guid.Empty.
			if (Zyan.Communication.ServerSession.CurrentSession != null)
				SessionID = Zyan.Communication.ServerSession.CurrentSession.SessionID;
			TrackingID = trackingId;
			// Local time, not UTC, to match the StartTime contract.
			StartTime = DateTime.Now;
			InterfaceName = interfaceName;
			MethodName = methodName;
			Progress = 0;
			ProgressText = "Started.";

			// get group ID
			var groupIdObj = CallContext.LogicalGetData(ServerCallGroupSlotName);
			// The group ID comes from the logical call context, so a caller sets it once and later
			// calls on that flow pick it up. An empty slot or a value of another type leaves
			// GroupID at Guid.Empty.
			if (groupIdObj is Guid?)
			{
				var groupId = (Guid?)groupIdObj;
				if (groupId.HasValue)
					GroupID = groupId.Value;
			}
		}

		/// <summary>
		/// The ID that is assigned to this server call by the server core
		/// </summary>
		public Guid TrackingID { get; private set; }

		/// <summary>
		/// The ID of the task group this task belongs to
		/// (multiple tasks can belong to a task group to form a larger conceptual unit of work)
		/// </summary>
		public Guid GroupID { get; private set; }

		/// <summary>
		/// The session ID of the user that initiated the server call
		/// </summary>
		public Guid SessionID { get; private set; }

		/// <summary>
		/// Whether or not the user that initiated the server call has requested this call
		/// to be aborted
		/// </summary>
		public bool AbortRequested { get; set; }

		/// <summary>
		/// The name of the interface that is being called
		/// </summary>
		public string InterfaceName { get; set; }

		/// <summary>
		/// The name of the method that is being called
		/// </summary>
		public string MethodName { get; set; }

		/// <summary>
		/// The progress value as seen by the monitoring UI
		/// </summary>
		public int Progress { get; set; }

		/// <summary>
		/// A more detailed string representation of what is going on
		/// </summary>
		public string ProgressText { get; set; }

		/// <summary>
		/// The local time when this server call started
		/// </summary>
		public DateTime StartTime { get; private set; }

		/// <summary>
		/// Syntax sugar for accessing things like the interface name
		/// </summary>
		public override string ToString()
		{
			// A null name concatenates as empty, so "IOrders." still results when MethodName is
			// missing.
			return InterfaceName + "." + MethodName;
		}
	}
}
