using System;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Collections.Concurrent;
using Ultima.Metadata;
using Ultima.Resources;

using Ultima.Reflection;
using Ultima.Toolbox;

namespace Ultima.ClassDescriptors
{
	/// <summary>
	/// Represents class descriptor - a definition of database table and business entity interface.
	/// </summary>
	[Serializable]
	public class ClassDescriptor : BaseDescriptor, IClassDescriptor
	{
		/// <summary>
		/// Captures the property path inside each {...} placeholder and drops any ":format" suffix.
		/// For example, "{ID}, {Owner.Name:G}" yields "ID" and "Owner.Name".
		/// </summary>
		private static readonly Regex propertyNameRegex = new Regex(@"\{(?'PropertyName'\w[\w\n]*(\.\w[\w\n]*)*)(\:[^}]*)?\}");
		/// <summary>
		/// Holds one factory per type. A failed lookup is cached too, as a delegate that throws, so
		/// reflection runs only once for each type.
		/// </summary>
		static readonly ConcurrentDictionary<Type, Func<IClassDescriptor>> classDescriptorFactories = new ConcurrentDictionary<Type, Func<IClassDescriptor>>();

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ClassDescriptor"/> class.
		/// </summary>
		public ClassDescriptor()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ClassDescriptor"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public ClassDescriptor(string name)
		{
			this.Name = name;
		}

		#endregion

		#region Properties

		private string baseResourceName;
		private string mapObjectName;

		private List<string> implementedInterfaces = new List<string>();
		private List<string> filterProperties;
		private List<LookupPropertyDescriptor> lookupProperties = new List<LookupPropertyDescriptor>();
		private List<ScalarPropertyDescriptor> properties = new List<ScalarPropertyDescriptor>();
		private List<ReferencePropertyDescriptor> references = new List<ReferencePropertyDescriptor>();
		private List<ListPropertyDescriptor> lists = new List<ListPropertyDescriptor>();
		private Guid guid = Guid.Empty;
		private string displayFormat;

		private Type type;
		private string tableName;
		private bool isKernel;
		private Image icon;
		private Image largeIcon;
		private string iconName;
		private string largeIconName;

		/// <summary>
		/// Gets or sets business entity CLR class.
		/// </summary>
		/// <value>The type.</value>
		public Type Type
		{
			get { return this.type; }
			set { this.type = value; }
		}

		/// <summary>
		/// Gets the select expression, which contains member-init expressions for all the specified properties.
		/// </summary>
		public static LambdaExpression GetSelectExpression(Type type, IEnumerable<string> properties)
		{
			var v = Expression.Variable(type, "v");
			var m = GetMemberInitExpression(v, type, properties);
			return Expression.Lambda(m, v);
		}

		/// <summary>
		/// Works recursively. Dotted names are grouped by their first segment into nested
		/// member-inits. For example, ["ID", "Owner.Name", "Owner.Code"] gives new T { Owner = new
		/// TOwner { Name = v.Owner.Name, Code = v.Owner.Code }, ID = v.ID }. Expression.New needs a
		/// parameterless constructor on each type.
		/// </summary>
		static Expression GetMemberInitExpression(Expression varExpr, Type type, IEnumerable<string> properties)
		{
			var bindings = new List<MemberAssignment>();

			// process navigation properties
			var refProps =
				(from propName in properties
				 let dotIndex = propName.IndexOf(".")
				 where dotIndex >= 0
				 select propName.Substring(0, dotIndex))
					.Distinct()
					.ToArray();

			foreach (var refProperty in refProps)
			{
				// An unknown navigation name throws here. Unknown simple names are skipped quietly
				// below.
				var refPropertyExpr = Expression.Property(varExpr, refProperty);
				// Adding the dot keeps "Owner" from matching "OwnerGroup.X".
				var nestedPropertyNames =
					from p in properties
					where p.StartsWith(refProperty + ".")
					select p.Substring(refProperty.Length + 1);
				var refPropertyMemberInit = GetMemberInitExpression(
					refPropertyExpr,
					refPropertyExpr.Type,
					nestedPropertyNames.ToArray());
				var binding = Expression.Bind(type.GetMember(refProperty)[0], refPropertyMemberInit);
				bindings.Add(binding);
			}

			// process simple properties
			var simplePropertyBindings = (from propName in properties
							 where !propName.Contains(".") && !refProps.Contains(propName)
							 let property = type.GetMember(propName).FirstOrDefault()
							 where property != null
							 select Expression.Bind(property, Expression.Property(varExpr, propName)));
			bindings.AddRange(simplePropertyBindings);

			return Expression.MemberInit(Expression.New(type), bindings);
		}

		/// <summary>
		/// Gets the name of the source table or view in the database.
		/// </summary>
		public string TableName
		{
			get { return this.tableName; }
			set { this.tableName = value; }
		}

		/// <summary>
		/// Gets the base name of the resources.
		/// </summary>
		/// <value>The name of the resources.</value>
		public string BaseResourcesName
		{
			get
			{
				// Falls back to Name on each read without storing it.
				if (String.IsNullOrWhiteSpace(this.baseResourceName))
				{
					return this.Name;
				}
				return this.baseResourceName;
			}
			set
			{
				this.baseResourceName = value;
			}
		}

		/// <summary>
		/// Gets the map object name of the resources.
		/// </summary>
		/// <value>The map object name.</value>
		public virtual string MapObjectName
		{
			get
			{
				// Derived once and then cached, so changing TableName later does not update it.
				// TableName must be non-null. "SCHEMA.Router" gives "SCHEMA.VRouter", "Router"
				// stays "Router", and "A.B.C" gives "A.VBC".
				if (String.IsNullOrWhiteSpace(this.mapObjectName))
				{
					// assuming db convention that table name like SCHEMA.Router gives map object name SCHEMA.VRouter;
					var parts = TableName.Split('.');
					mapObjectName = string.Empty;
					for (int i = 0; i < parts.Length; i++)
					{
						if (i == 1)
						{
							mapObjectName += ".V";
						}
						mapObjectName += parts[i];
					}
				}
				return this.mapObjectName;
			}
			set
			{
				this.mapObjectName = value;
			}
		}
		/// <summary>
		/// Gets a value that determines whether this business entity is a kernel entity.
		/// </summary>
		public bool IsKernel
		{
			get { return this.isKernel; }
			set { this.isKernel = value; }
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <value>The icon.</value>
		public Image Icon
		{
			get { return this.icon; }
			set { this.icon = value; }
		}

		/// <summary>
		/// Gets the large icon.
		/// </summary>
		public Image LargeIcon
		{
			get { return this.largeIcon; }
			set { this.largeIcon = value; }
		}

		/// <summary>
		/// Gets the name of the icon of the business entity that is defined by the class descriptor.
		/// </summary>
		public string IconName
		{
			get { return this.iconName; }
			set { this.iconName = value; }
		}

		/// <summary>
		/// Gets the name of the large icon.
		/// </summary>
		public string LargeIconName
		{
			get { return this.largeIconName; }
			set { this.largeIconName = value; }
		}

		/// <summary>
		/// Gets the implemented interfaces.
		/// </summary>
		public IList<string> ImplementedInterfaces
		{
			get { return this.implementedInterfaces; }
			set
			{
				// Setters copy into the existing list, so lists handed out earlier stay live. Null
				// just clears.
				implementedInterfaces.Clear();
				if (value != null)
				{
					implementedInterfaces.AddRange(value);
				}
			}
		}
		IEnumerable<string> IClassDescriptor.ImplementedInterfaces
		{
			get { return this.ImplementedInterfaces; }
		}

		/// <summary>
		/// Gets the list of filter properties.
		/// Filter properties are used as candidates in the quick filter for a grid and in the find dialog.
		/// </summary>
		public IList<string> FilterProperties
		{
			get
			{
				// Defaults are rebuilt whenever the list is null or empty, so assigning an empty
				// list restores them. Once built, they do not follow later changes to Properties.
				if (filterProperties == null || filterProperties.Count == 0)
				{
					// default: all scalar properties except binary and large text ones
					filterProperties =
						(from p in ((IClassDescriptor)this).Properties
						 where p.Type != PropertyTypes.Binary && p.Type != PropertyTypes.LargeText
						 select p.Name).ToList();
				}
				return this.filterProperties;
			}
			set
			{
				filterProperties = new List<string>();
				filterProperties.AddRange(value);
			}
		}

		/// <summary>
		/// Gets the list of properties that look like Name or Caption.
		/// Those properties have common handling, that is they compose
		/// the default lookup property set.
		/// </summary>
		public virtual IList<LookupPropertyDescriptor> LookupProperties
		{
			get
			{
				var properties = ((IClassDescriptor)this).Properties;

				// By default this holds scalar properties named in DisplayFormat, plus ID, in
				// Properties order. Dotted display names never match a scalar name.
				if (lookupProperties == null || lookupProperties.Count == 0)
				{
					var displayFormatProperties = this.DisplayFormatProperties;
					// default lookup properties
					this.lookupProperties =
						(from p in properties
						 where displayFormatProperties.Contains(p.Name) || p.Name == "ID"
						 select
							 new LookupPropertyDescriptor
							 {
								 Name = p.Name,
								 Caption = p.Caption
							 })
							 .ToList();
				}

				// Blank captions are refilled from the same-named scalar property on every read,
				// and that includes lists that were set explicitly.
				var emptyCaptionLookupProps = lookupProperties.Where(p => string.IsNullOrWhiteSpace(p.Caption));
				if (emptyCaptionLookupProps.Any())
				{
					foreach (var p in emptyCaptionLookupProps)
					{
						var scalarProperty = properties.FirstOrDefault(dp => dp.Name == p.Name);
						if (scalarProperty != null)
						{
							p.Caption = scalarProperty.Caption;
						}
					}
				}
				return this.lookupProperties;
			}
			set
			{
				lookupProperties.Clear();
				if (value != null)
				{
					lookupProperties.AddRange(value);
				}
			}
		}
		IEnumerable<ILookupPropertyDescriptor> IClassDescriptor.LookupProperties
		{
			get { return this.LookupProperties; }
		}

		public IEnumerable<string> DisplayFormatProperties
		{
			get
			{
				var matches = propertyNameRegex.Matches(this.DisplayFormat).OfType<Match>();
				return matches.Select(m => m.Groups["PropertyName"].Value).ToArray();
			}
		}

		/// <summary>
		/// Gets the cont:Lookup select expression.
		/// </summary>
		public LambdaExpression LookupSelectExpression
		{
			get
			{
				// Union removes duplicates. Dotted names from the display format become nested
				// member-inits in the select.
				var properties = this.LookupProperties.Select(p => p.Name).ToList();
				// add 'ID' property whether not in the list already
				if (!properties.Any(p => p == "ID"))
				{
					properties.Add("ID");
				}
				// add all properties from the display format
				properties = properties.Union(DisplayFormatProperties).ToList();
				return GetSelectExpression(Type, properties);
			}
		}

		/// <summary>
		/// Gets scalar properties that are referred by the business entity.
		/// </summary>
		public virtual IList<ScalarPropertyDescriptor> Properties
		{
			get
			{
				return this.properties;
			}
			set
			{
				properties.Clear();
				if (value != null)
				{
					properties.AddRange(value);
				}
				UpdateDefaultValuesForReferences();
			}
		}
		IEnumerable<IScalarPropertyDescriptor> IClassDescriptor.Properties
		{
			get { return this.Properties; }
		}

		/// <summary>
		/// Gets reference properties that are referred by the business entity.
		/// </summary>
		public IList<ReferencePropertyDescriptor> References
		{
			get
			{
				return this.references;
			}
			set
			{
				references.Clear();
				if (value != null)
				{
					references.AddRange(value);
				}
				UpdateDefaultValuesForReferences();
			}
		}
		IEnumerable<IReferencePropertyDescriptor> IClassDescriptor.References
		{
			get { return this.References; }
		}

		protected void UpdateDefaultValuesForReferences()
		{
			// A non-nullable foreign key column with no default gets "-1". Nullable columns and
			// existing defaults are never changed. This runs from both the Properties and
			// References setters, so either assignment order works.
			Func<Type, bool> isNullableType = t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
			IClassDescriptor cd = this;
			var thisKeyNames = cd.References.Select(r => r.ThisKey).ToList();
			var foreignKeyProperties = cd.Properties.Where(p => !isNullableType(p.DataType) && thisKeyNames.Contains(p.Name) && string.IsNullOrEmpty(p.DefaultValue));
			foreach (ScalarPropertyDescriptor prop in foreignKeyProperties)
			{
				prop.DefaultValue = "-1";
			}
		}

		/// <summary>
		/// Gets the collection properties that the CLR object needs to provide.
		/// </summary>
		public IList<ListPropertyDescriptor> Lists
		{
			get { return this.lists; }
			set
			{
				lists.Clear();
				if (value != null)
				{
					lists.AddRange(value);
				}
			}
		}
		IEnumerable<IListPropertyDescriptor> IClassDescriptor.Lists
		{
			get { return this.Lists; }
		}

		/// <summary>
		/// Gets unique identifier of the class descriptor instance.
		/// </summary>
		public Guid Guid
		{
			get
			{
				// Computed from Name on first read and then kept, so renaming afterwards leaves it
				// unchanged.
				if (guid == Guid.Empty)
				{
					guid = HashUtilities.ComputeGuidHash(this.Name);
				}
				return this.guid;
			}
			set { this.guid = value; }
		}

		/// <summary>
		/// Gets display format.
		/// </summary>
		/// <value>The display format.</value>
		public virtual string DisplayFormat
		{
			get
			{
				if (String.IsNullOrWhiteSpace(displayFormat))
				{
					// The default order is ID, then Name, then the rest alphabetically, with
					// binary properties excluded. For example, Code, ID, Name and Photo(binary)
					// give "{ID}, {Name}, {Code}".
					var dps = (((IClassDescriptor)this).Properties.Where(p => p.Type != PropertyTypes.Binary));
					dps = dps.Where(p => p.Name == "ID")
						.Concat(dps.Where(p => p.Name == "Name"))
						.Concat(dps.Where(p => p.Name != "ID" && p.Name != "Name").OrderBy(p => p.Name));
					// With no eligible properties this yields "", which counts as blank, so the
					// default is rebuilt on the next read.
					displayFormat = String.Join(", ", dps.Select(p => "{" + p.Name + "}"));
				}
				return this.displayFormat;
			}
			set
			{
				this.displayFormat = value;
			}
		}

		#endregion

		#region Getting a class descriptor by Type
		/// <summary>
		/// Gets the class descriptor from the type.
		/// </summary>
		/// <param name="type">The type of which to provide class descriptor.</param>
		/// <returns> Class descriptor that is belonged to the type.</returns>
		private static Func<IClassDescriptor> GetClassDescriptorFactory(Type type)
		{
			// The factory checks once that StaticClassDescriptor exists and returns non-null.
			// Every later call for the type reuses the outcome, whether it succeeded or failed.
			return classDescriptorFactories.GetOrAdd(type, entityType =>
			{
				try
				{
					var propertyInfo = entityType.GetProperty("StaticClassDescriptor", BindingFlags.Static | BindingFlags.Public);
					var method = propertyInfo != null ? propertyInfo.GetGetMethod() : null;
					if (propertyInfo == null || method == null)
					{
						throw new InvalidOperationException("StaticClassDescriptor property not found in the type: " + entityType.FullName);
					}

					var getter = ReflectionHelper.CreateDelegate<Func<IClassDescriptor>>(method);
					// This calls the property getter one extra time, while the factory is being
					// built.
					if (getter() == null)
					{
						throw new InvalidOperationException("StaticClassDescriptor property of the type " + entityType.FullName + " returns null");
					}
					return getter;
				}
				catch (Exception ex)
				{
					// The original exception is captured, so each later call throws a new
					// InvalidOperationException with the same inner exception.
					return (() => { throw new InvalidOperationException("Invalid class descriptor for the type: " + entityType.FullName, ex); });
				}
			});
		}

		/// <summary>
		/// Gets the class descriptor from the type. First try is entityType.StaticClassDescriptor.
		/// </summary>
		/// <param name="type">The type of which to provide class descriptor.</param>
		/// <param name="throwOnError">if set to <c>true</c> [throw on error].</param>
		/// <returns> Class descriptor that is belonged to the type.</returns>
		public static IClassDescriptor For(Type type, bool throwOnError = true)
		{
			// This check sits outside the try, so throwOnError = false does not swallow what it
			// raises.
			Guard.NotNull(() => type, type);

			try
			{
				var getter = GetClassDescriptorFactory(type);
				return getter();
			}
			catch
			{
				// A bare throw keeps the original stack. With throwOnError false, any failure,
				// including one from the cached throwing delegate, gives null.
				if (throwOnError)
				{
					throw;
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the class descriptor from the T. First try is entityType.StaticClassDescriptor.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="throwOnError">if set to <c>true</c> [throw on error].</param>
		/// <returns></returns>
		public static IClassDescriptor For<T>(bool throwOnError = true)
		{
			return For(typeof(T), throwOnError);
		}
		#endregion

		/// <summary>
		/// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table. 
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// Reading this fixes the lazily computed Guid. Equals also compares Guid, so the two
			// stay consistent.
			return this.Guid.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>. 
		/// </summary>
		/// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current
		/// <see cref="T:System.Object"/>; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			var cd = obj as ClassDescriptor;
			if (cd == null)
			{
				return false;
			}
			else if (cd.Name != this.Name || cd.Caption != this.Caption || cd.Comments != this.Comments)
			{
				return false;
			}
			else if (cd.TableName != this.TableName || cd.DisplayFormat != this.DisplayFormat || cd.Guid != this.Guid)
			{
				return false;
			}
			else if (!cd.ImplementedInterfaces.SequenceEqual(this.ImplementedInterfaces)
					 || !((IClassDescriptor)cd).Properties.SequenceEqual(((IClassDescriptor)this).Properties)
					 || !((IClassDescriptor)cd).References.SequenceEqual(((IClassDescriptor)this).References)
					 || !((IClassDescriptor)cd).Lists.SequenceEqual(((IClassDescriptor)this).Lists))
			{
				return false;
			}
			return true;
		}

		public override void GenerateInitializerCode(CodeGenerationHelper gen)
		{
			// Reading the getters below materializes the derived MapObjectName, Guid,
			// DisplayFormat, FilterProperties and LookupProperties, so the emitted code carries
			// explicit values.
			gen.ResourceTypeName = this.Name;
			gen.AppendLine("new ClassDescriptor").AppendLine("{{").Indent()
				.AppendLine("Name = {0},", gen.WrapString(Name))
				.AppendLine("Caption = {0},", gen.WrapLocalizedString(Caption))
				.AppendLine("Type = {0},", gen.WrapTypeName(Type, Name))
				.AppendLine("ImplementedInterfaces = {0},", gen.WrapList(ImplementedInterfaces))
				.AppendLine("TableName = {0},", gen.WrapString(TableName))
				.AppendLine("MapObjectName = {0},", gen.WrapString(MapObjectName))
				.AppendLine("Comments = {0},", gen.WrapString(Comments))
				.AppendLine("Guid = new Guid({0}),", gen.WrapString(Guid.ToString()))
				.AppendLine("DisplayFormat = {0},", gen.WrapString(DisplayFormat))
				.AppendLine("FilterProperties = {0},", gen.WrapList(FilterProperties))
				.AppendLine("IsKernel = {0},", gen.WrapBool(IsKernel))
				.AppendLine("IconName = {0},", gen.WrapIconName(IconName))
				.AppendLine("LargeIconName = {0},", gen.WrapIconName(LargeIconName))
				.AppendLine("Icon = {0},", gen.WrapIcon(IconName, Name))
				.AppendLine("LargeIcon = {0},", gen.WrapIcon(LargeIconName, Name, large: true));


			// Empty collections are left out of the emitted initializer.
			if (Properties.Any())
			{
				gen.AppendLine("Properties = new List<ScalarPropertyDescriptor>")
					.AppendLine("{{").Indent()
					.ForEach(Properties, p => p.GenerateInitializerCode(gen))
					.Dedent().AppendLine("}},");
			}
			if (References.Any())
			{
				gen.AppendLine("References = new List<ReferencePropertyDescriptor>")
					.AppendLine("{{").Indent()
					.ForEach(References, r => r.GenerateInitializerCode(gen))
					.Dedent().AppendLine("}},");
			}
			if (Lists.Any())
			{
				gen.AppendLine("Lists = new List<ListPropertyDescriptor>")
					.AppendLine("{{").Indent()
					.ForEach(Lists, l => l.GenerateInitializerCode(gen))
					.Dedent().AppendLine("}},");
			}

			if (LookupProperties.Any())
			{
				gen.AppendLine("LookupProperties = new List<LookupPropertyDescriptor>")
					.AppendLine("{{").Indent()
					.ForEach(LookupProperties, l => l.GenerateInitializerCode(gen))
					.Dedent().AppendLine("}},");
			}

			gen.Dedent().AppendLine("}}");
		}
	}
}
