/*
 * Ordered list of columns that can be added to, indexed and enumerated. Columns are only ever
 * appended, never removed or reordered, so a column's position stays fixed and each row's value
 * slots stay aligned with the columns.
 */
namespace Ultima
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The ordered columns of a <see cref="SlimTable"/>; a column's position is the index of its
    /// value slot in every row.
    /// </summary>
    public class SlimColumnCollection : IEnumerable<SlimColumn>
    {
        private readonly List<SlimColumn> columns = new List<SlimColumn>();

        public int Count
        {
            get { return this.columns.Count; }
        }

        public SlimColumn this[int index]
        {
            get { return this.columns[index]; }
        }

        public void Add(SlimColumn column)
        {
            this.columns.Add(column);
        }

        public void Add(string name, Type dataType)
        {
            this.Add(new SlimColumn { Name = name, DataType = dataType });
        }

        /// <summary>
        /// Names are compared with a case-sensitive ordinal ==. Add never calls this check, so
        /// duplicate names can be added, and a row lookup by name then finds the first column with
        /// that name.
        /// </summary>
        public bool ColumnExists(string name)
        {
            return this.columns.Any(c => c.Name == name);
        }

        public IEnumerator<SlimColumn> GetEnumerator()
        {
            return this.columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
