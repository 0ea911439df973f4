using System;

namespace Ultima.ClassDescriptors
{
	/// <summary>
	/// Common part of the class and property descriptors: identity, name, caption and comments.
	/// Each descriptor writes its own initializer code.
	/// </summary>
	[Serializable]
	public abstract class BaseDescriptor : IBaseDescriptor
	{
		public long ID { get; set; }
		public string Name { get; set; }
		public string Caption { get; set; }
		public string Comments { get; set; }

		public abstract void GenerateInitializerCode(CodeGenerationHelper gen);
	}
}
