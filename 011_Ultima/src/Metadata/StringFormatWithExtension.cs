namespace Ultima.Metadata
{
	/// <summary>
	/// The metadata entities call FormatWith under this name too; it hands over to
	/// <see cref="Ultima.StringFormatWithExtension"/>.
	/// </summary>
	public static class StringFormatWithExtension
	{
		public static string FormatWith(string format, object source)
		{
			return Ultima.StringFormatWithExtension.FormatWith(format, source);
		}
	}
}
