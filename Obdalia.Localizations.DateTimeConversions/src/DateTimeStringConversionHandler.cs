/*
 * Parses date strings into UTC DateTime values, varying only in the culture and in the zone
 * assumed for offset-free text. Empty or unparsable input yields DateTime.MinValue tagged UTC.
 */
using System;
using System.Globalization;

namespace Obdalia.Localizations.DateTimeConversions
{
    public static class DateTimeStringConversionHandler
    {
        public static DateTime convertInvariantCultureDateStringToUtcDate(string sDateString)
        {
            DateTime dt;

            // AssumeUniversal treats offset-free text as UTC, so the clock time is kept. An
            // explicit offset is converted, so 10:00 at +02:00 becomes 08:00 UTC.
            if (string.IsNullOrEmpty(sDateString) || !DateTime.TryParse(sDateString, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out dt))
            {
                dt = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            }
            return dt;
        }

        public static DateTime convertCurrentCultureDateStringToUtcDate(string sDateString)
        {
            DateTime dt;

            // AssumeLocal reads offset-free text as the machine's local time before converting it
            // to UTC, so the result depends on the host's time zone.
            if (string.IsNullOrEmpty(sDateString) || !DateTime.TryParse(sDateString, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeLocal, out dt))
            {
                dt = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            }
            return dt;
        }

        public static DateTime convertCurrentCultureDateStringToUtcDateAssumeUtc(string sDateString)
        {
            DateTime dt;

            // Uses the current culture's formats but takes offset-free text as already UTC.
            if (string.IsNullOrEmpty(sDateString) || !DateTime.TryParse(sDateString, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out dt))
            {
                dt = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            }
            return dt;
        }
    }
}
