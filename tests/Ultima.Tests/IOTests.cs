/*
 * Tests three file-facing helpers, each test building its own input in a uniquely named temporary
 * folder or in memory. DirectoryScanner is checked for relative names, sizes and lazily computed
 * hashes, ResxParser for reading resx XML and building a resource set from it, and TextPrintHelper
 * for writing print jobs into a spool folder chosen by an environment variable.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using Ultima.IO;
using Ultima.Scripting;
using Ultima.Toolbox;
using Xunit;

namespace Ultima.Tests
{
	public class IOTests
	{
		[Fact]
		public void DirectoryScannerListsRelativeNamesWithLazyHashes()
		{
			// A new GUID in the folder name keeps repeated or parallel runs from seeing each
			// other's files.
			var folder = Path.Combine(Path.GetTempPath(), "ultima-scan-" + Guid.NewGuid());
			Directory.CreateDirectory(Path.Combine(folder, "sub"));
			File.WriteAllText(Path.Combine(folder, "a.txt"), "abc");
			File.WriteAllText(Path.Combine(folder, "sub", "b.txt"), "abcd");

			// Sorted by name so the assertions do not depend on the order in which the file system
			// lists entries.
			var files = new DirectoryScanner(folder).GetFiles().OrderBy(f => f.Name).ToList();
			// Names are relative to the scanned folder and use the platform's separator for the
			// subfolder.
			Assert.Equal(new[] { "a.txt", Path.Combine("sub", "b.txt") }, files.Select(f => f.Name));
			Assert.Equal(new[] { 3L, 4L }, files.Select(f => f.Size));
			// The hash is lazy: listing files must not read their contents until Hash.Value is
			// asked for.
			Assert.False(files[0].Hash.IsValueCreated);
			Assert.Equal(HashUtilities.ComputeHash(Encoding.UTF8.GetBytes("abc")), files[0].Hash.Value);
			Assert.NotEqual(files[0].Hash.Value, files[1].Hash.Value);
		}

		[Fact]
		public void ResxIsParsedAndBuiltIntoAResourceSet()
		{
			var resx = @"<?xml version=""1.0"" encoding=""utf-8""?>
<root>
  <resheader name=""resmimetype""><value>text/microsoft-resx</value></resheader>
  <resheader name=""reader""><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <resheader name=""writer""><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <data name=""Greeting"" xml:space=""preserve""><value>Hallo</value></data>
  <data name=""Answer"" type=""System.Int32, mscorlib""><value>42</value></data>
</root>";
			var parser = new ResxParser(resx);
			// Sorting by key descending puts Greeting before Answer; the typed entry comes back as
			// the int 42, not as its text.
			Assert.Equal(new object[] { "Hallo", 42 }, parser.OrderByDescending(p => p.Key).Select(p => p.Value));

			var builder = parser.Build("Strings", CultureInfo.GetCultureInfo("de-DE"));
			var stream = new MemoryStream();
			builder.Save(stream);
			// Reading the saved bytes through the framework's ResourceSet checks that the builder
			// writes a standard resources stream.
			using (var set = new ResourceSet(new MemoryStream(stream.ToArray())))
			{
				Assert.Equal("Hallo", set.GetString("Greeting"));
				Assert.Equal(42, set.GetObject("Answer"));
			}
			// A parser built without text has no entries.
			Assert.Empty(new ResxParser());
		}

		[Fact]
		public void TextIsPrintedThroughTheSpooler()
		{
			var folder = Path.Combine(Path.GetTempPath(), "ultima-spool-" + Guid.NewGuid());
			Directory.CreateDirectory(folder);
			// The variable sends jobs into the folder; it is cleared in finally so the failing
			// call below and later tests see no spool folder.
			Environment.SetEnvironmentVariable("ULTIMA_SPOOL_DIR", folder);
			try
			{
				TextPrintHelper.PrintText("Invoice 7", "Counter printer", Encoding.UTF8, "Total: 5 €\n");
			}
			finally
			{
				Environment.SetEnvironmentVariable("ULTIMA_SPOOL_DIR", null);
			}

			var job = Directory.GetFiles(folder).Single();
			// The job file name begins with the printer name and the document name joined by
			// hyphens.
			Assert.StartsWith("Counter printer-Invoice 7-", Path.GetFileName(job));
			// The file holds exactly the text in the given encoding, the euro sign as its UTF-8
			// bytes included.
			Assert.Equal(Encoding.UTF8.GetBytes("Total: 5 €\n"), File.ReadAllBytes(job));

			// Without a spool folder no printer opens, and that is an error, not a job done.
			Assert.Throws<Win32Exception>(() => TextPrintHelper.PrintText("Invoice 8", "Counter printer", Encoding.UTF8, "Total\n"));
		}
	}
}
