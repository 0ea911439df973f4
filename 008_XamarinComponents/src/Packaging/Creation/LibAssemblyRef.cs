using System.Xml;

namespace Xamarin.Components.Packaging.Creation
{
	/// <summary>
	/// A packaged library assembly that a sample project references: Reference is the hint path
	/// written into the project, Path the file on disk.
	/// </summary>
	class LibAssemblyRef
	{
		public string Reference { get; set; }
		public string Path { get; set; }

		/// <summary>
		/// Builds &lt;Reference Include="Name"&gt;&lt;HintPath&gt;Reference&lt;/HintPath&gt;&lt;/Reference&gt;
		/// in the project's own XML namespace.
		/// </summary>
		public XmlNode CreateReferenceElement (XmlDocument doc)
		{
			var ns = doc.DocumentElement.NamespaceURI;
			var element = doc.CreateElement ("Reference", ns);
			element.SetAttribute ("Include", System.IO.Path.GetFileNameWithoutExtension (Path));
			var hintPath = doc.CreateElement ("HintPath", ns);
			hintPath.InnerText = Reference;
			element.AppendChild (hintPath);
			return element;
		}
	}
}
