/*
 * Static helpers grouped around four jobs: turning DataSet and DataTable changes into XML, parsing
 * and reshaping XML, converting strings and encodings, and reading application settings and paths.
 * The main chain is DataSetChangesToXml or DataSetChangesToCleanXml. For each table that
 * DataTableHasChanges reports, it asks the per-state method for its Modified, Added and Deleted
 * fragments. Each fragment is cut by a Get*ChangeTable method, wrapped in a DataSet named after
 * the row state, and serialized by the all-fields or clean writer. The fragments are then spliced
 * raw into one outer document. The class keeps no mutable state of its own; settings come from the
 * IntTcConfig singleton and from the appSettings section. The label-number helpers are meant to be
 * used together: IncrementUCC128 advances the parts, and GetUCC128 builds the code with its check
 * digit from those parts.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using Obdalia.Int.Pub.Common;
using Obdalia.Int.Pub.TcConfig;
using System.Text.RegularExpressions;
using System.Configuration;
using System.Security.Permissions;
using System.Security;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using Obdalia.Localizations.DateTimeConversions;
using MessageType = Obdalia.Int.Pub.Common.EnumPublic.MessageType;
using ErrorModule = Obdalia.Int.Pub.Common.EnumPublic.ErrorModule;
using SKU_Features = Obdalia.Int.Pub.Common.EnumPublic.SKU_Features;
using CallerContext = Obdalia.Int.Pub.Integration.Enumerations.CallerContext;
namespace Obdalia.Int.Pub.Utils
{
    /// <summary>
    /// Stateless by design: every member is static and the only fields are constants, so the
    /// methods can be called from any thread without setup, as long as the DataSets and XML nodes
    /// passed in are not shared.
    /// </summary>
    public static class Utils
    {
        #region Deprecated
        /// <summary>
        /// Passed as the Obsolete message on the methods below, so every caller of them gets a
        /// build warning carrying this text; the methods still run normally.
        /// </summary>
        private const String DEPRECATED_MSG1 = "\nThis method is not actually being deprecated, but this message is being displayed as a reminder that\nif the referencing code is derived from the BSPBasePlugIn class then the equivalent code should be moved\ninto the class so that the Obdalia.Int.Pub.Utils namespace is no longer referenced.";
        #endregion
        #region Constants
        /// <summary>
        /// Element names used only by CreateEnvironmentPropertiesXmlDoc to build its
        /// Properties/Property/PropertyName/MachineName tree.
        /// </summary>
        private const string XML_NODE_PROPERTIES = "Properties";
        private const string XML_NODE_PROPERTY = "Property";
        private const string XML_NODE_PROPERTY_NAME = "PropertyName";
        private const string XML_NODE_MACHINE_NAME = "MachineName";
        /// <summary>
        /// Attribute names looked up by the customer-profile readers: ID holds the feature name and
        /// Qty holds its integer quantity.
        /// </summary>
        private const string PROFILE_ID = "ID";
        private const string PROFILE_QTY = "Qty";
        /// <summary>
        /// Messages for the two failure points in SetupDTSservice, used when the service controller
        /// can't be created and when starting the service fails.
        /// </summary>
        private const string ERROR_DTS_NOT_FOUND = "Unable to find windows service 'Distributed Transaction Coordinator' on the Server machine.  Please consult the Installation Instructions for setting up this service.";
        private const string ERROR_DTS_START = "Unable to start windows service 'Distributed Transaction Coordinator' on the Server machine.  Please consult the Installation Instructions for setting up this service.";
        /// <summary>
        /// Format strings for IsSafeToGetRowsFromDatatable; the first takes the table name, the
        /// second takes the DataSet name and then the table name.
        /// </summary>
        private const string ERROR_DATATABLE_ZERO_ROWS = "DataTable: '{0}' has 0 rows in it.";
        private const string ERROR_DATASET_DOES_NOT_CONTAIN_DATATABLE = "DataSet: '{0}' does not contain DataTable: '{1}'.";
      
            #endregion
        public static void AddStatusToDS(DataSet ds, MessageType messageType, string sMessage)
        {


        }
        /// <summary>
        /// All PropertyName and MachineName pairs are appended to one shared Property element
        /// created before the loop, so the result always has a single Property child, holding 2n
        /// elements for n properties.
        /// </summary>
        public static XmlDocument CreateEnvironmentPropertiesXmlDoc(IEnumerable<EnvironmentProperty> environmentProperties)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode parentNode = xmlDoc.CreateNode(XmlNodeType.Element, XML_NODE_PROPERTIES, String.Empty);
            XmlNode childNode = xmlDoc.CreateNode(XmlNodeType.Element, XML_NODE_PROPERTY, String.Empty);
            foreach (EnvironmentProperty environmentProperty in environmentProperties)
            {
                XmlNode propertyNameNode = xmlDoc.CreateNode(XmlNodeType.Element, XML_NODE_PROPERTY_NAME, String.Empty);
                // InnerXml parses the name as markup, so a name containing '<' or '&' is read as
                // XML rather than as literal text.
                propertyNameNode.InnerXml = environmentProperty.EnvironmentPropertyName;
                childNode.AppendChild(propertyNameNode);
                XmlNode machineNameNode = xmlDoc.CreateNode(XmlNodeType.Element, XML_NODE_MACHINE_NAME, String.Empty);
                // When UseMachineName is false the element is still written, but it is left empty.
                machineNameNode.InnerXml = environmentProperty.UseMachineName ? Environment.MachineName : String.Empty;
                childNode.AppendChild(machineNameNode);
            }
            parentNode.AppendChild(childNode);
            xmlDoc.AppendChild(parentNode);
            return xmlDoc;
        }
        /// <summary>
        /// Adds one to a digit string while keeping its width and any leading zeros. The method
        /// works right to left: each '9' becomes '0' with a carry, and the first other digit is
        /// bumped. For example "0129" becomes "0130".
        /// </summary>
        public static string IncrementDocNum(string sDocNum)
        {
            // A null or empty input is treated as "0", so the first call returns "1".
            sDocNum = String.IsNullOrEmpty(sDocNum) ? "0" : sDocNum;
            StringBuilder docNum = new StringBuilder(sDocNum);
            bool bIncremented = false;
            int iOffSet = docNum.Length - 1;
            while (iOffSet > -1 && !bIncremented)
            {
                char cNumChar = docNum[iOffSet];
                if (cNumChar.Equals('9'))
                {
                    cNumChar = '0';
                    docNum[iOffSet] = cNumChar;
                    // The carry has reached the leftmost character. A '0' is prepended and the
                    // offset is set to 1; the decrement below moves it to 0, so the next pass
                    // turns that new '0' into '1'. For example "99" becomes "000", and then "100".
                    if (iOffSet == 0)
                    {
                        iOffSet = 1;
                        docNum = new StringBuilder("0" + docNum);
                    }
                }
                else
                {
                    int value;
                    // Characters that are not digits fail TryParse and are stepped over without
                    // changing them, so the carry moves past them.
                    if (Int32.TryParse(cNumChar.ToString(), out value) && value > -1)
                    {
                        // value is at most 8 here because '9' is handled above, so value + 1 is
                        // always a single digit.
                        docNum[iOffSet] = (value + 1).ToString()[0];
                        bIncremented = true;
                    }
                }
                iOffSet--;
            }
            if (iOffSet == -1 && !bIncremented) // all 9's so a '1' needs inserted as the first char
                docNum = new StringBuilder("1" + docNum);
            return docNum.ToString();
        }
        public static string QuotedStr(string sValue)
        {
            return QuotedStr(sValue, "'");
        }
        /// <summary>
        /// Escapes sQuote by doubling it and then wraps the result in sQuote. For example, it's
        /// with a single quote becomes 'it''s'. The comparison is per character, so sQuote is
        /// expected to be one character long, and sValue must not be null.
        /// </summary>
        public static string QuotedStr(string sValue, string sQuote)
        {
            // Go backwards. If you go forwards you need to leave 
            // an extra space at the beginning of the temp string 
            // and then eventually trim the result
            for (int i = sValue.Length - 1; i >= 0; i--)
            {
                if (sValue.Substring(i, 1) == sQuote)
                {
                    // Insert places a copy in front of the quote just found. Because the loop
                    // moves to lower indexes, the newly inserted quote is never visited again.
                    sValue = sValue.Insert(i, sQuote);
                }
            }


            return sQuote + sValue + sQuote;
        }

        /// <summary>
        /// Every character of sDelimeter is its own separator, so ",;" splits on commas and on
        /// semicolons. "a,b;c" with index 2 gives "c". Adjacent delimiters produce empty entries,
        /// and those still count toward the index.
        /// </summary>
        public static string GetDelimitedStringData(string sSearchStr,
                                                            string sDelimeter,
                                                            int iIndex)
        {
            char[] cSplitter = sDelimeter.ToCharArray();
            string[] sArrSplitStr = null;

            //SPlit the string and get each string data into array
            sArrSplitStr = sSearchStr.Split(cSplitter);

            //if index greater than array size , return ""
            if (sArrSplitStr.Length >= (iIndex + 1))
                return sArrSplitStr[iIndex];
            else
                return "";
        }

      
        /// <summary>
        /// Null and empty strings are returned as they are. Otherwise the string is cut to at most
        /// iMaxLength characters, so "abcdef" with 4 gives "abcd" and strings that are already
        /// short are untouched.
        /// </summary>
        public static string TruncateString(string sValue, int iMaxLength)
        {
            return String.IsNullOrEmpty(sValue) ? sValue : sValue.Substring(0, Math.Min(sValue.Length,iMaxLength));
        }
        public static Int32 ValidateEmailAddressList(String sTextToParse, out String sBadEmailAddress, params char[] cDelimiter)
        {
                Int32 iOffset = 0;
                sBadEmailAddress = String.Empty;
            try
            {
                // Split does not trim, so a space after a delimiter becomes part of the next
                // address, and that address then fails the pattern.
                string[] sEmailAddresses = sTextToParse.Split(cDelimiter); 
                foreach (string s in sEmailAddresses)
                {
                    iOffset++;
                    sBadEmailAddress = s;
                    if (!IsValidEmail(s))
                    {
                        return iOffset;
                    }
                }
                sBadEmailAddress = String.Empty;
                return 0;

            }
            catch 
            {
                return iOffset;
            }
        }
        public static Boolean IsValidEmail(String sInputEmail)
        {
            Boolean bIsValidEmailAddress = false;

            try
            {
                Regex regex = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                      @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                      @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");

                if (regex.IsMatch(sInputEmail))
                    bIsValidEmailAddress = true;

            }
            catch
            {
                bIsValidEmailAddress = false;
            }

            return bIsValidEmailAddress;
        }

        /// <summary>
        /// Returns true as soon as one row in Rows is Added, Modified or Deleted. Rows that were
        /// never added to the table are not in Rows, so they are not seen.
        /// </summary>
        public static Boolean DataTableHasChanges(DataTable inputDT)
        {
            Boolean bChanged = false;

            foreach (DataRow dr in inputDT.Rows)
            {
                if (dr.RowState != DataRowState.Unchanged)
                {
                    bChanged = true;
                    break;
                }
            }
            return bChanged;
        }
        /// <summary>
        /// Returns the names of the columns that are not part of PrimaryKey, in column order. If
        /// the table has no primary key, the inner loop never runs and every column is returned.
        /// </summary>
        public static ArrayList NonKeyColumns(DataTable inputDT)
        {
            ArrayList columns = new ArrayList();
            Boolean isKey = false;

            foreach (DataColumn dc in inputDT.Columns)
            {

                // isKey is set again for each column by this loop, so a key match on one column
                // does not carry over to the next.
                foreach (DataColumn pc in inputDT.PrimaryKey)
                {
                    if (dc.ColumnName == pc.ColumnName)
                    {
                        isKey = true;
                        break;
                    }
                    else
                        isKey = false;

                }
                if (!isKey)
                {
                    columns.Add(dc.ColumnName);
                    isKey = false;
                }
            }
            return columns;
        }
        /// <summary>
        /// The returned element belongs to an XmlDataDocument that stays tied to inputDS, so its
        /// content follows the DataSet's own XML mapping rather than the hand-written format used
        /// below.
        /// </summary>
        public static System.Xml.XmlNode DataSetToXmlNode(DataSet inputDS)
        {
            XmlDataDocument xmlDS = new XmlDataDocument(inputDS);
            return xmlDS.DocumentElement;
        }
        /// <summary>
        /// Writes every column of every row, deleted rows included, as
        /// &lt;TableName&gt;&lt;Column&gt;value&lt;/Column&gt;...&lt;/TableName&gt; under a root
        /// named after the DataSet. The text is written to a memory stream and then loaded back, so
        /// the caller receives an ordinary XmlDocument element.
        /// </summary>
        public static System.Xml.XmlNode DataSetAllFieldsToXmlNode(DataSet inputDS)
        {
            XmlDocument xd = new XmlDocument();
            MemoryStream ms = new MemoryStream();
            XmlTextWriter xtw = new XmlTextWriter(ms, System.Text.Encoding.UTF8);

            xtw.WriteStartDocument();
            xtw.Formatting = System.Xml.Formatting.Indented;

            xtw.WriteStartElement(inputDS.DataSetName);

            foreach (DataTable dt in inputDS.Tables)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    xtw.WriteStartElement(dt.TableName);
                    foreach (DataColumn dc in dt.Columns)
                    {
                        DataRowVersion drv = DataRowVersion.Current;
                        // The Current version of a deleted row can't be read, so deleted rows are
                        // read from their Original values instead.
                        if (dr.RowState == DataRowState.Deleted) drv = DataRowVersion.Original;
                        // DateTime values use the "s" pattern (yyyy-MM-ddTHH:mm:ss), which does
                        // not depend on culture. Other values use ToString, so a DBNull becomes an
                        // empty element and numbers follow the current culture.
                        if (dc.DataType == Type.GetType("System.DateTime") && !dr.IsNull(dc, drv))
                        {
                            xtw.WriteElementString(dc.ColumnName, ((DateTime)dr[dc, drv]).ToString("s"));
                        }
                        else
                        {
                            xtw.WriteElementString(dc.ColumnName, dr[dc, drv].ToString());
                        }
                    }

                    xtw.WriteEndElement();
                }
            }

            xtw.WriteEndElement();
            // The writer must be flushed and the stream rewound before Load; without those two
            // steps Load would read an empty or partial stream.
            xtw.Flush();
            ms.Position = 0;
            xd.Load(ms);

            return xd.DocumentElement;
        }
        /// <summary>
        /// Like DataSetAllFieldsToXmlNode, except that for rows that are not deleted, columns whose
        /// value is null or renders as an empty string are left out. Deleted rows are written, with
        /// all their original fields, only when bGetDeletedRows is true.
        /// </summary>
        public static System.Xml.XmlNode CleanDataSetToXmlNode(DataSet inputDS, bool bGetDeletedRows)
        {
            XmlDocument xd = new XmlDocument();
            MemoryStream ms = new MemoryStream();
            XmlTextWriter xtw = new XmlTextWriter(ms, System.Text.Encoding.UTF8);

            xtw.WriteStartDocument();
            xtw.Formatting = System.Xml.Formatting.Indented;

            xtw.WriteStartElement(inputDS.DataSetName);

            foreach (DataTable dt in inputDS.Tables)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr.RowState != DataRowState.Deleted)
                    {
                        xtw.WriteStartElement(dt.TableName);
                        foreach (DataColumn dc in dt.Columns)
                        {
                            // A DBNull value renders as "", so this test drops both nulls and
                            // empty strings; a row with no values left is written as an empty
                            // element.
                            if (dr[dc] != null && dr[dc].ToString() != string.Empty)
                            {
                                if (dc.DataType == Type.GetType("System.DateTime"))
                                {
                                    xtw.WriteElementString(dc.ColumnName, ((DateTime)dr[dc]).ToString("s"));
                                }
                                else
                                {
                                    xtw.WriteElementString(dc.ColumnName, dr[dc].ToString());
                                }
                            }
                        }
                        xtw.WriteEndElement();
                    }
                    else
                    {
                        if (bGetDeletedRows)
                        {
                            xtw.WriteStartElement(dt.TableName);
                            foreach (DataColumn dc in dt.Columns)
                            {
                                DataRowVersion drv = DataRowVersion.Current;
                                if (dr.RowState == DataRowState.Deleted) drv = DataRowVersion.Original;
                                if (dc.DataType == Type.GetType("System.DateTime") && !dr.IsNull(dc, drv))
                                {
                                    xtw.WriteElementString(dc.ColumnName, ((DateTime)dr[dc, drv]).ToString("s"));
                                }
                                else
                                {
                                    xtw.WriteElementString(dc.ColumnName, dr[dc, drv].ToString());
                                }
                            }
                            xtw.WriteEndElement();
                        }
                    }
                }
            }

            xtw.WriteEndElement();
            xtw.Flush();
            ms.Position = 0;
            xd.Load(ms);

            return xd.DocumentElement;
        }


        /// <summary>
        /// Returns a copy of the rows whose state is Deleted, or null when there are none. When
        /// bDeleteKeyOnly is true and the table has a primary key, the copy is cut down to the key
        /// columns only.
        /// </summary>
        public static DataTable GetDeleteChangeTable(DataTable inputDT, Boolean bDeleteKeyOnly)
        {
            ArrayList alNonKeys;
            DataTable dtDelete = null;
            DataView dvDelete = new DataView(inputDT, null, null, DataViewRowState.Deleted);

            // ToTable gives a new, detached table that keeps the source table name, so it can
            // later be added to another DataSet.
            if (dvDelete.Count > 0) dtDelete = dvDelete.ToTable();
            if (bDeleteKeyOnly && inputDT.PrimaryKey.Length > 0 && dtDelete != null)
            {
                alNonKeys = NonKeyColumns(inputDT);
                foreach (string sColumnName in alNonKeys) dtDelete.Columns.Remove(sColumnName);
            }

            return dtDelete;
        }


        /// <summary>
        /// Returns a copy of the Added rows with every primary-key column removed, or null when no
        /// rows were added. If the table has no key, all columns are kept.
        /// </summary>
        public static DataTable GetAddChangeTable(DataTable inputDT)
        {
            DataTable dtAdd = null;
            ArrayList alKeys = new ArrayList();
            DataView dvAdd = new DataView(inputDT, null, null, DataViewRowState.Added);
            if (dvAdd.Count > 0) dtAdd = dvAdd.ToTable();

            if (inputDT.PrimaryKey.Length > 0 && dtAdd != null)
            {
                foreach (DataColumn dc in inputDT.PrimaryKey) alKeys.Add(dc.ColumnName);
                foreach (string s in alKeys) dtAdd.Columns.Remove(s);
            }

            return dtAdd;
        }


        /// <summary>
        /// Returns a copy of the Modified rows showing their current values and all columns, or
        /// null when none were modified. The original values are not included.
        /// </summary>
        public static DataTable GetModifiedChangeTable(DataTable inputDT)
        {
            DataTable dtModifiedCurrent = null;
            DataView dvModifiedCurrent = new DataView(inputDT, null, null, DataViewRowState.ModifiedCurrent);

            if (dvModifiedCurrent.Count > 0) dtModifiedCurrent = dvModifiedCurrent.ToTable();

            return dtModifiedCurrent;
        }
        /// <summary>
        /// Turns one kind of change into XML whose root is named after rowState, for example
        /// &lt;Added&gt;&lt;Orders&gt;...&lt;/Orders&gt;&lt;/Added&gt;. Deleted and Added pick
        /// their own extractors; any other state, Unchanged included, is treated as Modified.
        /// Returns null when there are no such rows.
        /// </summary>
        public static System.Xml.XmlNode DataTableChangesToXml (DataTable inputDT, DataRowState rowState, Boolean bIncludeDeleteKeysOnly, Boolean bIncludeNullFields)
        {
            DataTable dtTemp;
            DataSet dsTemp = new DataSet(rowState.ToString());

            if (rowState == DataRowState.Deleted)
                dtTemp = GetDeleteChangeTable(inputDT, bIncludeDeleteKeysOnly);
            else if (rowState == DataRowState.Added)
                dtTemp = GetAddChangeTable(inputDT);
            else
                dtTemp = GetModifiedChangeTable(inputDT);

            if (dtTemp != null)
            {
                dsTemp.Tables.Add(dtTemp);
                // With bIncludeNullFields every column is written. Otherwise the clean writer
                // drops empty fields, and it includes deleted rows only when rowState is Deleted.
                if (bIncludeNullFields)
                    return DataSetAllFieldsToXmlNode(dsTemp);
                else
                {
                    Boolean bIncludeDeletedRows = false;
                    if (rowState == DataRowState.Deleted)
                        bIncludeDeletedRows = true;
                    return CleanDataSetToXmlNode(dsTemp, bIncludeDeletedRows);
                }
            }
            else
                return null;
        }
        /// <summary>
        /// Returns null when the DataSet has no changes. Otherwise the result looks like
        /// &lt;DataSetName&gt;&lt;Table&gt;&lt;Modified&gt;...&lt;/Modified&gt;&lt;Added&gt;...&lt;/Added&gt;&lt;Deleted&gt;...&lt;/Deleted&gt;&lt;/Table&gt;...&lt;/DataSetName&gt;.
        /// Only tables with changes appear, and a state section is left out when that state has no
        /// rows.
        /// </summary>
        public static System.Xml.XmlNode DataSetChangesToXml(DataSet inputDS, Boolean bIncludeDeleteKeysOnly, Boolean bIncludeNullFields)
        {
            if (!inputDS.HasChanges())
                return null;
            else
            {
                XmlDocument xd = new XmlDocument();
                MemoryStream ms = new MemoryStream();
                XmlTextWriter xtw = new XmlTextWriter(ms, System.Text.Encoding.UTF8);

                xtw.WriteStartDocument();
                xtw.Formatting = System.Xml.Formatting.Indented;
                xtw.WriteStartElement(inputDS.DataSetName);

                for (int i = 0; i < inputDS.Tables.Count; i++)
                {
                    DataTable dt = inputDS.Tables[i];
                    if (DataTableHasChanges(dt))
                    {
                        xtw.WriteStartElement(dt.TableName);
                        XmlNode xn;
                        xn = DataTableChangesToXml(dt, DataRowState.Modified, bIncludeDeleteKeysOnly, bIncludeNullFields);
                        // WriteRaw inserts the fragment's markup as it is. The fragment comes from
                        // a DocumentElement, so its OuterXml carries no XML declaration that could
                        // break the outer document.
                        if (xn != null) xtw.WriteRaw(xn.OuterXml);
                        xn = DataTableChangesToXml(dt, DataRowState.Added, bIncludeDeleteKeysOnly, bIncludeNullFields);
                        if (xn != null) xtw.WriteRaw(xn.OuterXml);
                        xn = DataTableChangesToXml(dt, DataRowState.Deleted, bIncludeDeleteKeysOnly, bIncludeNullFields);
                        if (xn != null) xtw.WriteRaw(xn.OuterXml);
                        xtw.WriteEndElement();
                    }
                }

                xtw.WriteEndElement();
                xtw.Flush();
                ms.Position = 0;
                xd.Load(ms);
                return xd.DocumentElement;
            }
        }
        /// <summary>
        /// Same layout as DataSetChangesToXml, but every section uses the clean writer, which
        /// leaves out empty fields.
        /// </summary>
        public static System.Xml.XmlNode DataSetChangesToCleanXml(DataSet inputDS, Boolean bIncludeDeleteKeysOnly)
        {
            if (!inputDS.HasChanges())
                return null;
            else
            {
                XmlDocument xd = new XmlDocument();
                MemoryStream ms = new MemoryStream();
                XmlTextWriter xtw = new XmlTextWriter(ms, System.Text.Encoding.UTF8);

                xtw.WriteStartDocument();
                xtw.Formatting = System.Xml.Formatting.Indented;
                xtw.WriteStartElement(inputDS.DataSetName);

                for (int i = 0; i < inputDS.Tables.Count; i++)
                {
                    DataTable dt = inputDS.Tables[i];
                    if (DataTableHasChanges(dt))
                    {
                        xtw.WriteStartElement(dt.TableName);
                        XmlNode xn;
                        xn = DataTableChangesToCleanXml(dt, DataRowState.Modified, bIncludeDeleteKeysOnly);
                        if (xn != null) xtw.WriteRaw(xn.OuterXml);
                        xn = DataTableChangesToCleanXml(dt, DataRowState.Added, bIncludeDeleteKeysOnly);
                        if (xn != null) xtw.WriteRaw(xn.OuterXml);
                        xn = DataTableChangesToCleanXml(dt, DataRowState.Deleted, bIncludeDeleteKeysOnly);
                        if (xn != null) xtw.WriteRaw(xn.OuterXml);
                        xtw.WriteEndElement();
                    }
                }

                xtw.WriteEndElement();
                xtw.Flush();
                ms.Position = 0;
                xd.Load(ms);
                return xd.DocumentElement;
            }
        }
        /// <summary>
        /// Like DataTableChangesToXml with bIncludeNullFields false, except that deleted rows are
        /// always allowed through to the writer.
        /// </summary>
        public static System.Xml.XmlNode DataTableChangesToCleanXml(DataTable inputDT, DataRowState rowState, Boolean bIncludeDeleteKeysOnly)
        {
            DataTable dtTemp;
            DataSet dsTemp = new DataSet(rowState.ToString());

            if (rowState == DataRowState.Deleted)
                dtTemp = GetDeleteChangeTable(inputDT, bIncludeDeleteKeysOnly);
            else if (rowState == DataRowState.Added)
                dtTemp = GetAddChangeTable(inputDT);
            else
                dtTemp = GetModifiedChangeTable(inputDT);

            if (dtTemp != null)
            {
                dsTemp.Tables.Add(dtTemp);
                return CleanDataSetToXmlNode(dsTemp, true);
            }
            else
                return null;
        }
        /// <summary>
        /// Returns a new table holding one row for each distinct combination of the named fields,
        /// sorted by those fields. Rows (A,1),(A,1),(B,2) give (A,1),(B,2). A missing field name
        /// makes the column lookup return null, and the call then fails.
        /// </summary>
        public static DataTable SelectDistinct(DataTable SourceTable, params string[] FieldNames)
        {
            if (FieldNames == null || FieldNames.Length == 0)
                throw new ArgumentNullException("FieldNames");

            object[] lastValues;
            DataTable newTable;

            lastValues = new object[FieldNames.Length];
            newTable = new DataTable();
            foreach (string fieldName in FieldNames)
                newTable.Columns.Add(fieldName, SourceTable.Columns[fieldName].DataType);

            // Sorting first puts equal combinations next to each other, so comparing each row with
            // the previous one is enough to find duplicates.
            foreach (DataRow row in SourceTable.Select("", string.Join(", ", FieldNames)))
            {
                // lastValues starts as all nulls, which fieldValuesAreEqual treats as different,
                // so the first sorted row is always copied.
                if (!fieldValuesAreEqual(lastValues, row, FieldNames))
                {
                    newTable.Rows.Add(createRowClone(row, newTable.NewRow(), FieldNames));
                    setLastValues(lastValues, row, FieldNames);
                }
            }

            return newTable;
        }
        /// <summary>
        /// Moves the named tables from dsSource into a new DataSet and returns it; dsSource loses
        /// those tables. Names that don't match a table are ignored. The schema comes from Clone
        /// and the rows from Merge.
        /// </summary>
        public static DataSet SplitDataSet(DataSet dsSource, List<String> lstTablesToMove)
        {
            

            List<string> saTablesToRemove = new List<string>();
            DataSet dsTableDestination = dsSource.Clone();
            foreach (DataTable dtTem in dsTableDestination.Tables)
            {
                // Removals are collected first and done after the loop, because removing from
                // Tables while it is being enumerated makes the foreach throw.
                if (!lstTablesToMove.Contains(dtTem.TableName))
                {
                    saTablesToRemove.Add(dtTem.TableName);

                }
            }
            //Remove undesired Tables from the cloned DataSet structure
            for (int iTab = 0; iTab < saTablesToRemove.Count; iTab++)
            {
                dsTableDestination.Tables.Remove(saTablesToRemove[iTab]);
            }
            //Merge the exising rows from the desired Tables based on the 
            //actual source DataSEt containing all the tables to the cloned tables
            foreach (DataTable dtTable in dsTableDestination.Tables)
            {
                // Merge copies the rows together with their row states, so pending changes in the
                // moved tables are kept.
                dtTable.Merge(dsSource.Tables[dtTable.TableName]);
                dsSource.Tables.Remove(dtTable.TableName);

            }
            return dsTableDestination;
        }
        /// <summary>
        /// Removes every table that has zero rows. Names are gathered first so that Tables is not
        /// changed while it is being enumerated.
        /// </summary>
        public static void RemoveEmptyDataTables(DataSet ds)
        {
            List<String> lstEmptyTables = new List<string>();
            foreach (DataTable dt in ds.Tables)
            {
                if (dt.Rows.Count == 0)
                    lstEmptyTables.Add(dt.TableName);
            }

            for (int iTab = 0; iTab < lstEmptyTables.Count; iTab++)
            {
                ds.Tables.Remove(lstEmptyTables[iTab]);
            }
        }
        
        /// <summary>
        /// Optionally empties ds, then loads node with InferSchema, which adds any tables and
        /// columns the XML needs. AcceptChanges marks the loaded rows Unchanged, so the
        /// change-to-XML methods report only edits made after the load.
        /// </summary>
        public static void XmlToDataSet(XmlNode node, DataSet ds, Boolean bClearDataSet)
        {
            if (bClearDataSet)
                ds.Clear();

            XmlNodeReader xnr = new XmlNodeReader(node);
            ds.ReadXml(xnr, System.Data.XmlReadMode.InferSchema);

            ds.AcceptChanges();
        }
        /// <summary>
        /// Same as XmlToDataSet for one table, but without InferSchema; the rows are again marked
        /// Unchanged after loading.
        /// </summary>
        public static void XmlToDataTable(XmlNode node, DataTable dt, Boolean bClearDataTable)
        {
            if (bClearDataTable)
                dt.Clear();

            XmlNodeReader xnr = new XmlNodeReader(node);
            dt.ReadXml(xnr);

            dt.AcceptChanges();
        }

        /// <summary>
        /// This method is used to copy data from source row to target row.  This method first checks if there
        /// is a column mapping for the source column.  If not mapping exists, a check is done for a direct match
        /// </summary>
        /// <param name="sourceRow"></param>
        /// <param name="destRow"></param>
        /// <param name="MappedColumns"></param>
        public static void CopyRow(DataRow sourceRow, DataRow destRow, NameValueCollection MappedColumns, Boolean bCopyMappedColumnsOnly)
        {
            // For each source column, a mapping lookup is tried first: NameValueCollection.Get
            // returns null when there is no entry. With no mapping, the value goes to a
            // destination column of the same name, unless bCopyMappedColumnsOnly is true.
            // Destination columns that don't exist are skipped.
            string destColName = string.Empty;
            foreach (DataColumn sourceColumn in sourceRow.Table.Columns)
            {
                destColName = MappedColumns.Get(sourceColumn.ColumnName);
                if (string.IsNullOrEmpty(destColName))
                {
                    if (destRow.Table.Columns.Contains(sourceColumn.ColumnName) && bCopyMappedColumnsOnly==false)
                    {
                        // MaxLength is -1 when there is no limit. When a limit is set and the text
                        // is longer, only the first MaxLength characters are stored, so
                        // "Warehouse" into a column with MaxLength 5 becomes "Wareh".
                        if (destRow.Table.Columns[sourceColumn.ColumnName].MaxLength > -1 && sourceRow[sourceColumn.ColumnName].ToString().Length > destRow.Table.Columns[sourceColumn.ColumnName].MaxLength)
                        {
                            destRow[sourceColumn.ColumnName] = sourceRow[sourceColumn.ColumnName].ToString().Substring(0, destRow.Table.Columns[sourceColumn.ColumnName].MaxLength);
                        }
                        else
                            destRow[sourceColumn.ColumnName] = sourceRow[sourceColumn.ColumnName];
                    }
                }
                else
                {
                    if (destRow.Table.Columns.Contains(destColName))
                    {
                        if (destRow.Table.Columns[destColName].MaxLength > -1 && sourceRow[sourceColumn.ColumnName].ToString().Length > destRow.Table.Columns[destColName].MaxLength)
                        {
                            destRow[destColName] = sourceRow[sourceColumn.ColumnName].ToString().Substring(0, destRow.Table.Columns[destColName].MaxLength);
                        }
                        else
                            destRow[destColName] = sourceRow[sourceColumn.ColumnName];
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to copy Empty data from source row to target row.  This method first checks if there
        /// is a column mapping for the source column.  If not mapping exists, a check is done for a direct match
        /// </summary>
        /// <param name="sourceRow"></param>
        /// <param name="destRow"></param>
        /// <param name="MappedColumns"></param>
        public static void EmptyRow(DataRow sourceRow, DataRow destRow, NameValueCollection MappedColumns, Boolean bEmpyMappedColumnsOnly)
        {
            // Chooses destination columns by the same mapping rules as CopyRow and writes an empty
            // string into each one; the source values are never read.
            string destColName = string.Empty;
            foreach (DataColumn sourceColumn in sourceRow.Table.Columns)
            {
                destColName = MappedColumns.Get(sourceColumn.ColumnName);
                if (string.IsNullOrEmpty(destColName))
                {
                    if (destRow.Table.Columns.Contains(sourceColumn.ColumnName) && bEmpyMappedColumnsOnly==false)
                    {
                        destRow[sourceColumn.ColumnName] = "";
                    }
                }
                else
                {
                    if (destRow.Table.Columns.Contains(destColName))
                    {
                        destRow[destColName] = "";
                    }
                }
            }
        }


        /// <summary>
        /// This method will check if a row table has a column with a null value
        /// </summary>
        /// <param name="dtRow"></param>
        /// <param name="sColumnName"></param>
        /// <returns></returns>
        public static Boolean IsDataColumnNull(DataRow dtRow, string sColumnName)
        {
            // A column that does not exist is reported the same as a DBNull value, so callers
            // can't tell the two apart.
            if (!dtRow.Table.Columns.Contains(sColumnName))
            {
                
                return true;
            }
            else if (dtRow.IsNull(sColumnName))
                return true;
            else
                return false;

        }


        /// <summary>
        /// This method will set the mappingtype of the dataset columns
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="mappingType"></param>
        public static void SetDataColumnMapping(DataTable dt, System.Data.MappingType mappingType)
        {
            // A null table is ignored. Setting the mapping on every column changes how ReadXml and
            // WriteXml treat them; for example Attribute writes them as XML attributes and Hidden
            // leaves them out.
            if (dt == null) return;
            foreach (DataColumn dc in dt.Columns)
            {
                dc.ColumnMapping =  mappingType;
            }
        }

        /// <summary>
        /// Linear scan that compares the text form of the search column, so DBNull matches an empty
        /// sSearchValue and numbers compare by their culture formatting. Returns the first match's
        /// return-column value, or null when nothing matches.
        /// </summary>
        public static object DataTableFind(DataTable tbl, string sSearchColumnKey, string sSearchValue, string sReturnColumnKey)
        {
            foreach (DataRow dr in tbl.Rows)
            {
                if (dr[sSearchColumnKey].ToString() == sSearchValue)
                    return dr[sReturnColumnKey];
            }
            return null;
        }
        public static string Base64StringToString(string Base64Data)
        {
            // The decoded bytes are read as ASCII, so any byte above 127 comes back as '?'. A
            // round trip with StringToBase64String keeps only 7-bit text.
            Byte[] b64d = Convert.FromBase64String(Base64Data);

            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetString(b64d);

        }

        public static string StringToBase64String(string StringData)
        {
            // Characters outside 7-bit ASCII are encoded as '?' before Base64, so "é" can't be
            // recovered.
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            Byte[] sd = encoding.GetBytes(StringData);
            return Convert.ToBase64String(sd);
        }

        private static string isoBase64StringToString(string isoString)
        {
            Byte[] b64d = Convert.FromBase64String(isoString);

            // ISO-8859-1 maps each byte to exactly one character, so every byte value 0-255
            // survives the decode.
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");
            String str = encoding.GetString(b64d);

            return str;
        }
        public static string StringToUTF8Base64String(string StringData)
        {
            // UTF8 GetBytes writes no byte order mark, so "é" becomes its two UTF-8 bytes and the
            // Base64 text is 4 characters.
            System.Text.Encoding encoding = System.Text.Encoding.UTF8;
            Byte[] sd = encoding.GetBytes(StringData);
            return Convert.ToBase64String(sd);
        }
        
        /// <summary>
        /// sDataType must be an assembly-qualified or core type name such as "System.Int32",
        /// because Type.GetType resolves it. iMaxlength is applied only when the name is exactly
        /// "System.String"; other types keep no length limit.
        /// </summary>
        public static void AddColumnToTable(DataTable table
                   , String sDataType
                   , String sCaption
                   , String sColumnName
                   , int iMaxlength
                   )
        {
            DataColumn col = new DataColumn();

            col.DataType = System.Type.GetType(sDataType);
            col.Caption = sCaption;
            col.ColumnName = sColumnName;
            if (sDataType == "System.String")
                col.MaxLength = iMaxlength;

            table.Columns.Add(col);
        }
        /// <summary>
        /// Makes sure the distributed transaction service named in config is running. Failure to
        /// create the controller or to start the service is rethrown as a framework TcIntException
        /// that wraps the cause.
        /// </summary>
        public static void SetupDTSservice()
        {
            IntTcConfig appConfig = IntTcConfig.getIntTcConfigInstance();

            System.ServiceProcess.ServiceController sc;

            try
            {
                sc = new System.ServiceProcess.ServiceController(appConfig.DTCName);
            }
            catch (Exception ex)
            {
                throw new TcIntException(ErrorModule.Framework, ERROR_DTS_NOT_FOUND, ex, false);
            }

            if (sc.Status != System.ServiceProcess.ServiceControllerStatus.Running)
            {
                try
                {
                    // Start asks the service to start and returns without waiting for the Running
                    // status.
                    sc.Start();
                }
                catch (Exception ex)
                {
                    throw new TcIntException(ErrorModule.Framework, ERROR_DTS_START, ex, false);
                }
            }
        }

        public static string GetConnectionString(string sName)
        {
            // The name must exist in the connectionStrings section; the indexer returns null for
            // an unknown name, and reading ConnectionString on it then throws.
            return System.Configuration.ConfigurationManager.ConnectionStrings[sName].ConnectionString;
        }

        public static string GetInnerMostExceptionMessage(Exception exc)
        {
            // Follows InnerException to the end of the chain; for an exception with no inner one,
            // its own message is returned. exc must not be null.
            for (; exc.InnerException != null; exc = exc.InnerException)
            {
                // move to deepest nesting level
            }

            return exc.Message;
        }

        /// <summary>
        /// Returns the user name held by the config singleton, or an empty string when no instance
        /// is available.
        /// </summary>
        public static String GetLastLoggedInUserName()
        {
            IntTcConfig appConfig = IntTcConfig.getIntTcConfigInstance();

            if (appConfig != null)
                return appConfig.UserName;
            else
                return string.Empty;
        }

        /// <summary>
        /// This method builds the name of the backup file based on the passed backup file path and the passed 
        /// backup date
        /// </summary>
        /// <param name="sBackupPath">Backup file path</param>
        /// <returns></returns>
        public static String BuildDatabaseBackupFilePath(String sBackupPath, string sBackupRootPrefix, DateTime dtBackupTime)
        {
            sBackupPath = sBackupPath  + "\\" + sBackupRootPrefix +
                        string.Format("v{0}_Backup_",Utils.GetAssemblyVersion().Replace(".",""))
                        +dtBackupTime.ToString("MMM_dd_yyyy_H_mm_ss") + ".bak";

            return sBackupPath;
        }


        public static string GetAssemblyVersion()
        {
            // GetExecutingAssembly here is the assembly that holds this class, so this is the
            // utilities library's version, not the host application's.
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();

        }
        /// <summary>
        /// A non-empty TMWorkingDir app setting wins and gets a trailing backslash. Otherwise the
        /// folder of the entry assembly is used, or of this assembly when there is no entry
        /// assembly, as happens under ASP.NET. The result always ends with '\'.
        /// </summary>
        public static string GetWorkingDir()
        {
            string sAppRootDir;
            if (System.Configuration.ConfigurationManager.AppSettings["TMWorkingDir"] != null)
            {
                sAppRootDir = System.Configuration.ConfigurationManager.AppSettings["TMWorkingDir"].ToString();
                if (!String.IsNullOrEmpty(sAppRootDir))
                {
                    if (!sAppRootDir.EndsWith("\\"))
                    {
                        sAppRootDir += "\\";
                    }
                    return sAppRootDir;
                }
            }

            Assembly excAssem = null;

            // The assert lets CodeBase be read under partial trust; it is reverted right after the
            // read so the permission does not stay in force.
            new FileIOPermission(PermissionState.Unrestricted).Assert();

            excAssem = Assembly.GetEntryAssembly();
            if (excAssem == null)
            {
                excAssem = Assembly.GetExecutingAssembly();
            }

            sAppRootDir = excAssem.CodeBase;
            // back off PermissionSet assert
            CodeAccessPermission.RevertAssert();

            // CodeBase is a file URI; LocalPath turns it into a Windows path, and the text up to
            // the last '\' is its folder.
            Uri uAppPath = new Uri(sAppRootDir);
            sAppRootDir = uAppPath.LocalPath.Substring(0, uAppPath.LocalPath.LastIndexOf('\\') + 1);

            // The TcWebServices is a middle path which needed to be stripped off for 
            // Integration web sites.   The Integration web sites can run as an virtual root of TCWebs.  
            sAppRootDir = sAppRootDir.Replace("TcWebServices\\bin\\", "");
            // Removes a bin level, so "C:\App\bin\" becomes "C:\App\". Both replacements are
            // case-sensitive and act on the first part of the path they match.
            sAppRootDir = sAppRootDir.Replace("\\bin\\", "\\");
            return sAppRootDir;
        }

        /// <summary>
        /// Treats the code as web-hosted when this assembly's upper-cased path contains the
        /// web-services folder name or a "\BIN\" segment. For example "C:\Site\bin\Utils.dll" gives
        /// true and "C:\Tools\Utils.dll" gives false.
        /// </summary>
        public static bool IsWebServiceAssembly()
        {
            bool bWS = false;
            string sApp;

            try
            {
                new FileIOPermission(PermissionState.Unrestricted).Assert();
                sApp = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                // back off PermissionSet assert
                CodeAccessPermission.RevertAssert();

            }
            catch (System.Exception)
            {
                // back off PermissionSet assert
                CodeAccessPermission.RevertAssert();
                throw;
            }

            Uri uAppTM = new Uri(sApp);
            sApp = uAppTM.LocalPath.ToUpper();

            if (sApp.Contains("TCWEBSERVICES")
                || sApp.Contains(@"\BIN\")
                )
                bWS = true;

            return bWS;
        }

        /// <summary>
        /// A missing setting gives false; so does text that Boolean.TryParse rejects, because
        /// TryParse sets the out value to false. "true" and "True" both give true.
        /// </summary>
        public static Boolean IsTMHosted()
        {
            Boolean bIsTMHosted = false;
            
            if (System.Web.Configuration.WebConfigurationManager.AppSettings["TMHosted"] == null)
            {
                bIsTMHosted = false;
            }
            else
                Boolean.TryParse(System.Web.Configuration.WebConfigurationManager.AppSettings["TMHosted"].ToString(), out bIsTMHosted);

            return bIsTMHosted;
        }

        /// <summary>
        /// Reads the TMOSchdulerService key exactly as written, with the same
        /// missing-or-unparsable-means-false rule as IsTMHosted.
        /// </summary>
        public static Boolean IsTMOSchedulerService()
        {
            Boolean bIsTMHosted = false;

            if (System.Web.Configuration.WebConfigurationManager.AppSettings["TMOSchdulerService"] == null)
            {
                bIsTMHosted = false;
            }
            else
                Boolean.TryParse(System.Web.Configuration.WebConfigurationManager.AppSettings["TMOSchdulerService"].ToString(), out bIsTMHosted);

            return bIsTMHosted;
        }

        public static Boolean IsTMSilverlight()
        {
            Boolean lIstmSilverlight = false;

            if (System.Web.Configuration.WebConfigurationManager.AppSettings["TMSilverlight"] == null)
            {
                lIstmSilverlight = false;
            }
            else
                Boolean.TryParse(System.Web.Configuration.WebConfigurationManager.AppSettings["TMSilverlight"].ToString(), out lIstmSilverlight);

            return lIstmSilverlight;
        }



        /// <summary>
        /// Unlike its neighbours, this reads through ConfigurationManager instead of
        /// WebConfigurationManager; missing or unparsable values give false.
        /// </summary>
        public static Boolean IsTMWebServiceTracing()
        {
            Boolean bIsTMWebServiceTracing = false;
            if (System.Configuration.ConfigurationManager.AppSettings["TMWebServiceTracing"] == null)
            {
                bIsTMWebServiceTracing = false;
            }
            else if (Boolean.TryParse(System.Configuration.ConfigurationManager.AppSettings["TMWebServiceTracing"].ToString(), out bIsTMWebServiceTracing))
            {
            }
            else
                bIsTMWebServiceTracing=false;
            
                return bIsTMWebServiceTracing;

        }

        /// <summary>
        /// These readers return an empty string when the key is absent, so callers need to check
        /// for "" rather than null.
        /// </summary>
        public static string GetTMHostedClientAuth()
        {
            if (System.Web.Configuration.WebConfigurationManager.AppSettings["TMHostedClientAuth"] == null)
            {
                return "";
            }
            else
                return System.Web.Configuration.WebConfigurationManager.AppSettings["TMHostedClientAuth"].ToString();
        }
        public static string GetTMHostedWebServiceUrl()
        {
            if (System.Web.Configuration.WebConfigurationManager.AppSettings["TMHostedWebServiceUrl"] == null)
            {
                return "";
            }
            else
                return System.Web.Configuration.WebConfigurationManager.AppSettings["TMHostedWebServiceUrl"].ToString();
        }
        public static string TMHostedClientSetupUrl()
        {
            if (System.Web.Configuration.WebConfigurationManager.AppSettings["TMHostedClientSetupUrl"] == null)
            {
                return "";
            }
            else
                return System.Web.Configuration.WebConfigurationManager.AppSettings["TMHostedClientSetupUrl"].ToString();

        }

        /// <summary>
        /// Falls back to this library's assembly version when no client version is configured.
        /// </summary>
        public static string TMHostedClientVersion()
        {
            if (System.Web.Configuration.WebConfigurationManager.AppSettings["TMHostedClientVersion"] == null)
            {
                return GetAssemblyVersion();
            }
            else
                return System.Web.Configuration.WebConfigurationManager.AppSettings["TMHostedClientVersion"].ToString();
        }
        /// <summary>
        /// The key must be present: a missing key makes the ToString call throw.
        /// </summary>
        public static string GetTMHelpFileDomain()
        {
            return System.Web.Configuration.WebConfigurationManager.AppSettings["TMHelpFileDomain"].ToString();

        }

        [Obsolete(DEPRECATED_MSG1)]
        public static string GetHostedClientDataPath()
        {
            try
            {
                new EnvironmentPermission(PermissionState.Unrestricted).Assert();
                // Common application data is shared by all users on the machine; the path always
                // ends with a backslash after the fixed subfolder.
                string sClientDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\AllaDex\\";
                // back off PermissionSet assert
                CodeAccessPermission.RevertAssert();
                return sClientDataPath;
            }
            catch (System.Exception)
            {
                // back off PermissionSet assert
                CodeAccessPermission.RevertAssert();
                throw;
            }
        }

        public static string GetUserDataPath()
        {
            try
            {
                new EnvironmentPermission(PermissionState.Unrestricted).Assert();
                // Uses the per-user roaming application data folder with the same fixed subfolder,
                // ending in a backslash.
                string sUserDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\AllaDex\\";
                // back off PermissionSet assert
                CodeAccessPermission.RevertAssert();
                return sUserDataPath;
            }
            catch (System.Exception)
            {
                // back off PermissionSet assert
                CodeAccessPermission.RevertAssert();
                throw;
            }
        }

        /// <summary>
        /// True when a direct child of request is named EVENTID in any letter case. Deeper
        /// descendants are not searched, and null gives false.
        /// </summary>
        public static Boolean IsScheduledEvent(XmlNode request)
        {
            if (request == null)
                return false;

            Boolean bIsScheduledEvent = false;

            if (request != null)
            {
                foreach (XmlNode xn in request.ChildNodes)
                {
                    if(xn.Name.ToUpper() == "EVENTID")
                    {
                        bIsScheduledEvent = true;
                        break;
                    }
                }
            }
        

            return bIsScheduledEvent;
        }


        /// <summary>
        /// Exact, case-sensitive match against four fixed scheduler account names, plain and async;
        /// any other spelling gives false.
        /// </summary>
        public static bool IsSchedulerUser(String userName)
        {
            //User name has to match one of the three or TM will sometimes try to XSLT a CSV which then
            //blows up.
            if ((userName == "Scheduler") || (userName == "TMOCloudScheduler") ||
                (userName == "Scheduler_AsyncUser") || (userName == "TMOCloudScheduler_AsyncUser"))
            {
                return true;
            }
            return false;
        }

        public static bool IsAsyncUser(String userName)
        {
            // A suffix test, so any name ending in "_AsyncUser" matches. userName must not be
            // null.
            return userName.EndsWith("_AsyncUser");
        }

        public static Boolean IsPackAndShipUser(String sUserName)
        {
            // These checks compare the exact case-sensitive text and throw when the name is null.
            return sUserName.Equals("PackAndShip");
        }

        public static Boolean IsIntegrationApiUser(String sUserName)
        {
            return sUserName.Equals("IntegrationApi");
        }

        public static Boolean IsAutomationUser(String sUserName)
        {
            return sUserName.Equals("Automation");
        }

        public static Boolean IsAutomationUser(String sUserName, Int32 iSessionID)
        {
            // Requires both the automation account name and the session id -4; the one-argument
            // overload ignores the session.
            return sUserName.Equals("Automation") && iSessionID == -4;
        }

        /// <summary>
        /// The order sets precedence: a request with an EVENTID child counts as Scheduler even when
        /// running web-hosted; only otherwise is the assembly path checked.
        /// </summary>
        public static CallerContext GetCallerContext(XmlNode Request)
        {
            if (Utils.IsScheduledEvent(Request))
                return CallerContext.Scheduler;
            else if (IsWebServiceAssembly())
                return CallerContext.WebService;
            else
                return CallerContext.Direct;

        }
        [Obsolete(DEPRECATED_MSG1)]
        // THIS IS VERY DANGEROUS BECAUSE IT PUTS SPECIFIC PROJECT KNOWLEDGE INSIDE AN ASSEMBLY THAT SHOULD BE AGNOSTIC
        // THIS SHOULD BE REPLACED BY USING IIS USER BOX IN IIS MANAGER.
        public static string GetTcWebServicesBinDir()
        {
            //This function detects if this is a Windows Service or a WebService and 
            //returns the absolute directory for the TM WebService.  Currently only needed for development environment.

            string sApp;

            try
            {
                new FileIOPermission(PermissionState.Unrestricted).Assert();
                sApp = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                // back off PermissionSet assert
                CodeAccessPermission.RevertAssert();

            }
            catch (System.Exception)
            {
                // back off PermissionSet assert
                CodeAccessPermission.RevertAssert();
                throw;
            }


            Uri uAppTM = new Uri(sApp);
            // Strips this DLL's file name from the local path and leaves its folder with a
            // trailing '\'. Replace is case-sensitive, so a file name in a different case would
            // stay in the result.
            sApp = uAppTM.LocalPath.Replace("Obdalia.Int.Pub.Utils.DLL", "");

            return sApp;
        }

        public static string StripHtml(string sText)
        {
            // The lazy pattern removes each shortest '<...>' span, newlines included, so
            // "<b>Hi</b>" becomes "Hi". Plain text such as "a < b > c" loses "< b >" as well.
            string sPattern = "<(.|\n)*?>";
            return Regex.Replace(sText, sPattern, string.Empty);
        }

        /// <summary>
        /// Gets the assembly bits.
        /// </summary>
        /// <param name="assemblyPath">The assembly path.</param>
        /// <returns>A Hex String of the assembly bits</returns>
        public static string GetAssemblyBits(string assemblyPath)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("0x");
            using (FileStream fs = new FileStream(assemblyPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                int bit = fs.ReadByte();
                while (bit > -1)
                {
                    sb.Append(bit.ToString("X2", CultureInfo.InvariantCulture));
                    bit = fs.ReadByte();
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Scans every entry and returns true when some key equals key and its value equals value,
        /// using ordinal string equality.
        /// </summary>
        public static bool KeyValuePairExists(Dictionary<String, String> list, string key, string value)
        {
            bool ret = false;
            foreach(KeyValuePair<String,String> kvp in list)
            {
                if (kvp.Key == key && kvp.Value == value) ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Marks the error exception so that Integration Shell will not restart the scheduler
        /// </summary>
        /// <param name="excErr">The error exception that needs to be marked.</param>
        /// <returns>The passed error exception</returns>
        public static TcIntException SetSchedulerDeactivateFlag(TcIntException exc)
        {
            // Exception.Data.Add throws if the key is already there, so this must be called at
            // most once for a given exception.
            exc.Data.Add("DeactivateScheduler", true);
            return exc;
        }

        /// <summary>
        /// Joins the text of every node the XPath matches with commas; with bValueIsAttribute it
        /// joins the named attribute's text instead. Nodes "a" and "b" give "a,b". Each matched
        /// node must carry that attribute.
        /// </summary>
        public static string getCommaDelimitedStringfromXML(System.Xml.XmlNode XML, string sXpath, bool bValueIsAttribute = false, string sAttributeValueToGet = "")
        {
            string RealPath = string.Empty;
            XmlNodeList nList = XML.SelectNodes(sXpath);
            foreach (XmlNode node in nList)
            {
                if (!bValueIsAttribute)
                {
                    RealPath = RealPath + node.InnerText + ",";
                }
                else
                {
                    RealPath = RealPath + node.Attributes[sAttributeValueToGet].InnerText + ",";
                }
            }
            // Trim removes every leading and trailing comma, so empty values at either end
            // disappear instead of leaving stray commas.
            return RealPath.Trim(',');
        }

        public static string GetIntegratorInstanceFromConnectionString(string sConnectionString){

            // The builder reads both "Initial Catalog" and "Database" into InitialCatalog, so
            // "Server=x;Database=Db1" gives "Db1". A string it can't parse makes the constructor
            // throw.
            System.Data.SqlClient.SqlConnectionStringBuilder con = new System.Data.SqlClient.SqlConnectionStringBuilder(sConnectionString);

             return con.InitialCatalog;

        }

        public static String GenerateShortUniqueIDForFileMask()
        {
            // A GUID is 16 bytes, which Base64 turns into 24 characters ending in "==". After '/',
            // '+' and '=' are removed at most 22 remain, and fewer when '/' or '+' occurred.
            System.Guid uniqueID = System.Guid.NewGuid();
            // This gives us back a base64 string based on the byte array.
            // base 64 strings consit of 0-9, a-z, A-z, forward slash,
            // plus sign and equals sign.
            string blob = Convert.ToBase64String(uniqueID.ToByteArray());

            // Remove any and all '/' (forward slash), '+' (plus sign),
             // and '=' (equal sign). 
            // Those characters muck up the filename(s).
            string returnBlob = System.Text.RegularExpressions.Regex.Replace(blob, "[/+=]", ""); ;


            return returnBlob;


        }

        public static string TruncateFileNameIfFullPathIsAboveWindowsMAXPATHLength(string sFullFilePath)
        {
            

            //This method will make sure that the full filename path is below Windows MAXPATH of 260 Characters. 
            //If it is above 260 characters this method will shorten the filename (not the extension or directory - only
            //the filename will be affected.  We went with 150 char for the filename as a max because of issues 
            //with file names longer than 150 characters
            try
            {
                string sTruncatedFilePath=string.Empty;
                // Paths of 260 characters or fewer come back only trimmed. Longer ones are split
                // into folder, file name and extension by searching a reversed copy for the last
                // '.' and the last '\'.
                if (sFullFilePath.Length > 260)
                {
                    StringBuilder sbFileName = new StringBuilder();
                    //get the realfilepath(sRealFilePath) and the extension(sFileExtension) by reversing the string with .ToArray<char>(), then indexing on the fist "."
                    char[] reversed = sFullFilePath.Trim().ToCharArray().Reverse().ToArray<char>();
                    string sReversedFullPath = new string(reversed);
                    char[] FileExtensionTemp = sReversedFullPath.Substring(0, sReversedFullPath.IndexOf(".") + 1).ToCharArray().Reverse().ToArray<char>();//read in reverse until you hit the first "."
                    char[] FilePathTemp = sReversedFullPath.Substring(sReversedFullPath.IndexOf("\\"), sReversedFullPath.Length - sReversedFullPath.IndexOf("\\")).ToCharArray().Reverse().ToArray<char>(); //starting after the first "." read in reverse until you hit the first "\\"
                    char[] OldFileNameTemp = sReversedFullPath.Substring(sReversedFullPath.IndexOf(".")+1, sReversedFullPath.IndexOf("\\")-sReversedFullPath.IndexOf(".")-1).ToCharArray().Reverse().ToArray<char>();
                    string sFileExtension = new string(FileExtensionTemp);
                    string sRealFilePath = new string(FilePathTemp);
                    string sOldFileName = new string(OldFileNameTemp);

                    // The file name is cut so that folder, name and extension total about 150
                    // characters. For example a 40-character folder and ".txt" leave 106
                    // characters of the name. If the folder and extension are already longer than
                    // 150 the length is negative, and the failure goes to the catch below.
                    Int32 NewFileNameLength = 150 - (sFileExtension.Length + sRealFilePath.Length); //length we need the chopped file name to be
                    string FinalTruncatedFileName = sOldFileName.Substring(0, NewFileNameLength); //get only the first NewFileNameLength characters of the original filename

                    sTruncatedFilePath=sbFileName.Append(sRealFilePath).Append("\\").Append(FinalTruncatedFileName).Append(sFileExtension).ToString(); //build the new truncated file path
                }
                else
                {
                    sTruncatedFilePath = sFullFilePath;
                }
                return sTruncatedFilePath.Trim();

            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message carries the input
                // path and the full text of the cause, with the cause kept as the inner exception.
                Exception exc = new Exception("Error during TruncateFileNameIfFullPathIsAboveWindowsMAXPATHLength while sanitizing file: " + sFullFilePath + ". Error: " + ex.ToString(), ex);
                throw exc;
            }
        }

        public static String ConfigureLanguageIDForEndpoint(String sLanguageID)
        {
            String sLanguageID_Temp = sLanguageID;

            // Null and empty both become "english"; any other value, whitespace included, is
            // passed through.
            if (String.IsNullOrEmpty(sLanguageID))//If no language ID was passed in, set it to 'english'
            {
                sLanguageID_Temp = "english";

            }
           
            return sLanguageID_Temp;

        }

       public static Int32 ConfigureCustProfileIDForEndpoint(Int32 CustProfileID)
        {
            Int32 iCustProfileID_Temp = CustProfileID;
            
            //This is a hard coded CustProfileID because we currently 
            //do not have 1 string representing this
            if (iCustProfileID_Temp == 0) //If no CustID was passed in, set it to the string for 'Temporary'
            {
                iCustProfileID_Temp = -1;
            }

            return iCustProfileID_Temp;
        }

       #region Extensions

        /// <summary>
        /// Any null slot counts as different, which is why the first row in SelectDistinct is
        /// always copied. The comparison uses object.Equals, so boxed values must match in type as
        /// well as value.
        /// </summary>
        private static Boolean fieldValuesAreEqual(object[] lastValues, DataRow currentRow, string[] fieldNames)
        {
            Boolean areEqual = true;

            for (int i = 0; i < fieldNames.Length; i++)
            {
                if (lastValues[i] == null || !lastValues[i].Equals(currentRow[fieldNames[i]]))
                {
                    areEqual = false;
                    break;
                }
            }

            return areEqual;
        }

        /// <summary>
        /// Copies only the listed fields into newRow and returns it without adding it; the caller
        /// adds it to the table.
        /// </summary>
        private static DataRow createRowClone(DataRow sourceRow, DataRow newRow, string[] fieldNames)
        {
            foreach (string field in fieldNames)
                newRow[field] = sourceRow[field];

            return newRow;
        }

        /// <summary>
        /// Stores the row's field values so the next sorted row is compared with them.
        /// </summary>
        private static void setLastValues(object[] lastValues, DataRow sourceRow, string[] fieldNames)
        {
            for (int i = 0; i < fieldNames.Length; i++)
                lastValues[i] = sourceRow[fieldNames[i]];
        }
        
         #endregion


        /// <summary>
        /// The serial is zero-padded to 16 minus the company length, so extension, company and
        /// serial normally make 17 digits. Country 12, extension 0, company 1234567 and serial 123
        /// give "12012345670000001234", or "(12) 0 1234567 000000123 4" when bFormat is set.
        /// </summary>
        public static string GetUCC128(string sCountryCode, string sExtension, string sCompanyNumber, string sNextSerialNumber, Boolean bFormat)
        {
            string s = string.Empty;

            // PadLeft never shortens, so a serial already longer than the width is kept whole and
            // the total grows past 17 digits.
            sNextSerialNumber = sNextSerialNumber.PadLeft(16 - sCompanyNumber.Length, '0');
            if (bFormat)
            {
                s = "(" + sCountryCode + ") " + sExtension + " " + sCompanyNumber + " " + sNextSerialNumber + " ";
            }
            else
            {
                s = sCountryCode + sExtension + sCompanyNumber + sNextSerialNumber;
            }
            // The check digit covers extension, company and serial only; the country code is not
            // part of it.
            s += Convert.ToString(GetUcc128CheckDigit(sExtension + sCompanyNumber + sNextSerialNumber));
            return s;
		}

        /// <summary>
        /// Mod-10 check over the first 17 digits: digits at even 0-based positions are summed and
        /// tripled, then the odd-position digits are added. For "01234567000000123" that is 16 x 3
        /// + 18 = 66, giving 4. Shorter input throws, and a character that is not a digit fails to
        /// convert.
        /// </summary>
        public static int GetUcc128CheckDigit(string sUcc128)
        {
            int iCheckDigit = 0;
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[0]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[2]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[4]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[6]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[8]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[10]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[12]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[14]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[16]));
            iCheckDigit *= 3;
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[1]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[3]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[5]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[7]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[9]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[11]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[13]));
            iCheckDigit += Convert.ToInt32(Convert.ToString(sUcc128[15]));

            // The outer % 10 turns a sum that already ends in 0 into a check digit of 0 instead of
            // 10.
            iCheckDigit = (10 - (iCheckDigit % 10)) % 10;

            return iCheckDigit;
        }

        /// <summary>
        /// Advances the serial by one for the next label. When serial and company together would
        /// pass 16 digits, the extension steps by one, wrapping from 9 to 0, and the serial drops
        /// its first digit. For example company 1234567 with serial 999999999 becomes serial
        /// 000000000 and extension +1.
        /// </summary>
        public static void IncrementUCC128(ref string sCountryCode
                   , ref string sExtension
                   , ref string sCompanyNumber
                   , ref string sNextSerialNumber
                   )
        {
            //int 'next serial' cannot 
            //be parsed out into company code bytes and extension bytes, 
            //as a 0 extension is valid, and the company code can accept digits
            int iNextSerialNumber;

            try
            {
                // Convert.ToInt32 returns 0 for a null string, so null becomes serial 1. Text that
                // is not a number, or that overflows Int32, goes to the catch and restarts at 0.
                iNextSerialNumber = Convert.ToInt32(sNextSerialNumber);
                iNextSerialNumber++;
            }
            catch
            {
                // the 'next serial' is originally mapped as 
                // a varchar(100) and can be anything
                iNextSerialNumber = 0;
            }

            // The serial goes back as plain digits without leading zeros; GetUCC128 pads it again.
            sNextSerialNumber = iNextSerialNumber.ToString();


            // This increment logic does not appear to be easily captured in a farther show-able algorithm. 
            // Keep in mind all these values will have to remain constants in the application code, not data
            // The values might change say ( 9 ->  X ) in which case the algorithm would required re-writing
            if (sNextSerialNumber.Length + sCompanyNumber.Length > 16)
            {
                int iExtensionSerialNumber;

                try
                {
                    iExtensionSerialNumber = Convert.ToInt32(sExtension);
                    iExtensionSerialNumber++;
                }
                catch
                {
                    iExtensionSerialNumber = 0;
                }

                // Only the last digit is kept, so the extension always stays a single character in
                // the range 0-9.
                sExtension = (iExtensionSerialNumber % 10).ToString();

                sNextSerialNumber = sNextSerialNumber.Substring(1);
            }
        }

        /// <summary>
        /// This method checks to see if the passed datatable has rows in it indicating if it is safe or not to pull
        /// items out of the datatable.
        /// </summary>
        /// <param name="dataSet">dataset that the datatable belong to.</param>
        /// <param name="dataSetName">name of the dataset</param>
        /// <param name="DataTableName">name of the table to be checked for having rows in it.</param>
        /// <param name="ExceptionMsg">Exception message explaining why operation was not done successfully</param>
        /// <returns>bool indicating if the datatable has row in it</returns>
        public static Boolean IsSafeToGetRowsFromDatatable(DataSet dataSet, String dataSetName, String DataTableName, out String ExceptionMsg)
        {
            Boolean bSafeGettingRows = false;

            if (dataSet.Tables.Contains(DataTableName))
            {
                if (dataSet.Tables[DataTableName].Rows.Count != 0)
                {
                    bSafeGettingRows = true;
                    ExceptionMsg = string.Empty;
                }
                else
                {
                    ExceptionMsg = String.Format(ERROR_DATATABLE_ZERO_ROWS,DataTableName);
                }
            }
            else
            {
                ExceptionMsg = String.Format(ERROR_DATASET_DOES_NOT_CONTAIN_DATATABLE, dataSetName, DataTableName);
            }

            return bSafeGettingRows;
        }



        /// <summary>
        /// Builds a server-fault SoapException whose detail element holds an ErrorModule child. The
        /// child carries the module name only for TmTcEpp and is empty for every other module. The
        /// message is functionName plus " -- Soap Call", and the original error is kept as the
        /// inner exception.
        /// </summary>
        public static System.Web.Services.Protocols.SoapException CreateSoapException(TcIntException error, String functionName)
        {
            System.Xml.XmlDocument errorDetailXml = new System.Xml.XmlDocument();
            // 26/11/08: keep this line for consistency
            System.Xml.XmlNode errorDetail = errorDetailXml.CreateNode(System.Xml.XmlNodeType.Element, System.Web.Services.Protocols.SoapException.DetailElementName.Name, System.Web.Services.Protocols.SoapException.DetailElementName.Namespace);

            System.Xml.XmlNode nErrorModule = errorDetailXml.CreateNode(System.Xml.XmlNodeType.Element, "ErrorModule", "");
            if (error.eErrorModule == ErrorModule.TmTcEpp)
                nErrorModule.InnerXml = ErrorModule.TmTcEpp.ToString();
            else
                nErrorModule.InnerXml = String.Empty;
            errorDetail.AppendChild(nErrorModule);

           

            System.Web.Services.Protocols.SoapException soapExc = 

                new System.Web.Services.Protocols.SoapException(functionName + " -- Soap Call" /* \n May contain reference to TcIntException Detail.*/
                                            , System.Web.Services.Protocols.SoapException.ServerFaultCode
                                            , String.Empty
                                            , errorDetail
                                            , error
                                            );

            return soapExc;
        }

        /// <summary>
        /// Same shape as the TcIntException overload, but ErrorModule is always empty because a
        /// general exception carries no module.
        /// </summary>
        public static System.Web.Services.Protocols.SoapException CreateSoapException(Exception error, String functionName)
        {
            System.Xml.XmlDocument errorDetailXml = new System.Xml.XmlDocument();
            System.Xml.XmlNode errorDetail = errorDetailXml.CreateNode(System.Xml.XmlNodeType.Element, System.Web.Services.Protocols.SoapException.DetailElementName.Name, System.Web.Services.Protocols.SoapException.DetailElementName.Namespace);

            System.Xml.XmlNode nErrorModule = errorDetailXml.CreateNode(System.Xml.XmlNodeType.Element, "ErrorModule", "");
            
            nErrorModule.InnerXml = String.Empty;
            errorDetail.AppendChild(nErrorModule);

            System.Web.Services.Protocols.SoapException soapExc =

                new System.Web.Services.Protocols.SoapException(functionName + " -- Soap Call" /* \n May contain reference to Exception Detail.*/
                                            , System.Web.Services.Protocols.SoapException.ServerFaultCode
                                            , String.Empty
                                            , errorDetail
                                            , error
                                            );

            return soapExc;
        }
     

        /// <summary>
        /// checks if date passed is a weekday
        /// </summary>
        /// <param name="dt">date</param>
        /// <returns>True or False</returns>
        public static Boolean IsWeekDay(DateTime dt)
        {

            if (dt.DayOfWeek == DayOfWeek.Saturday || dt.DayOfWeek == DayOfWeek.Sunday)
            {
                return false;
            }
            else
            {
                return true;
            }
        }



        /// <summary>
        /// Counts back iNum units from the current UTC date: interval 0 means days, 1 means months,
        /// and any other value means years. For example (30, 0) is 30 days ago. The result is a
        /// short date string in the current culture.
        /// </summary>
        public static string GetPurgeDate(int iNum, int iInterval)
        {
          

            DateTime dtPurgeDate = DateTime.UtcNow;
            if (iInterval == 0)
                return dtPurgeDate.AddDays(iNum * -1).ToShortDateString();
            else if (iInterval == 1)
                return dtPurgeDate.AddMonths(iNum * -1).ToShortDateString();
            else
                return dtPurgeDate.AddYears(iNum * -1).ToShortDateString();
        }

        /// <summary>
        /// The culture is built with useUserOverride false, so the machine's customised settings
        /// are ignored and the default en-US general pattern is used, such as M/d/yyyy h:mm:ss AM.
        /// </summary>
        public static string GetUSDate(DateTime dtDateTime)
        {
            CultureInfo cultureInfo = new CultureInfo("en-US", false);
            return dtDateTime.ToString(cultureInfo);

        }
        /// <summary>
        /// Returns a DateString in UTC Format "yyyy-MM-ddTHH:mm:ss"
        /// </summary>
        /// <param name="dtDateTime">Date to be converted into UTC Format</param>
        /// <returns>Returns a DateString in UTC Format "yyyy-MM-ddTHH:mm:ss"</returns>
        public static string GetUniversalDate(DateTime dtDateTime)
        {
            // The "s" pattern only formats; the value is not converted to UTC and no zone marker
            // is added.
            return dtDateTime.ToString("s");
        }

        /// <summary>
        /// This method takes a Date and/or Time and it converts it to an UTC date string and it then returns a universal DateTime string
        /// (i.e. "yyyy-MM-ddTHH:mm:ss")
        /// </summary>
        /// <param name="Date">Date to convert into UTC DateTime</param>
        /// <param name="Time">Time to convert into UTC DateTime, or if parameter 'Date' is NULL, parameter 'Time' is assumed to contain a complete DateTimeString</param>
        /// <returns></returns>
        public static string GetUniversalDate(string Date, string Time)
        {
            // The two parts are joined with a space before conversion, so a null Date gives a
            // string that starts with a space.
            DateTime DT = DateTimeStringConversionHandler.convertCurrentCultureDateStringToUtcDate(Date + " " + Time);
            return GetUniversalDate(DT);
        }



        /// <summary>
        /// Scans the profile XML for the first node whose ID attribute is "License" and returns its
        /// Qty. An empty profile or no match gives 1; a match with no Qty gives 0, because
        /// Convert.ToInt32 maps a null string to 0.
        /// </summary>
        public static int GetLicenseLimit(String sCustProfile)
        {
            if (String.IsNullOrEmpty(sCustProfile))
                return 1;

            XmlTextReader reader = new XmlTextReader(new StringReader(sCustProfile));
            // Setting XmlResolver to null stops the reader from fetching external DTDs or entities
            // named in the profile text.
            reader.XmlResolver = null;

            while (reader.Read())
            {
                reader.MoveToContent();

                if (reader.GetAttribute(PROFILE_ID) == SKU_Features.License.ToString())
                    return Convert.ToInt32(reader.GetAttribute(PROFILE_QTY));
            }

            return 1;
        }

        /// <summary>
        /// This method will determine if the SKU_Feature exists in the passed XML(sCustProfile)
        /// </summary>
        /// <param name="sCustProfile">The XML to be passed in.</param>
        /// <param name="feature">The SKU_Feature to be checked for.</param>
        /// <returns>Returns true if the SKU_Feature exists in the XML.</returns>
        public static Boolean GetCustomerProfile(String sCustProfile, SKU_Features feature )
        {
            if (String.IsNullOrEmpty(sCustProfile))
                return false;

            XmlTextReader reader = new XmlTextReader(new StringReader(sCustProfile));
            reader.XmlResolver = null;

            while (reader.Read())
            {
                reader.MoveToContent();

                // Presence check only: any node whose ID equals the feature name makes the result
                // true, whatever its quantity.
                if (reader.GetAttribute(PROFILE_ID) == feature.ToString())
                    return true;
            }

            return false;
        }
        
        
        /// <summary>
        /// Same scan as GetLicenseLimit for any feature, with the caller choosing the fallback when
        /// the profile is empty or has no match.
        /// </summary>
        public static int GetSKUQuantity(String sCustProfile, SKU_Features feature, int iDefaultQuantity)
        {
            if (String.IsNullOrEmpty(sCustProfile))
                return iDefaultQuantity;

            XmlTextReader reader = new XmlTextReader(new StringReader(sCustProfile));
            reader.XmlResolver = null;

            while (reader.Read())
            {
                reader.MoveToContent();

                if (reader.GetAttribute(PROFILE_ID) == feature.ToString())
                    return Convert.ToInt32(reader.GetAttribute(PROFILE_QTY));
            }

            return iDefaultQuantity;
        }

        /// <summary>
        /// Walks nodes and all their descendants, setting InnerText to sNewValue on every node
        /// named sNodeName. When lstParentNames has entries, a node is changed only if its parent's
        /// name is in the list. For example Qty under Line but not under Header.
        /// </summary>
        public static void ReplaceXmlValue(XmlNodeList nodes, String sNodeName, String sNewValue, ArrayList lstParentNames)
        {
            foreach (XmlNode xN in nodes)
            {
                if (lstParentNames == null||lstParentNames.Count==0)
                {
                    if (xN.Name == sNodeName)
                        xN.InnerText = sNewValue;
                }
                else
                {
                    if (xN.Name == sNodeName && lstParentNames.Contains(xN.ParentNode.Name))
                        xN.InnerText = sNewValue;
                   
                }
                // The recursion runs after a replacement too, but by then the node's only child is
                // the new text node, which never matches an element name.
                if (xN.HasChildNodes)
                    Utils.ReplaceXmlValue(xN.ChildNodes, sNodeName, sNewValue, lstParentNames);
            }
        }

    
        /// <summary>
        /// Converts a passed XML string into an XmlNode
        /// </summary>
        /// <param name="str">Input XML String to be converted to a XML Node</param>
        /// <returns>XmlNode representing the passed XML string</returns>
        public static XmlNode StringToXmlNode(String str)
        {
            // Writes an XML declaration followed by the raw string, then parses the result, so str
            // must be one well-formed element and must not carry its own declaration. Null or
            // empty input returns null, and malformed text throws from Load.
            if (string.IsNullOrEmpty(str))
                return null;

            MemoryStream ms = new MemoryStream();
            XmlTextWriter xmlTxtWriter = new XmlTextWriter(ms, System.Text.Encoding.UTF8);
            XmlDocument xmlDoc = null;
            try
            {
                xmlTxtWriter.WriteStartDocument();
                xmlTxtWriter.Formatting = System.Xml.Formatting.Indented;

                xmlTxtWriter.WriteRaw(str);
                xmlTxtWriter.Flush();

                ms.Position = 0;
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(ms);
            }
            finally
            {
                if (xmlTxtWriter != null)
                {
                    // Closing the writer also closes the memory stream; by this point the document
                    // has already been loaded.
                    xmlTxtWriter.Close();
                }
            }
            return xmlDoc.DocumentElement;
        }

        /// <summary>
        /// Creates a root node using the node name of the first node returned by the Xpath expression given by 
        /// the passed expression paramater and also appends the remaining child nodes to that root node
        /// This method is mostly to help create a linq root for looping through XSDToCUstom data in XML format
        /// since the XSD data does not display a common parent for all the child nodes.
        /// </summary>
        /// <param name="inputXml"></param>
        /// <param name="sExpression"></param>
        /// <returns></returns>
        public static XmlNode SelectSingleNodeSubset(XmlNode inputXml, String sExpression)
        {
            StringBuilder sbXml = new StringBuilder();
            XmlNode xN = null;
            XmlNodeList xNL = inputXml.SelectNodes(sExpression);
            if (xNL == null || xNL.Count <= 1)
                return null;

            for (int i = 0; i < xNL.Count; i++)
            {
                xN = xNL[i];
                if (i == 0)
                {
                    sbXml.Append(String.Format("<{0}>", xN.Name));

                }
                else
                {
                    sbXml.Append(xN.OuterXml);

                }

            }

            sbXml.Append(String.Format("</{0}>", xNL[0].Name));


            return StringToXmlNode(sbXml.ToString());
        }

        /// <summary>
        /// Works on copies: the outer node is re-parsed into a new document, and newNode is
        /// deep-imported and appended under its root. Neither input is changed.
        /// </summary>
        public static XmlNode AppendXmlChildNode(XmlNode outerSourceNode, XmlNode newNode)
        {
            XmlDocument xD = new XmlDocument();
            xD.LoadXml(outerSourceNode.OuterXml);
            xD.FirstChild.AppendChild(xD.ImportNode(newNode, true));

            return xD.DocumentElement;
        }

        /// <summary>
        /// True when the XPath finds a node whose InnerText has any characters, whitespace
        /// included. A null node or no match gives false.
        /// </summary>
        public static Boolean NodeHasValue(String sXPath, XmlNode node)
        {
            XmlNode xN = null;
            Boolean bFoundValue = false;
            if (node == null)
                return bFoundValue;
            
            xN = node.SelectSingleNode(sXPath);
            if (xN != null && xN.InnerText.Length > 0)
                bFoundValue = true;

            return bFoundValue;
        }

        /// <summary>
        /// Tries to retrive the value from the xmlData based on the sXPath. If it has a value petrieves the 
        /// InnerText of that node. Otherwise returns the value in depdaultValue. This method could be made
        /// to work with attributes of the nodes also
        /// </summary>
        /// <param name="xmlData">XmlNode containing the data</param>
        /// <param name="sXPath">string XPath of the data needed</param>
        /// <param name="oDefaultValue">object default value which should be returned in case there is no value 
        /// returned based on the XPath sXPath</param>
        /// <returns>object containing the method result</returns>
        public static object SelectSafeSingleNode(XmlNode xmlData, string sXPath, object oDefaultValue)
        {
            // A matching node returns its InnerText, even when that text is empty; oDefaultValue
            // is returned only when nothing matches. The return type is object, so callers cast.
            XmlNode xnResults = xmlData.SelectSingleNode(sXPath);
            object ret;
            if (xnResults == null)
            {
                ret = oDefaultValue ;
            }
            else
                ret = xnResults.InnerText;
            
            return ret;
        }
        /// <summary>
        /// This method checks to see if the company (valid only through BSP) is Quickbooks
        /// </summary>
        /// <param name="sCompanyName"></param>
        /// <returns></returns>
        public static Boolean IsQuickbooks(string sCompanyName)
        {
            // Case-insensitive substring test against a fixed product token; a null name throws.
            if (sCompanyName.ToUpper().Contains("QUICKBOOKS"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// This method checks to see if the company (valid only through BSP) is Peachtree
        /// </summary>
        /// <param name="sCompanyName"></param>
        /// <returns></returns>
        public static Boolean IsPeachtree(string sCompanyName)
        {
            // Same substring rule as IsQuickbooks, with a different fixed token.
            if (sCompanyName.ToUpper().Contains("PEACHTREE"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// This method is being put in Utils.cs to accomodate checking if a framework option is true RIGHT
        /// from the anchor node on the webservice send and receiver. Cannot put this method in XLstNode because it
        /// relies on the Obdalia.Int.Pub.Utils namespace.
        /// </summary>
        /// <param name="PlugInHeader">The anchor plugin header node</param>
        /// <param name="sFrameworkOption">The framework option to search for</param>
        /// <returns>True/false value of the framework option</returns>
        public static Boolean IsFrameworkOptionEnabled(XmlNode PlugInHeader, String sFrameworkOption)
        {
            if (PlugInHeader == null)
                return false;

            // A path starting with "//" searches from the root of the whole document that
            // PlugInHeader belongs to, not only below PlugInHeader, so the first FrameworkOptions
            // entry anywhere in it decides the result.
            XmlNode frameworkOption = PlugInHeader.SelectSingleNode("//FrameworkOptions/" + sFrameworkOption);
            if (frameworkOption == null)
                return false;

            // Convert.ToBoolean accepts "true" or "false" in any case; any other text throws
            // FormatException.
            return Convert.ToBoolean(frameworkOption.InnerText);
        }

        /// <summary>
        /// These two getters ask the config singleton for a per-company path under a fixed key, one
        /// for enhancement launch and one for import.
        /// </summary>
        public static string GetBspEnhancementLaunchPath(int iBspCompanyId)
        {
            IntTcConfig intTcConfig = IntTcConfig.getIntTcConfigInstance();

            string sLaunchPath = intTcConfig.GetCompanyPath("EnhancementPathImport", iBspCompanyId);

            return sLaunchPath;
        }

        public static string GetTMImportPath(int iBspCompanyId)
        {
            IntTcConfig intTcConfig = IntTcConfig.getIntTcConfigInstance();

            string sImportPath = intTcConfig.GetCompanyPath("ImportPath", iBspCompanyId);

            return sImportPath;
        }
        /// <summary>
        /// DBNull becomes null and a boxed Boolean is returned as is. Any other boxed type makes
        /// the cast throw.
        /// </summary>
        public static Boolean? GetBSPSequencingValue(Object EnableBspSequencingValue)
        {
            Boolean? bsensitivities = null;

            if (!(EnableBspSequencingValue is DBNull))
            {
                bsensitivities = (Boolean?)EnableBspSequencingValue;
            }

            return bsensitivities;
        }

        /// <summary>
        /// Gunzips the bytes and reads the result as UTF-16 little-endian text. StreamReader still
        /// honours a byte order mark if one is present. Input that is not gzip throws when read,
        /// and all three streams are disposed in reverse order.
        /// </summary>
        public static string DecompressPlugInXML(byte[] barrEPPTxnXML)
        {
                string sEPPTxnXML = String.Empty;
                // decompress the byte array onto a string
                using (System.IO.Stream inStream = new System.IO.MemoryStream(barrEPPTxnXML))
                {
                    using (System.IO.Compression.GZipStream zipStream = new System.IO.Compression.GZipStream(inStream, System.IO.Compression.CompressionMode.Decompress))
                    {
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(zipStream, System.Text.Encoding.Unicode))
                        {
                            sEPPTxnXML = sr.ReadToEnd();
                        }
                    }
                }
            
           return sEPPTxnXML;
        }
    }
}
