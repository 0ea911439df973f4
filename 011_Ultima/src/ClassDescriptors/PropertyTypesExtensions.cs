/*
 * Converts PropertyTypes values into CLR types, C# type names and enum member names for generated
 * code. GetTypeName builds on GetType, and DictionaryPropertyDescriptor uses GetMemberName for the
 * Type line it writes.
 */
using System;

namespace Ultima.ClassDescriptors
{
	/// <summary>
	/// Maps a property type to the CLR type that holds its values; value types become nullable
	/// when the property may be empty.
	/// </summary>
	public static class PropertyTypesExtensions
	{
		/// <summary>
		/// String and binary types return early, so nullable has no effect on them. (Text, true)
		/// gives string, while (Decimal, true) gives Nullable&lt;decimal&gt;. Values not handled by
		/// the switch throw.
		/// </summary>
		public static Type GetType(this PropertyTypes type, bool nullable)
		{
			Type result;
			switch (type)
			{
				case PropertyTypes.Long:
				case PropertyTypes.Integer:
					result = typeof(long);
					break;
				case PropertyTypes.Text:
				case PropertyTypes.String:
				case PropertyTypes.LargeText:
					return typeof(string);
				case PropertyTypes.DateTime:
				case PropertyTypes.Date:
					result = typeof(DateTime);
					break;
				case PropertyTypes.Binary:
					return typeof(byte[]);
				case PropertyTypes.Decimal:
					result = typeof(decimal);
					break;
				case PropertyTypes.Boolean:
					result = typeof(bool);
					break;
				default:
					throw new ArgumentOutOfRangeException("type", type, "Unknown property type.");
			}
			return nullable ? typeof(Nullable<>).MakeGenericType(result) : result;
		}

		public static string GetTypeName(this PropertyTypes type, bool nullable)
		{
			var clrType = type.GetType(nullable);
			// Unwraps Nullable<T> to pick the keyword, and the last line adds "?" back. Date with
			// nullable true gives DateTime?, which becomes "DateTime?"; DateTime has no keyword,
			// so it keeps its type Name.
			var valueType = Nullable.GetUnderlyingType(clrType) ?? clrType;
			string name;
			if (valueType == typeof(long)) name = "long";
			else if (valueType == typeof(string)) name = "string";
			else if (valueType == typeof(byte[])) name = "byte[]";
			else if (valueType == typeof(decimal)) name = "decimal";
			else if (valueType == typeof(bool)) name = "bool";
			else name = valueType.Name;
			return valueType == clrType ? name : name + "?";
		}

		/// <summary>
		/// The original member's name for the value; ToString() may give any alias that shares it.
		/// </summary>
		public static string GetMemberName(this PropertyTypes type)
		{
			switch (type)
			{
				case PropertyTypes.Long: return nameof(PropertyTypes.Long);
				case PropertyTypes.Integer: return nameof(PropertyTypes.Integer);
				case PropertyTypes.Text: return nameof(PropertyTypes.Text);
				case PropertyTypes.LargeText: return nameof(PropertyTypes.LargeText);
				case PropertyTypes.String: return nameof(PropertyTypes.String);
				case PropertyTypes.DateTime: return nameof(PropertyTypes.DateTime);
				case PropertyTypes.Date: return nameof(PropertyTypes.Date);
				case PropertyTypes.Binary: return nameof(PropertyTypes.Binary);
				case PropertyTypes.Decimal: return nameof(PropertyTypes.Decimal);
				case PropertyTypes.Boolean: return nameof(PropertyTypes.Boolean);
				// Values not listed fall back to ToString, which gives the digits for an undefined
				// number.
				default: return type.ToString();
			}
		}
	}
}
