/*
 * Converts identifier-like text between naming styles and shortens text to its first sentence.
 * SplitWords breaks text into words at case changes and feeds PascalCase; CamelCase and UpperCase
 * scan case runs the same way, and UpperCase recurses on the remainder as SplitWords does.
 */
using System;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;
using System.Linq;

namespace Ultima.Toolbox
{
	public static class StringExtensions
	{
		public static string CamelCase(this string propertyName)
		{
			if (string.IsNullOrWhiteSpace(propertyName)) return string.Empty;
			propertyName = propertyName.Trim();
			int indx = 0;
			foreach (var c in propertyName)
			{
				if (char.IsLower(c))
				{
					// The last capital before the first lowercase letter starts the next word and
					// keeps its case: "XMLParser" gives "xmlParser", "Name" gives "name", and "ID"
					// gives "id".
					if (indx > 1) indx--;
					break;
				}
				indx++;
			}
			return propertyName.Substring(0, indx).ToLower() + propertyName.Substring(indx);
		}
		public static string PascalCase(this string sentence)
		{
			if (string.IsNullOrWhiteSpace(sentence)) return string.Empty;

			var words = sentence
				.Trim()
				.SplitWords(true)
				.Split(' ')
				.Select(w => string.Join(string.Empty, w.Where(c => char.IsLetterOrDigit(c)))) // Filters special chars
				.Select(w => w.Length > 1 ? w.Substring(0, 1).ToUpper() + w.Substring(1).ToLower() : w.ToUpper()) // Upper cases first char
				.ToArray();

			var result = string.Join(string.Empty, words);
			// A leading digit gets an underscore prefix; "customer_id" becomes "CustomerId"
			// through SplitWords' "Customer id".
			if (result.Length > 0 && char.IsDigit(result.First())) result = "_" + result;
			return result;
		}
		public static string UpperCase(this string propertyName)
		{
			if (string.IsNullOrWhiteSpace(propertyName)) return string.Empty;
			propertyName = propertyName.Trim();
			var count = 0;
			var prevLower = false;
			foreach (var c in propertyName)
			{
				// A run ends when letter case flips after at least two characters, and an upper
				// run followed by lowercase gives back its last capital, so "XMLParser" yields
				// "XML_PARSER" and "firstName" yields "FIRST_NAME".
				if ((char.IsLower(c) != prevLower) && count > 1)
				{
					if (!prevLower) count--;
					break;
				}
				count++;
				prevLower = char.IsLower(c);
			}
			var head = propertyName.ToUpper().Substring(0, count);
			var rest = count < propertyName.Length ? UpperCase(propertyName.Substring(count)) : string.Empty;
			var sep = head.EndsWith("_") || rest.StartsWith("_") || string.IsNullOrEmpty(rest) ? string.Empty : "_";
			return head + sep + rest;
		}
		public static string SplitWords(this string propertyName, bool upperCaseFirstLetter = true)
		{
			if (string.IsNullOrWhiteSpace(propertyName)) return string.Empty;
			const string separators = " \t\r\n_";
			propertyName = propertyName.Trim(separators.ToCharArray());
			var count = 0;
			var prevLower = false;
			foreach (var c in propertyName)
			{
				if ((char.IsLower(c) != prevLower) && count > 1)
				{
					if (!prevLower) count--;
					break;
				}
				count++;
				prevLower = char.IsLower(c);
			}
			var word = propertyName.Substring(0, count).Trim(separators.ToCharArray());
			var isAllUpper = word == word.ToUpper();
			// All-capital words keep their case, while others are lowercased except the first
			// word's initial when asked; later words recurse with false, so "XMLParser" gives "XML
			// parser".
			if (!isAllUpper)
			{
				if (!upperCaseFirstLetter)
					word = word.ToLower();
				else if (word.Length > 0)
					word = word.Substring(0, 1).ToUpper() + word.Substring(1).ToLower();
			}
			var rest = count < propertyName.Length ? SplitWords(propertyName.Substring(count), false) : string.Empty;
			var sep = string.IsNullOrEmpty(rest) ? string.Empty : " ";
			return word + sep + rest;
		}
		public static string PluralizeLastWord(this string words)
		{
			if (string.IsNullOrWhiteSpace(words)) return string.Empty;

			var pluralizer = PluralizationService.CreateService(CultureInfo.GetCultureInfo("en-US"));
			// Splitting on single spaces and dropping empty pieces collapses runs of spaces, so
			// "order  line" becomes "order lines".
			var pieces = words.Split(' ');
			var nonEmptyWords = pieces
				.Select(s => s.Trim())
				.Where(s => !string.IsNullOrWhiteSpace(s))
				.ToArray();
			var lastWordIndx = nonEmptyWords.Length - 1;
			var lastWord = nonEmptyWords.Last();
			var pluralLastWord = pluralizer.Pluralize(lastWord);
			return string.Join(" ", nonEmptyWords.Take(lastWordIndx).Concat(Enumerable.Repeat(pluralLastWord, 1)));
		}

		public static string ExtractFirstSentence(this string text, int minLength = 10)
		{
			if (string.IsNullOrWhiteSpace(text)) return string.Empty;

			// Separators are tried in this order, so any ". " wins over an earlier period before a
			// tab or line break; with none found, the text comes back untrimmed.
			var n = text.IndexOf(". ");
			if (n < 0)
				n = text.IndexOf(".\t");
			if (n < 0)
				n = text.IndexOf(".\n");
			if (n < 0)
				n = text.IndexOf(".\r");
			if (n < 0)
				return text;

			var result = text.Substring(0, n + 2).Trim();
			// A too-short first sentence pulls in the next one with the remaining length: "Hi. It
			// works. More." with minLength 10 gives "Hi. It works.".
			if (result.Length < minLength &&  text.Length > minLength)
				result = (result + " " + ExtractFirstSentence(text.Substring(n + 1), minLength - result.Length).TrimStart()).TrimEnd();

			return result;
		}
	}
}
