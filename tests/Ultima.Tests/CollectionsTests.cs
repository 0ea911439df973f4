/*
 * Tests the collection types: IDList parsing and arithmetic, SettingCollection dynamic members and
 * type conversions, NameValueCollection conversions, and SlimTable construction, data binding and
 * nested tables. Most cases pass the object through binary serialization with RoundTrip, or
 * through a nested Serialized type, and compare the result with the original.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Ultima.Collections;
using Xunit;

namespace Ultima.Tests
{
	/// <summary>
	/// The explicit values let the integer 2 stored in a setting read back as On.
	/// </summary>
	public enum Mode { Off = 1, On = 2 }

	public class CollectionsTests
	{
		/// <summary>
		/// Serializes into memory, rewinds, and deserializes with a second formatter, which gives
		/// an independent copy. ExceptionTests uses it as well.
		/// </summary>
		internal static T RoundTrip<T>(T value)
		{
			using (var stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, value);
				stream.Position = 0;
				return (T)new BinaryFormatter().Deserialize(stream);
			}
		}

		[Fact]
		public void IDListParsesCombinesAndRoundTrips()
		{
			// Commas, semicolons, dots and spaces all separate numbers here, and the token x is
			// skipped, giving 1, 2, 3, 5. The overload taking false throws FormatException on such
			// a token instead.
			var list = IDList.Parse("1, 2;3.5 x");
			Assert.Equal(new long[] { 1, 2, 3, 5 }, list.OrderBy(n => n));
			// Subtracting 1 and adding 300 gives 2, 3, 5, 300. ToString output parses back to an
			// equal list.
			Assert.Equal(new IDList(2, 3, 5, 300), list - 1 + 300L);
			Assert.True(list == IDList.Parse(list.ToString()));
			Assert.Equal(new IDList(4, 5), new[] { 4, 5 }.ToIDList());

			// A negative value, long.MaxValue and 2^40 check that serialization keeps full 64-bit
			// IDs.
			var big = new IDList(-1, long.MaxValue, 1L << 40);
			Assert.Equal(big, RoundTrip(big));
			Assert.Throws<FormatException>(() => IDList.Parse("1,x", false));
		}

		[Fact]
		public void SettingCollectionTakesDynamicMembersAndRoundTrips()
		{
			dynamic settings = new SettingCollection();
			settings.Mode = 2;
			settings.Window = new { Size = new Size(3, 4), Title = "T" };
			settings.Ids = new IDList(7, 8);
			settings.When = new DateTime(2014, 1, 2, 3, 4, 5, DateTimeKind.Utc);
			settings.State = Mode.Off;
			Mode mode = settings.Mode;
			Assert.Equal(Mode.On, mode);

			// Converting to SettingCollection.Serialized and back is expected to keep every
			// member. The anonymous object comes back as a nested SettingCollection, and the enum
			// keeps its type.
			SettingCollection restored = (SettingCollection.Serialized)(SettingCollection)settings;
			Assert.Equal((SettingCollection)settings, restored);
			Assert.Equal("T", ((SettingCollection)restored["Window"])["Title"]);
			Assert.Equal(Mode.Off, restored["State"]);
			// GetValue converts on read: the stored 2 becomes a long, and the string "1,2" becomes
			// an IDList.
			Assert.Equal(2L, restored.GetValue<long>("Mode"));
			Assert.Equal(new IDList(1, 2), new SettingCollection { ["Text"] = "1,2" }.GetValue<IDList>("Text"));
		}

		[Fact]
		public void SettingCollectionRefusesUnsupportedTypes()
		{
			var settings = new SettingCollection();
			// Assigning a List<int> throws InvalidOperationException with a non-empty message, and
			// GetValue<object> for "x" throws too.
			var error = Assert.Throws<InvalidOperationException>(() => settings["List"] = new List<int>());
			Assert.False(string.IsNullOrEmpty(error.Message));
			Assert.Throws<InvalidOperationException>(() => settings.GetValue<object>("x"));
		}

		[Fact]
		public void NameValueCollectionRoundTripsAndConverts()
		{
			var values = new NameValueCollection { { "Count", 5 }, { "Ids", "3;4" }, { "Name", null } };
			// The null value for Name survives the conversion. GetValue with a default returns
			// that default for the missing key.
			NameValueCollection restored = (NameValueCollection.Serialized)values;
			Assert.Equal(values, restored);
			Assert.Equal(5L, restored.GetValue<long>("Count"));
			Assert.Equal(new IDList(3, 4), restored.GetValue<IDList>("Ids"));
			Assert.Equal("none", restored.GetValue("Missing", "none"));
		}

		[Fact]
		public void SlimTableBuildsBindsAndRoundTrips()
		{
			var photo = new byte[] { 1, 2 };
			// Columns come from the anonymous type's properties. Both rows share one byte array,
			// and the restored table is expected to keep that sharing.
			var table = new SlimTable(new[]
			{
				new { ID = 1L, Name = "a", Photo = photo },
				new { ID = 2L, Name = "b", Photo = photo },
			});
			table.Add(new SlimTable("Nested") { new { Code = 'x' } });
			Assert.Equal(new IDList(1, 2), table.IDList("ID"));

			// Writing through the ITypedList property descriptor changes the row itself.
			var name = ((ITypedList)table).GetItemProperties(null)["Name"];
			name.SetValue(table[1], "B");
			Assert.Equal("B", table[1]["Name"]);

			var restored = CollectionsTests.RoundTrip(table);
			Assert.Equal(new[] { "ID", "Name", "Photo" }, restored.Columns.Select(c => c.Name));
			Assert.Equal(typeof(long), restored.Columns[0].DataType);
			Assert.Equal(new object[] { 2L, "B" }, new[] { restored[1]["ID"], restored[1]["Name"] });
			Assert.Same(restored[0]["Photo"], restored[1]["Photo"]);
			Assert.Equal('x', restored.NestedTables["Nested"][0]["Code"]);
		}

		[Fact]
		public void SlimTableRulesForRowsAndColumns()
		{
			// A row from a table with different columns is refused. IDList throws
			// ArgumentOutOfRangeException for an unknown column and ArgumentException for the
			// string column Name. A table with no columns returns an empty list for any name.
			var table = new SlimTable(new { ID = 1, Name = "a" });
			Assert.Throws<InvalidOperationException>(() => table.Add(new SlimTable(new { ID = 2 }).NewRow()));
			Assert.Throws<ArgumentOutOfRangeException>(() => table.IDList("Nope"));
			Assert.Throws<ArgumentException>(() => table.IDList("Name"));
			Assert.Empty(new SlimTable().IDList("Nope"));
		}
	}
}
