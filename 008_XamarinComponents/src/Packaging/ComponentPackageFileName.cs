/*
 * Parses a package file name of the form <id>-<version>[-trial].xam into its parts and throws
 * InvalidPackageException when the shape is wrong. ComponentPackage uses RootDirectoryName as the
 * prefix that every archive entry must start with. Example: "/tmp/My.Comp-1.0-trial.xam" gives
 * Trial true, Id "My.Comp", Version "1.0" and root "My.Comp-1.0". The extension check ignores
 * case, and the version is not validated here.
 */
using System;
using System.IO;

namespace Xamarin.Components.Packaging
{
	public class ComponentPackageFileName
	{
		// These are properties, so they are immutable
		public string Id { get; private set; }
		public string Version { get; private set; }
		public string RootDirectoryName { get; private set; }
		public bool Trial { get; private set; }

		public ComponentPackageFileName (string path)
		{
			var fileExtension = Path.GetExtension (path).ToLowerInvariant();

			if (fileExtension != ".xam")
				throw new InvalidPackageException("Package file name is invalid. The package file name must have the extension .xam.");

			var fileName = Path.GetFileNameWithoutExtension (path);
			if (fileName.EndsWith ("-trial", StringComparison.OrdinalIgnoreCase)) {
				Trial = true;
				fileName = fileName.Remove (fileName.Length - 6); //'-trial'.Length
			}

			var lastDash = fileName.LastIndexOf ('-');
			// The last dash splits id from version, so ids may contain dashes but neither part may
			// be empty.
			if (lastDash <= 0 || lastDash >= fileName.Length - 1) {
				throw new InvalidPackageException ("Package file name is invalid. The package file name must be in the format <id>-<version>.xam.");
			}

			Id = fileName.Substring (0, lastDash);

			// Rejects names such as "Foo-trial-1.0.xam", whose id would end in the trial suffix.
			if (Id.EndsWith ("-trial", StringComparison.OrdinalIgnoreCase))
				throw new InvalidPackageException ("Package file name is invalid. The package ID must not end with '-trial'.");

			Version = fileName.Substring (lastDash + 1);
			RootDirectoryName = String.Format ("{0}-{1}", Id, Version);
		}

		public override string ToString ()
		{
			return $"[ComponentPackageName: Id={Id}, Version={Version}, RootDirectoryName={RootDirectoryName}, Trial={Trial}]";
		}
	}
}
