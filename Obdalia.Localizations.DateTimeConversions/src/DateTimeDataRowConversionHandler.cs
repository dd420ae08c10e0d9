/*
 * Reads a nullable date column from a DataRow and returns it tagged as UTC, using
 * DateTime.MinValue tagged UTC as the fallback.
 */
using System;
using System.Linq;
using System.Data;

namespace Obdalia.Localizations.DateTimeConversions
{
    public static class DateTimeDataRowConversionHandler
    {
        public static DateTime convertDataRowToDateTimeWithUTCKind(DataRow drRow, string sColumn)
        {
            // This value is returned when the row, its table or the column is missing, or when the
            // cell is null.
            DateTime dtReturn = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);

            if (drRow != null && drRow.Table != null && drRow.Table.Columns != null && drRow.Table.Columns.Contains(sColumn))
            {
                DateTime? dtnTemp = drRow.Field<DateTime?>(sColumn);
                if (dtnTemp.HasValue)
                {
                    // SpecifyKind only relabels the value; the stored clock time is not shifted.
                    dtReturn = DateTime.SpecifyKind(dtnTemp.Value, DateTimeKind.Utc);
                }
            }
            return dtReturn;
        }
    }
}
