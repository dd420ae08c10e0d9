// STAND-IN for Infragistics.Excel (commercial, not available here).
// Holds only the members Obdalia.Int.Pub.Utils.TcReports calls (Workbook, Worksheets.Add,
// Rows[i].Cells[j].Value, Rows[i].CellFormat.Font.Bold/UnderlineStyle, Save(path)); Save hands on
// to NPOI and writes an Excel 97-2003 (.xls) file.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Infragistics.Excel
{
    public enum ExcelDefaultableBoolean
    {
        Default = 0,
        True = 1,
        False = 2
    }

    public enum FontUnderlineStyle
    {
        Default = 0,
        Single = 2
    }

    public class WorkbookFont
    {
        public ExcelDefaultableBoolean Bold { get; set; }
        public FontUnderlineStyle UnderlineStyle { get; set; }
    }

    public class WorksheetCellFormat
    {
        private readonly WorkbookFont _font = new WorkbookFont();
        public WorkbookFont Font { get { return _font; } }
    }

    public class WorksheetCell
    {
        public object Value { get; set; }
    }

    public class WorksheetCellCollection
    {
        internal readonly SortedDictionary<int, WorksheetCell> Items = new SortedDictionary<int, WorksheetCell>();

        public WorksheetCell this[int index]
        {
            get
            {
                if (index < 0)
                    throw new ArgumentOutOfRangeException("index");
                WorksheetCell cell;
                if (!Items.TryGetValue(index, out cell))
                {
                    cell = new WorksheetCell();
                    Items[index] = cell;
                }
                return cell;
            }
        }
    }

    public class WorksheetRow
    {
        private readonly WorksheetCellCollection _cells = new WorksheetCellCollection();
        private readonly WorksheetCellFormat _format = new WorksheetCellFormat();

        public WorksheetCellCollection Cells { get { return _cells; } }
        public WorksheetCellFormat CellFormat { get { return _format; } }
    }

    public class WorksheetRowCollection
    {
        internal readonly SortedDictionary<int, WorksheetRow> Items = new SortedDictionary<int, WorksheetRow>();

        public WorksheetRow this[int index]
        {
            get
            {
                if (index < 0)
                    throw new ArgumentOutOfRangeException("index");
                WorksheetRow row;
                if (!Items.TryGetValue(index, out row))
                {
                    row = new WorksheetRow();
                    Items[index] = row;
                }
                return row;
            }
        }
    }

    public class Worksheet
    {
        private readonly WorksheetRowCollection _rows = new WorksheetRowCollection();

        internal Worksheet(string name) { Name = name; }

        public string Name { get; private set; }
        public WorksheetRowCollection Rows { get { return _rows; } }
    }

    public class WorksheetCollection
    {
        internal readonly List<Worksheet> Items = new List<Worksheet>();

        public Worksheet Add(string name)
        {
            Worksheet sheet = new Worksheet(name);
            Items.Add(sheet);
            return sheet;
        }
    }

    public class Workbook
    {
        private readonly WorksheetCollection _worksheets = new WorksheetCollection();

        public WorksheetCollection Worksheets { get { return _worksheets; } }

        /// <summary>Writes the workbook as an .xls file (through NPOI).</summary>
        public void Save(string fileName)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            ICellStyle dateStyle = book.CreateCellStyle();
            dateStyle.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");
            Dictionary<string, ICellStyle> fontStyles = new Dictionary<string, ICellStyle>();

            foreach (Worksheet ws in _worksheets.Items)
            {
                ISheet sheet = book.CreateSheet(ws.Name);
                foreach (KeyValuePair<int, WorksheetRow> r in ws.Rows.Items)
                {
                    IRow row = sheet.CreateRow(r.Key);
                    WorkbookFont rf = r.Value.CellFormat.Font;
                    ICellStyle rowStyle = null;
                    if (rf.Bold == ExcelDefaultableBoolean.True || rf.UnderlineStyle == FontUnderlineStyle.Single)
                    {
                        string key = rf.Bold + "|" + rf.UnderlineStyle;
                        if (!fontStyles.TryGetValue(key, out rowStyle))
                        {
                            IFont font = book.CreateFont();
                            font.IsBold = rf.Bold == ExcelDefaultableBoolean.True;
                            font.Underline = rf.UnderlineStyle == FontUnderlineStyle.Single ? FontUnderlineType.Single : FontUnderlineType.None;
                            rowStyle = book.CreateCellStyle();
                            rowStyle.SetFont(font);
                            fontStyles[key] = rowStyle;
                        }
                    }
                    foreach (KeyValuePair<int, WorksheetCell> c in r.Value.Cells.Items)
                    {
                        ICell cell = row.CreateCell(c.Key);
                        object v = c.Value.Value;
                        if (v == null || v is DBNull)
                            cell.SetCellType(CellType.Blank);
                        else if (v is DateTime)
                        {
                            cell.SetCellValue((DateTime)v);
                            cell.CellStyle = dateStyle;
                        }
                        else if (v is bool)
                            cell.SetCellValue((bool)v);
                        else if (v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint
                                 || v is long || v is ulong || v is float || v is double || v is decimal)
                            cell.SetCellValue(Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture));
                        else
                            cell.SetCellValue(v.ToString());
                        if (rowStyle != null)
                            cell.CellStyle = rowStyle;
                    }
                }
            }

            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                book.Write(fs);
            }
        }
    }
}
