using System.Resources;

namespace Ultima.Properties
{
	/// <summary>
	/// Messages of this assembly, read from Strings.resx in the current UI culture; one nested
	/// class per class that shows them.
	/// </summary>
	internal static class Strings
	{
		private static readonly ResourceManager resourceManager =
			new ResourceManager("Ultima.Properties.Strings", typeof(Strings).Assembly);

		internal static class SettingCollection
		{
			internal static string InvalidOperation { get { return resourceManager.GetString("SettingCollection_InvalidOperation"); } }
		}

		internal static class LicenseInfoManager
		{
			internal static string CannotLoadXmlData { get { return resourceManager.GetString("LicenseInfoManager_CannotLoadXmlData"); } }
			internal static string SignatureNotFound { get { return resourceManager.GetString("LicenseInfoManager_SignatureNotFound"); } }
			internal static string TooManySignaturesFound { get { return resourceManager.GetString("LicenseInfoManager_TooManySignaturesFound"); } }
			internal static string SignatureIsNotValid { get { return resourceManager.GetString("LicenseInfoManager_SignatureIsNotValid"); } }
		}
	}
}
