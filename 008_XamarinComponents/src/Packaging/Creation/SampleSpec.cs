using System.IO;

namespace Xamarin.Components.Packaging.Creation
{
	/// <summary>
	/// A sample solution. Its id is the solution's base name, which is also the folder it is packed
	/// into, as ComponentPackage expects samples/&lt;id&gt;/&lt;id&gt;.sln.
	/// </summary>
	public class SampleSpec
	{
		public string FilePath { get; private set; }
		public string Name { get; private set; }
		public string Summary { get; private set; }
		public bool WriteIntoManifest { get; private set; }
		public string SampleId { get { return Path.GetFileNameWithoutExtension (FilePath); } }

		public SampleSpec (string path, string name, string summary, bool writeIntoManifest)
		{
			FilePath = path;
			Name = name;
			Summary = summary;
			WriteIntoManifest = writeIntoManifest;
		}
	}
}
