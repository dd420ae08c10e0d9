using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common.DataObjects
{
    /// <summary>
    /// Base of every data table object. A derived table keeps its live rows and its deleted rows
    /// in two collections of its own row class and gives access to them through the members
    /// below; this class keeps the rows' state in step with what happens to the collections.
    /// The DataContract serializer builds a table without running its constructor, so while
    /// it is being filled both collections can still be null: every helper here allows that.
    /// </summary>
    [DataContract]
    public abstract class dtoBaseDataTable
    {
        private string _Name = string.Empty;

        /// <summary>
        /// Fixed name of the table within its set.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Live rows as a new list, or null when the table has no row collection (yet).
        /// </summary>
        protected virtual List<droBaseDataRow> BaseRows
        {
            get { return null; }
        }

        /// <summary>
        /// Deleted rows as a new list, or null when the table has no deleted-row collection (yet).
        /// </summary>
        protected virtual List<droBaseDataRow> DeletedBaseRows
        {
            get { return null; }
        }

        // Row storage of the derived table. A table without a row class (one that only names a
        // result in its set) keeps no rows, and asking it to hold one is an error.
        protected virtual void ClearRows() { throw NoRows(); }
        protected virtual void ClearDeletedRows() { throw NoRows(); }
        protected virtual void AddRow(droBaseDataRow row) { throw NoRows(); }
        protected virtual void AddDeletedRow(droBaseDataRow row) { throw NoRows(); }
        protected virtual void RemoveRow(droBaseDataRow row) { throw NoRows(); }
        protected virtual void RemoveDeletedRow(droBaseDataRow row) { throw NoRows(); }

        /// <summary>
        /// Replaces the rows with the rows of dataTable, unchanged. Columns are read by name.
        /// </summary>
        public virtual void Load(DataTable dataTable, bool xmlAsFields = false)
        {
            Clear();
            if (dataTable != null && dataTable.Rows.Count > 0)
                throw NoRows();
        }

        private NotSupportedException NoRows()
        {
            return new NotSupportedException(string.Format("The table '{0}' has no row class and holds no rows.", _Name));
        }

        /// <summary>
        /// Empties the table: live rows and deleted rows. A table whose row collection is not
        /// there yet (the serializer is filling it) is left alone, so deleted rows that have
        /// already arrived are kept.
        /// </summary>
        protected void Clear()
        {
            if (BaseRows == null)
                return;
            ClearRows();
            if (DeletedBaseRows != null)
                ClearDeletedRows();
        }

        /// <summary>
        /// Links the rows of a row collection handed in from outside: a row that has no state yet
        /// never went through this table's change tracking and is taken as new. Rows that carry a
        /// state (received rows) keep it.
        /// </summary>
        protected void Relink()
        {
            List<droBaseDataRow> rows = BaseRows;
            if (rows == null)
                return;
            foreach (droBaseDataRow row in rows)
            {
                if (row != null && row.RowState == XmlOptions.None)
                    row.RowState = XmlOptions.New;
            }
        }

        /// <summary>
        /// Accepts all changes: every live row becomes unchanged and the deleted rows are
        /// forgotten.
        /// </summary>
        protected void Reset()
        {
            List<droBaseDataRow> rows = BaseRows;
            if (rows != null)
            {
                foreach (droBaseDataRow row in rows)
                {
                    if (row != null)
                        row.AcceptChanges();
                }
            }
            if (DeletedBaseRows != null)
                ClearDeletedRows();
        }

        /// <summary>
        /// Tracks the live row collection: an added row becomes new; a removed row goes to the
        /// deleted rows, unless it was new (it never existed on the other side). A row removed
        /// and added back (a move, or a removal undone) is taken out of the deleted rows again.
        /// </summary>
        protected void RowsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Move || e.Action == NotifyCollectionChangedAction.Reset)
                return;

            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    droBaseDataRow row = item as droBaseDataRow;
                    if (row == null)
                        continue;
                    if (row.RowState == XmlOptions.New || row.RowState == XmlOptions.None)
                        continue;
                    row.RowState = XmlOptions.Deleted;
                    List<droBaseDataRow> deleted = DeletedBaseRows;
                    if (deleted != null && !deleted.Contains(row))
                        AddDeletedRow(row);
                }
            }

            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    droBaseDataRow row = item as droBaseDataRow;
                    if (row == null)
                        continue;
                    List<droBaseDataRow> deleted = DeletedBaseRows;
                    if (deleted != null && deleted.Contains(row))
                    {
                        // Back from the deleted rows: it exists on the other side, so it is an
                        // update, not an insert.
                        RemoveDeletedRow(row);
                        row.RowState = XmlOptions.Modified;
                    }
                    else
                    {
                        row.RowState = XmlOptions.New;
                    }
                }
            }
        }

        /// <summary>
        /// Reads an int column: DBNull, a missing column or a value that is not a number give 0.
        /// </summary>
        protected static int ConvertIntField(DataRow row, string columnName)
        {
            if (row == null || row.Table == null || !row.Table.Columns.Contains(columnName))
                return 0;
            object value = row[columnName];
            if (value == null || value == DBNull.Value)
                return 0;
            try
            {
                return Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return 0;
            }
            catch (InvalidCastException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads a nullable int column: DBNull and a missing column give null.
        /// </summary>
        protected static int? ConvertNullableIntField(DataRow row, string columnName)
        {
            if (row == null || row.Table == null || !row.Table.Columns.Contains(columnName) || row.IsNull(columnName))
                return null;
            return ConvertIntField(row, columnName);
        }

        /// <summary>
        /// Reads a bit column: DBNull, a missing column and an unreadable value give false; a
        /// number is true when not 0, text when "true" or "1".
        /// </summary>
        protected static bool ConvertBoolField(DataRow row, string columnName)
        {
            if (row == null || row.Table == null || !row.Table.Columns.Contains(columnName) || row.IsNull(columnName))
                return false;
            object value = row[columnName];
            if (value is bool)
                return (bool)value;
            string text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture).Trim();
            bool bValue;
            if (bool.TryParse(text, out bValue))
                return bValue;
            decimal dValue;
            return decimal.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out dValue) && dValue != 0;
        }

        /// <summary>
        /// Reads a string column: DBNull and a missing column give "".
        /// </summary>
        protected static string ConvertStringField(DataRow row, string columnName)
        {
            if (row == null || row.Table == null || !row.Table.Columns.Contains(columnName))
                return string.Empty;
            object value = row[columnName];
            if (value == null || value == DBNull.Value)
                return string.Empty;
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
