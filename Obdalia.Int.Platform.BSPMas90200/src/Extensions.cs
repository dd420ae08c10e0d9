using System.Data;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// Helpers used on ADO.NET data objects.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// Performs an edit on a DataRow
        /// </summary>
        /// <param name="item">DataRow to make edits to</param>
        /// <param name="column">Column that will be edited</param>
        /// <param name="value">New value in the column</param>
        public static void EditValue<T>(this DataRow item, string column, T value)
        {
            // Each edit is committed to the whole table straight away; AcceptChanges clears the
            // pending state of every row in that table, not only this one.
            item.BeginEdit();
            item[column] = value;
            item.EndEdit();
            item.Table.AcceptChanges();
        }
    }
}
