/*
 * Supplies daily settings to the recurrence base's calendar path: a simple daily pattern on either
 * all days or weekdays only, searched over two months from the base date.
 */
using Infragistics.Win.UltraWinSchedule;
using System;

namespace Obdalia.Int.Pub.Utils
{
   public class TcSchDailyRecurrence:TcSchRecurrenceBase
   {

       public TcSchDailyRecurrence()
           : base()
        {
            _iFrequencyType = 0;
        }

        #region Overrides
        protected override RecurrencePatternFrequency GetPatternFrequency()
        {
            return RecurrencePatternFrequency.Daily;
        }

        protected override RecurrencePatternType GetPatternType()
        {
            return RecurrencePatternType.Simple;
        }

        protected override RecurrencePatternDaysOfWeek GetDaysOfWeek()
        {
            // Options type 0 means every day and any other value means weekdays only. Daily
            // schedules counted in hours or minutes never reach this method, because the base
            // handles them before it builds the calendar.
            if (_iOptionsType == 0)
                return RecurrencePatternDaysOfWeek.AllDays;
            else
                return RecurrencePatternDaysOfWeek.WeekDays;
        }

        protected override DateTime CalculateRangeEndDateTime(DateTime StartDate)
        {
            return StartDate.AddMonths(2);
        }
        #endregion
    }
}
