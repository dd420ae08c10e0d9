/*
 * Supplies monthly settings to the recurrence base. Option 0 gives a simple pattern on a fixed day
 * of the month. Any other option gives a calculated pattern that picks a weekday choice within a
 * given week of the month. The search window is 13 months.
 */
using Infragistics.Win.UltraWinSchedule;
using System;

namespace Obdalia.Int.Pub.Utils
{
   public class TcSchMonthlyRecurrence : TcSchRecurrenceBase
    {

       public TcSchMonthlyRecurrence():base()
        {
            _iFrequencyType = 2;
        }

        #region Overrides
        protected override RecurrencePatternFrequency GetPatternFrequency()
        {
            return RecurrencePatternFrequency.Monthly;
        }
         
        protected override RecurrencePatternType GetPatternType()
        {
            // A calculated pattern uses WeekNumber and WeekDay, which the base maps to the
            // calendar's occurrence-in-month and days-of-week enums. A simple pattern uses
            // DayOfMonthInterval.
            if (_iOptionsType == 0)
                return RecurrencePatternType.Simple;
            else
                return RecurrencePatternType.Calculated;
        }

        protected override RecurrencePatternDaysOfWeek GetDaysOfWeek()
        {
            if (_iOptionsType == 0)
                return RecurrencePatternDaysOfWeek.AllDays;
            else
                return GetDaysOfWeekFromWeekDay(_iWeekDay);
        }

        protected override DateTime CalculateRangeEndDateTime(DateTime StartDate)
        {
            return StartDate.AddMonths(13);
        }
        #endregion
    }
}
