/*
 * Describes a list property by element type name, key, association flag, and list type with
 * parameters.
 */
namespace Ultima.ClassDescriptors
{
	public interface IListPropertyDescriptor : IBaseDescriptor
	{
		string Type { get; }
		string OtherKey { get; }
		bool IsAssociation { get; }
		string ListPropertyType { get; }
		string ListPropertyParameters { get; }
	}
}
