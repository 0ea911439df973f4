/*
 * Checks the metadata entities and their supporting types by reflection. Entities gathers the
 * concrete IEntity classes of the Ultima.Metadata namespace. The main test drives each one through
 * setters, change events, clone, a binary round trip, cancel and reject, and collects failures in
 * one list so a single broken class does not hide the rest. Sample, Other and Same supply and
 * compare differing values per column type, and RoundTrip passes any object through
 * BinaryFormatter. The remaining facts cover descriptor lookup through MEF, the table collections,
 * print task blobs and flag constants, with Row as a minimal table part record for TablePart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Ultima.ClassDescriptors;
using Ultima.Collections;
using Ultima.EditableObjects;
using Ultima.Metadata;
using Xunit;

namespace Ultima.Interfaces.Tests
{
    public class MetadataTests
    {
        /// <summary>
        /// Only types with a public parameterless constructor qualify, because the test creates
        /// them through Activator.CreateInstance(type).
        /// </summary>
        static readonly Type[] Entities = typeof(Language).Assembly.GetTypes()
            .Where(t => t.Namespace == "Ultima.Metadata" && typeof(IEntity).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
            .ToArray();

        /// <summary>
        /// A value of the property's type that differs from <paramref name="than"/>.
        /// </summary>
        static object Other(Type type, object than)
        {
            // Tries sample 1, then sample 2; the two always differ, so one of them differs from
            // the current value: a bool holding false gets true, one holding true gets false, an
            // int holding 0 gets 101.
            return new[] { 1, 2 }.Select(n => Sample(type, n)).First(v => !Same(v, than));
        }

        static object Sample(Type type, int n)
        {
            // Nullable properties take samples of their underlying type, so an int? column is
            // filled with 101 or 102.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string)) return "v" + n;
            if (type == typeof(long)) return 100L + n;
            if (type == typeof(int)) return 100 + n;
            if (type == typeof(decimal)) return 1.5m + n;
            if (type == typeof(bool)) return n == 1;
            if (type == typeof(DateTime)) return new DateTime(2020, 1, n);
            if (type == typeof(Guid)) return new Guid(n, 0, 0, new byte[8]);
            if (type == typeof(byte[])) return new byte[] { (byte)n };
            // Null marks a type with no sample, and the main test leaves such columns out.
            return null;
        }

        static bool Same(object a, object b)
        {
            // Byte arrays are compared by content because Equals on arrays compares references,
            // and every sample array is a new instance.
            return a is byte[] && b is byte[] ? ((byte[])a).SequenceEqual((byte[])b) : Equals(a, b);
        }

        static T RoundTrip<T>(T value)
        {
            // Every object passed in, and everything its serialized fields reference, must be
            // serializable by BinaryFormatter.
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void EveryEntityTracksEditsAndSurvivesCloneAndSerialization()
        {
            var failures = new List<string>();
            foreach (var type in Entities)
            {
                // Each entity is tried on its own and any exception is recorded as a failure, so
                // the loop reaches every type.
                try
                {
                    var entity = (IEntity)Activator.CreateInstance(type);
                    var events = new List<string>();
                    entity.PropertyChanging += (s, e) => events.Add("-" + e.PropertyName);
                    entity.PropertyChanged += (s, e) => events.Add("+" + e.PropertyName);
                    // Only mapped columns with a public setter and a type Sample can fill are
                    // exercised; other properties keep their defaults.
                    var columns = type.GetProperties().Where(p => p.IsDefined(typeof(ColumnAttribute)) && p.GetSetMethod() != null && Sample(p.PropertyType, 1) != null).ToList();
                    // Targets are computed from the freshly constructed values before any setter
                    // runs, so each differs from the default and the setter has to treat it as a
                    // change.
                    var values = columns.ToDictionary(p => p.Name, p => Other(p.PropertyType, p.GetValue(entity)));
                    foreach (var p in columns)
                    {
                        p.SetValue(entity, values[p.Name]);
                        // Each set must show through the string indexer, mark the property
                        // changed, and raise both PropertyChanging and PropertyChanged with its
                        // name; any miss is reported per property.
                        if (!Same(entity[p.Name], values[p.Name]) || !entity.IsPropertyChanged(p.Name) || !events.Contains("-" + p.Name) || !events.Contains("+" + p.Name))
                            failures.Add(type.Name + "." + p.Name);
                    }
                    // The clone and the round-tripped copy must both compare Equal to the
                    // original, and ToString must not contain the text "doesn't exist".
                    if (entity.ToString().Contains("doesn't exist") || !Equals(entity, ((ICloneable)entity).Clone()) || !Equals(entity, RoundTrip(entity)))
                        failures.Add(type.Name + ": ToString/Clone/serialization");

                    // AcceptChanges makes the sample values the baseline that CancelEdit and
                    // RejectChanges are expected to restore.
                    entity.AcceptChanges();
                    // An entity with no testable column throws here, and the catch below records
                    // it.
                    var first = columns[0];
                    var edited = Other(first.PropertyType, values[first.Name]);
                    entity.BeginEdit();
                    first.SetValue(entity, edited);
                    entity.CancelEdit();
                    // Captured now because the same edit is applied again next, to test
                    // RejectChanges on its own.
                    var cancelled = Same(entity[first.Name], values[first.Name]);
                    first.SetValue(entity, edited);
                    entity.RejectChanges();
                    // After RejectChanges the column must hold the accepted value again and the
                    // entity must report no pending changes.
                    if (!cancelled || !Same(entity[first.Name], values[first.Name]) || entity.IsChanged)
                        failures.Add(type.Name + ": CancelEdit/RejectChanges");
                }
                catch (Exception ex)
                {
                    failures.Add(type.Name + ": " + ex.GetBaseException().Message);
                }
            }
            // Guards against the Entities filter matching too little, which would let the loop
            // pass with almost nothing checked.
            Assert.True(Entities.Length > 100);
            Assert.True(failures.Count == 0, string.Join(", ", failures));
        }

        [Fact]
        public void DescriptorsCarryResourceCaptionsAndAreFoundByIdThroughMef()
        {
            // The catalog holds the metadata assembly's exports plus the locator type itself, so
            // the container can supply the locator.
            var catalog = new AggregateCatalog(new AssemblyCatalog(typeof(Language).Assembly), new TypeCatalog(typeof(MetadataDescriptorLocator)));
            var locator = new CompositionContainer(catalog).GetExportedValue<MetadataDescriptorLocator>();

            var language = ClassDescriptor.For<Language>();
            Assert.Equal("Language", language.Caption);
            Assert.Equal("KERNEL.LANGUAGES", language.TableName);

            // Most entities also export a locator by ID; it must build the same descriptor.
            var failures = new List<string>();
            var found = 0;
            foreach (var descriptor in locator.GetClassDescriptors())
            {
                // Not every descriptor has a by-ID export, so a null result only leaves the count
                // unchanged and is not a failure.
                var byId = locator.GetDescriptorByID(descriptor.ID);
                found += byId != null ? 1 : 0;
                // && binds tighter than ||, so the name comparison applies only when a by-ID
                // descriptor was found, while the caption and ID checks apply to every descriptor.
                if (byId != null && byId.Name != descriptor.Name || string.IsNullOrEmpty(descriptor.Caption) || ClassDescriptor.For(descriptor.Type).ID != descriptor.ID)
                    failures.Add(descriptor.Name);
            }
            Assert.True(found > 100);
            // An ID that no descriptor has yields null instead of throwing.
            Assert.Null(locator.GetDescriptorByID(-1));
            Assert.True(failures.Count == 0, string.Join(", ", failures));
        }

        [Fact]
        public void TablesKeepTheirRecords()
        {
            var languages = new DictionaryTable<Language>(new[] { new Language { ID = 1 }, new Language { ID = 2 } });
            // IDs come back in the order the records were given.
            Assert.Equal(new long[] { 1, 2 }, languages.ToIDList());

            var permissions = new LinkTable<RolePermission>(new[] { new RolePermission { RoleID = 5, PermissionID = 8 } });
            // Given a column name, ToIDList collects that column instead of the record's own ID.
            Assert.Equal(new long[] { 8 }, permissions.ToIDList("PermissionID"));

            var part = new TablePart<Row>(7) { DocumentID = 3 };
            // AddNew through the interface fills DocumentID from the part and TablePartEntryID
            // from the constructor argument, and appends the row to the part.
            var row = ((ITablePart)part).AddNew();
            Assert.Equal(3, row.DocumentID);
            Assert.Equal(7, row.TablePartEntryID);
            Assert.Same(row, part.Single());

            // Add returns the set, so the calls chain; the round trip checks that each of the
            // three collections keeps its content through serialization.
            var set = RoundTrip(new RecordSet().Add(languages).Add(permissions).Add((IDictionaryRecord)languages[1]));
            Assert.Equal(2, set.DictionariesTables.Single().Count);
            Assert.Equal(8, ((RolePermission)set.LinkTables.Single()[0]).PermissionID);
            // The record added as languages[1] is expected back with ID 2, the second language
            // given.
            Assert.Equal(2, ((Language)set.DictionaryRecords.Single()).ID);
        }

        [Fact]
        public void PrintTaskBlobsReadBackWhatTheyStoreAndNoOtherType()
        {
            var task = new PrintTaskQueue
            {
                PrintFormData = new SlimTable(new object[] { new { ID = 7L, Name = "Invoice" } }),
                PrintFormParameters = new Dictionary<string, object> { { "ID", 7L }, { "Date", new DateTime(2020, 1, 2) } },
                PrintFormFullParameters = new Ultima.Printing.PrintFormParameters()
            };
            Assert.Equal("Invoice", task.PrintFormData.Single()["Name"]);
            Assert.Equal(new DateTime(2020, 1, 2), task.PrintFormParameters["Date"]);
            Assert.NotNull(task.PrintFormFullParameters);

            // A System.Version value is not accepted by the blob, so reading the property back
            // yields null rather than the dictionary.
            task.PrintFormParameters = new Dictionary<string, object> { { "Version", new System.Version(1, 0) } };
            Assert.Null(task.PrintFormParameters);
        }

        [Fact]
        public void FlagConstantIsTrueForNonzeroAndNullWithoutNumber()
        {
            var flag = new Constant { ConstantTypeID = (long)ConstantTypes.Flag, NumberValue = -3 };
            // Any nonzero number, negative included, reads as true for a flag constant.
            Assert.Equal(true, flag.Value);
            flag.NumberValue = null;
            // Without a number the flag has no value at all, not false.
            Assert.Null(flag.Value);
        }

        /// <summary>
        /// A table part row as a document type's generated code would declare it.
        /// </summary>
        public class Row : ITablePartRecord
        {
            public long ID { get; set; }
            public long DocumentID { get; set; }
            public long TablePartEntryID { get; set; }
            public IClassDescriptor ClassDescriptor => null;
            public bool Saved { get; set; }
            public bool Initialized { get; set; }
            /// <summary>
            /// Reflection by name: for an unknown name GetProperty returns null and the access
            /// throws NullReferenceException.
            /// </summary>
            public object this[string propertyName] { get => GetType().GetProperty(propertyName).GetValue(this); set => GetType().GetProperty(propertyName).SetValue(this, value); }
            /// <summary>
            /// The change-tracking members do nothing; TablePart only needs the ID properties it
            /// fills.
            /// </summary>
            public bool IsPropertyChanged(string propertyName) => false;
            public bool IsChanged => false;
            public void AcceptChanges() { }
            public void RejectChanges() { }
            public void BeginEdit() { }
            public void CancelEdit() { }
            public void EndEdit() { }
            /// <summary>
            /// MemberwiseClone gives a shallow copy, so any event handlers are shared with the
            /// copy.
            /// </summary>
            public object Clone() => MemberwiseClone();
            public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }
            public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        }
    }
}
