/*
 * Pauses the calling thread for a length read from the TMThreadSleep app setting.
 */
using System;
using System.Configuration;
using System.Threading;

namespace Obdalia.Int.Pub.Utils
{
    public static class TcThreadSleep
    {
        private static Nullable<Int32> iThreadSleep;

        public static void Sleep(int Miliseconds)
        {
            Int32 i;

            // The setting is read and parsed only on the first call, then cached. A missing or
            // non-integer value is cached as -1, so it is not looked up again.
            if (!iThreadSleep.HasValue)
            {
                if (ConfigurationManager.AppSettings["TMThreadSleep"] == null)
                {
                    iThreadSleep = -1;
                }
                else
                {
                    if (Int32.TryParse(ConfigurationManager.AppSettings["TMThreadSleep"].ToString(), out i))
                    {
                        iThreadSleep = i;
                    }
                    else
                    {
                        iThreadSleep = -1;
                    }
                }
            }

            // A cached value of zero or less means no pause at all.
            if (iThreadSleep > 0)
            {
                Thread.Sleep(iThreadSleep.Value);
            }
        }
    }
}
