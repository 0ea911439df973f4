/*
 * Checks change tracking in EditableValue and EditableList. For a value it covers the edit scope
 * and rollback. For a list it covers the record of added and deleted items through copy, reject
 * and accept.
 */
using System.Linq;
using Ultima.EditableObjects;
using Xunit;

namespace Ultima.Tests
{
	public class EditableObjectsTests
	{
		[Fact]
		public void EditableValueEditsCancelsAcceptsAndRejects()
		{
			var value = EditableValue.Create("a");
			value.BeginEdit();
			value.Value = "b";
			// CancelEdit undoes what changed since BeginEdit. RejectChanges further down goes back
			// to the last accepted value.
			value.CancelEdit();
			Assert.Equal("a", value.Value);

			value.Value = "c";
			Assert.True(value.IsChanged);
			value.RejectChanges();
			Assert.Equal("a", value.Value);

			value.Value = "d";
			value.AcceptChanges();
			Assert.False(value.IsChanged);
			Assert.Equal("d", value.Value);

			// A null payload is not equal to a non-null one, and prints as an empty string.
			Assert.False(EditableValue.Create(new[] { 1 }).Equals(EditableValue.Create<int[]>(null)));
			Assert.Equal(string.Empty, EditableValue.Create<string>(null).ToString());
		}

		[Fact]
		public void EditableListTracksRejectsAcceptsAndCopies()
		{
			var list = new EditableList<string>(new[] { "a", "b" });
			Assert.False(list.IsChanged);

			list.Add("c");
			list.Remove("a");
			Assert.Equal(new[] { "c" }, list.AddedItems);
			Assert.Equal(new[] { "a" }, list.DeletedItems);

			var copy = new EditableList<string>();
			// CopyFrom maps both the remaining items and the deleted items through the selector.
			copy.CopyFrom(list, s => s + "'");
			Assert.Equal(new[] { "b'", "c'" }, copy);
			Assert.Equal(new[] { "a'" }, copy.DeletedItems);

			list.RejectChanges();
			Assert.Equal(new[] { "a", "b" }, list.OrderBy(s => s));
			Assert.False(list.IsChanged);

			list.Add("e");
			list.AcceptChanges();
			Assert.False(list.IsChanged);
			Assert.Equal(3, list.Count);

			// Clear followed by RejectChanges restores the three accepted items. They then equal a
			// new list built from them.
			list.Clear();
			list.RejectChanges();
			Assert.True(list.Equals(new EditableList<string>(list.ToArray())));
		}
	}
}
