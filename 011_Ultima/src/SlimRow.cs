namespace Ultima
{
    using System.Collections.Generic;

    /// <summary>
    /// A row of a <see cref="SlimTable"/>: one value slot per column, addressed by column name.
    /// </summary>
    public class SlimRow
    {
        private readonly List<object> values = new List<object>();

        public SlimRow(SlimTable table)
        {
            this.Table = table;
        }

        public SlimTable Table { get; private set; }

        /// <summary>
        /// Adds an empty value slot for a new column.
        /// </summary>
        public void AllocateValueItem()
        {
            this.values.Add(null);
        }

        /// <summary>
        /// A column added after the row was made reads as null until set.
        /// </summary>
        public object this[string column]
        {
            get
            {
                var index = this.IndexOf(column);
                return index < this.values.Count ? this.values[index] : null;
            }
            set
            {
                var index = this.IndexOf(column);
                while (this.values.Count <= index)
                {
                    this.AllocateValueItem();
                }
                this.values[index] = value;
            }
        }

        private int IndexOf(string column)
        {
            for (var i = 0; i < this.Table.Columns.Count; i++)
            {
                if (this.Table.Columns[i].Name == column)
                {
                    return i;
                }
            }
            throw new KeyNotFoundException("Column " + column + " not found.");
        }
    }
}
