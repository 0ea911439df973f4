/*
 * Checks class descriptors that types publish through a static StaticClassDescriptor property. It
 * covers the defaults a DictionaryDescriptor derives, select expressions that copy only named
 * properties, and lookup through a method exported by contract name. It also covers refusal of
 * types without a descriptor, descriptor equality, and the C# initializer text
 * CodeGenerationHelper writes for a descriptor. Customer supplies both the descriptor and the
 * exported locator that the composition test finds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Ultima.ClassDescriptors;
using Xunit;

namespace Ultima.Tests
{
	/// <summary>
	/// Has no StaticClassDescriptor. The tests use it as a type that ClassDescriptor.For rejects
	/// and as the nested Country in select expressions.
	/// </summary>
	public class Country
	{
		public long ID { get; set; }
		public string Name { get; set; }
	}

	/// <summary>
	/// A dictionary record the way the metadata entities describe themselves.
	/// </summary>
	public class Customer
	{
		public long ID { get; set; }
		public string Name { get; set; }
		public string Code { get; set; }
		public byte[] Photo { get; set; }
		public long CountryID { get; set; }
		public Country Country { get; set; }

		/// <summary>
		/// Returns a new descriptor on every read, so the equality test can rename a property in
		/// one copy without touching another. The properties are listed as ID, Photo, Code, Name,
		/// CountryID, and the derived defaults checked below leave out the Blob property Photo.
		/// </summary>
		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				return new DictionaryDescriptor
				{
					ID = 7001,
					Name = "Customer",
					Type = typeof(Customer),
					TableName = "SALES.CUSTOMERS",
					Properties = new List<DictionaryPropertyDescriptor>
					{
						new DictionaryPropertyDescriptor { Name = "ID", Caption = "Identity", Type = PropertyTypes.Int64, IsRequired = true },
						new DictionaryPropertyDescriptor { Name = "Photo", Type = PropertyTypes.Blob },
						new DictionaryPropertyDescriptor { Name = "Code", Type = PropertyTypes.VariableLengthString },
						new DictionaryPropertyDescriptor { Name = "Name", Caption = "Name", Type = PropertyTypes.String },
						new DictionaryPropertyDescriptor { Name = "CountryID", Type = PropertyTypes.LongInteger, IsRequired = true },
					},
					References = new List<DictionaryReferenceDescriptor>
					{
						new DictionaryReferenceDescriptor { Name = "Country", Type = "Country", ThisKey = "CountryID" },
					},
				};
			}
		}

		/// <summary>
		/// Exported under the contract name DescriptorLocator. MEF can export a private static
		/// method, and the locator test resolves ID 7001 through it. Any other ID gives null.
		/// </summary>
		[Export("DescriptorLocator")]
		private static IBaseDescriptor GetDescriptorByID(long id)
		{
			return id == 7001 ? StaticClassDescriptor : null;
		}
	}

	public class ClassDescriptorTests
	{
		[Fact]
		public void DescriptorOfAnEntityGivesItsDefaults()
		{
			// Expected defaults: the map object puts a V before the object part of the table name,
			// so SALES.CUSTOMERS becomes SALES.VCUSTOMERS. DisplayFormat, FilterProperties and
			// LookupProperties all omit Photo. Each lookup entry pairs a name with its caption,
			// empty where none was set. The required LongInteger CountryID gets the default "-1".
			var descriptor = DictionaryDescriptor.For<Customer>();
			Assert.Equal("SALES.VCUSTOMERS", descriptor.MapObjectName);
			Assert.Equal("{ID}, {Name}, {Code}, {CountryID}", descriptor.DisplayFormat);
			Assert.Equal(new[] { "ID", "Code", "Name", "CountryID" }, descriptor.FilterProperties);
			Assert.Equal(new[] { "ID:Identity", "Code:", "Name:Name", "CountryID:" }, descriptor.LookupProperties.Select(p => p.Name + ":" + p.Caption));
			Assert.Equal("-1", descriptor.Properties.Single(p => p.Name == "CountryID").DefaultValue);
			// Int64 maps to System.Int64, and VariableLengthString reports the type name "string".
			Assert.Equal(typeof(long), descriptor.Properties[0].DataType);
			Assert.Equal("string", descriptor.Properties[2].TypeName);
			Assert.Same(typeof(Customer), ClassDescriptor.For(typeof(Customer)).Type);
		}

		[Fact]
		public void SelectExpressionsCopyTheNamedProperties()
		{
			var descriptor = ClassDescriptor.For<Customer>();
			// The path list includes a name Customer lacks. The expected copy holds ID and
			// Country.Name only: Code stays null, and the nested Country is created with its ID
			// left at 0.
			var select = ClassDescriptor.GetSelectExpression(typeof(Customer), new[] { "ID", "Country.Name", "Unknown" });
			var customer = new Customer { ID = 5, Code = "C", Country = new Country { ID = 3, Name = "Peru" } };
			var copy = (Customer)select.Compile().DynamicInvoke(customer);
			Assert.Equal(5, copy.ID);
			Assert.Null(copy.Code);
			Assert.Equal("Peru", copy.Country.Name);
			Assert.Equal(0, copy.Country.ID);

			// The lookup projection copies Code, a lookup property, and leaves the Blob Photo
			// null.
			var lookup = (Customer)((DictionaryDescriptor)descriptor).LookupSelectExpression.Compile().DynamicInvoke(customer);
			Assert.Equal("C", lookup.Code);
			Assert.Null(lookup.Photo);
		}

		[Fact]
		public void MetadataDescriptorLocatorFindsExportedDescriptors()
		{
			// The catalog holds only the locator and Customer, so the Customer export is the only
			// descriptor the locator can reach.
			using (var container = new CompositionContainer(new TypeCatalog(typeof(MetadataDescriptorLocator), typeof(Customer))))
			{
				var locator = container.GetExportedValue<MetadataDescriptorLocator>();
				Assert.Equal("Customer", locator.GetDescriptorByID(7001).Name);
				Assert.Null(locator.GetDescriptorByID(1));
			}
		}

		[Fact]
		public void TypesWithoutDescriptorAreRefused()
		{
			// For throws InvalidOperationException for a type without a descriptor, but with false
			// as the second argument it returns null. A null type throws ArgumentNullException
			// even with false. LinkTableDescriptor.For throws for Customer, whose descriptor is a
			// DictionaryDescriptor.
			Assert.Throws<InvalidOperationException>(() => ClassDescriptor.For(typeof(Country)));
			Assert.Null(ClassDescriptor.For(typeof(Country), false));
			Assert.Throws<InvalidOperationException>(() => LinkTableDescriptor.For<Customer>());
			Assert.Throws<ArgumentNullException>(() => ClassDescriptor.For(null, false));
		}

		[Fact]
		public void EqualityReadsTheListsOfEachDescriptorKind()
		{
			// Each cast reads the property, so first and second are distinct objects. Equality
			// compares contents, including the property lists, so renaming one property breaks it.
			var first = (ClassDescriptor)Customer.StaticClassDescriptor;
			var second = (DictionaryDescriptor)Customer.StaticClassDescriptor;
			Assert.Equal(first, second);
			second.Properties[2].Name = "Other";
			Assert.NotEqual(first, second);

			// A Long descriptor equals an Int64 descriptor of the same name. The middle assertion
			// only requires that two descriptors which are equal also hash alike.
			var scalar = new ScalarPropertyDescriptor { Name = "A", Type = PropertyTypes.Long };
			var other = new ScalarPropertyDescriptor { Name = "A", Type = PropertyTypes.String };
			Assert.True(!scalar.Equals(other) || scalar.GetHashCode() == other.GetHashCode());
			Assert.Equal(scalar, new ScalarPropertyDescriptor { Name = "A", Type = PropertyTypes.Int64 });
		}

		[Fact]
		public void InitializerCodeIsGenerated()
		{
			// Quoted comments, a Guid and three property types make the expected text show quote
			// escaping, the Guid constructor form and enum members written by name.
			var descriptor = new ClassDescriptor("Note")
			{
				TableName = "NOTES",
				Guid = new Guid("00000000-0000-0000-0000-000000000001"),
				Comments = "Say \"hi\"",
				DisplayFormat = "{Text}",
				Properties = new List<ScalarPropertyDescriptor>
				{
					new ScalarPropertyDescriptor { Name = "Text", Caption = "Text", Type = PropertyTypes.Text },
					new ScalarPropertyDescriptor { Name = "Count", Caption = "Count", Type = PropertyTypes.Long },
					new ScalarPropertyDescriptor { Name = "Done", Caption = "Done", Type = PropertyTypes.Boolean },
				},
			};
			// Long and Boolean share their values with aliases; the original member's name is written.
			Func<string, string, string[]> property = (name, type) => new[]
			{
				"\t\tnew ScalarPropertyDescriptor",
				"\t\t{",
				"\t\t\tName = \"" + name + "\",",
				"\t\t\tCaption = ResourceHelper.GetString(typeof(Note).Assembly, \"My.Resources\", \"Note_" + name + "\"),",
				"\t\t\tType = PropertyTypes." + type + ",",
				"\t\t\tColumnName = null,",
				"\t\t\tDefaultValue = null,",
				"\t\t\tComments = null,",
				"\t\t\tStringSize = 0,",
				"\t\t\tIsRequired = false,",
				"\t\t\tIsPrimaryKey = false,",
				"\t\t},",
			};
			// Expected text at indent level 0. Captions become ResourceHelper.GetString calls in
			// the given resource set, with keys Note, Note_<property> and Note_Lookup__<property>.
			// MapObjectName copies NOTES unchanged. FilterProperties lists all three properties,
			// LookupProperties only Text. The final empty entry makes the text end with a newline.
			var expected = string.Join(Environment.NewLine, new[] {
				"new ClassDescriptor",
				"{",
				"\tName = \"Note\",",
				"\tCaption = ResourceHelper.GetString(typeof(Note).Assembly, \"My.Resources\", \"Note\"),",
				"\tType = typeof(Note),",
				"\tImplementedInterfaces = new List<string>(),",
				"\tTableName = \"NOTES\",",
				"\tMapObjectName = \"NOTES\",",
				"\tComments = \"Say \\\"hi\\\"\",",
				"\tGuid = new Guid(\"00000000-0000-0000-0000-000000000001\"),",
				"\tDisplayFormat = \"{Text}\",",
				"\tFilterProperties = new List<string> { \"Text\", \"Count\", \"Done\" },",
				"\tIsKernel = false,",
				"\tIconName = null,",
				"\tLargeIconName = null,",
				"\tIcon = null,",
				"\tLargeIcon = null,",
				"\tProperties = new List<ScalarPropertyDescriptor>",
				"\t{" }
				.Concat(property("Text", "Text")).Concat(property("Count", "Long")).Concat(property("Done", "Boolean"))
				.Concat(new[] {
				"\t},",
				"\tLookupProperties = new List<LookupPropertyDescriptor>",
				"\t{",
				"\t\tnew LookupPropertyDescriptor",
				"\t\t{",
				"\t\t\tID = 0,",
				"\t\t\tName = \"Text\",",
				"\t\t\tCaption = ResourceHelper.GetString(typeof(Note).Assembly, \"My.Resources\", \"Note_Lookup__Text\"),",
				"\t\t\tComments = null,",
				"\t\t},",
				"\t},",
				"}",
				"" }));
			// The whole output is compared as one string, so tabs, quotes and Environment.NewLine
			// line breaks must match exactly.
			Assert.Equal(expected, CodeGenerationHelper.GenerateText(descriptor, 0, "My.Resources"));
		}
	}
}
