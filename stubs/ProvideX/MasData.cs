// STAND-IN for the Sage 100 (MAS 90/200) data layer behind the ProvideX business objects: table
// metadata read from the MAS database (columns, primary key, named indexes), records, the host's
// value conventions (strings, yyyyMMdd dates, numbers) and parameterised SQL over System.Data.Odbc.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ProvideX
{
    /// <summary>
    /// Reads table metadata (columns, primary key, named indexes) from information_schema over an
    /// ODBC connection and caches each table found under its name in a lock-guarded static
    /// dictionary. That metadata drives parameterised SELECT, INSERT and UPDATE statements with
    /// backtick-quoted identifiers and ? placeholders. MasValue converts between the values callers
    /// pass in, the forms held in a Record (string, decimal, DateTime or null), and text with dates
    /// as yyyyMMdd. KeyString joins a record's key columns into one string padded to column
    /// lengths, and ParseKey splits such a string back into columns. Upsert counts the rows
    /// matching the primary key, then updates the non-key columns if any match and otherwise
    /// inserts every column.
    /// </summary>
    internal sealed class ColumnInfo
    {
        public string Name;
        public string DataType;
        public int Length;
        public object Default;

        public bool IsDate { get { return DataType == "date" || DataType == "datetime" || DataType == "timestamp"; } }
        public bool IsNumeric
        {
            get
            {
                switch (DataType)
                {
                    case "decimal": case "int": case "bigint": case "smallint": case "tinyint":
                    case "mediumint": case "double": case "float":
                        return true;
                }
                return false;
            }
        }
        public bool IsString { get { return !IsDate && !IsNumeric; } }
    }

    internal sealed class TableInfo
    {
        public string Name;
        public readonly List<ColumnInfo> Columns = new List<ColumnInfo>();
        public readonly Dictionary<string, ColumnInfo> ByName = new Dictionary<string, ColumnInfo>(StringComparer.OrdinalIgnoreCase);
        public readonly List<ColumnInfo> PrimaryKey = new List<ColumnInfo>();
        public readonly Dictionary<string, List<ColumnInfo>> Indexes = new Dictionary<string, List<ColumnInfo>>(StringComparer.OrdinalIgnoreCase);

        public ColumnInfo Find(string name)
        {
            ColumnInfo c;
            return name != null && ByName.TryGetValue(name, out c) ? c : null;
        }

        public bool IsKey(string name)
        {
            return PrimaryKey.Any(k => string.Equals(k.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>One row: column name to value (string, decimal, or DateTime / null for dates).</summary>
    internal sealed class Record : Dictionary<string, object>
    {
        public Record() : base(StringComparer.OrdinalIgnoreCase) { }

        public Record Clone()
        {
            Record r = new Record();
            foreach (KeyValuePair<string, object> kv in this)
                r[kv.Key] = kv.Value;
            return r;
        }

        public string S(string column)
        {
            object v;
            return TryGetValue(column, out v) ? MasValue.ToText(v) : string.Empty;
        }

        public decimal N(string column)
        {
            object v;
            return TryGetValue(column, out v) ? MasValue.ToDecimal(v) : 0m;
        }
    }

    internal static class MasValue
    {
        private static readonly string[] DateFormats =
        {
            "yyyyMMdd", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff",
            "MM/dd/yyyy", "M/d/yyyy", "MM/dd/yy", "M/d/yy", "MMddyyyy"
        };

        /// <summary>The host's string form of a value: dates as yyyyMMdd, numbers without trailing zeros.</summary>
        public static string ToText(object v)
        {
            if (v == null || v is DBNull)
                return string.Empty;
            if (v is DateTime)
                return ((DateTime)v).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            if (v is decimal || v is double || v is int || v is long)
                return Convert.ToString(ToNumber(v), CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public static decimal ToDecimal(object v)
        {
            if (v == null || v is DBNull || v is DateTime)
                return 0m;
            if (v is string)
            {
                decimal d;
                return decimal.TryParse(((string)v).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0m;
            }
            return Convert.ToDecimal(v, CultureInfo.InvariantCulture);
        }

        /// <summary>Numbers as the host's COM server returns them: boxed Int32 when integral, else double.</summary>
        public static object ToNumber(object v)
        {
            decimal d = ToDecimal(v);
            if (d == decimal.Truncate(d) && d >= int.MinValue && d <= int.MaxValue)
                return (int)d;
            return (double)d;
        }

        public static bool TryParseDate(string s, out DateTime date)
        {
            return DateTime.TryParseExact(s.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        /// <summary>
        /// Converts an incoming value to the column's storage form; null with a message when it does
        /// not fit the column.
        /// </summary>
        public static object ToColumn(ColumnInfo col, object value, out string error)
        {
            error = null;
            if (col.IsDate)
            {
                if (value is DateTime)
                    return ((DateTime)value).Date;
                string s = ToText(value);
                if (s.Trim().Length == 0)
                    return null;
                DateTime d;
                if (TryParseDate(s, out d))
                    return d.Date;
                error = string.Format("The date {0} is invalid for {1}.", s, col.Name);
                return null;
            }
            if (col.IsNumeric)
            {
                if (value == null || value is DBNull)
                    return 0m;
                if (value is string)
                {
                    decimal d;
                    string s = ((string)value).Trim();
                    if (s.Length == 0)
                        return 0m;
                    if (decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                        return d;
                    error = string.Format("The value {0} is not a valid number for {1}.", s, col.Name);
                    return null;
                }
                if (value is bool)
                    return (bool)value ? 1m : 0m;
                try { return System.Convert.ToDecimal(value, CultureInfo.InvariantCulture); }
                catch (Exception)
                {
                    error = string.Format("The value {0} is not a valid number for {1}.", value, col.Name);
                    return null;
                }
            }
            string text = value is bool ? ((bool)value ? "Y" : "N") : ToText(value);
            if (col.Length > 0 && text.Length > col.Length)
            {
                error = string.Format("The {0} value '{1}' exceeds the maximum length of {2}.", col.Name, text, col.Length);
                return null;
            }
            return text;
        }

        /// <summary>A value read from the database, in storage form.</summary>
        public static object FromDb(ColumnInfo col, object v)
        {
            if (col == null)
                return v is DBNull ? null : v;
            if (col.IsDate)
                return v == null || v is DBNull ? null : (object)((DateTime)v).Date;
            if (col.IsNumeric)
                return v == null || v is DBNull ? 0m : ToDecimal(v);
            return v == null || v is DBNull ? string.Empty : System.Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public static bool SameValue(object a, object b)
        {
            return string.Equals(ToText(a), ToText(b), StringComparison.Ordinal);
        }
    }

    /// <summary>Parameterised SQL and table metadata over one open ODBC connection.</summary>
    internal static class MasDb
    {
        private static readonly Dictionary<string, TableInfo> _tables = new Dictionary<string, TableInfo>(StringComparer.OrdinalIgnoreCase);

        public static string Q(string identifier)
        {
            return "`" + identifier.Replace("`", "``") + "`";
        }

        public static OdbcCommand Command(OdbcConnection cn, OdbcTransaction tx, string sql, params object[] args)
        {
            OdbcCommand cmd = cn.CreateCommand();
            cmd.CommandText = sql;
            if (tx != null)
                cmd.Transaction = tx;
            foreach (object a in args)
            {
                OdbcParameter p = cmd.CreateParameter();
                if (a == null)
                    p.Value = DBNull.Value;
                else if (a is DateTime)
                {
                    p.OdbcType = OdbcType.Date;
                    p.Value = a;
                }
                else if (a is decimal)
                {
                    p.OdbcType = OdbcType.Decimal;
                    p.Value = a;
                }
                else
                    p.Value = a;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        public static List<Record> Query(OdbcConnection cn, OdbcTransaction tx, TableInfo table, string sql, params object[] args)
        {
            List<Record> rows = new List<Record>();
            using (OdbcCommand cmd = Command(cn, tx, sql, args))
            using (OdbcDataReader rd = cmd.ExecuteReader())
            {
                while (rd.Read())
                {
                    Record r = new Record();
                    for (int i = 0; i < rd.FieldCount; i++)
                    {
                        string name = rd.GetName(i);
                        r[name] = MasValue.FromDb(table == null ? null : table.Find(name), rd.GetValue(i));
                    }
                    rows.Add(r);
                }
            }
            return rows;
        }

        public static object Scalar(OdbcConnection cn, OdbcTransaction tx, string sql, params object[] args)
        {
            using (OdbcCommand cmd = Command(cn, tx, sql, args))
            {
                object v = cmd.ExecuteScalar();
                return v is DBNull ? null : v;
            }
        }

        public static int Execute(OdbcConnection cn, OdbcTransaction tx, string sql, params object[] args)
        {
            using (OdbcCommand cmd = Command(cn, tx, sql, args))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>Columns, primary key and named indexes of a table; null when the table does not exist.</summary>
        public static TableInfo Table(OdbcConnection cn, string name)
        {
            lock (_tables)
            {
                TableInfo t;
                if (_tables.TryGetValue(name, out t))
                    return t;

                List<Record> cols = Query(cn, null, null,
                    "SELECT COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, COLUMN_DEFAULT FROM information_schema.COLUMNS " +
                    "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = ? ORDER BY ORDINAL_POSITION", name);
                if (cols.Count == 0)
                    return null;

                t = new TableInfo { Name = name };
                foreach (Record r in cols)
                {
                    ColumnInfo c = new ColumnInfo
                    {
                        Name = r.S("COLUMN_NAME"),
                        DataType = r.S("DATA_TYPE").ToLowerInvariant(),
                        Length = (int)r.N("CHARACTER_MAXIMUM_LENGTH")
                    };
                    c.Default = DefaultValue(c, r["COLUMN_DEFAULT"]);
                    t.Columns.Add(c);
                    t.ByName[c.Name] = c;
                }

                List<Record> idx = Query(cn, null, null,
                    "SELECT INDEX_NAME, COLUMN_NAME FROM information_schema.STATISTICS " +
                    "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = ? ORDER BY INDEX_NAME, SEQ_IN_INDEX", name);
                foreach (Record r in idx)
                {
                    string index = r.S("INDEX_NAME");
                    ColumnInfo c = t.Find(r.S("COLUMN_NAME"));
                    if (c == null)
                        continue;
                    if (index == "PRIMARY")
                        t.PrimaryKey.Add(c);
                    else
                    {
                        List<ColumnInfo> list;
                        if (!t.Indexes.TryGetValue(index, out list))
                            t.Indexes[index] = list = new List<ColumnInfo>();
                        list.Add(c);
                    }
                }
                t.Indexes["KPRIMARY"] = t.PrimaryKey;
                _tables[name] = t;
                return t;
            }
        }

        private static object DefaultValue(ColumnInfo c, object raw)
        {
            string s = raw == null || raw is DBNull ? null : raw.ToString();
            if (s == null || s.Equals("NULL", StringComparison.OrdinalIgnoreCase))
                return c.IsNumeric ? (object)0m : c.IsDate ? null : string.Empty;
            if (s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'')
                s = s.Substring(1, s.Length - 2).Replace("''", "'");
            if (c.IsNumeric)
                return MasValue.ToDecimal(s);
            if (c.IsDate)
                return null;
            return s;
        }

        /// <summary>A new record holding every column's default.</summary>
        public static Record NewRecord(TableInfo t)
        {
            Record r = new Record();
            foreach (ColumnInfo c in t.Columns)
                r[c.Name] = c.Default;
            return r;
        }

        public static string Where(IEnumerable<ColumnInfo> cols)
        {
            return string.Join(" AND ", cols.Select(c => Q(c.Name) + " = ?"));
        }

        public static object[] Values(Record r, IEnumerable<ColumnInfo> cols)
        {
            return cols.Select(c => r.ContainsKey(c.Name) ? r[c.Name] : c.Default).ToArray();
        }

        public static Record FindByKey(OdbcConnection cn, OdbcTransaction tx, TableInfo t, Record key)
        {
            List<Record> rows = Query(cn, tx, t, "SELECT * FROM " + Q(t.Name) + " WHERE " + Where(t.PrimaryKey), Values(key, t.PrimaryKey));
            return rows.Count > 0 ? rows[0] : null;
        }

        /// <summary>Inserts the record, or updates it when its primary key is already on file.</summary>
        public static void Upsert(OdbcConnection cn, OdbcTransaction tx, TableInfo t, Record r)
        {
            object n = Scalar(cn, tx, "SELECT COUNT(*) FROM " + Q(t.Name) + " WHERE " + Where(t.PrimaryKey), Values(r, t.PrimaryKey));
            if (MasValue.ToDecimal(n) > 0)
            {
                List<ColumnInfo> data = t.Columns.Where(c => !t.IsKey(c.Name)).ToList();
                if (data.Count == 0)
                    return;
                string sql = "UPDATE " + Q(t.Name) + " SET " + string.Join(", ", data.Select(c => Q(c.Name) + " = ?")) +
                             " WHERE " + Where(t.PrimaryKey);
                Execute(cn, tx, sql, Values(r, data).Concat(Values(r, t.PrimaryKey)).ToArray());
            }
            else
                Insert(cn, tx, t, r);
        }

        public static void Insert(OdbcConnection cn, OdbcTransaction tx, TableInfo t, Record r)
        {
            string sql = "INSERT INTO " + Q(t.Name) + " (" + string.Join(", ", t.Columns.Select(c => Q(c.Name))) + ") VALUES (" +
                         string.Join(", ", t.Columns.Select(c => "?")) + ")";
            Execute(cn, tx, sql, Values(r, t.Columns));
        }

        /// <summary>
        /// The host's key string: the values of the given columns joined, each but the last padded to
        /// its column length.
        /// </summary>
        public static string KeyString(Record r, IList<ColumnInfo> cols)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < cols.Count; i++)
            {
                string v = r.S(cols[i].Name);
                sb.Append(i < cols.Count - 1 && cols[i].Length > 0 ? v.PadRight(cols[i].Length) : v);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Splits a key string into the given columns by their lengths, the last taking the rest;
        /// columns the string does not reach take their defaults.
        /// </summary>
        public static Record ParseKey(string key, IList<ColumnInfo> cols)
        {
            Record r = new Record();
            int pos = 0;
            for (int i = 0; i < cols.Count; i++)
            {
                ColumnInfo c = cols[i];
                if (pos >= key.Length)
                {
                    r[c.Name] = c.Default;
                    continue;
                }
                int len = i == cols.Count - 1 || c.Length <= 0 ? key.Length - pos : Math.Min(c.Length, key.Length - pos);
                r[c.Name] = key.Substring(pos, len).TrimEnd();
                pos += len;
            }
            return r;
        }
    }
}
