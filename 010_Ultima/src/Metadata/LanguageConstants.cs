using Ultima.Localization;
using System.ComponentModel.Composition;
using Ultima.Metadata;

namespace Ultima.Metadata
{
	partial class Language
	{
		/// <summary>
		/// Constants for the Language.
		/// </summary>
		public static class Constants
		{
			/// <summary>
			/// English.
			/// </summary>
			public const long English = 1;

			/// <summary>
			/// Russian.
			/// </summary>
			public const long Russian = 2;
		}
	}
}
