/*
 * Passes each exception type through binary serialization, and checks that remote stack traces,
 * source type names, inner exceptions and IDs survive. It also checks that ExceptionDataHelper
 * passes results through and tags a failure's Data.
 */
using System;
using System.Linq;
using Ultima.Exceptions;
using Xunit;

namespace Ultima.Tests
{
	public class ExceptionTests
	{
		[Fact]
		public void TranslatedAndRemoteStackTracesSurviveSerialization()
		{
			// The given trace replaces StackTrace. The wrapped exception is kept as
			// UltimaInnerException, while InnerException stays null.
			var ultima = CollectionsTests.RoundTrip(new UltimaException("failed", new InvalidOperationException("inner"), "at Server.Method()"));
			Assert.Equal("at Server.Method()", ultima.StackTrace);
			Assert.Equal("inner", ultima.UltimaInnerException.Message);
			Assert.Null(ultima.InnerException);

			var translated = CollectionsTests.RoundTrip(new TranslatedAggregateException("Server.Error", "translated", "at Remote()", new[] { new Exception("x") }));
			Assert.Equal(new[] { "Server.Error", "at Remote()", "x" }, new[] { translated.SourceTypeName, translated.StackTrace, translated.InnerExceptions.Single().Message });

			var warning = CollectionsTests.RoundTrip(new TranslatedWarningException("Server.Warning", "careful", "at Remote()"));
			Assert.Equal(new[] { "Server.Warning", "at Remote()" }, new[] { warning.SourceTypeName, warning.StackTrace });

			var fga = CollectionsTests.RoundTrip(new DictionaryFgaException(12, 3));
			Assert.Equal(new[] { 12L, 3L }, new[] { fga.DictionaryID, fga.AccessOperationID });
			// The message includes the dictionary ID, 12.
			Assert.Contains("12", fga.Message);
		}

		[Fact]
		public void ExceptionDataHelperTagsFailures()
		{
			// The arguments after the first key pair up as further keys and values. "Odd" has no
			// value, so it is recorded as an empty string.
			var helper = new ExceptionDataHelper(ExceptionDataHelper.DocumentID, "42", "Odd");
			Assert.Equal(7, helper.Execute(() => 7));
			// The exception is rethrown with DocumentID, Odd and an ExceptionDate timestamp added
			// to its Data.
			var error = Assert.Throws<InvalidOperationException>(() => helper.Execute(() => { throw new InvalidOperationException(); }));
			Assert.Equal("42", error.Data[ExceptionDataHelper.DocumentID]);
			Assert.Equal("", error.Data["Odd"]);
			Assert.IsType<DateTime>(error.Data[ExceptionDataHelper.ExceptionDate]);
		}
	}
}
