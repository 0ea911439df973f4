/*
 * Command "validate" checks that a path argument was given and hands the first argument to
 * PackageCreator.ValidatePackage; any further arguments are ignored.
 */
using System;
using Xamarin.Components.Packaging;
using Xamarin.Components.Packaging.Creation;

namespace Xamarin.Components
{
	[CommandHandler ("validate", CommandDescription = "Validates an existing Xamarin component package.")]
	public class ValidateCommandHandler : ICommandHandler
	{
		public string InvokedName { get; set; }

		public ValidateCommandHandler ()
		{
		}

		#region ICommandHandler implementation

		public void ShowHelp ()
		{
			Console.WriteLine ("Usage: xamarin-component validate <path>");
			Console.WriteLine ("Validates a package located at <path>.");
			Console.WriteLine ();
		}

		public void Invoke (string [] args)
		{
			if (args.Length < 1)
				throw new ArgumentException ("Expected <path> argument.");
			// How problems are reported is left entirely to ValidatePackage; this method does
			// nothing after the call.
			var validator = new PackageCreator ();
			validator.ValidatePackage (args [0]);
		}

		#endregion


	}
}
