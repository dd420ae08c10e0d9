/*
 * Supplies weekly settings to the recurrence base. It combines the seven day flags into one
 * days-of-week value and searches 371 days, which is 53 weeks, from the base date.
 */
using Infragistics.Win.UltraWinSchedule;
using System;

namespace Obdalia.Int.Pub.Utils
{
   public class TcSchWeeklyRecurrence:TcSchRecurrenceBase
   {

       public TcSchWeeklyRecurrence():base()
        {
           // 1 matches the base's weekly frequency constant. It is set here because the base
           // constructor resets the field to daily.
           _iFrequencyType = 1;
        }

        #region Overrides
        protected override RecurrencePatternFrequency GetPatternFrequency()
        {
            return RecurrencePatternFrequency.Weekly;

        }

        protected override RecurrencePatternType GetPatternType()
        {
            return RecurrencePatternType.Simple;

        }

        protected override RecurrencePatternDaysOfWeek GetDaysOfWeek()
        {
            // Sunday is assigned and each other set day is ORed in, so setting Monday and
            // Wednesday yields Monday | Wednesday. With no flag set, the enum's default value is
            // returned.
            RecurrencePatternDaysOfWeek rpdw = default(RecurrencePatternDaysOfWeek);

            if (_bSunday)
            {
                rpdw = RecurrencePatternDaysOfWeek.Sunday;
            }
            if (_bMonday)
            {
                rpdw = rpdw | RecurrencePatternDaysOfWeek.Monday;
            }
            if (_bTuesday)
            {
                rpdw = rpdw | RecurrencePatternDaysOfWeek.Tuesday;
            }
            if (_bWednesday)
            {
                rpdw = rpdw | RecurrencePatternDaysOfWeek.Wednesday;
            }
            if (_bThursday)
            {
                rpdw = rpdw | RecurrencePatternDaysOfWeek.Thursday;
            }
            if (_bFriday)
            {
                rpdw = rpdw | RecurrencePatternDaysOfWeek.Friday;
            }
            if (_bSaturday)
            {
                rpdw = rpdw | RecurrencePatternDaysOfWeek.Saturday;
            }

            return rpdw;
        }

        protected override DateTime CalculateRangeEndDateTime(DateTime StartDate)
        {
            return StartDate.AddDays(371);
        }
        #endregion

    }
}
