/*
 * Exception that carries only a message, for invalid package errors.
 */
using System;

namespace Xamarin.Components.Packaging
{
	public class InvalidPackageException : Exception
	{
		public InvalidPackageException (string message) : base (message)
		{
		}
	}
}
