/*
 * Describes a reference property by type name, key, association flag and its class descriptor.
 */
namespace Ultima.ClassDescriptors
{
	public interface IReferencePropertyDescriptor : IBaseDescriptor
	{
		string Type { get; }
		string ThisKey { get; }
		bool IsAssociation { get; }
		IClassDescriptor ClassDescriptor { get; }
	}
}
