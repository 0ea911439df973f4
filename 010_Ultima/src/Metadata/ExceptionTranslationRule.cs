using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Ultima.Exceptions;

namespace Ultima.Metadata
{
    /// <summary>
    /// A rule built from an <see cref="ExceptionTranslation"/>: it recognises an exception by its
    /// type name and message and gives the text to show instead, per language. An empty pattern
    /// matches anything. Plain patterns compare the type name whole (full or short name) and look
    /// for the message pattern inside the message; with useRegexp both are regular expressions.
    /// </summary>
    [Serializable]
    public class ExceptionTranslationRule
    {
        public ExceptionTranslationRule(string typePattern, string messagePattern, IDictionary<long, string> texts, bool useRegexp, long sortIndex)
        {
            TypePattern = typePattern;
            MessagePattern = messagePattern;
            Texts = texts ?? new Dictionary<long, string>();
            UseRegexp = useRegexp;
            SortIndex = sortIndex;
        }

        public string TypePattern { get; private set; }

        public string MessagePattern { get; private set; }

        /// <summary>
        /// Texts keyed by language ID.
        /// </summary>
        public IDictionary<long, string> Texts { get; private set; }

        public bool UseRegexp { get; private set; }

        /// <summary>
        /// Rules are tried in ascending SortIndex order.
        /// </summary>
        public long SortIndex { get; private set; }

        /// <summary>
        /// A translated (remote) exception is matched by the type name it came from.
        /// </summary>
        public bool IsMatch(Exception exception)
        {
            var translated = exception as ITranslatedException;
            var typeName = translated != null && !string.IsNullOrEmpty(translated.SourceTypeName) ? translated.SourceTypeName : exception.GetType().FullName;
            var message = exception.Message ?? string.Empty;

            var typeMatches = string.IsNullOrEmpty(TypePattern) || (UseRegexp
                ? Regex.IsMatch(typeName, TypePattern)
                : typeName == TypePattern || typeName.EndsWith("." + TypePattern, StringComparison.Ordinal));
            var messageMatches = string.IsNullOrEmpty(MessagePattern) || (UseRegexp
                ? Regex.IsMatch(message, MessagePattern)
                : message.IndexOf(MessagePattern, StringComparison.Ordinal) >= 0);

            return typeMatches && messageMatches;
        }

        /// <summary>
        /// The text for the language, or null when the rule has none for it.
        /// </summary>
        public string GetText(long languageId)
        {
            string text;
            return Texts.TryGetValue(languageId, out text) ? text : null;
        }
    }
}
