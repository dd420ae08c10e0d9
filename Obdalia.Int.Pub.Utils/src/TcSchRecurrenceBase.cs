/*
 * Holds the settings of a schedule recurrence and computes the next UTC run time from them.
 * Callers set the properties and then call GetNextRecurrenceStartTime. Daily schedules counted in
 * hours or minutes are stepped forward from NextRunTime with plain TimeSpan arithmetic. Every
 * other case goes to a temporary Infragistics UltraCalendarInfo that holds one recurring
 * appointment. Subclasses supply the pattern frequency, pattern type, days of week and the end of
 * the search window through four abstract methods. DateTime.MinValue with UTC kind is returned
 * when no run is found or an end limit is reached.
 */
using System;
using Infragistics.Win.UltraWinSchedule;

namespace Obdalia.Int.Pub.Utils
{

    public abstract class TcSchRecurrenceBase
    {

        /// <summary>
        /// Holds 0 daily, 1 weekly, 2 monthly or 3 yearly, as in the FREQUENCY constants. The base
        /// constructor resets it to daily, so each subclass sets its own value in its constructor
        /// after the base constructor runs.
        /// </summary>
        protected int _iFrequencyType = FREQUENCY_TYPE_DAILY;
        protected int _iDayOfMonthInterval = 1;
        /// <summary>
        /// For calendar patterns, the step between occurrences in days, weeks or months. For daily
        /// schedules counted in hours or minutes, the step in that unit.
        /// </summary>
        protected int _iPatternInterval = 0;
        /// <summary>
        /// Only has an effect for daily schedules with the every-day option. There, 1 selects the
        /// hourly path and 2 the minute path.
        /// </summary>
        protected int _iIntervalType = INTERVAL_TYPE_DAYS;
        protected int _iMonthOfYear = 1;
        /// <summary>
        /// Holds 0 to 4, which GetOccurenceOfDayInMonth maps to First through Last.
        /// </summary>
        protected int _iWeekNumber = 0;
        protected DateTime _dtRangeStartTime;
        protected DateTime _dtRangeEndTime;

        private DateTime _dtLastRunTime;
        /// <summary>
        /// The previously scheduled run. The hourly and minute paths derive the next run from it,
        /// and this class never writes it itself.
        /// </summary>
        private DateTime _dtNextRunTime;

        /// <summary>
        /// Holds 0 for no end, 1 for a limit by occurrence count in Occurences, or 2 for a limit by
        /// date in EndTime.
        /// </summary>
        protected int _iEndType = ENDTYPE_NOLIMIT;
        protected int _iOccurences = 10;
        protected int _iOptionsType = DAILY_OPTIONTYPE_EVERY;
        protected int _iWeekDay = WEEKDAY_DAY;
        /// <summary>
        /// These seven day flags are read only by the weekly subclass, which combines them into one
        /// days-of-week value.
        /// </summary>
        protected bool _bSunday = false;
        protected bool _bMonday = false;
        protected bool _bTuesday = false;
        protected bool _bWednesday = false;
        protected bool _bThursday = false;
        protected bool _bFriday = false;
        protected bool _bSaturday = false;
        /// <summary>
        /// When true, the hourly and minute paths return StartTime unchanged. The calendar search
        /// window then also starts at the base date itself instead of one minute later.
        /// </summary>
        protected bool _bInitializing = false;

        #region Constants

        /// <summary>
        /// FREQUENCY
        /// </summary>
        private const int FREQUENCY_TYPE_DAILY = 0;
        private const int FREQUENCY_TYPE_WEEKLY = 1;
        private const int FREQUENCY_TYPE_MONTHLY = 2;
        private const int FREQUENCY_TYPE_YEARLY = 3;

        /// <summary>
        /// INTERVAL
        /// </summary>
        private const int INTERVAL_TYPE_DAYS = 0;
        private const int INTERVAL_TYPE_HOURS = 1;
        private const int INTERVAL_TYPE_MINS = 2;

        /// <summary>
        /// MONTH
        /// </summary>
        private const int MONTH_JAN = 1;
        private const int MONTH_FEB = 2;
        private const int MONTH_MAR = 3;
        private const int MONTH_APR = 4;
        private const int MONTH_MAY = 5;
        private const int MONTH_JUN = 6;
        private const int MONTH_JUL = 7;
        private const int MONTH_AUG = 8;
        private const int MONTH_SEP = 9;
        private const int MONTH_OCT = 10;
        private const int MONTH_NOV = 11;
        private const int MONTH_DEC = 12;

        /// <summary>
        /// WEEK NUMBER
        /// </summary>
        private const int WEEKNUMBER_FIRST = 0;
        private const int WEEKNUMBER_SECOND = 1;
        private const int WEEKNUMBER_THIRD = 2;
        private const int WEEKNUMBER_FOURTH = 3;
        private const int WEEKNUMBER_LAST = 4;

        /// <summary>
        /// END TYPE
        /// </summary>
        private const int ENDTYPE_NOLIMIT = 0;
        private const int ENDTYPE_LIMITBYOCCURENCES = 1;
        private const int ENDTYPE_LIMITBYDATE = 2;

        /// <summary>
        /// PATTERN TYPE (FOR MONTHLY ENTRIES)
        /// </summary>
        private const int PATTERN_TYPE_EXPLICIT = 0;
        private const int PATTERN_TYPE_CALCULATED = 1;
        
        /// <summary>
        /// DAILY OPTION TYPE
        /// </summary>
        private const int DAILY_OPTIONTYPE_EVERY = 0;
        private const int DAILY_OPTIONTYPE_EVERYWEEKDAY = 1;

        /// <summary>
        /// WEEK DAY TYPE
        /// </summary>
        private const int WEEKDAY_DAY = 0;
        private const int WEEKDAY_WEEKDAY = 1;
        private const int WEEKDAY_WEEKEND = 2;
        private const int WEEKDAY_SUNDAY = 3;
        private const int WEEKDAY_MONDAY = 4;
        private const int WEEKDAY_TUESDAY = 5;
        private const int WEEKDAY_WEDNESDAY = 6;
        private const int WEEKDAY_THURSDAY = 7;
        private const int WEEKDAY_FRIDAY = 8;
        private const int WEEKDAY_SATURDAY = 9;

        #endregion 

        /// <summary>
        /// Runs after the field initializers and overwrites them. Day of month and month of year
        /// come from the current UTC date. Range start and end both take the current UTC instant,
        /// and the interval starts at 1.
        /// </summary>
        public TcSchRecurrenceBase()
        {
            _iFrequencyType = FREQUENCY_TYPE_DAILY;
            _iDayOfMonthInterval = DateTime.UtcNow.Day;
            _iPatternInterval = 1;
            _iIntervalType = INTERVAL_TYPE_DAYS;
            _iMonthOfYear = DateTime.UtcNow.Month;
            _iWeekNumber = WEEKNUMBER_FIRST;
            _dtRangeStartTime = DateTime.UtcNow;
            _dtRangeEndTime = DateTime.UtcNow;
            _iEndType = ENDTYPE_NOLIMIT;
            _iOccurences = MONTH_OCT;
            _iOptionsType = DAILY_OPTIONTYPE_EVERY;
            _iWeekDay = WEEKDAY_DAY;
            _bSunday = false;
            _bMonday = false;
            _bTuesday = false;
            _bWednesday = false;
            _bThursday = false;
            _bFriday = false;
            _bSaturday = false;
            _bInitializing = false;
        }

        #region Properties

        public int FrequencyType
        {
            get { return _iFrequencyType; }
            set { _iFrequencyType = value; }
        }
        public int DayOfMonthInterval
        {
            get { return _iDayOfMonthInterval; }
            set { _iDayOfMonthInterval = value; }
        }
        public int PatternInterval
        {
            get { return _iPatternInterval; }
            set { _iPatternInterval = value; }
        }
        public int IntervalType
        {
            get { return _iIntervalType; }
            set { _iIntervalType = value; }
        }
        public int MonthOfYear
        {
            get { return _iMonthOfYear; }
            set { _iMonthOfYear = value; }
        }
        public int WeekNumber
        {
            get { return _iWeekNumber; }
            set { _iWeekNumber = value; }
        }
        public DateTime StartTime
        {
            get { return _dtRangeStartTime; }
            set { _dtRangeStartTime = value; }
        }
        public DateTime EndTime
        {
            get { return _dtRangeEndTime; }
            set { _dtRangeEndTime = value; }
        }

        /// <summary>
        /// Must hold the last scheduled run before an hourly or minute schedule is computed,
        /// because the next value is stepped forward from it.
        /// </summary>
        public DateTime NextRunTime
        {
            get { return _dtNextRunTime; }
            set { _dtNextRunTime = value; }
        }
        public DateTime LastRunTime
        {
            get { return _dtLastRunTime; }
            set { _dtLastRunTime = value; }
        }

        public int EndType
        {
            set { _iEndType = value; }
            get { return (_iEndType); }
        }
        public int Occurences
        {
            set { _iOccurences = value; }
            get { return (_iOccurences); }
        }
        public int OptionsType
        {
            set { _iOptionsType = value; }
            get { return (_iOptionsType); }
        }
        public int WeekDay
        {
            set { _iWeekDay = value; }
            get { return (_iWeekDay); }
        }
        public bool Saturday
        {
            set { _bSaturday = value; }
            get { return (_bSaturday); }
        }
        public bool Friday
        {
            set { _bFriday = value; }
            get { return (_bFriday); }
        }
        public bool Thursday
        {
            set { _bThursday = value; }
            get { return (_bThursday); }
        }
        public bool Wednesday
        {
            set { _bWednesday = value; }
            get { return (_bWednesday); }
        }
        public bool Tuesday
        {
            set { _bTuesday = value; }
            get { return (_bTuesday); }
        }
        public bool Monday
        {
            set { _bMonday = value; }
            get { return (_bMonday); }
        }
        public bool Sunday
        {
            set { _bSunday = value; }
            get { return (_bSunday); }
        }
        /// <summary>
        /// Set this while first setting up a schedule, so the start time itself can be returned as
        /// the first run.
        /// </summary>
        public bool Initializing
        {
            set { _bInitializing = value; }
            get { return (_bInitializing); }
        }

        #endregion

        #region Methods


        /// <summary>
        /// Public method for calculating a NextRunTime based on the class properties. If the sRunTime parameter is null or empty
        /// the method uses the UTC time as its base date.
        /// Otherwise, the method uses the value of the sRrunTime parameter as its base date.
        /// </summary>
        /// <param name="sRunTime"></param>
        /// <returns></returns>
        public DateTime GetNextRecurrenceStartTime(string sRunTime = null)
        {
            // The base date defaults to now in UTC. A non-empty sRunTime replaces it after
            // conversion.
            DateTime workUTCDate = DateTime.UtcNow;
            if (!String.IsNullOrEmpty(sRunTime))
            {
                workUTCDate = Obdalia.Localizations.DateTimeConversions.DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate(sRunTime);
            }

            // This is the no-result value. It is returned when the calendar finds no occurrence in
            // the window.
            DateTime nullDateTime = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);

            TimeSpan nullTimeSpan = new TimeSpan(0, 0, 0);

            // Check for special case (Daily (Hours))
            if (this.IsDailyByHours())
            {
                // Hour and minute schedules skip the calendar entirely and return straight from
                // the TimeSpan arithmetic.
                nullDateTime = this.CalculateHourlyNextRunTime(workUTCDate);
                return nullDateTime;
            }
            else if (this.IsDailyByMinutes())
            {
                nullDateTime = this.CalculateMinutesNextRunTime(workUTCDate);
                return nullDateTime;
            }

            // A throwaway calendar is built on each call, so the calendar path keeps no state
            // between calls.
            UltraCalendarInfo ulTemp = new UltraCalendarInfo();
            ulTemp.AllowRecurringAppointments = true;

            // The recurrence is built from a five-minute appointment at the base date. It is
            // attached to the copy returned by Add only after all pattern and range properties are
            // set.
            Appointment appt = new Appointment(workUTCDate, workUTCDate.AddMinutes(5));
            AppointmentRecurrence apr = new AppointmentRecurrence();
            apr.InitializeFromAppointment(appt);
            Appointment addedAppt = ulTemp.Appointments.Add(appt);
            apr.PatternFrequency = this.GetPatternFrequency();
            apr.PatternType = this.GetPatternType();
            apr.PatternDaysOfWeek = this.GetDaysOfWeek();
            apr.PatternDayOfMonth = _iDayOfMonthInterval;
            apr.PatternMonthOfYear = _iMonthOfYear;
            apr.PatternInterval = _iPatternInterval;
            // Every pattern property is filled on every call, whatever the frequency. Which ones
            // matter depends on the pattern frequency and type the subclass returns.
            apr.PatternOccurrenceOfDayInMonth = this.GetOccurenceOfDayInMonth(_iWeekNumber);
            apr.OccurrenceDuration = nullTimeSpan;
            apr.OccurrenceStartTime = _dtRangeStartTime;
            apr.RangeLimit = this.GetRangeLimit(_iEndType);
            apr.RangeStartDate = _dtRangeStartTime;
            apr.RangeEndDate = _dtRangeEndTime;
            apr.RangeMaxOccurrences = _iOccurences;
            addedAppt.Recurrence = apr;
            // The window starts one minute after the base date, so an occurrence exactly at the
            // base time is skipped unless Initializing is set. For example, base 09:00 searches
            // from 09:01 to the subclass end, such as two months later for daily.
            AppointmentsSubsetCollection apSet = ulTemp.GetAppointmentsInRange(this.CalculateRangeStartDateTime(workUTCDate), this.CalculateRangeEndDateTime(workUTCDate));
            // Takes the start of the first entry in the returned subset. An empty subset leaves
            // the MinValue result.
            if (apSet.Count > 0)
                nullDateTime = apSet[0].StartDateTime;
            return nullDateTime;
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// True only for daily frequency with the every-day option and hours as the interval type.
        /// The minute check below is the same apart from the interval type.
        /// </summary>
        private bool IsDailyByHours()
        {
            return (_iFrequencyType == FREQUENCY_TYPE_DAILY) && (_iOptionsType == DAILY_OPTIONTYPE_EVERY) && (_iIntervalType == INTERVAL_TYPE_HOURS);
        }

        private bool IsDailyByMinutes()
        {
            return (_iFrequencyType == FREQUENCY_TYPE_DAILY) && (_iOptionsType == DAILY_OPTIONTYPE_EVERY) && (_iIntervalType == INTERVAL_TYPE_MINS);
        }

        /// <summary>
        /// Computes the next hourly run by stepping forward from _dtNextRunTime in whole
        /// PatternInterval hours until reaching the run time. While initializing, it returns
        /// StartTime with no limit checks.
        /// </summary>
        private DateTime CalculateHourlyNextRunTime(DateTime dtActualRunTime)
        {
            if (_bInitializing)
                return _dtRangeStartTime;


            //This will be UTC
            DateTime nullDate = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);

            TimeSpan tElapsed;
            tElapsed = new TimeSpan();
            TimeSpan tDiff;
            tDiff = new TimeSpan();
            TimeSpan tPatternInterval = new TimeSpan(_iPatternInterval, 0, 0);

            // The two subtractions cancel, so the result is _dtNextRunTime plus one interval. For
            // example, last run 10:00, interval 2h, run time 13:30 gives 12:00 first.
            tElapsed = dtActualRunTime - _dtNextRunTime;
            tDiff = tPatternInterval - tElapsed;
            nullDate = dtActualRunTime + tDiff;
            // Adds whole intervals until the result is at or after the run time. In the example,
            // 12:00 is before 13:30, so it moves to 14:00. A result already ahead is kept as is.
            while (nullDate < dtActualRunTime)
            {
                nullDate += tPatternInterval;
            }

            // The occurrence limit is checked against runs counted from StartTime up to the run
            // time, not up to the new result. Reaching the limit returns MinValue.
            if (_iEndType == ENDTYPE_LIMITBYOCCURENCES)
            {
                if (CalculateHourlyOccurrenceCount(_dtRangeStartTime, dtActualRunTime) >= _iOccurences)
                    nullDate = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            }
            else if (_iEndType == ENDTYPE_LIMITBYDATE)
            {
                // A date limit returns MinValue only when the new run would fall after EndTime. A
                // run exactly at EndTime is still returned.
                if (nullDate > _dtRangeEndTime)
                    nullDate = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            }

            return nullDate;

        }

        /// <summary>
        /// Counts whole intervals between the pattern start and the run time, plus one for the
        /// first run. For example, start 08:00, run 13:30, interval 2h: 5h30 / 2h truncates to 2,
        /// giving 3.
        /// </summary>
        private int CalculateHourlyOccurrenceCount(DateTime dtPatternStart, DateTime dtRunTime)
        {
            TimeSpan tDiff = dtRunTime - dtPatternStart;
            TimeSpan tPatternInterval = new TimeSpan(_iPatternInterval, 0, 0);
            int iCnt = Convert.ToInt32(Math.Abs(tDiff.Ticks / tPatternInterval.Ticks));
            iCnt++;
            return iCnt;
        }

        /// <summary>
        /// Same stepping as the hourly path, with PatternInterval taken as minutes. For example,
        /// last run 10:00, interval 15 min, run time 10:40 gives 10:15, then steps to 10:45.
        /// </summary>
        private DateTime CalculateMinutesNextRunTime(DateTime dtActualRunTime)
        {
            if (_bInitializing)
                return _dtRangeStartTime;


            //This will be UTC
            DateTime nullDate = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);

            TimeSpan tElapsed;
            tElapsed = new TimeSpan();
            TimeSpan tDiff;
            tDiff = new TimeSpan();
            TimeSpan tPatternInterval = new TimeSpan(0, _iPatternInterval, 0);

            tElapsed = dtActualRunTime - _dtNextRunTime;
            tDiff = tPatternInterval - tElapsed;
            nullDate = dtActualRunTime + tDiff;
            while (nullDate < dtActualRunTime)
            {
                nullDate += tPatternInterval;
            }

            if (_iEndType == ENDTYPE_LIMITBYOCCURENCES)
            {
                if (CalculateMinuteOccurrenceCount(_dtRangeStartTime, dtActualRunTime) >= _iOccurences)
                    nullDate = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            }
            else if (_iEndType == ENDTYPE_LIMITBYDATE)
            {
                if (nullDate > _dtRangeEndTime)
                    nullDate = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            }

            return nullDate;

        }
        /// <summary>
        /// Same count as the hourly version in minutes. For example, start 10:00, run 10:40,
        /// interval 15 min: 40 / 15 truncates to 2, giving 3.
        /// </summary>
        private int CalculateMinuteOccurrenceCount(DateTime dtPatternStart, DateTime dtRunTime)
        {
            TimeSpan tDiff = dtRunTime - dtPatternStart;
            TimeSpan tPatternInterval = new TimeSpan(0, _iPatternInterval, 0);
            int iCnt = Convert.ToInt32(Math.Abs(tDiff.Ticks / tPatternInterval.Ticks));
            iCnt++;
            return iCnt;
        }

        /// <summary>
        /// Gives the lower bound of the calendar search window: one minute past the base date, or
        /// the base date itself while initializing.
        /// </summary>
        private DateTime CalculateRangeStartDateTime(DateTime dt)
        {
            if (_bInitializing)
                return dt;

            return dt.AddMinutes(1);
        }

        #region Ultracalendar Conversions

        /// <summary>
        /// Maps WeekNumber 0 to 4 onto First through Last. Any other value leaves the enum's
        /// default value.
        /// </summary>
        private RecurrencePatternOccurrenceOfDayInMonth GetOccurenceOfDayInMonth(int iWeekNumber)
        {
            RecurrencePatternOccurrenceOfDayInMonth rpem = default(RecurrencePatternOccurrenceOfDayInMonth);
            switch (iWeekNumber)
            {
                case WEEKNUMBER_FIRST:
                    rpem = RecurrencePatternOccurrenceOfDayInMonth.First;
                    break;
                case WEEKNUMBER_SECOND:
                    rpem = RecurrencePatternOccurrenceOfDayInMonth.Second;
                    break;
                case WEEKNUMBER_THIRD:
                    rpem = RecurrencePatternOccurrenceOfDayInMonth.Third;
                    break;
                case WEEKNUMBER_FOURTH:
                    rpem = RecurrencePatternOccurrenceOfDayInMonth.Fourth;
                    break;
                case WEEKNUMBER_LAST:
                    rpem = RecurrencePatternOccurrenceOfDayInMonth.Last;
                    break;
            }

            return rpem;

        }

        /// <summary>
        /// Maps EndType 0, 1 and 2 onto NoLimit, occurrence-count limit and date limit. Any other
        /// value leaves the enum's default value.
        /// </summary>
        private RecurrenceRangeLimit GetRangeLimit(int iEndType)
        {
            RecurrenceRangeLimit rrl = default(RecurrenceRangeLimit);
            switch (iEndType)
            {
                case ENDTYPE_NOLIMIT:
                    rrl = RecurrenceRangeLimit.NoLimit;
                    break;
                case ENDTYPE_LIMITBYOCCURENCES:
                    rrl = RecurrenceRangeLimit.LimitByNumberOfOccurrences;
                    break;
                case ENDTYPE_LIMITBYDATE:
                    rrl = RecurrenceRangeLimit.LimitByDate;
                    break;
            }
            return rrl;


        }

        // Helper method to convert DateType value for WeekDay to the 
        // RecurrencePatternDaysOfWeek Enum
        protected RecurrencePatternDaysOfWeek GetDaysOfWeekFromWeekDay(int iWeekDay)
        {
            RecurrencePatternDaysOfWeek rpdw = default(RecurrencePatternDaysOfWeek);

            switch (iWeekDay)
            {
                case WEEKDAY_DAY:
                    rpdw =  RecurrencePatternDaysOfWeek.AllDays;
                    break;
                case WEEKDAY_WEEKDAY:
                    rpdw = RecurrencePatternDaysOfWeek.WeekDays;
                    break;
                case WEEKDAY_WEEKEND:
                    rpdw = RecurrencePatternDaysOfWeek.WeekendDays;
                    break;
                case WEEKDAY_SUNDAY:
                    rpdw = RecurrencePatternDaysOfWeek.Sunday;
                    break;
                case WEEKDAY_MONDAY:
                    rpdw = RecurrencePatternDaysOfWeek.Monday;
                    break;
                case WEEKDAY_TUESDAY:
                    rpdw = RecurrencePatternDaysOfWeek.Tuesday;
                    break;
                case WEEKDAY_WEDNESDAY:
                    rpdw = RecurrencePatternDaysOfWeek.Wednesday;
                    break;
                case WEEKDAY_THURSDAY:
                    rpdw = RecurrencePatternDaysOfWeek.Thursday;
                    break;
                case WEEKDAY_FRIDAY:
                    rpdw = RecurrencePatternDaysOfWeek.Friday;
                    break;
                case WEEKDAY_SATURDAY:
                    rpdw = RecurrencePatternDaysOfWeek.Saturday;
                    break;
            }

            return rpdw;


        }
        #endregion
        /// <summary>
        /// Returns the upper bound of the calendar search window for a given base date. If this
        /// bound is too short for the pattern, the search can find no run and MinValue is returned.
        /// </summary>
        protected abstract DateTime CalculateRangeEndDateTime(DateTime StartDate);

        protected abstract RecurrencePatternFrequency GetPatternFrequency();

        protected abstract RecurrencePatternType GetPatternType();

        /// <summary>
        /// Supplies the day set written to the recurrence's PatternDaysOfWeek on every
        /// calendar-path call.
        /// </summary>
        protected abstract RecurrencePatternDaysOfWeek GetDaysOfWeek();

        #endregion
    }
}
