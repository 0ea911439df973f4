using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Ultima.Serialization
{
	/// <summary>
	/// State of one serialization stream: the objects written or read so far, in order, so that an
	/// object met again is written as a back reference to its index.
	/// </summary>
	public class UltimaSerializationContext
	{
		private readonly Dictionary<object, int> writtenObjects = new Dictionary<object, int>(new ReferenceComparer());
		private readonly List<object> readObjects = new List<object>();

		internal bool TryGetIndex(object value, out int index)
		{
			return writtenObjects.TryGetValue(value, out index);
		}

		internal void AddWritten(object value)
		{
			writtenObjects.Add(value, writtenObjects.Count);
		}

		internal void AddRead(object value)
		{
			readObjects.Add(value);
		}

		internal object GetRead(int index)
		{
			return readObjects[index];
		}

		private class ReferenceComparer : IEqualityComparer<object>
		{
			bool IEqualityComparer<object>.Equals(object x, object y)
			{
				return ReferenceEquals(x, y);
			}

			int IEqualityComparer<object>.GetHashCode(object obj)
			{
				return RuntimeHelpers.GetHashCode(obj);
			}
		}
	}
}
