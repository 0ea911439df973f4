/*
 * Describes a persisted class for metadata consumers: its CLR type and table, GUID, icons, and its
 * scalar, reference, list and lookup properties, plus the properties used for display formatting
 * and filtering.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Ultima.ClassDescriptors
{
	public interface IClassDescriptor : IBaseDescriptor, IInitializerCodeGenerator
	{
		Type Type { get; }
		string TableName { get; }
		string BaseResourcesName { get; }
		string MapObjectName { get; set; }
		IEnumerable<string> ImplementedInterfaces { get; }
		Guid Guid { get; }
		Image Icon { get; }
		Image LargeIcon { get; }
		string IconName { get; }
		string LargeIconName { get; }
		IEnumerable<IScalarPropertyDescriptor> Properties { get; }
		IEnumerable<IReferencePropertyDescriptor> References { get; }
		IEnumerable<IListPropertyDescriptor> Lists { get; }
		IEnumerable<ILookupPropertyDescriptor> LookupProperties { get; }
		IEnumerable<string> DisplayFormatProperties { get; }
		/// <summary>
		/// Unlike the other collections this is an IList, so callers can add or remove filter
		/// properties through it.
		/// </summary>
		IList<string> FilterProperties { get; }
		string DisplayFormat { get; }
		bool IsKernel { get; set; }
	}
}
