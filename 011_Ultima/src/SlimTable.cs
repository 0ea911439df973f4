/*
 * A lightweight in-memory table whose rows hold values keyed by column name, built from
 * DataTables, DataRows, IDataRecords, SlimRows, enumerables or plain objects. Columns are created
 * on demand while rows are added: each CreateRow overload starts from NewRow and adds any column
 * it has not seen, giving the row one extra slot per new column. ITypedList exposes the columns to
 * data binding as property descriptors over the row indexer. Serialize and Deserialize share one
 * fixed binary layout: name, caption, columns, row count, values column by column, then nested
 * tables.
 */
namespace Ultima
{
    #region Usings

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    using Ultima.Collections;
    using Ultima.Serialization;

    #endregion

    [Serializable]
    public class SlimTable : IEnumerable<SlimRow>, ITypedList, ISerializable, IUltimaSerializable
    {
        #region Fields

        /// <summary>
        /// Nested tables keyed by name; Add(SlimTable) and Deserialize are the only places in this
        /// class that write to it.
        /// </summary>
        private IDictionary<string, SlimTable> _NestedTables;

        private SlimColumnCollection _Columns;

        private string _TableName;

        private string _Caption;

        /// <summary>
        /// Row storage; callers reach it only through the indexer, enumeration and the Add/Remove
        /// members, which check that a row belongs to this table.
        /// </summary>
        private List<SlimRow> _Rows;

        #endregion

        #region Public Properties

        public IDictionary<string, SlimTable> NestedTables { get { return this._NestedTables; } private set { this._NestedTables = value; } }

        public SlimColumnCollection Columns { get { return this._Columns; } private set { this._Columns = value; } }

        public string TableName { get { return this._TableName; } set { this._TableName = value; } }

        public string Caption { get { return this._Caption; } set { this._Caption = value; } }

        #endregion

        #region Properties

        private List<SlimRow> Rows { get { return this._Rows; } set { this._Rows = value; } }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Runs once, before the class is first used, so these three types are registered with
        /// UltimaSerializer before any SlimTable serialization below.
        /// </summary>
        static SlimTable()
        {
            UltimaSerializer.RegisterKernelType<SlimTable>(8);
            UltimaSerializer.RegisterKernelType<SlimRow>(9);
            UltimaSerializer.RegisterKernelType<SlimColumn>(10);
        }

        /// <summary>
        /// Every other constructor chains here, so Rows, Columns and NestedTables are never null
        /// afterwards.
        /// </summary>
        public SlimTable()
        {
            this.TableName = "SlimTable";
            this.Rows = new List<SlimRow>();
            this.Columns = new SlimColumnCollection();
            this.NestedTables = new Dictionary<string, SlimTable>();
        }

        public SlimTable(string tableName, string caption = null)
            : this()
        {
            this.TableName = tableName;
            Caption = caption;
        }

        /// <summary>
        /// Each DataRow goes through Add(object), which sends it to the DataRow path, so columns
        /// come from the DataTable's columns. An empty DataTable gives a table with no columns,
        /// since columns are only created while rows are added.
        /// </summary>
        public SlimTable(DataTable dt)
            : this()
        {
            this.TableName = dt.TableName;
            foreach (var row in dt.Rows)
            {
                this.Add(row);
            }
        }

        public SlimTable(IEnumerable<object> objects)
            : this()
        {
            foreach (var obj in objects)
            {
                this.Add(obj);
            }
        }

        /// <summary>
        /// If rowTemplate is an enumerable, Add(object) adds each element rather than the object
        /// itself.
        /// </summary>
        public SlimTable(object rowTemplate)
            : this()
        {
            this.Add(rowTemplate);
        }

        /// <summary>
        /// Chains to this() first, so the collections exist before info.Load fills them.
        /// </summary>
        protected SlimTable(SerializationInfo info, StreamingContext context)
            : this()
        {
            info.Load(this);
        }

        #endregion

        #region Public Methods and Operators

        public void Add(SlimTable table)
        {
            // Indexed by TableName, so adding a second table with the same name replaces the first
            // one.
            this.NestedTables[table.TableName] = table;
        }

        /// <summary>
        /// use: add from an object. Allowable values: SlimTable, SlimRow, DataRow, IDataRecord, any IEnumerable or a plain object.
        /// </summary>
        /// <param name="value">Object to add to table.</param>
        public void Add(object value)
        {
            if (value == null)
            {
                return;
            }
            else if (value is SlimTable)
            {
                this.Add((SlimTable)value);
            }
            else if (value is SlimRow)
            {
                this.Add((SlimRow)value);
            }
            else if (value is DataRow)
            {
                this.Add((DataRow)value);
            }
            else if (value is IDataRecord)
            {
                this.Add((IDataRecord)value);
            }
            else if (value is IEnumerable)
            {
                // Each element is dispatched again, so nested enumerables are flattened and null
                // elements are skipped.
                foreach (var v in (IEnumerable)value)
                {
                    this.Add(v);
                }
            }
            else
            {
                this.Rows.Add(CreateRow(value));
            }
        }

        /// <summary>
        /// use: add from a data row
        /// </summary>
        /// <param name="record">IDataRecord to add to table</param>
        public void Add(IDataRecord record)
        {
            this.Rows.Add(CreateRow(record));
        }

        public void Add(DataRow record)
        {
            this.Rows.Add(CreateRow(record));
        }

        public void Add(SlimRow item)
        {
            // Only rows bound to this table (for example from NewRow) are accepted, because their
            // value slots match this table's Columns.
            if (item.Table == null || !ReferenceEquals(item.Table, this))
            {
                throw new InvalidOperationException();
            }

            this.Rows.Add(item);
        }

        /// <summary>
        /// Creates a new row, set up with the exact columns in this particular table.
        /// Once created use 'Add' to add it to the table.
        /// </summary>
        /// <returns>New empty row with the right set of columns.</returns>
        public SlimRow NewRow()
        {
            // Allocates one value slot per current column. Columns added later need an extra
            // AllocateValueItem on the row, as the CreateRow overloads do.
            var newRow = new SlimRow(this);
            this.Columns.ForEach(c => newRow.AllocateValueItem());
            return newRow;
        }

        public int Count
        {
            get
            {
                return this.Rows.Count;
            }
        }

        public void RemoveAt(int index)
        {
            this.Rows.RemoveAt(index);
        }

        public bool Remove(SlimRow item)
        {
            return this.Rows.Remove(item);
        }

        public SlimRow this[int index]
        {
            get
            {
                return this.Rows[index];
            }
            set
            {
                if (!ReferenceEquals(value.Table, this))
                {
                    throw new InvalidOperationException();
                }

                this.Rows[index] = value;
            }
        }

        public void Clear()
        {
            this.Rows.Clear();
        }

        public bool Contains(SlimRow item)
        {
            return this.Rows.Contains(item);
        }

        /// <summary>
        /// Create a valid <see cref="IDList"/> from a table.
        /// </summary>
        /// <param name="columnName">Specifics which column contains ids.</param>
        /// <returns>An IDList that contains ids from the columns</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">If the column doesn't exists.</exception>
        /// <exception cref="System.ArgumentException">If the data type doesn't match one of int or long.</exception>
        public IDList IDList(string columnName)
        {
            // An empty table returns an empty list before the column is looked up, so a wrong
            // column name is not reported in that case.
            if (Count == 0)
            {
                return new IDList();
            }

            var column = Columns.SingleOrDefault(c => c.Name == columnName);
            if (column == null)
            {
                throw new ArgumentOutOfRangeException(string.Format("columnName: {0}", columnName));
            }

            // Only the declared column type is checked; the stored values are converted below
            // through their text form.
            var acceptableTypes = new[]
                                      {
                                          typeof(long), 
                                          typeof(int), 
                                          typeof(long?),
                                          typeof(int?),
                                      };

            if (!acceptableTypes.Contains(column.DataType))
            {
                throw new ArgumentException(string.Format(
                    "Type of data '{0}' is not supported.", column.DataType.Name));
            }

            var ids = new IDList();
            foreach (var row in this)
            {
                // Values are converted by text: an int 42 gives "42", which parses to 42L. Nulls
                // are skipped, and so are values that don't parse, such as DBNull.Value, whose
                // text is empty.
                if (row[columnName] != null)
                {
                    long id;
                    if (long.TryParse(row[columnName].ToString(), out id))
                    {
                        ids.Add(id);
                    }
                }
            }

            return ids;
        }

        #endregion

        #region Implicit Interfaces

        #region IEnumerable

        public IEnumerator<SlimRow> GetEnumerator()
        {
            return Rows.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Rows.GetEnumerator();
        }

        #endregion

        #region ITypedList

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // Each descriptor's getter and setter capture their own column c and go through the
            // row's name indexer. The column's Caption becomes the descriptor's display name.
            // listAccessors is ignored.
            var properties = this.Columns.Select(
                c => new SlimPropertyDescriptor(
                    typeof(SlimRow),
                    c.Name,
                    c.Caption,
                    c.DataType,
                    p => ((SlimRow)p)[c.Name],
                    (p, newPropVal) => ((SlimRow)p)[c.Name] = newPropVal)).ToArray();

            return new PropertyDescriptorCollection(properties.Cast<PropertyDescriptor>().ToArray());
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            // Binding shows the Caption when one is set, otherwise the TableName.
            return Caption ?? TableName;
        }

        #endregion

        #region ISerializable

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.Save(this);
        }

        #endregion

        #region IUltimaSerializable

        /// <summary>
        ///     Serializes the instance.
        /// </summary>
        /// <param name="writer"> The writer.</param>
        /// <param name="context"> The context.</param>
        public void Serialize(BinaryWriter writer, UltimaSerializationContext context)
        {
            UltimaSerializer.Write(writer, TableName, context);
            UltimaSerializer.Write(writer, Caption, context);

            // The column count is written before the columns so that Deserialize knows how many to
            // read.
            UltimaSerializer.Write7BitEncodedInt(writer, this.Columns.Count);
            this.Columns.ForEach(c => UltimaSerializer.Write(writer, c, context));

            // Values are written column by column. With columns A and B and three rows, the order
            // is A0, A1, A2, B0, B1, B2. Deserialize must read them back in exactly this order.
            UltimaSerializer.Write7BitEncodedInt(writer, this.Count);
            for (var x = 0; x < this.Columns.Count; x++)
            {
                var c = this.Columns[x];
                for (var y = 0; y < this.Count; y++)
                {
                    UltimaSerializer.Write(writer, this.Rows[y][c.Name], context);
                }
            }

            UltimaSerializer.Write7BitEncodedInt(writer, this.NestedTables.Count);
            // Each nested table is written after its dictionary key. On reading, that key is used,
            // not the nested table's own TableName.
            this.NestedTables.Keys.ForEach(
                key =>
                    {
                        UltimaSerializer.Write(writer, key, context);
                        UltimaSerializer.Write(writer, this.NestedTables[key], context);
                    });
        }

        /// <summary>
        ///     Deserializes the instance.
        /// </summary>
        /// <param name="reader"> The reader.</param>
        /// <param name="context"> The context.</param>
        public void Deserialize(BinaryReader reader, UltimaSerializationContext context)
        {
            this.TableName = UltimaSerializer.Read<string>(reader, context);
            this.Caption = UltimaSerializer.Read<string>(reader, context);

            // Columns and rows are appended to whatever the table already holds, and values are
            // then assigned by position.
            var columnCount = UltimaSerializer.Read7BitEncodedInt(reader);
            foreach (var x in Enumerable.Range(0, columnCount))
            {
                this.Columns.Add(UltimaSerializer.Read<SlimColumn>(reader, context));
            }

            var rowCount = UltimaSerializer.Read7BitEncodedInt(reader);
            // All rows are created after all columns are read, so NewRow gives each row a slot for
            // every column. NewRow binds the row to this table, so Add(SlimRow) accepts it.
            foreach (var x in Enumerable.Range(0, rowCount))
            {
                this.Add(this.NewRow());
            }

            for (var x = 0; x < Columns.Count; x++)
            {
                var c = Columns[x];
                for (var y = 0; y < this.Count; y++)
                {
                    // Values are read without a type argument, so each one comes back as whatever
                    // type the stream records for it.
                    Rows[y][c.Name] = UltimaSerializer.Read(reader, context);
                }
            }

            var nestedTableCount = UltimaSerializer.Read7BitEncodedInt(reader);
            foreach (var x in Enumerable.Range(0, nestedTableCount))
            {
                var key = UltimaSerializer.Read<string>(reader, context);
                var table = UltimaSerializer.Read<SlimTable>(reader, context);
                NestedTables[key] = table;
            }
        }

        #endregion

        #endregion

        #region Methods

        private SlimRow CreateRow(object obj)
        {
            var row = this.NewRow();
            // Only properties marked browsable are turned into columns.
            var properties = TypeDescriptor.GetProperties(obj, new Attribute[] { new BrowsableAttribute(true) })
                                   .OfType<PropertyDescriptor>();

            // Example: with an empty table and an object with Id and Name, NewRow gives no slots.
            // Each property then adds a column and one slot, leaving the row with two. A later
            // object that also has an Age property starts with two slots and gains a third.
            foreach (var pd in properties)
            {
                if (!this.Columns.ColumnExists(pd.Name))
                {
                    // Caption stays null unless the property's display name differs from its name.
                    this.Columns.Add(new SlimColumn { Name = pd.Name, Caption = pd.Name == pd.DisplayName ? null : pd.DisplayName, DataType = pd.PropertyType });
                    row.AllocateValueItem();
                }

                // A property whose column already exists just sets that column's value.
                row[pd.Name] = pd.GetValue(obj);
            }

            return row;
        }

        private SlimRow CreateRow(IDataRecord record)
        {
            var row = this.NewRow();
            for (var i = 0; i < record.FieldCount; i++)
            {
                var column = record.GetName(i);
                if (!this.Columns.ColumnExists(column))
                {
                    // The column type comes from the record's declared field type, not from the
                    // value in this row.
                    var columnType = record.GetFieldType(i);
                    this.Columns.Add(column, columnType);
                    row.AllocateValueItem();
                }

                // Database nulls arrive as DBNull.Value from the record indexer and are stored as
                // they are.
                row[column] = record[column];
            }

            return row;
        }

        private SlimRow CreateRow(DataRow record)
        {
            var row = this.NewRow();
            // Columns come from the source DataRow's own table and take that DataColumn's
            // DataType.
            foreach (DataColumn dc in record.Table.Columns)
            {
                if (!this.Columns.ColumnExists(dc.ColumnName))
                {
                    this.Columns.Add(dc.ColumnName, dc.DataType);
                    row.AllocateValueItem();
                }

                row[dc.ColumnName] = record[dc];
            }

            return row;
        }

        #endregion
    }
}
