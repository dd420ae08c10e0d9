using System;
using System.Text.RegularExpressions;

namespace Obdalia.Int.Platform.BSPPlugin
{
    /// <summary>
    /// BSP Utility Library
    /// </summary>
    public static class BSPUtils
    {
        /// <summary>
        /// Returns the file extension type of a file
        /// </summary>
        /// <param name="file">File</param>
        /// <returns>File extension type</returns>
        public static string FindFileExtensionType(string file)
        {
            // With no dot, LastIndexOf gives -1 and the whole name is returned upper-cased. A
            // trailing dot gives an empty string.
            return file.Substring(file.LastIndexOf('.') + 1).ToUpper();
        }

        /// <summary>
        /// Parses a string by the specified delimters and trims each of the resulting strings
        /// </summary>
        /// <param name="sValue">string to test</param>
        /// <param name="sDelimiters">String delimters</param>
        /// <returns></returns>
        public static string[] ParseString(string sValue, params string[] sDelimiters)
        {
            // Empty pieces are dropped before trimming, so whitespace-only pieces survive as empty
            // strings.
            string[] sStringValues = sValue.Split(sDelimiters, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < sStringValues.Length; i++)
            {
                sStringValues[i] = (sStringValues[i]).Trim();
            }

            return sStringValues;
        }
        /// <summary>
        /// Removes the non alphanumeric characters in the speifed string
        /// </summary>
        /// <param name="input">String to parse</param>
        public static void RemoveNonAlphaNumericCharacters(ref string input)
        {
            // \W also keeps underscore and Unicode letters and digits, so the result is not
            // limited to ASCII A-Z and 0-9.
            input = Regex.Replace(input, @"\W", "");
        }
        /// <summary>
        /// Removes the non alphanumeric characters for the speficied array of strings.
        /// Each string in the array will be parsed
        /// </summary>
        /// <param name="input">Array of strings to parse</param>
        public static void RemoveNonAlphaNumericCharacters(ref string[] input)
        {
            for (int i = 0; i < input.Length; i++)
            {
                input[i] = Regex.Replace(input[i], @"\W", "");
            }
        }

        /// <summary>
        /// Converts a string in europeon date format (dd/mm/yyyy) to US date format (mm/dd/yyyy )
        /// </summary>
        /// <param name="sValue">Date string</param>
        /// <returns></returns>
        public static string ConvertEuropeonDateFormat(string sValue)
        {
            // Any input that is not exactly dd/mm/yyyy is returned unchanged rather than rejected.
            // For example "5/3/2020" passes through as is.
            if (sValue.Length != 10 )
                return sValue;

            if (sValue[2] != '/' || sValue[5] != '/')
                return sValue;

            if (!Char.IsDigit( sValue[0]) || !Char.IsDigit(sValue[1]) || !Char.IsDigit(sValue[3])
                || !Char.IsDigit(sValue[4]) || !Char.IsDigit(sValue[6]) || !Char.IsDigit(sValue[7])
                || !Char.IsDigit(sValue[8]) || !Char.IsDigit(sValue[9]))
                return sValue;

            int iDay = int.Parse(sValue[0].ToString() + sValue[1].ToString());           

            // Only the day range 1 to 31 is checked, not the month length, so 31/02/2020 becomes
            // 02/31/2020.
            if (iDay < 1 || iDay > 31)
                return sValue;

            int iMonth = int.Parse(sValue[3].ToString() + sValue[4].ToString());

            if (iMonth < 1 || iMonth > 12)
                return sValue;
            
            int iYear = int.Parse(sValue[6].ToString() + sValue[7].ToString() + sValue[8].ToString() + sValue[9].ToString());
            if (iYear < 1000 || iYear > 3000)
                return sValue;

            string sDay;
            // The digits were two characters already, so this re-pads values such as 5 back to 05;
            // the output is always two digits.
            if (iDay.ToString().Length == 1)
                sDay = "0" + iDay.ToString();
            else
                sDay = iDay.ToString();

            string sMonth;
            if (iMonth.ToString().Length == 1)
                sMonth = "0" + iMonth.ToString();
            else
                sMonth = iMonth.ToString();


            // For example 25/12/2020 becomes 12/25/2020.
            return string.Format("{0}/{1}/{2}", sMonth, sDay, iYear.ToString());
            
        }


    }
}
