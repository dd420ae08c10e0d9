// STAND-IN for Infragistics.Win.UltraWinSchedule (commercial, not available here).
// Holds only the members Obdalia.Int.Pub.Utils (TcSchRecurrenceBase and its Daily/Weekly/Monthly
// subclasses) calls. GetAppointmentsInRange really expands a recurrence: daily, weekly on chosen
// days, monthly on a day or on the Nth matching weekday, with interval, range start/end and an
// occurrence limit.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
    /// This stub has no Yearly member, unlike Infragistics' RecurrencePatternFrequency. So
    /// PatternMonthOfYear is set but never used when occurrences are expanded.
    /// </summary>
    public enum RecurrencePatternFrequency
    {
        Daily = 0,
        Weekly = 1,
        Monthly = 2
    }

    public enum RecurrencePatternType
    {
        /// <summary>Daily/weekly by days of week; monthly on PatternDayOfMonth.</summary>
        Simple = 0,
        /// <summary>Monthly on the Nth day matching PatternDaysOfWeek.</summary>
        Calculated = 1
    }

    [Flags]
    public enum RecurrencePatternDaysOfWeek
    {
        None = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        WeekDays = Monday | Tuesday | Wednesday | Thursday | Friday,
        WeekendDays = Saturday | Sunday,
        AllDays = WeekDays | WeekendDays
    }

    public enum RecurrencePatternOccurrenceOfDayInMonth
    {
        First = 0,
        Second = 1,
        Third = 2,
        Fourth = 3,
        Last = 4
    }

    public enum RecurrenceRangeLimit
    {
        NoLimit = 0,
        LimitByNumberOfOccurrences = 1,
        LimitByDate = 2
    }

    public class Appointment
    {
        public Appointment(DateTime startDateTime, DateTime endDateTime)
        {
            StartDateTime = startDateTime;
            EndDateTime = endDateTime;
        }

        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public AppointmentRecurrence Recurrence { get; set; }
    }

    public class AppointmentRecurrence
    {
        public AppointmentRecurrence()
        {
            PatternFrequency = RecurrencePatternFrequency.Daily;
            PatternType = RecurrencePatternType.Simple;
            PatternDaysOfWeek = RecurrencePatternDaysOfWeek.AllDays;
            PatternInterval = 1;
            PatternDayOfMonth = 1;
            PatternMonthOfYear = 1;
            RangeLimit = RecurrenceRangeLimit.NoLimit;
            RangeMaxOccurrences = 10;
            RangeStartDate = DateTime.Today;
            RangeEndDate = DateTime.MaxValue;
            OccurrenceStartTime = DateTime.Today;
        }

        public RecurrencePatternFrequency PatternFrequency { get; set; }
        public RecurrencePatternType PatternType { get; set; }
        public RecurrencePatternDaysOfWeek PatternDaysOfWeek { get; set; }
        public int PatternDayOfMonth { get; set; }
        public int PatternMonthOfYear { get; set; }
        public int PatternInterval { get; set; }
        public RecurrencePatternOccurrenceOfDayInMonth PatternOccurrenceOfDayInMonth { get; set; }
        public TimeSpan OccurrenceDuration { get; set; }
        /// <summary>Only its time of day is used: each occurrence starts at that time.</summary>
        public DateTime OccurrenceStartTime { get; set; }
        public RecurrenceRangeLimit RangeLimit { get; set; }
        public DateTime RangeStartDate { get; set; }
        public DateTime RangeEndDate { get; set; }
        public int RangeMaxOccurrences { get; set; }

        /// <summary>Takes start, time of day, duration and the day/month pattern from the appointment.</summary>
        public void InitializeFromAppointment(Appointment appointment)
        {
            DateTime start = appointment.StartDateTime;
            RangeStartDate = start;
            OccurrenceStartTime = start;
            OccurrenceDuration = appointment.EndDateTime - start;
            PatternDayOfMonth = start.Day;
            PatternMonthOfYear = start.Month;
            PatternDaysOfWeek = ToFlag(start.DayOfWeek);
        }

        internal static RecurrencePatternDaysOfWeek ToFlag(DayOfWeek day)
        {
            return (RecurrencePatternDaysOfWeek)(1 << (int)day);
        }

        internal static bool Matches(RecurrencePatternDaysOfWeek mask, DateTime date)
        {
            return (mask & ToFlag(date.DayOfWeek)) != 0;
        }

        /// <summary>
        /// Occurrence start times, in order, from the range start up to (and including) rangeEnd.
        /// The occurrence limit counts from the first occurrence of the pattern.
        /// </summary>
        internal IEnumerable<DateTime> Occurrences(DateTime rangeEnd)
        {
            DateTime first = RangeStartDate.Date;
            TimeSpan tod = OccurrenceStartTime.TimeOfDay;
            DateTimeKind kind = OccurrenceStartTime.Kind;
            int count = 0;
            foreach (DateTime day in Days(first))
            {
                if (RangeLimit == RecurrenceRangeLimit.LimitByNumberOfOccurrences && count >= RangeMaxOccurrences)
                    yield break;
                if (RangeLimit == RecurrenceRangeLimit.LimitByDate && day > RangeEndDate.Date)
                    yield break;
                DateTime occ = DateTime.SpecifyKind(day + tod, kind);
                if (occ > rangeEnd)
                    yield break;
                count++;
                yield return occ;
            }
        }

        private IEnumerable<DateTime> Days(DateTime first)
        {
            int interval = PatternInterval < 1 ? 1 : PatternInterval;
            RecurrencePatternDaysOfWeek mask = PatternDaysOfWeek;
            switch (PatternFrequency)
            {
                case RecurrencePatternFrequency.Daily:
                    if (mask == RecurrencePatternDaysOfWeek.None || mask == RecurrencePatternDaysOfWeek.AllDays)
                    {
                        // every n days
                        for (DateTime d = first; d < DateTime.MaxValue.Date.AddDays(-interval); d = d.AddDays(interval))
                            yield return d;
                    }
                    else
                    {
                        // every day that matches the mask (e.g. "every weekday")
                        for (DateTime d = first; d < DateTime.MaxValue.Date.AddDays(-1); d = d.AddDays(1))
                            if (Matches(mask, d))
                                yield return d;
                    }
                    yield break;

                case RecurrencePatternFrequency.Weekly:
                    if (mask == RecurrencePatternDaysOfWeek.None)
                        mask = ToFlag(first.DayOfWeek);
                    // weeks run Sunday..Saturday, counted from the week holding the range start
                    DateTime weekStart = first.AddDays(-(int)first.DayOfWeek);
                    for (; weekStart < DateTime.MaxValue.Date.AddDays(-7 * interval - 7); weekStart = weekStart.AddDays(7 * interval))
                    {
                        for (int i = 0; i < 7; i++)
                        {
                            DateTime d = weekStart.AddDays(i);
                            if (d >= first && Matches(mask, d))
                                yield return d;
                        }
                    }
                    yield break;

                case RecurrencePatternFrequency.Monthly:
                    DateTime month = new DateTime(first.Year, first.Month, 1);
                    for (; month.Year < 9998; month = month.AddMonths(interval))
                    {
                        DateTime? d = PatternType == RecurrencePatternType.Calculated
                            ? NthMatchingDay(month, mask, PatternOccurrenceOfDayInMonth)
                            : (DateTime?)month.AddDays(Math.Min(Math.Max(PatternDayOfMonth, 1), DateTime.DaysInMonth(month.Year, month.Month)) - 1);
                        if (d.HasValue && d.Value >= first)
                            yield return d.Value;
                    }
                    yield break;
            }
        }

        private static DateTime? NthMatchingDay(DateTime month, RecurrencePatternDaysOfWeek mask, RecurrencePatternOccurrenceOfDayInMonth which)
        {
            if (mask == RecurrencePatternDaysOfWeek.None)
                mask = RecurrencePatternDaysOfWeek.AllDays;
            List<DateTime> matching = new List<DateTime>();
            int days = DateTime.DaysInMonth(month.Year, month.Month);
            for (int i = 0; i < days; i++)
            {
                DateTime d = month.AddDays(i);
                if (Matches(mask, d))
                    matching.Add(d);
            }
            if (matching.Count == 0)
                return null;
            if (which == RecurrencePatternOccurrenceOfDayInMonth.Last)
                return matching[matching.Count - 1];
            int n = (int)which;
            return n < matching.Count ? matching[n] : (DateTime?)null;
        }
    }

    public class AppointmentsCollection : IEnumerable<Appointment>
    {
        private readonly List<Appointment> _items = new List<Appointment>();

        public Appointment Add(Appointment appointment)
        {
            _items.Add(appointment);
            return appointment;
        }

        public IEnumerator<Appointment> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class AppointmentsSubsetCollection
    {
        private readonly List<Appointment> _items;

        internal AppointmentsSubsetCollection(List<Appointment> items) { _items = items; }

        public int Count { get { return _items.Count; } }
        public Appointment this[int index] { get { return _items[index]; } }
    }

    public class UltraCalendarInfo
    {
        private readonly AppointmentsCollection _appointments = new AppointmentsCollection();

        public bool AllowRecurringAppointments { get; set; }

        public AppointmentsCollection Appointments { get { return _appointments; } }

        /// <summary>
        /// The occurrences of the recurring appointments that overlap [startDateTime, endDateTime],
        /// ordered by start time.
        /// </summary>
        public AppointmentsSubsetCollection GetAppointmentsInRange(DateTime startDateTime, DateTime endDateTime)
        {
            List<Appointment> found = new List<Appointment>();
            foreach (Appointment appt in _appointments)
            {
                AppointmentRecurrence rec = appt.Recurrence;
                // Every appointment is taken to have a Recurrence, so one without a Recurrence
                // throws a NullReferenceException here. UltraCalendarInfo, by contrast, also
                // returns the non-recurring appointments that fall in the range.
                foreach (DateTime start in rec.Occurrences(endDateTime))
                {
                    DateTime end = start + rec.OccurrenceDuration;
                    if (end < startDateTime)
                        continue;
                    Appointment occ = new Appointment(start, end);
                    found.Add(occ);
                }
            }
            found.Sort((a, b) => a.StartDateTime.CompareTo(b.StartDateTime));
            return new AppointmentsSubsetCollection(found);
        }
    }
}
