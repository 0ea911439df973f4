// Stand-in for System.Data.Entity.Design.PluralizationServices.PluralizationService from the
// .NET Framework assembly System.Data.Entity.Design, which Mono does not ship. Only the members
// Ultima calls are here; the English rules come from EntityFramework 6's pluralization service.
using System;
using System.Data.Entity.Infrastructure.Pluralization;
using System.Globalization;

namespace System.Data.Entity.Design.PluralizationServices
{
	public abstract class PluralizationService
	{
		public CultureInfo Culture { get; protected set; }

		public abstract string Pluralize(string word);

		/// <summary>
		/// Only English is supported, as in the framework.
		/// </summary>
		public static PluralizationService CreateService(CultureInfo culture)
		{
			if (culture == null)
				throw new ArgumentNullException("culture");
			if (culture.TwoLetterISOLanguageName != "en")
				throw new NotImplementedException("Pluralization is supported for English only.");
			return new EnglishService(culture);
		}

		private sealed class EnglishService : PluralizationService
		{
			private readonly EnglishPluralizationService service = new EnglishPluralizationService();

			public EnglishService(CultureInfo culture)
			{
				Culture = culture;
			}

			public override string Pluralize(string word)
			{
				return service.Pluralize(word);
			}
		}
	}
}
