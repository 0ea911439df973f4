/*
 * Describes a scalar property's type, column, default value and string size, and its primary-key,
 * required and system flags.
 */
using System;

namespace Ultima.ClassDescriptors
{
	public interface IScalarPropertyDescriptor : IBaseDescriptor
	{
		PropertyTypes Type { get; }
		string TypeName { get; }
		Type DataType { get; }
		string ColumnName { get; }
		string DefaultValue { get; }
		int StringSize { get; }
		bool IsPrimaryKey { get; }
		bool IsRequired { get; }
		bool IsSystemProperty { get; }
	}
}
