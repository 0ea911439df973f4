/*
 * Common identity and text shared by descriptors: name, caption, comments and a numeric ID.
 */
namespace Ultima.ClassDescriptors
{
	public interface IBaseDescriptor : IInitializerCodeGenerator
	{
		string Name { get; }
		string Caption { get; }
		string Comments { get; }
		long ID { get; }
	}
}
