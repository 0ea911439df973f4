/*
 * Exception that carries only a message, for invalid manifest errors.
 */
using System;

namespace Xamarin.Components.Packaging
{
	public class InvalidManifestException : Exception
	{
		public InvalidManifestException (string message) : base (message)
		{
		}
	}
}
