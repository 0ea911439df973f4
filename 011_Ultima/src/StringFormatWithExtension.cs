using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Ultima
{
	/// <summary>
	/// Named formatting: "{Name}, {Owner.Name:G}" is filled from the properties of the source
	/// object, following dotted paths; an optional ":format" goes to IFormattable. Text outside
	/// placeholders is kept as it is.
	/// </summary>
	public static class StringFormatWithExtension
	{
		private static readonly Regex placeholderRegex = new Regex(@"\{(?'Path'\w[\w\n]*(\.\w[\w\n]*)*)(\:(?'Format'[^}]*))?\}");

		public static string FormatWith(this string format, object source)
		{
			if (format == null)
			{
				throw new ArgumentNullException("format");
			}

			return placeholderRegex.Replace(format, match =>
			{
				// A null anywhere on the path gives an empty text.
				object value = source;
				foreach (var name in match.Groups["Path"].Value.Split('.'))
				{
					if (value == null)
					{
						break;
					}

					// The most derived declaration wins where a property hides an inherited one.
					PropertyInfo property = null;
					for (var type = value.GetType(); type != null && property == null; type = type.BaseType)
					{
						property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
					}
					if (property == null)
					{
						throw new FormatException("Property " + name + " not found in " + value.GetType().FullName + ".");
					}

					value = property.GetValue(value, null);
				}

				var formatGroup = match.Groups["Format"];
				var formattable = value as IFormattable;
				return formatGroup.Success && formattable != null ? formattable.ToString(formatGroup.Value, null) : Convert.ToString(value);
			});
		}
	}

	public static class StringTrimExtension
	{
		/// <summary>
		/// Removes the suffix once from the end of the text: "CustomerID" without "ID" gives
		/// "Customer". Text that does not end with it is returned as it is.
		/// </summary>
		public static string TrimTrailing(this string text, string suffix, bool ignoreCase)
		{
			if (text == null || string.IsNullOrEmpty(suffix))
			{
				return text;
			}

			var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			return text.EndsWith(suffix, comparison) ? text.Substring(0, text.Length - suffix.Length) : text;
		}
	}
}
