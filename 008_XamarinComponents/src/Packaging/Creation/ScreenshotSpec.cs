using System.IO;

namespace Xamarin.Components.Packaging.Creation
{
	/// <summary>
	/// A screenshot file and its title; it is packed under its own file name.
	/// </summary>
	public class ScreenshotSpec
	{
		public string FilePath { get; private set; }
		public string Title { get; private set; }
		public string FileName { get { return Path.GetFileName (FilePath); } }

		public ScreenshotSpec (string path, string title)
		{
			FilePath = path;
			Title = title;
		}
	}
}
