/*
 * An entity that also exposes a settable 64-bit identifier alongside IEntity's members.
 */
using System.Xml.Serialization;

namespace Ultima.EditableObjects
{
	public interface IBusinessObject : IEntity
	{
		long ID { get; set; }
	}
}
