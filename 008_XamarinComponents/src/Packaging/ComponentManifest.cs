/*
 * Loads a component manifest from an XML file or stream and validates it while filling a
 * ComponentManifest. FromXDocument reads the root 'component' element and assigns each value
 * through a property setter. The setters do the validation and throw InvalidManifestException on
 * the first bad value, so a returned manifest has passed every check that applied to it. The
 * static checks for ids, sample ids, paths with expected extensions, lengths and required children
 * are internal, so other types in the assembly can apply the same rules and messages.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace Xamarin.Components.Packaging
{
	public class ComponentManifest 
	{
		/// <summary>
		/// Character limits for CheckValueLength: a summary may be up to 160 characters, and name
		/// and publisher share the 80 limit.
		/// </summary>
		internal const int SummaryLength = 160;
		internal const int NameLength = 80;

		/// <summary>
		/// The '-' after the 0-9 range is literal, so ids allow ASCII letters, digits, '-' and '.',
		/// and sample ids also allow a space. The '*' lets an empty id pass. Each Bad regex is the
		/// complement and is used only to locate the first offending character for the message.
		/// </summary>
		static readonly Regex IdFormatRegex = new Regex ("^[a-zA-Z0-9-\\.]*$", RegexOptions.Compiled);
		static readonly Regex BadCharacters = new Regex ("[^a-zA-Z0-9-\\.]", RegexOptions.Compiled);
		static readonly Regex SampleIdFormatRegex = new Regex ("^[a-zA-Z0-9-\\. ]*$", RegexOptions.Compiled);
		static readonly Regex SampleBadCharacters = new Regex ("[^a-zA-Z0-9-\\. ]", RegexOptions.Compiled);

		/// <summary>
		/// The Format setter accepts only values in this array, so format="2" is rejected.
		/// </summary>
		internal static readonly int[] KnownFormats = new int[] { 1 };

		private string id;
		private string name;
		private string publisher;
		private string publisherUrl;
		private string version;
		private string summary;
		private string docsUrl;
		private string srcUrl;
		private int format = 1;

		public int Format {
			get {
				return format;
			}
			set {
				if (Array.IndexOf (KnownFormats, value) < 0)
					throw new InvalidManifestException (string.Format ("Unknown format version '{0}'.", value));
				format = value;
			}
		}
		public string Id {
			get {
				return id;
			}
			set {
				CheckId ("component", value);
				id = value;
			}
		}
		public string Name {
			get {
				return name;
			}
			set {
				name = CheckValueLength (value, "name", "component", NameLength);
			}
		}
		public string Publisher {
			get {
				return publisher;
			}
			set {
				publisher = CheckValueLength (value, "publisher", "component", NameLength);
			}
		}
		public string PublisherUrl {
			get {
				return publisherUrl;
			}
			set {
				// This setter is reached only when a publisher-url element exists, so a present
				// but blank value is an error. An absolute URI is required, so a relative value
				// like "about.html" fails.
				if (string.IsNullOrWhiteSpace (value))
					throw new InvalidManifestException ("publisher-url must be specified.");
				if (!Uri.IsWellFormedUriString (value, UriKind.Absolute))
					throw new InvalidManifestException ("If publisher-url is specified, it must be well formed.");
				publisherUrl = value;
			}
		}
		public string Version {
			get {
				return version;
			}
			set {
				// System.Version needs two to four numeric parts: "1.0" passes, while "1" and
				// "1.0-beta" fail. The original string is stored, not the parsed Version.
				if (!System.Version.TryParse (value, out var t))
					throw new InvalidManifestException ("Version must be parseable by System.Version.");
				version = value;
			}
		}
		public string Summary {
			get {
				return summary;
			}
			set {
				summary = CheckValueLength (value, "summary", "component", SummaryLength);
			}
		}
		public string DocsUrl {
			get {
				return docsUrl;
			}
			set {
				// Null means absent and is allowed. An empty element arrives here as "", not null,
				// and fails the well-formed check.
				if (value != null && !Uri.IsWellFormedUriString (value, UriKind.Absolute))
					throw new InvalidManifestException ("If docs-url is specified, it must be well formed.");
				docsUrl = value;
			}
		}
		public string SrcUrl {
			get {
				return srcUrl;
			}
			set {
				if (value != null && !Uri.IsWellFormedUriString (value, UriKind.Absolute))
					throw new InvalidManifestException ("If src-url is specified, it must be well formed.");
				srcUrl = value;
			}
		}
		public IList<ComponentScreenshot> Screenshots { get; set; }
		public IList<ComponentSample> Samples { get; set; }
		/// <summary>
		/// Names of the lib folders the component ships for; the manifest XML does not list them, so it
		/// starts empty.
		/// </summary>
		public IEnumerable<string> SupportedFrameworks { get; set; } = new string [0];

		public static ComponentManifest FromFile (string file)
		{
			var doc = XDocument.Load (file);
			return FromXDocument (doc);
		}

		public static ComponentManifest FromStream (Stream s)
		{
			var doc = XDocument.Load (s);
			return FromXDocument (doc);
		}

		internal static XElement GetRequiredElement (XElement parent, string name)
		{
			var element = parent.Element (name);
			if (element == null)
				throw new InvalidManifestException (string.Format ("Child '{0}' element missing from '{1}' element.", name, parent.Name));
			return element;
		}

		internal static XAttribute GetRequiredAttribute (XElement parent, string name)
		{
			var attribute = parent.Attribute (name);
			if (attribute == null)
				throw new InvalidManifestException (string.Format ("Attribute '{0}' missing from '{1}' element.", name, parent.Name));
			return attribute;
		}

		/// <summary>
		/// Checks the attribute value to make sure it is a valid 'id' attribute value.
		/// </summary>
		/// <returns>The attribute value, if it is a valid 'id' attribute value.</returns>
		/// <param name="elementName">Element name the attribute came from. This is used in the error reporting.</param>
		/// <param name="attributeValue">The value of the 'id' attribute to check for validity.</param>
		/// <exception cref="InvalidManifestException">Thrown if the value was determined to be invalid.</exception>
		internal static string CheckId (string elementName, string attributeValue)
		{
			if (attributeValue == null) {
				throw new InvalidManifestException (string.Format ("The 'id' attribute on element '{0}' cannot be null.", elementName));
			}
			if (IdFormatRegex.IsMatch (attributeValue)) {
				return attributeValue;
			} else {
				// For "my_lib" the id regex fails and BadCharacters finds '_' at index 2. The
				// message reports position 3 because positions here are one-based.
				Match match = BadCharacters.Match (attributeValue);
				throw new InvalidManifestException (string.Format ("The 'id' attribute on element '{0}' has invalid character `{1}' at position {2}.", elementName, match.Value, match.Index + 1));
			}
		}

		/// <summary>
		/// Checks a sample element's 'id' attribute for invalid characters.
		/// </summary>
		/// <returns>Attribute value.</returns>
		/// <param name="attributeValue">Attribute value.</param>
		internal static string CheckSampleId (string attributeValue)
		{
			// Regex.IsMatch throws ArgumentNullException on null, so callers must pass a value.
			if (SampleIdFormatRegex.IsMatch (attributeValue)) {
				return attributeValue;
			} else {
				Match match = SampleBadCharacters.Match (attributeValue);
				throw new InvalidManifestException (string.Format ("The 'id' of a sample has an invalid character `{0}' at position {1}.", match.Value, match.Index + 1));
			}
		}

		internal static string CheckPath (string value, string elementName, string valueName, string [] extensions)
		{
			// The value is accepted if any one extension passes. lastError holds the first
			// failure, because it is assigned only while still null. For example, "a.png" with
			// {".jpg", ".png"} fails on .jpg, passes on .png and is returned. A bad character
			// fails every extension alike, and the first error is thrown.
			Exception lastError = null;
			foreach (var extension in extensions) {
				Exception error = null;
				if (TryCheckPath (value, elementName, valueName, extension, out error)) {
					return value;
				} else if (lastError == null) {
					lastError = error;
				}
			}
			throw lastError;
		}

		/// <summary>
		/// Checks a path value to make sure it doesn't have any invalid characters.
		/// </summary>
		/// <returns>The value given.</returns>
		/// <param name="value">Value to check.</param>
		/// <param name="elementName">Element name for the error report.</param>
		/// <param name="valueName">Value name for the error report.</param>
		/// <param name="extension">Extension sting that the file must have.</param>
		internal static string CheckPath (string value, string elementName, string valueName, string extension)
		{
			Exception error;
			if (!TryCheckPath (value, elementName, valueName, extension, out error)) {
				throw error;
			}

			return value;
		}

		internal static bool TryCheckPath (string value, string elementName, string valueName, string extension, out Exception error)
		{
			char invalidChar = '\0';
			int invalidCharPosition = 0;
			// Characters are checked before the extension, so a path with both problems reports
			// the character. Its position is the zero-based index, unlike the one-based positions
			// in CheckId.
			bool invalid = DoesPathContainInvalidCharacters (value, out invalidChar, out invalidCharPosition);

			if (invalid) {
				error = new InvalidManifestException (string.Format ("Path for value '{0}' in element '{1}' has invalid character '{2}' at position {3}.", valueName, elementName, invalidChar, invalidCharPosition));
				return false;
			}

			invalid = IsExtensionInvalid (value, extension);

			if (invalid) {
				error = new InvalidManifestException (string.Format ("Path '{3}' for value '{0}' in element '{1}' does not have expected extension '{2}'.", valueName, elementName, extension, value));
				return false;
			}

			error = null;
			return true;
		}

		private static bool IsExtensionInvalid (string value, string extension)
		{
			// A null extension skips this check. The comparison ignores case, so "shot.PNG"
			// satisfies ".png".
			return extension != null && !value.EndsWith (extension, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// These are allowed in addition to char.IsLetterOrDigit, which also accepts non-ASCII
		/// letters and digits. Backslash and ':' are not listed, so lib\a.dll fails at the
		/// backslash, index 3.
		/// </summary>
		static readonly char[] allowedPathPunctuation = new char [] { '\'', '.', ',', ' ', '(', ')', '/', '-', '_' };

		private static bool DoesPathContainInvalidCharacters (string value, out char invalidChar, out int invalidCharPosition)
		{
			for (int i = 0; i < value.Length; i++) {
				char ch = value [i];
				if (!char.IsLetterOrDigit (ch) && Array.IndexOf (allowedPathPunctuation, ch) < 0) {
					invalidChar = ch;
					invalidCharPosition = i;
					return true;
				}
			}

			invalidChar = '\0';
			invalidCharPosition = 0;
			return false;
		}

		internal static string CheckValueLength (string value, string name, string parentName, int maxLength)
		{
			// Null, empty and whitespace-only values fail first. The length check counts raw
			// characters, so an 80-character name passes and an 81-character one fails.
			if (string.IsNullOrWhiteSpace (value))
				throw new InvalidManifestException (string.Format ("The '{0}' value in '{1}' is empty.", name, parentName));
			
			if (value.Length > maxLength)
				throw new InvalidManifestException (string.Format ("The '{0}' value in '{1}' is longer than the limit {2}.", name, parentName, maxLength));

			return value;
		}

		static ComponentManifest FromXDocument (XDocument doc)
		{
			var root = doc.Root;
			var ret = new ComponentManifest ();

			// XName.ToString includes any namespace, as in "{ns}component", so a namespaced root
			// fails even when its local name matches.
			var name = root.Name.ToString ();
			if (name != "component")
				throw new InvalidManifestException (string.Format ("Root element name is '{0}', should be 'component'", name));

			int format;
			// The string cast yields null for a missing attribute, and int.TryParse returns false
			// for null. So a missing format and a non-numeric format both reach the same error.
			var formatStr = (string)root.Attribute ("format");
			if (!int.TryParse (formatStr, out format))
				throw new InvalidManifestException ("Invalid or missing format attribute value on root element.");
			ret.Format = format;
		
			// A missing id attribute casts to null and CheckId rejects it, so an id is required.
			ret.Id = (string)root.Attribute ("id");

			// GetRequiredElement rejects a missing child, and then the setter rejects empty text.
			ret.Name = (string)GetRequiredElement (root, "name");
			ret.Publisher = (string)GetRequiredElement (root, "publisher");
			ret.Version = (string)GetRequiredElement (root, "version");
			ret.Summary = (string)GetRequiredElement (root, "summary");

			var publisherUrl = root.Element ("publisher-url");
			if (publisherUrl != null)
				ret.PublisherUrl = (string)publisherUrl;
			var docsUrl = root.Element ("docs-url");
			if (docsUrl != null)
				ret.DocsUrl = (string)docsUrl;
			var srcUrl = root.Element ("src-url");
			if (srcUrl != null)
				ret.SrcUrl = (string)srcUrl;

			var screenshots = root.Element ("screenshots");
			if (screenshots != null)
				ret.Screenshots = screenshots.Elements ("img").Select (ComponentScreenshot.FromElement).ToArray ();

			var samples = root.Element ("samples");
			if (samples != null)
				ret.Samples = samples.Elements ("sample").Select (ComponentSample.FromElement).ToArray ();

			return ret;
		}
	}
}
