/*
 * Checks the date conversion helpers. Invariant-culture strings become UTC, with any offset
 * applied. Current-culture strings are either shifted from local time or relabelled as UTC.
 * DataRow date columns keep their clock time and get the Utc kind. Unparsable or empty text,
 * DBNull and a missing column all give DateTime.MinValue.
 */
using System;
using System.Data;
using Obdalia.Localizations.DateTimeConversions;
using Xunit;

public class DateTimeConversionTests
{
    [Fact]
    public void InvariantDateStringsBecomeUtc()
    {
        // 10:00 at +02:00 is expected as 08:00, with the offset subtracted.
        DateTime withOffset = DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate("2024-03-05T10:00:00+02:00");
        Assert.Equal(new DateTime(2024, 3, 5, 8, 0, 0), withOffset);
        Assert.Equal(DateTimeKind.Utc, withOffset.Kind);

        // With no offset, the clock time stays as written.
        DateTime plain = DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate("2024-03-05 10:00:00");
        Assert.Equal(new DateTime(2024, 3, 5, 10, 0, 0), plain);

        // Unparsable text gives MinValue, and it still carries the Utc kind.
        DateTime bad = DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate("not a date");
        Assert.Equal(DateTime.MinValue, bad);
        Assert.Equal(DateTimeKind.Utc, bad.Kind);
    }

    [Fact]
    public void CurrentCultureStringsAreShiftedFromLocalOrTakenAsUtc()
    {
        // ToString uses the current culture, so the text parses back on any machine culture.
        string text = new DateTime(2024, 6, 1, 12, 0, 0).ToString();
        DateTime local = DateTimeStringConversionHandler.convertCurrentCultureDateStringToUtcDate(text);
        // The expected value is computed through ToUniversalTime, so the test holds in any time
        // zone.
        Assert.Equal(new DateTime(2024, 6, 1, 12, 0, 0, DateTimeKind.Local).ToUniversalTime(), local);
        DateTime utc = DateTimeStringConversionHandler.convertCurrentCultureDateStringToUtcDateAssumeUtc(text);
        Assert.Equal(new DateTime(2024, 6, 1, 12, 0, 0), utc);
        Assert.Equal(DateTimeKind.Utc, utc.Kind);
        Assert.Equal(DateTime.MinValue, DateTimeStringConversionHandler.convertCurrentCultureDateStringToUtcDate(""));
    }

    [Fact]
    public void DataRowDatesAreRelabelledUtc()
    {
        DataTable t = new DataTable();
        t.Columns.Add("Shipped", typeof(DateTime));
        t.Rows.Add(new DateTime(2024, 2, 29, 23, 59, 0, DateTimeKind.Local));
        t.Rows.Add(DBNull.Value);

        DateTime d = DateTimeDataRowConversionHandler.convertDataRowToDateTimeWithUTCKind(t.Rows[0], "Shipped");
        // Only the Kind changes from Local to Utc; the 23:59 clock time is not shifted.
        Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 0), d);
        Assert.Equal(DateTimeKind.Utc, d.Kind);
        Assert.Equal(DateTime.MinValue, DateTimeDataRowConversionHandler.convertDataRowToDateTimeWithUTCKind(t.Rows[1], "Shipped"));
        Assert.Equal(DateTime.MinValue, DateTimeDataRowConversionHandler.convertDataRowToDateTimeWithUTCKind(t.Rows[0], "Missing"));
    }
}
