using System;
using System.Collections.Generic;

namespace Ultima.Metadata
{
    /// <summary>
    /// A rule built from an <see cref="ExceptionTranslation"/>: the patterns of an exception's type
    /// name and message, and the text to show instead, per language.
    /// </summary>
    [Serializable]
    public class ExceptionTranslationRule
    {
        public ExceptionTranslationRule(string typePattern, string messagePattern, IDictionary<long, string> texts, bool useRegexp, long sortIndex)
        {
            TypePattern = typePattern;
            MessagePattern = messagePattern;
            Texts = texts;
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
        /// The rule's place among the rules: lower comes first.
        /// </summary>
        public long SortIndex { get; private set; }
    }
}
