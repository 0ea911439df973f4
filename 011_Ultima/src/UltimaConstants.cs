namespace Ultima
{
	/// <summary>
	/// These are const, so their values are compiled into calling assemblies and a change needs
	/// those callers rebuilt.
	/// </summary>
	public static class UltimaConstants
	{
		public const string CompanyName = "Fabrikam Solutions";
		public const string Copyright = "Copyright © 2003−2014 Fabrikam Solutions.";
		public const string FullVersionString = "1.0.7.0";
		public const string Trademark = "Fabrikam Solutions";
	}
}
