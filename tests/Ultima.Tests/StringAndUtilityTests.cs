/*
 * Checks string helpers for naming, first-sentence extraction, templating and suffix trimming. It
 * also checks small utilities: color blending, a completed task, nested StateTracker scopes,
 * indexed ForEach, WhereIf and KeyValuePair.CreateMany.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Ultima.Collections;
using Ultima.Drawing;
using Ultima.Toolbox;
using Xunit;

namespace Ultima.Tests
{
	public class StringAndUtilityTests
	{
		[Fact]
		public void NamingFunctions()
		{
			// Acronyms count as one word, so HTML is lowered as a whole.
			Assert.Equal("htmlParser", "HTMLParser".CamelCase());
			// A leading digit gets an underscore prefix, and the space between words is dropped.
			Assert.Equal("_2ndItem", "2nd item".PascalCase());
			Assert.Equal("HTML_PARSER", "HTMLParser".UpperCase());
			Assert.Equal("Order ID value", "orderIDValue".SplitWords());
			Assert.Equal("order categories", "order  category".PluralizeLastWord());
		}

		[Fact]
		public void ExtractFirstSentenceJoinsShortSentencesWithASpace()
		{
			// A first sentence as short as "Hi." is joined to the next one with a space. "A long
			// first sentence." is returned alone, and text with no final stop comes back
			// unchanged.
			Assert.Equal("Hi. This is a test.", "Hi. This is a test. More.".ExtractFirstSentence());
			Assert.Equal("A long first sentence.", "A long first sentence. Second.".ExtractFirstSentence());
			Assert.Equal("No stop", "No stop".ExtractFirstSentence());
			Assert.Equal("Hi. Ok sure", "Hi. Ok sure".ExtractFirstSentence());
			Assert.Equal("Hi. Yo. This is long enough.", "Hi. Yo. This is long enough.".ExtractFirstSentence());
		}

		[Fact]
		public void FormatWithFillsNamedPathsAndFormats()
		{
			var source = new { Name = "Order", Owner = new { Name = "Ann" }, Date = new DateTime(2014, 3, 5), Missing = (object)null };
			// Dots walk nested members and a colon adds a format string. A null step gives empty
			// text, but an unknown member throws FormatException.
			Assert.Equal("Order of Ann, 2014-03, ", "{Name} of {Owner.Name}, {Date:yyyy-MM}, {Missing.Name}".FormatWith(source));
			// With a Type as the source, {Name} reads the type's Name property.
			Assert.Equal("typeof(String)", "typeof({Name})".FormatWith(typeof(string)));
			Assert.Throws<FormatException>(() => "{Nothing}".FormatWith(source));
			// The bool argument controls case: true ignores case, so "ID" is trimmed as "id", and
			// false leaves the string unchanged.
			Assert.Equal("Customer", "CustomerID".TrimTrailing("id", true));
			Assert.Equal("CustomerID", "CustomerID".TrimTrailing("id", false));
		}

		[Fact]
		public void SmallUtilities()
		{
			Assert.Equal(Color.FromArgb(255, 125, 0, 0), Color.FromArgb(255, 200, 0, 0).Blend(Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 100, 0, 0)));
			Assert.True(new TaskFactory().GetCompletedTask().IsCompleted);

			var states = new List<bool>();
			// Enter applies the first function to the level and disposal applies the second. The
			// callback fires only when the predicate's result changes, so two nested entries
			// report true once on entry and false once on the last exit.
			var tracker = new StateTracker<int, bool>(x => x + 1, x => x - 1, x => x > 0, states.Add);
			using (tracker.Enter())
			using (tracker.Enter())
			{
				Assert.True(tracker.CurrentState);
			}
			Assert.Equal(new[] { true, false }, states);

			var indexed = new List<string>();
			// The index counts only items that pass the filter, so 4 gets index 1.
			new[] { 1, 2, 3, 4 }.ForEach(n => n % 2 == 0, (n, i) => indexed.Add(n + "@" + i));
			Assert.Equal(new[] { "2@0", "4@1" }, indexed);
			// With the condition false, the null predicate is never used and the input comes back
			// unchanged.
			Assert.Equal(new[] { 1, 2 }, new[] { 1, 2 }.WhereIf(false, (Func<int, bool>)null));
			// CreateMany pairs alternate arguments. The trailing key with no value gets the
			// default 0.
			Assert.Equal(new[] { "a=1", "b=2", "c=0" }, Texts(KeyValuePair.CreateMany("a", 1, "b", 2, "c")));
			Assert.Throws<ArgumentNullException>(() => ((IEnumerable<int>)null).ForEach(n => { }));
		}

		private static IEnumerable<string> Texts(IEnumerable<KeyValuePair<string, int>> pairs)
		{
			foreach (var pair in pairs)
				yield return pair.Key + "=" + pair.Value;
		}
	}
}
