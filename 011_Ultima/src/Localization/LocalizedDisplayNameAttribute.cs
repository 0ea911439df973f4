using System;
using System.ComponentModel;

namespace Ultima.Localization
{
	/// <summary>
	/// Display name read from the resources of the assembly that holds resourceType; the name
	/// itself is shown when the resource has no such entry.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class LocalizedDisplayNameAttribute : DisplayNameAttribute
	{
		public LocalizedDisplayNameAttribute(Type resourceType, string resourceBaseName, string name)
			: base(name)
		{
			ResourceType = resourceType;
			ResourceBaseName = resourceBaseName;
		}

		public Type ResourceType { get; private set; }

		public string ResourceBaseName { get; private set; }

		public override string DisplayName
		{
			get { return ResourceHelper.GetString(ResourceType.Assembly, ResourceBaseName, base.DisplayName) ?? base.DisplayName; }
		}
	}
}
