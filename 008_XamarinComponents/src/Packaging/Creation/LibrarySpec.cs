/*
 * Holds an immutable pair of a library file path and its framework string.
 */
namespace Xamarin.Components.Packaging.Creation
{
	public class LibrarySpec
	{
		public string FilePath { get; private set; }
		public string Framework { get; private set; }

		public LibrarySpec (string path, string framework)
		{
			FilePath = path;
			Framework = framework;
		}
	}
}
