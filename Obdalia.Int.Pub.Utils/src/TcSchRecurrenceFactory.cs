/*
 * Maps a numeric frequency type to a new instance of the matching recurrence subclass.
 */
namespace Obdalia.Int.Pub.Utils
{
    public class TcSchRecurrenceFactory
    {
        private const int FREQUENCY_TYPE_DAILY = 0;
        private const int FREQUENCY_TYPE_WEEKLY = 1;
        private const int FREQUENCY_TYPE_MONTHLY = 2;
        private const int FREQUENCY_TYPE_YEARLY = 3;

        public TcSchRecurrenceFactory() { }
        /// <summary>
        /// Maps 0 to daily, 1 to weekly and 2 to monthly. Each call returns a new object holding
        /// the base defaults.
        /// </summary>
        public  TcSchRecurrenceBase CreateRecurrence(int iFrequencyType)
        {
            TcSchRecurrenceBase rec = null;
            switch(iFrequencyType)
            {
                case FREQUENCY_TYPE_DAILY:
                    rec = new TcSchDailyRecurrence();
                    break;
                case FREQUENCY_TYPE_WEEKLY:
                    rec = new TcSchWeeklyRecurrence();
                    break;
                case FREQUENCY_TYPE_MONTHLY:
                    rec = new TcSchMonthlyRecurrence();
                    break;
                // Yearly (3) and any unknown value leave rec null, so callers must check the
                // result before using it.
                case FREQUENCY_TYPE_YEARLY:
                    break;

            }
            return rec;

        }
    }
}
