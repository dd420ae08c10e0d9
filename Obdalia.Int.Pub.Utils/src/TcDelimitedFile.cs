/*
 * Holds a separated-values table parsed eagerly at construction, from either a file path or a byte
 * array. The table is kept as optional column headers plus a list of field arrays, one per
 * non-empty line. Line splitting and field parsing are delegated to TcFileUtils, and the two parse
 * paths differ only in how the lines are obtained.
 */
using System;
using System.Collections.Generic;

namespace Obdalia.Int.Pub.Utils
{
    public class TcDelimitedFile
    {
        private string[] _sColumnHeaders;
        private List<string[]> _sDataRows;

        public TcDelimitedFile(string sFileName, char cSeparator, bool bColumnHeaders)
        {
            _sDataRows = new List<string[]>();
            ParseFile(sFileName, cSeparator, bColumnHeaders);
        }

        public TcDelimitedFile(byte[] fileData, char cSeparator, bool bColumnHeaders)
        {
            _sDataRows = new List<string[]>();
            ParseByteArray(fileData, cSeparator, bColumnHeaders);
        }

        #region Public Functions
        public bool HasColumnNames
        {
            get
            {
                // Returns false both when no headers were parsed and when ColumnNames was set to
                // an empty array.
                if (_sColumnHeaders == null)
                    return false;
                else if (_sColumnHeaders.Length < 1)
                    return false;
                else
                    return true;
            }
        }

        public int ColumnNamesCount
        {
            get
            {
                // Returns -1 when no header array exists, as when headers were not requested or
                // the input had fewer than two lines.
                if (_sColumnHeaders == null)
                    return -1;
                else
                    return _sColumnHeaders.Length;
            }
        }

        public string[] ColumnNames
        {
            get { return _sColumnHeaders; }
            set { _sColumnHeaders = value; }
        }

        public int RowCount
        {
            get
            {
                if (_sDataRows == null)
                    return -1;
                else
                    return _sDataRows.Count;
            }
        }

        public string[] GetRow(int iIndex)
        {
            // Returns null instead of throwing for an index at or past the row count.
            if (_sDataRows == null)
                return null;
            else if (_sDataRows.Count == 0 || _sDataRows.Count <= iIndex)
                return null;
            else
                return _sDataRows[iIndex];
        }

        #endregion Public Functions

        #region Private Functions

        private void ParseFile(string sFileName, char cSeparator, bool bColumnHeaders)
        {
            string[] sLines = TcFileUtils.SplitFileByLine(sFileName);

            if (bColumnHeaders)
            {
                // With headers, at least one more line must follow; otherwise nothing is parsed,
                // HasColumnNames stays false and RowCount is 0. An empty file splits into one
                // empty line, so it ends here, or yields no rows when there are no headers.
                if (sLines.Length < 2)
                    return;
                _sColumnHeaders = TcFileUtils.ParseCsvFields(sLines[0].Trim(), cSeparator);
            }
            else
            {
                if (sLines.Length < 1)
                    return;
            }

            // When headers are requested the loop starts after the header line, so it is not
            // stored as a data row.
            for (int i = bColumnHeaders ? 1 : 0; i < sLines.Length; i++)
            {
                // Lines are trimmed only after this test, so a whitespace-only line still becomes
                // a row: ParseCsvFields on "" returns one empty field.
                if (!String.IsNullOrEmpty(sLines[i]))
                {
                    _sDataRows.Add(TcFileUtils.ParseCsvFields(sLines[i].Trim(), cSeparator));
                }
            }
        }

        private void ParseByteArray(byte[] fileData, char cSeparator, bool bColumnHeaders)
        {
            // This path decodes the bytes as UTF-8 in SplitByteArrayByLine, while the file path
            // relies on StreamReader's default decoding.
            string[] sLines = TcFileUtils.SplitByteArrayByLine(fileData);

            if (bColumnHeaders)
            {
                if (sLines.Length < 2)
                    return;
                _sColumnHeaders = TcFileUtils.ParseCsvFields(sLines[0].Trim(), cSeparator);
            }
            else
            {
                if (sLines.Length < 1)
                    return;
            }            

            // As in ParseFile, the header line is skipped when headers are requested.
            for (int i = bColumnHeaders ? 1 : 0; i < sLines.Length; i++)
            {
                if (!String.IsNullOrEmpty(sLines[i]))
                {
                    _sDataRows.Add(TcFileUtils.ParseCsvFields(sLines[i].Trim(), cSeparator));
                }
            }
        }

        #endregion Private Functions
    }
}
