/*
 * Describes TablePartProperty records to the rest of the system. CreateDescriptor turns one record
 * into a TablePartPropertyDescriptor. StaticClassDescriptor and GetDescriptorByID each build the
 * same DictionaryDescriptor for class ID 184, with eleven scalar properties, two references, two
 * child lists and four lookup properties, and both are exported through MEF. ToString renders the
 * record with ValueDisplayFormat. The explicit IDictionaryRecord members expose the Tags and
 * CaptionTranslations tables by name through lazily created key-value stores, and every link-table
 * name throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Data.Linq.Mapping;

using Ultima;
using Ultima.ClassDescriptors;
using Ultima.EditableObjects;
using Ultima.Localization;

namespace Ultima.Metadata
{
    /// <summary>
    /// Table part properties.
    /// </summary>
    public partial class TablePartProperty
    {
        /// <summary>
        /// Display format for type instances.
        /// </summary>
        public const string ValueDisplayFormat = @"{Name}, {Caption}";

        #region CreateDescriptor
        /// <summary>
        /// Creates a property descriptor corresponding to this table part property.
        /// </summary>
        public TablePartPropertyDescriptor CreateDescriptor()
        {
            // TypeID is stored as a long and cast straight to the PropertyTypes enum. C# performs
            // no range check on such a cast, so a TypeID with no matching member gives an unnamed
            // enum value rather than an exception. A freshly constructed record has TypeID 1.
            PropertyTypes propertyType = (PropertyTypes)this.TypeID;

            // Copies the record's fields into a new descriptor. Comments falls back to Caption
            // only when DevComments is null: with DevComments null and Caption "Amount", Comments
            // becomes "Amount". An empty DevComments string is not null, so it is kept as it is
            // and Comments ends up empty.
            return new TablePartPropertyDescriptor
            {
                ID = this.ID,
                Name = this.Name,
                Caption = this.Caption,
                Comments = this.DevComments ?? this.Caption,
                ColumnName = this.ColumnName,
                DefaultValue = this.DefaultValue,
                IsRequired = this.IsRequired,
                IsVisible = this.IsVisible,
                StringSize = this.StringSize,
                Type = propertyType
            };
        }
        #endregion CreateDescriptor

        #region StaticClassDescriptor
        /// <summary>
        /// Provides ClassDescriptor for this type.
        /// </summary>
        [Export("AllDescriptors"), EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IClassDescriptor StaticClassDescriptor
        {
            // Each read builds a brand-new descriptor and looks up every caption again through
            // ResourceHelper, so two reads never return the same instance. The record's
            // ClassDescriptor property also lands here on every access, so callers that compare
            // descriptors by reference will not see two reads as equal.
            get
            {
                // Class-level settings. MapObjectName matches the Table attribute on the record
                // class, which LINQ to SQL uses for reading, while TableName names a second
                // database object. DisplayFormat repeats ValueDisplayFormat. FilterProperties
                // lists all eleven scalar properties in declaration order but neither reference
                // nor list.
                DictionaryDescriptor descr = new DictionaryDescriptor
                {
                    ID = 184,
                    Name = @"TablePartProperty",
                    Type = typeof(TablePartProperty),
                    ImplementedInterfaces = new List<string> { @"IDictionaryRecord" },
                    TableName = @"KERNEL.TBLPART_PROPERTIES",
                    MapObjectName = @"KERNEL.VTBLPART_PROPERTIES",
                    SequenceName = @"KERNEL.OBJECTS_SEQ",
                    Comments = @"Table part properties.",
                    Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty"),
                    Guid = new Guid("7d81c812-ac06-16a2-83d5-cd26c954acdf"),
                    DisplayFormat = @"{Name}, {Caption}",
                    IsCached = false,
                    IsSmall = false,
                    IsKernel = true,
                    TransparentTranslation = false,
                    NotificationEnabled = false,
                    DefaultSearchProperty = @"Name",
                    ParentProperty = string.Empty,
                    FilterProperties = new List<string>{@"ID", @"Name", @"Caption", @"DevComments", @"TablePartID", @"ColumnName", @"TypeID", @"IsRequired", @"IsVisible", @"DefaultValue", @"StringSize"},
                    IconName = null,
                    LargeIconName = null,
                    Icon = null,
                    LargeIcon = null
                };
                // ID
                List<DictionaryPropertyDescriptor> properties = new List<DictionaryPropertyDescriptor>();
                {
                    // Every property descriptor below carries ID 0. Each takes its Caption from
                    // the same resource set, under a key formed from TablePartProperty_ and the
                    // property name. ID is required and maps to the primary-key column of the
                    // record class.
                    DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"ID",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_ID"),
                        Type = PropertyTypes.Long,
                        ColumnName = @"ID",
                        DefaultValue = string.Empty,
                        Comments = @"Identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    };
                    // Entries are appended in declaration order, so consumers enumerate the
                    // properties in the same order as FilterProperties lists them.
                    properties.Add(propDescriptor);
                }
                // Name
                {
                    // Name is the class's DefaultSearchProperty and also appears in the lookup
                    // list and in ValueDisplayFormat.
                    DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"Name",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Name"),
                        Type = PropertyTypes.String,
                        ColumnName = @"NAME",
                        DefaultValue = string.Empty,
                        Comments = @"Name.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    };
                    properties.Add(propDescriptor);
                }
                // Caption
                {
                    // Caption is the only one of the eleven properties with IsTranslatable set to
                    // true.
                    DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"Caption",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Caption"),
                        Type = PropertyTypes.String,
                        ColumnName = @"CAPTION",
                        DefaultValue = string.Empty,
                        Comments = @"Caption.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = true
                    };
                    properties.Add(propDescriptor);
                }
                // DevComments
                {
                    // DevComments is optional and may be null on a record, which is the case
                    // CreateDescriptor handles by falling back to Caption.
                    DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"DevComments",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_DevComments"),
                        Type = PropertyTypes.String,
                        ColumnName = @"DEV_COMMENT",
                        DefaultValue = string.Empty,
                        Comments = @"Comments for developers.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false
                    };
                    properties.Add(propDescriptor);
                }
                // TablePartID
                {
                    // TablePartID defaults to the text "-1", the same value the record's
                    // constructor stores. It is also the ThisKey of the TablePart reference
                    // declared further down.
                    DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"TablePartID",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_TablePartID"),
                        Type = PropertyTypes.Long,
                        ColumnName = @"TP_TYPE_OBJ_ID",
                        DefaultValue = @"-1",
                        Comments = @"Table part identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    };
                    properties.Add(propDescriptor);
                }
                // ColumnName
                {
                    // ColumnName is required and is one of the four lookup properties. Its
                    // Comments text describes it as a database name.
                    DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"ColumnName",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_ColumnName"),
                        Type = PropertyTypes.String,
                        ColumnName = @"COLUMN_NAME",
                        DefaultValue = string.Empty,
                        Comments = @"DB name.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    };
                    properties.Add(propDescriptor);
                }
                // TypeID
                {
                    // TypeID defaults to the text "1", matching the constructor. It is both the
                    // ThisKey of the Type reference and the value CreateDescriptor casts to
                    // PropertyTypes.
                    DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"TypeID",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_TypeID"),
                        Type = PropertyTypes.Long,
                        ColumnName = @"TYPE_ID",
                        DefaultValue = @"1",
                        Comments = @"Type identity.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    };
                    properties.Add(propDescriptor);
                }
                // IsRequired
                {
                    // Default values are kept as text whatever the property type. Here "false"
                    // corresponds to the constructor's false for IsRequired.
                    DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"IsRequired",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_IsRequired"),
                        Type = PropertyTypes.Bool,
                        ColumnName = @"IS_REQUIRED",
                        DefaultValue = @"false",
                        Comments = @"Is required.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    };
                    properties.Add(propDescriptor);
                }
                // IsVisible
                {
                    // IsVisible defaults to "true", matching the value the constructor stores.
                    DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"IsVisible",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_IsVisible"),
                        Type = PropertyTypes.Bool,
                        ColumnName = @"IS_VISIBLE",
                        DefaultValue = @"true",
                        Comments = @"Is visible.",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    };
                    properties.Add(propDescriptor);
                }
                // DefaultValue
                {
                    // DefaultValue is itself typed String and is optional. A record can therefore
                    // hold its property's default only in text form, whatever that property's
                    // type.
                    DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"DefaultValue",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_DefaultValue"),
                        Type = PropertyTypes.String,
                        ColumnName = @"DEFAULT_VALUE",
                        DefaultValue = string.Empty,
                        Comments = @"Default value for the property.",
                        StringSize = 0,
                        IsRequired = false,
                        IsTranslatable = false
                    };
                    properties.Add(propDescriptor);
                }
                // StringSize
                {
                    // StringSize is typed Int and defaults to "256", matching the constructor. The
                    // descriptor's own StringSize stays 0, like every other entry here.
                    DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"StringSize",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_StringSize"),
                        Type = PropertyTypes.Int,
                        ColumnName = @"STRING_SIZE",
                        DefaultValue = @"256",
                        Comments = @"Max size (for string properties only).",
                        StringSize = 0,
                        IsRequired = true,
                        IsTranslatable = false
                    };
                    properties.Add(propDescriptor);
                }
                // The property list is attached only after all eleven entries have been added.
                descr.Properties = properties;
                // References
                descr.References = new List<DictionaryReferenceDescriptor> {
                    new DictionaryReferenceDescriptor
                    {
                        // Each reference names the local key property in ThisKey. It supplies the
                        // target class descriptor through a lambda, so
                        // TablePartType.StaticClassDescriptor and
                        // PropertyType.StaticClassDescriptor are built only when
                        // GetClassDescriptor is invoked, not while this descriptor is being built.
                        ID = 0,
                        Name = @"TablePart",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_TablePart"),
                        Type = @"TablePartType",
                        ThisKey = @"TablePartID",
                        Comments = @"Table part.",
                        GetClassDescriptor = () => TablePartType.StaticClassDescriptor
                    },
                    new DictionaryReferenceDescriptor
                    {
                        ID = 0,
                        Name = @"Type",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Type"),
                        Type = @"PropertyType",
                        ThisKey = @"TypeID",
                        Comments = @"Property type.",
                        GetClassDescriptor = () => PropertyType.StaticClassDescriptor
                    }
                };
                // Lists
                descr.Lists = new List<DictionaryListDescriptor> {
                    new DictionaryListDescriptor
                    {
                        // Child lists join on RefObjectID on the child side, given as OtherKey.
                        // Their names, Tags and CaptionTranslations, must match the cases handled
                        // by GetDictionaryTable and SetDictionaryTable, or access by list name
                        // throws ArgumentOutOfRangeException.
                        Name = @"Tags",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Tags"),
                        Type = @"MetadataTag",
                        OtherKey = @"RefObjectID",
                        Comments = @"Metadata tags.",
                        GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                    },
                    new DictionaryListDescriptor
                    {
                        Name = @"CaptionTranslations",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_CaptionTranslations"),
                        Type = @"MetadataTranslation",
                        OtherKey = @"RefObjectID",
                        Comments = @"Caption translations.",
                        GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
                    }
                };
                // LookupProperties
                descr.LookupProperties = new List<LookupPropertyDescriptor> {
                    new LookupPropertyDescriptor
                    {
                        // Four lookup properties are listed: ID, Name, Caption and ColumnName.
                        // Each has a caption whose resource key contains Lookup__, and none has
                        // comments.
                        ID = 0,
                        Name = @"ID",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Lookup__ID"),
                        Comments = null
                    },
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"Name",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Lookup__Name"),
                        Comments = null
                    },
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"Caption",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Lookup__Caption"),
                        Comments = null
                    },
                    new LookupPropertyDescriptor
                    {
                        ID = 0,
                        Name = @"ColumnName",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Lookup__ColumnName"),
                        Comments = null
                    }
                };
                // Returns the newly built descriptor. Nothing is cached between calls.
                return descr;
            }
        }
        #endregion StaticClassDescriptor

        #region GetDescriptorByID
        /// <summary>
        /// Provides ClassDescriptor for this type.
        /// </summary>
        [Export("DescriptorLocator")]
        private static IBaseDescriptor GetDescriptorByID(long id)
        {
            // Only class ID 184 is recognised, and any other id falls to the default branch.
            switch (id)
            {
                // This case builds a descriptor with the same settings, properties, references,
                // lists and lookups as StaticClassDescriptor. A change to one builder has to be
                // made in the other as well, or the two exports stop describing the class alike.
                case 184:
                    DictionaryDescriptor dtDescriptor = new DictionaryDescriptor
                    {
                        ID = 184,
                        Name = @"TablePartProperty",
                        Type = typeof(TablePartProperty),
                        ImplementedInterfaces = new List<string> { @"IDictionaryRecord" },
                        TableName = @"KERNEL.TBLPART_PROPERTIES",
                        MapObjectName = @"KERNEL.VTBLPART_PROPERTIES",
                        SequenceName = @"KERNEL.OBJECTS_SEQ",
                        Comments = @"Table part properties.",
                        Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty"),
                        Guid = new Guid("7d81c812-ac06-16a2-83d5-cd26c954acdf"),
                        DisplayFormat = @"{Name}, {Caption}",
                        IsCached = false,
                        IsSmall = false,
                        IsKernel = true,
                        TransparentTranslation = false,
                        NotificationEnabled = false,
                        DefaultSearchProperty = @"Name",
                        ParentProperty = string.Empty,
                        FilterProperties = new List<string>{@"ID", @"Name", @"Caption", @"DevComments", @"TablePartID", @"ColumnName", @"TypeID", @"IsRequired", @"IsVisible", @"DefaultValue", @"StringSize"},
                        IconName = null,
                        LargeIconName = null,
                        Icon = null,
                        LargeIcon = null
                    };
                    // ID
                    List<DictionaryPropertyDescriptor> properties = new List<DictionaryPropertyDescriptor>();
                    {
                        // These are the same eleven property entries as in StaticClassDescriptor,
                        // in the same order and with the same column names and defaults.
                        DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"ID",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_ID"),
                            Type = PropertyTypes.Long,
                            ColumnName = @"ID",
                            DefaultValue = string.Empty,
                            Comments = @"Identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        };
                        properties.Add(propDescriptor);
                    }
                    // Name
                    {
                        DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"Name",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Name"),
                            Type = PropertyTypes.String,
                            ColumnName = @"NAME",
                            DefaultValue = string.Empty,
                            Comments = @"Name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        };
                        properties.Add(propDescriptor);
                    }
                    // Caption
                    {
                        // Caption stays the only translatable entry in this copy too.
                        DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"Caption",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Caption"),
                            Type = PropertyTypes.String,
                            ColumnName = @"CAPTION",
                            DefaultValue = string.Empty,
                            Comments = @"Caption.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = true
                        };
                        properties.Add(propDescriptor);
                    }
                    // DevComments
                    {
                        // DevComments remains optional here, as in the static builder.
                        DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"DevComments",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_DevComments"),
                            Type = PropertyTypes.String,
                            ColumnName = @"DEV_COMMENT",
                            DefaultValue = string.Empty,
                            Comments = @"Comments for developers.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        };
                        properties.Add(propDescriptor);
                    }
                    // TablePartID
                    {
                        // The default "-1" again mirrors the constructor value for TablePartID.
                        DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"TablePartID",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_TablePartID"),
                            Type = PropertyTypes.Long,
                            ColumnName = @"TP_TYPE_OBJ_ID",
                            DefaultValue = @"-1",
                            Comments = @"Table part identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        };
                        properties.Add(propDescriptor);
                    }
                    // ColumnName
                    {
                        DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"ColumnName",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_ColumnName"),
                            Type = PropertyTypes.String,
                            ColumnName = @"COLUMN_NAME",
                            DefaultValue = string.Empty,
                            Comments = @"DB name.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        };
                        properties.Add(propDescriptor);
                    }
                    // TypeID
                    {
                        // The default "1" mirrors the constructor value for TypeID.
                        DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"TypeID",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_TypeID"),
                            Type = PropertyTypes.Long,
                            ColumnName = @"TYPE_ID",
                            DefaultValue = @"1",
                            Comments = @"Type identity.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        };
                        properties.Add(propDescriptor);
                    }
                    // IsRequired
                    {
                        DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"IsRequired",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_IsRequired"),
                            Type = PropertyTypes.Bool,
                            ColumnName = @"IS_REQUIRED",
                            DefaultValue = @"false",
                            Comments = @"Is required.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        };
                        properties.Add(propDescriptor);
                    }
                    // IsVisible
                    {
                        DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"IsVisible",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_IsVisible"),
                            Type = PropertyTypes.Bool,
                            ColumnName = @"IS_VISIBLE",
                            DefaultValue = @"true",
                            Comments = @"Is visible.",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        };
                        properties.Add(propDescriptor);
                    }
                    // DefaultValue
                    {
                        DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"DefaultValue",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_DefaultValue"),
                            Type = PropertyTypes.String,
                            ColumnName = @"DEFAULT_VALUE",
                            DefaultValue = string.Empty,
                            Comments = @"Default value for the property.",
                            StringSize = 0,
                            IsRequired = false,
                            IsTranslatable = false
                        };
                        properties.Add(propDescriptor);
                    }
                    // StringSize
                    {
                        // The default "256" mirrors the constructor value for StringSize.
                        DictionaryPropertyDescriptor propDescriptor = new DictionaryPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"StringSize",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_StringSize"),
                            Type = PropertyTypes.Int,
                            ColumnName = @"STRING_SIZE",
                            DefaultValue = @"256",
                            Comments = @"Max size (for string properties only).",
                            StringSize = 0,
                            IsRequired = true,
                            IsTranslatable = false
                        };
                        properties.Add(propDescriptor);
                    }
                    // Properties are attached before references, lists and lookups, in the same
                    // order as in StaticClassDescriptor.
                    dtDescriptor.Properties = properties;
                    // References
                    dtDescriptor.References = new List<DictionaryReferenceDescriptor> {
                        new DictionaryReferenceDescriptor
                        {
                            // The references keep ThisKey TablePartID and TypeID and resolve their
                            // target descriptors lazily through lambdas.
                            ID = 0,
                            Name = @"TablePart",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_TablePart"),
                            Type = @"TablePartType",
                            ThisKey = @"TablePartID",
                            Comments = @"Table part.",
                            GetClassDescriptor = () => TablePartType.StaticClassDescriptor
                        },
                        new DictionaryReferenceDescriptor
                        {
                            ID = 0,
                            Name = @"Type",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Type"),
                            Type = @"PropertyType",
                            ThisKey = @"TypeID",
                            Comments = @"Property type.",
                            GetClassDescriptor = () => PropertyType.StaticClassDescriptor
                        }
                    };
                    // Lists
                    dtDescriptor.Lists = new List<DictionaryListDescriptor> {
                        new DictionaryListDescriptor
                        {
                            // List names here must stay equal to the string cases in
                            // GetDictionaryTable and SetDictionaryTable.
                            Name = @"Tags",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Tags"),
                            Type = @"MetadataTag",
                            OtherKey = @"RefObjectID",
                            Comments = @"Metadata tags.",
                            GetClassDescriptor = () => MetadataTag.StaticClassDescriptor
                        },
                        new DictionaryListDescriptor
                        {
                            Name = @"CaptionTranslations",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_CaptionTranslations"),
                            Type = @"MetadataTranslation",
                            OtherKey = @"RefObjectID",
                            Comments = @"Caption translations.",
                            GetClassDescriptor = () => MetadataTranslation.StaticClassDescriptor
                        }
                    };
                    // LookupProperties
                    dtDescriptor.LookupProperties = new List<LookupPropertyDescriptor> {
                        new LookupPropertyDescriptor
                        {
                            // These are the same four lookup properties as in
                            // StaticClassDescriptor.
                            ID = 0,
                            Name = @"ID",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Lookup__ID"),
                            Comments = null
                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"Name",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Lookup__Name"),
                            Comments = null
                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"Caption",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Lookup__Caption"),
                            Comments = null
                        },
                        new LookupPropertyDescriptor
                        {
                            ID = 0,
                            Name = @"ColumnName",
                            Caption = ResourceHelper.GetString(typeof(TablePartProperty).Assembly, @"Ultima.Metadata.Classes.Resources", @"TablePartProperty_Lookup__ColumnName"),
                            Comments = null
                        }
                    };
                    // Each call with 184 returns a fresh instance.
                    return dtDescriptor;
                default:
                    // Any other id returns null rather than throwing, so a caller can read null as
                    // meaning no descriptor for that id here.
                    return null;
            }
        }
        #endregion GetDescriptorByID

        /// <summary>
        /// String presentation.
        /// </summary>
        public override string ToString()
        {
            // Only FormatException is caught. Any other exception from formatting propagates to
            // the caller.
            try
            {
                // FormatWith fills ValueDisplayFormat from this record. If the placeholders
                // resolve to the Name and Caption properties, a record named Price with caption
                // "Unit price" prints as "Price, Unit price".
                return ValueDisplayFormat.FormatWith(this);
            }
            catch (FormatException ex)
            {
                // The full exception, stack trace included, is written to the trace listeners
                // before a fallback text is returned.
                Trace.WriteLine(ex.ToString());
                // Returns a diagnostic string ending with the exception message, so ToString does
                // not throw FormatException.
                return "TablePartProperty.DisplayFormat references a property that doesn't exist. " + ex.Message;
            }
        }
        #region IDictionaryRecord Members

        /// <summary>
        /// The store is created on first access and reused afterwards. It forwards reads to
        /// GetLinkTable and writes to SetLinkTable.
        /// </summary>
        IKeyValueStore<string, ILinkTable> IDictionaryRecord.LinkTables
        {
            get { return linkTableStore ?? (linkTableStore = new KeyValueStore<string, ILinkTable>(this.GetLinkTable, this.SetLinkTable)); }
        }

        private void SetLinkTable(string linkTableName, ILinkTable linkTableRecords)
        {
            // This record type has no link tables, so every name, null included, is rejected on
            // write.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        private ILinkTable GetLinkTable(string linkTableName)
        {
            // Reads reject every name as well. The store is still provided because
            // IDictionaryRecord requires the member.
            throw new ArgumentOutOfRangeException("linkTableName");
        }

        /// <summary>
        /// Created lazily, like LinkTables, and forwarding to GetDictionaryTable and
        /// SetDictionaryTable.
        /// </summary>
        IKeyValueStore<string, IDictionaryTable> IDictionaryRecord.DictionaryLists
        {
            get { return dictionaryTableStore ?? (dictionaryTableStore = new KeyValueStore<string, IDictionaryTable>(this.GetDictionaryTable, this.SetDictionaryTable)); }
        }

        private void SetDictionaryTable(string dictionaryTableName, IDictionaryTable dictionaryTableRecords)
        {
            // Matching is exact and case-sensitive: only "Tags" and "CaptionTranslations" are
            // accepted, so "tags" throws.
            switch (dictionaryTableName)
            {
                case @"Tags":
                    // The incoming records are copied into the existing table instead of replacing
                    // it. The ListChanged handler attached in the constructors therefore stays in
                    // place.
                    Tags.CopyFrom(dictionaryTableRecords);
                    // Accepting right after the copy marks the copied contents as the table's
                    // accepted state rather than as pending edits.
                    Tags.AcceptChanges();
                    break;
                case @"CaptionTranslations":
                    // The translations table goes through the same copy-then-accept sequence.
                    CaptionTranslations.CopyFrom(dictionaryTableRecords);
                    CaptionTranslations.AcceptChanges();
                    break;
                default:
                    // Any other name throws, just as GetDictionaryTable does.
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        private IDictionaryTable GetDictionaryTable(string dictionaryTableName)
        {
            // Returns the live table, not a copy, so edits made through it act on this record's
            // own table.
            switch (dictionaryTableName)
            {
                case @"Tags":
                    return Tags;
                case @"CaptionTranslations":
                    return CaptionTranslations;
                default:
                    // Unknown names throw ArgumentOutOfRangeException naming the parameter.
                    throw new ArgumentOutOfRangeException("dictionaryTableName");
            }
        }

        #endregion
    }
}
