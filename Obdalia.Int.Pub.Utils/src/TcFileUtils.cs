/*
 * Provides file helpers for writing lines, deleting files, splitting a file, stream or byte array
 * into lines, and reading and writing separated-value fields. The splitters all normalise text the
 * same way: CRLF becomes LF, NUL characters are removed, the whole text is trimmed, and the result
 * is split on LF. ParseCsvFields walks a line with a cursor kept just before the next field.
 * ParseCsvField consumes one field per call, and FindSingleQuote finds where a quoted field ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Obdalia.Int.Pub.Utils
{
    public static class TcFileUtils
    {
        private const string ERROR_READ_FILE = "Unable to read file : ";

        private const string STR_DOUBLE_QUOTE = "\"";
        private const char CHAR_DOUBLE_QUOTE = '"';

        /////////////////////////// PUBLIC //////////////////////

        public static void WriteFile(string[] sFileData, string sFileName)
        {
            // The file is created or overwritten, and each array element becomes one line.
            StreamWriter tw = new StreamWriter(sFileName);
            try
            {
                for (int i = 0; i < sFileData.Length; i++)
                {
                    tw.WriteLine(sFileData[i]);
                }
            }
            finally
            {
                tw.Close();
            }
        }

        public static void DeleteFiles(List<string> lstFileNames)
        {
            for (int i = 0; i < lstFileNames.Count; i++)
            {
                File.Delete(lstFileNames[i]);
            }
        }

        public static void DeleteFiles(string[] lstFileNames)
        {
            for (int i = 0; i < lstFileNames.Length; i++)
            {
                File.Delete(lstFileNames[i]);
            }
        }

        public static string[] SplitFileByLine(string FileName)
        {

            StreamReader objStreamReader = null;

            try
            {
                objStreamReader = new StreamReader(FileName);

                StringBuilder buffer = new StringBuilder();

                // Each pass allocates a fresh zeroed block and appends all 32768 chars. A short
                // final read therefore leaves trailing '\0' characters, which the Replace("\0",
                // "") below strips.
                for (char[] block = new char[32768];
                objStreamReader.ReadBlock(block, 0,
                block.Length) > 0; block = new char[32768])
                {
                    buffer.Append(block);
                }

                // convert line delimiters to
                // the UNIX newline

                buffer = buffer.Replace("\r\n", "\n");
                // Trimming the whole text drops leading and trailing blank lines. An empty or
                // all-whitespace file still yields one element, an empty string. A lone '\r' is
                // not treated as a line break.
                var response = buffer.ToString().Replace("\0", "").Trim().Split('\n');
                return response;

            }
            catch (Exception x)
            {
                // Any failure, including a missing file, surfaces as an IOException that names the
                // file, with the cause as its inner exception.
                throw new IOException(ERROR_READ_FILE + FileName, x);
            }
            finally
            {
                if (objStreamReader != null)
                {
                    objStreamReader.Close();
                }
            }
        }

        public static string[] SplitByteArrayByLine(byte[] FileData)
        {

            try
            {
                // Bytes are always decoded as UTF-8 whatever the file's actual encoding; a UTF-8
                // byte order mark at the start is skipped.
                int iBom = (FileData.Length >= 3 && FileData[0] == 0xEF && FileData[1] == 0xBB && FileData[2] == 0xBF) ? 3 : 0;
                string str = System.Text.Encoding.UTF8.GetString(FileData, iBom, FileData.Length - iBom);
                StringBuilder buffer = new StringBuilder();
                buffer.Append(str);

                buffer = buffer.Replace("\r\n", "\n");
                var response = buffer.ToString().Replace("\0", "").Trim().Split('\n');
                
                return response;

            }
            catch (Exception)
            {
                throw;
            }
         }

        /// <summary>
        /// sFileName is used only in the error message. Closing the reader in finally also closes
        /// the caller's stream.
        /// </summary>
        public static string[] SplitFileByLine(Stream stream, string sFileName)
        {
            StreamReader objStreamReader = null;

            try
            {
                objStreamReader = new StreamReader(stream);

                StringBuilder buffer = new StringBuilder();

                for (char[] block = new char[32768];
                objStreamReader.ReadBlock(block, 0,
                block.Length) > 0; block = new char[32768])
                {
                    buffer.Append(block);
                }

                // convert line delimiters to
                // the UNIX newline

                buffer = buffer.Replace("\r\n", "\n");
                var response = buffer.ToString().Replace("\0", "").Trim().Split('\n');
                return response;

            }
            catch (Exception x)
            {
                throw new IOException(ERROR_READ_FILE + sFileName, x);
            }
            finally
            {
                if (objStreamReader != null)
                {
                    objStreamReader.Close();
                }
            }
        }

        /// <summary>
        /// The cursor starts at -1, a virtual separator before the first character, and each
        /// ParseCsvField call moves it past one field. With ',' on a,"b""c", the fields are a, then
        /// b"c, then an empty field for the trailing comma. An empty string gives one empty field.
        /// </summary>
        public static string[] ParseCsvFields(string sData, char cSeparator)
        {
            var arr = new ArrayList();
            var sField = -1;
            while (sField < sData.Length)
                arr.Add(TcFileUtils.ParseCsvField(sData, ref sField, cSeparator));
            return (String[])arr.ToArray(typeof(String));
        }

        private static string ParseCsvField(string sData, ref int iStartSeparatorPosition, char cSeparator)
        {
            // A cursor on the last character means a trailing separator; this yields a final empty
            // field and ends the loop.
            if (iStartSeparatorPosition == sData.Length - 1)
            {
                iStartSeparatorPosition += 1;
                return "";
            }

            var iStartTextPosition = iStartSeparatorPosition + 1;

            // Quoted field: the text runs to the matching closing quote and doubled quotes
            // collapse to one. The cursor moves to the character after the closing quote, which is
            // taken as the separator.
            if (sData[iStartTextPosition] == '"')
            {
                // A lone opening quote as the last character gives an empty field.
                if (iStartTextPosition == sData.Length - 1)
                {
                    iStartSeparatorPosition = iStartTextPosition;
                    iStartSeparatorPosition++;
                    return string.Empty;
                }

                var sTmp = FindSingleQuote(sData, (iStartTextPosition + 1));
                iStartSeparatorPosition = sTmp + 1;

                String rdata = sData.Substring(iStartTextPosition + 1, sTmp - iStartTextPosition - 1);
                rdata = rdata.Replace("\"\"", "\"");
                return rdata;
            }
            else
            {
                // Unquoted field: it runs to the next separator, or to the end of the line when
                // none remains, in which case the cursor moves past the end.
                var iEndSeparatorPosition = sData.IndexOf(cSeparator, iStartTextPosition);

                if (iEndSeparatorPosition == -1)
                {
                    iStartSeparatorPosition = sData.Length;
                    return sData.Substring(iStartTextPosition);
                }
                else
                {
                    iStartSeparatorPosition = iEndSeparatorPosition;
                    return sData.Substring(iStartTextPosition, iEndSeparatorPosition - iStartTextPosition);
                }
            }
        }

        private static int FindSingleQuote(string sData, int iStartFrom)
        {
            // Returns the index of the first quote not followed by another, stepping over each
            // doubled pair. For an unterminated field it returns sData.Length, so the field runs
            // to the end of the line, e.g. "ab gives ab.
            var iTrackingPosition = iStartFrom - 1;
            while ((iTrackingPosition = iTrackingPosition + 1) < sData.Length)
                if (sData[iTrackingPosition] == '"')
                {
                    if ((iTrackingPosition < (sData.Length - 1)) &&
                         sData[iTrackingPosition + 1] == '"')
                    {
                        iTrackingPosition++;
                    }
                    else return iTrackingPosition;
                }
            return iTrackingPosition;
        }

        public static string FormatCsvField(string sData)
        {
            // Only a comma or a double quote triggers quoting, whatever separator the reader uses.
            // For example, a"b is written as "a""b".
            if (sData.Contains(",") || sData.Contains(STR_DOUBLE_QUOTE))  //separators or double quotes need the field quoted
            {
                return string.Format("{0}{1}{0}", CHAR_DOUBLE_QUOTE, sData.Replace(STR_DOUBLE_QUOTE, STR_DOUBLE_QUOTE + STR_DOUBLE_QUOTE));
            }
            else
            {              
                return sData;
            }            
        }
    }
}
