namespace Ultima.ClassDescriptors
{
	/// <summary>
	/// A property shown in lookups; it carries only the common descriptor members.
	/// </summary>
	public interface ILookupPropertyDescriptor : IBaseDescriptor
	{
	}
}
