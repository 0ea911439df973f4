/*
 * Plain data holder for an icon: a zip path, a size and a retina flag.
 */
namespace Xamarin.Components.Packaging
{
	public class ComponentIcon {
		public string ZipFilePath { get; set; }
		public int Size { get; set; }
		public bool Retina { get; set; }
	}
}
