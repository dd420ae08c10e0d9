// STAND-IN for the Sage 100 (MAS 90/200) business objects (CI_ItemCode_BUS, SO_SalesOrder_bus,
// SO_Shipping_BUS, PO_Receipt_BUS, SY_BatchManager_BUS, ...): one generic object over a header
// table with, where the document has them, its lines (oLines) and their lot/bin distribution.
// It keeps the host's conventions: methods return 1 for success and 0 for failure with
// sLastErrorMsg set; nSetKey returns 1 for a record on file and 2 for a new one; nEOF is 1 at the
// end; s<Field>/n<Field> read the current record; a document's header, lines and distribution
// are written together by the header's nWrite.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;

namespace ProvideX
{
    public class BusinessObject : PvxObject
    {
        internal readonly SY_Session Session;
        internal readonly ObjectDef Def;
        internal readonly TableInfo Table;
        internal readonly TableInfo LinesTable;
        internal readonly TableInfo DistTable;
        private readonly string _batchModule;
        private readonly string _batchType;

        // current record
        internal Record Current;
        internal bool CurrentIsNew;
        private readonly Record _pendingKey = new Record();
        private List<Record> _lines;
        private List<Record> _dists;
        private LinesObject _linesObject;

        // browse
        private List<ColumnInfo> _browseIndex;
        private string _browseFilter = string.Empty;
        private List<Record> _browse;
        private int _pos = -1;

        private string _selectedBatch = string.Empty;
        private readonly string _program;

        internal BusinessObject(SY_Session session, ObjectDef def, TableInfo table, TableInfo lines, TableInfo dist, string batchModule, string batchType)
        {
            Session = session;
            Def = def;
            Table = table;
            LinesTable = lines;
            DistTable = dist;
            _batchModule = batchModule;
            _batchType = batchType;
            _browseIndex = table.PrimaryKey;
            _program = session.ProgramName;

            Method("nSetKeyValue", a => nSetKeyValue(Str(a, 0), a.Length > 1 ? a[1] : null));
            Method("nSetKey", a => a.Length > 0 ? nSetKey(Str(a, 0)) : nSetKey());
            Method("nFind", a => nFind(Str(a, 0)));
            Method("nSetValue", a => nSetValue(Str(a, 0), a.Length > 1 ? a[1] : null));
            Method("nWrite", a => nWrite());
            Method("nDelete", a => nDelete());
            Method("nClear", a => nClear());
            Method("nSetBrowseIndex", a => nSetBrowseIndex(Str(a, 0)));
            Method("nSetBrowseFilter", a => nSetBrowseFilter(Str(a, 0)));
            Method("nMoveFirst", a => Move(0));
            Method("nMoveLast", a => Move(3));
            Method("nMoveNext", a => Move(1));
            Method("nMovePrevious", a => Move(2));
            Method("nEOF", a => nEOF());
            if (def.NextNoMethod != null)
                Method(def.NextNoMethod, a => GetNextNo(a));
            if (def.Batches)
            {
                Method("nSelectBatch", a => SelectBatch(a, false));
                Method("nSelectNewBatch", a => SelectBatch(a, true));
            }
            if (def.IsBatchManager)
                Method("nCreateBatch", a => nCreateBatch(a));
            if (def.Name.Equals("PO_PurchaseOrder_bus", StringComparison.OrdinalIgnoreCase))
                Method("nCopySalesOrder", a => nCopySalesOrder());
            if (def.IsPackage)
            {
                Method("nHasPackages", a => CountForInvoice(Str(a, 0)) > 0 ? 1 : 0);
                Method("nRemoveRecords", a => RemoveForInvoice(Str(a, 0)));
            }
            if (def.IsTracking)
                Method("nRemoveTrackingRecords", a => RemoveForInvoice(Str(a, 0)));
        }

        protected override string ObjectName { get { return Def.Name; } }

        internal OdbcConnection Cn
        {
            get
            {
                if (Session.Connection == null)
                    throw new InvalidOperationException("The session has been cleaned up.");
                return Session.Connection;
            }
        }

        #region keys and records
        public int nSetKeyValue(string field, object value)
        {
            string name = Field(field);
            ColumnInfo c = Table.PrimaryKey.FirstOrDefault(k => k.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (c == null)
                return Fail(string.Format("{0} is not a key column of {1}.", name, Table.Name));
            string error;
            object v = MasValue.ToColumn(c, value, out error);
            if (error != null)
                return Fail(error);
            _pendingKey[c.Name] = v;
            return 1;
        }

        /// <summary>Selects the record of the key values set by nSetKeyValue (or nSetValue on key columns).</summary>
        public int nSetKey()
        {
            Record key = new Record();
            foreach (ColumnInfo c in Table.PrimaryKey)
            {
                object v;
                key[c.Name] = _pendingKey.TryGetValue(c.Name, out v) ? v : c.Default;
            }
            return SelectKey(key);
        }

        /// <summary>Selects the record of a key string (key columns joined, each but the last padded).</summary>
        public int nSetKey(string key)
        {
            return SelectKey(MasDb.ParseKey(key ?? string.Empty, Table.PrimaryKey));
        }

        private int SelectKey(Record key)
        {
            foreach (ColumnInfo c in Table.PrimaryKey)
            {
                if (MasValue.ToText(key[c.Name]).Length == 0)
                    return Fail(string.Format("{0} is required.", c.Name));
                if (c.IsString && c.Length > 0 && MasValue.ToText(key[c.Name]).Length > c.Length)
                    return Fail(string.Format("The {0} value '{1}' exceeds the maximum length of {2}.", c.Name, key[c.Name], c.Length));
            }
            _pendingKey.Clear();
            ResetDocument();
            try
            {
                Record row = MasDb.FindByKey(Cn, null, Table, key);
                if (row != null)
                {
                    Current = row;
                    CurrentIsNew = false;
                    LastErrorMsg = string.Empty;
                    return 1;
                }
                Current = MasDb.NewRecord(Table);
                foreach (KeyValuePair<string, object> kv in key)
                    Current[kv.Key] = kv.Value;
                CurrentIsNew = true;
                ApplyNewDefaults(Current);
                _lines = new List<Record>();
                _dists = new List<Record>();
                LastErrorMsg = string.Empty;
                return 2;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }

        private void ApplyNewDefaults(Record r)
        {
            if (Def.DateColumn != null && Table.Find(Def.DateColumn) != null && r[Def.DateColumn] == null)
                r[Def.DateColumn] = Session.SessionDate;
            if (Def.Batches && _selectedBatch.Length > 0 && Table.Find("BatchNo") != null)
                r["BatchNo"] = _selectedBatch;
            if (Def.IsBatchManager)
            {
                if (Table.Find("DateCreated") != null)
                    r["DateCreated"] = Session.SessionDate;
                if (Table.Find("UserCreatedKey") != null)
                    r["UserCreatedKey"] = Session.UserLogon;
            }
        }

        /// <summary>Finds a record by a key string of the browse index and makes it current.</summary>
        public int nFind(string key)
        {
            try
            {
                Record parsed = MasDb.ParseKey(key ?? string.Empty, _browseIndex);
                List<Record> rows = MasDb.Query(Cn, null, Table, "SELECT * FROM " + MasDb.Q(Table.Name) + " WHERE " + MasDb.Where(_browseIndex),
                                                MasDb.Values(parsed, _browseIndex));
                if (rows.Count == 0)
                {
                    ResetDocument();
                    return Fail(string.Format("The record {0} is not on file.", (key ?? string.Empty).Trim()));
                }
                ResetDocument();
                Current = rows[0];
                CurrentIsNew = false;
                LoadBrowse();
                string found = MasDb.KeyString(Current, Table.PrimaryKey);
                _pos = _browse.FindIndex(r => MasDb.KeyString(r, Table.PrimaryKey) == found);
                LastErrorMsg = string.Empty;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }

        public int nClear()
        {
            _pendingKey.Clear();
            ResetDocument();
            return 1;
        }

        private void ResetDocument()
        {
            Current = null;
            CurrentIsNew = false;
            _lines = null;
            _dists = null;
            if (_linesObject != null)
                _linesObject.Reset();
        }

        internal static string Field(string field)
        {
            string f = (field ?? string.Empty).Trim();
            return f.EndsWith("$") ? f.Substring(0, f.Length - 1) : f;
        }
        #endregion

        #region values
        public int nSetValue(string field, object value)
        {
            string name = Field(field);
            if (Current == null)
            {
                if (Table.IsKey(name))
                    return nSetKeyValue(name, value);
                return Fail("There is no current record; set the key first.");
            }
            return SetField(this, Table, Current, CurrentIsNew, name, value, FieldScope.Header, null);
        }

        internal enum FieldScope { Header, Line, Distribution }

        /// <summary>
        /// Sets one column of a record the way the host does: the column must exist, the value must fit
        /// it, key columns of a record on file stay as they are, and reference columns are checked
        /// against their master files (copying the master's defaults on success).
        /// </summary>
        internal int SetField(PvxObject reporter, TableInfo t, Record rec, bool isNew, string name, object value, FieldScope scope, Record line)
        {
            ColumnInfo c = t.Find(name);
            if (c == null)
                return reporter.Fail(string.Format("The column {0} is not in {1}.", name, t.Name));
            string error;
            object v = MasValue.ToColumn(c, value, out error);
            if (error != null)
                return reporter.Fail(error);
            if (t.IsKey(c.Name) && !isNew && !MasValue.SameValue(rec[c.Name], v))
                return reporter.Fail(string.Format("The key column {0} of a record on file cannot be changed.", c.Name));

            object old;
            rec.TryGetValue(c.Name, out old);
            rec[c.Name] = v;
            string message;
            int result;
            try
            {
                result = Validate(t, rec, isNew, c.Name, scope, out message);
            }
            catch (Exception ex)
            {
                result = 0;
                message = ex.Message;
            }
            if (result == 0)
            {
                if (message != null && message.StartsWith("The quantity shipped exceeds", StringComparison.Ordinal))
                    return reporter.Fail(message);   // the value stays: over-shipping is the caller's call
                rec[c.Name] = old;
                return reporter.Fail(message);
            }
            reporter.LastErrorMsg = string.Empty;
            return 1;
        }

        private int Validate(TableInfo t, Record rec, bool isNew, string column, FieldScope scope, out string message)
        {
            message = null;
            bool key = t.IsKey(column);
            switch (column.ToLowerInvariant())
            {
                case "customerno":
                case "ardivisionno":
                    if (!key && scope == FieldScope.Header && t.Find("ARDivisionNo") != null && t.Find("CustomerNo") != null &&
                        rec.S("ARDivisionNo").Length > 0 && rec.S("CustomerNo").Length > 0)
                    {
                        List<Record> cust = Master("AR_Customer", "ARDivisionNo = ? AND CustomerNo = ?", rec.S("ARDivisionNo"), rec.S("CustomerNo"));
                        if (cust.Count == 0)
                        {
                            message = string.Format("Customer number {0}-{1} is not on file.", rec.S("ARDivisionNo"), rec.S("CustomerNo"));
                            return 0;
                        }
                        CopyCustomer(t, rec, cust[0]);
                    }
                    break;
                case "vendorno":
                case "apdivisionno":
                    if (!key && scope == FieldScope.Header && t.Find("APDivisionNo") != null && t.Find("VendorNo") != null &&
                        rec.S("APDivisionNo").Length > 0 && rec.S("VendorNo").Length > 0)
                    {
                        List<Record> vend = Master("AP_Vendor", "APDivisionNo = ? AND VendorNo = ?", rec.S("APDivisionNo"), rec.S("VendorNo"));
                        if (vend.Count == 0)
                        {
                            message = string.Format("Vendor number {0}-{1} is not on file.", rec.S("APDivisionNo"), rec.S("VendorNo"));
                            return 0;
                        }
                        CopyVendor(t, rec, vend[0]);
                    }
                    break;
                case "shiptocode":
                    if (!key && scope == FieldScope.Header && rec.S("ShipToCode").Length > 0 &&
                        rec.S("ARDivisionNo").Length > 0 && rec.S("CustomerNo").Length > 0)
                    {
                        List<Record> ship = Master("SO_ShipToAddress", "ARDivisionNo = ? AND CustomerNo = ? AND ShipToCode = ?",
                                                   rec.S("ARDivisionNo"), rec.S("CustomerNo"), rec.S("ShipToCode"));
                        if (ship.Count == 0)
                        {
                            message = string.Format("Ship-to code {0} is not on file for customer {1}-{2}.", rec.S("ShipToCode"), rec.S("ARDivisionNo"), rec.S("CustomerNo"));
                            return 0;
                        }
                        CopySameNamed(t, rec, ship[0], n => n.StartsWith("ShipTo", StringComparison.OrdinalIgnoreCase));
                    }
                    break;
                case "salesorderno":
                    if (!key && scope == FieldScope.Header && t.Name.Equals("SO_InvoiceHeader", StringComparison.OrdinalIgnoreCase) && rec.S("SalesOrderNo").Length > 0)
                        return CopySalesOrderToInvoice(rec, out message);
                    break;
                case "purchaseorderno":
                    if (!key && scope == FieldScope.Header && t.Name.Equals("PO_ReceiptHeader", StringComparison.OrdinalIgnoreCase) && rec.S("PurchaseOrderNo").Length > 0)
                    {
                        List<Record> po = Master("PO_PurchaseOrderHeader", "PurchaseOrderNo = ?", rec.S("PurchaseOrderNo"));
                        if (po.Count == 0)
                        {
                            message = string.Format("Purchase order {0} is not on file.", rec.S("PurchaseOrderNo"));
                            return 0;
                        }
                        CopySameNamed(t, rec, po[0], n => n.Equals("APDivisionNo", StringComparison.OrdinalIgnoreCase) ||
                                                          n.Equals("VendorNo", StringComparison.OrdinalIgnoreCase) ||
                                                          n.Equals("WarehouseCode", StringComparison.OrdinalIgnoreCase) ||
                                                          n.StartsWith("ShipTo", StringComparison.OrdinalIgnoreCase));
                    }
                    break;
                case "itemcode":
                    if (!key && scope == FieldScope.Line && Def.ValidateItems)
                    {
                        string item = rec.S("ItemCode");
                        if (item.Length == 0 || item.StartsWith("/", StringComparison.Ordinal))
                            break;
                        List<Record> ci = Master("CI_Item", "ItemCode = ?", item);
                        if (ci.Count == 0)
                        {
                            message = string.Format("Item code {0} is not on file.", item);
                            return 0;
                        }
                        CopyItem(t, rec, ci[0]);
                    }
                    break;
                case "quantityshipped":
                case "quantityordered":
                    if (scope == FieldScope.Line && t.Name.Equals("SO_InvoiceDetail", StringComparison.OrdinalIgnoreCase))
                    {
                        // Shipping keeps the backorder at ordered - shipped.
                        rec["QuantityBackordered"] = Math.Max(0m, rec.N("QuantityOrdered") - rec.N("QuantityShipped"));
                        if (column.Equals("QuantityShipped", StringComparison.OrdinalIgnoreCase) &&
                            rec.N("QuantityOrdered") > 0 && rec.N("QuantityShipped") > rec.N("QuantityOrdered"))
                        {
                            message = "The quantity shipped exceeds the quantity ordered.";
                            return 0;
                        }
                    }
                    break;
            }
            return 1;
        }

        internal List<Record> Master(string table, string where, params object[] args)
        {
            TableInfo t = MasDb.Table(Cn, table);
            return MasDb.Query(Cn, null, t, "SELECT * FROM " + MasDb.Q(table) + " WHERE " + where, args);
        }

        internal static void CopySameNamed(TableInfo t, Record target, Record source, Func<string, bool> which)
        {
            foreach (ColumnInfo c in t.Columns)
            {
                if (t.IsKey(c.Name) || !source.ContainsKey(c.Name) || !which(c.Name))
                    continue;
                string error;
                object v = MasValue.ToColumn(c, source[c.Name], out error);
                if (error == null)
                    target[c.Name] = v;
            }
        }

        private static void Put(TableInfo t, Record target, string column, object value)
        {
            ColumnInfo c = t.Find(column);
            if (c == null)
                return;
            string error;
            object v = MasValue.ToColumn(c, value, out error);
            if (error == null)
                target[c.Name] = v;
        }

        private static readonly string[] CustomerDefaults = { "TermsCode", "TaxSchedule", "SalespersonDivisionNo", "SalespersonNo", "EmailAddress", "FaxNo", "ShipMethod" };

        private static void CopyCustomer(TableInfo t, Record rec, Record cust)
        {
            Put(t, rec, "BillToName", cust.S("CustomerName"));
            Put(t, rec, "BillToAddress1", cust.S("AddressLine1"));
            Put(t, rec, "BillToAddress2", cust.S("AddressLine2"));
            Put(t, rec, "BillToAddress3", cust.S("AddressLine3"));
            Put(t, rec, "BillToCity", cust.S("City"));
            Put(t, rec, "BillToState", cust.S("State"));
            Put(t, rec, "BillToZipCode", cust.S("ZipCode"));
            Put(t, rec, "BillToCountryCode", cust.S("CountryCode"));
            CopySameNamed(t, rec, cust, n => CustomerDefaults.Contains(n, StringComparer.OrdinalIgnoreCase) && cust.S(n).Length > 0);
        }

        private static void CopyVendor(TableInfo t, Record rec, Record vend)
        {
            Put(t, rec, "PurchaseName", vend.S("VendorName"));
            Put(t, rec, "PurchaseAddress1", vend.S("AddressLine1"));
            Put(t, rec, "PurchaseAddress2", vend.S("AddressLine2"));
            Put(t, rec, "PurchaseAddress3", vend.S("AddressLine3"));
            Put(t, rec, "PurchaseCity", vend.S("City"));
            Put(t, rec, "PurchaseState", vend.S("State"));
            Put(t, rec, "PurchaseZipCode", vend.S("ZipCode"));
            Put(t, rec, "PurchaseCountryCode", vend.S("CountryCode"));
            if (vend.S("TermsCode").Length > 0)
                Put(t, rec, "TermsCode", vend.S("TermsCode"));
        }

        private static readonly string[] ItemDefaults = { "ItemCodeDesc", "ItemType", "Valuation", "ProductLine", "TaxClass", "SalesAcctKey", "CostOfGoodsSoldAcctKey", "InventoryAcctKey", "ExtendedDescriptionKey" };

        internal static void CopyItem(TableInfo t, Record line, Record item)
        {
            CopySameNamed(t, line, item, n => ItemDefaults.Contains(n, StringComparer.OrdinalIgnoreCase));
            Put(t, line, "UnitOfMeasure", item.S("StandardUnitOfMeasure"));
            if (line.N("UnitPrice") == 0)
                Put(t, line, "UnitPrice", item.N("StandardUnitPrice"));
            if (line.N("Price") == 0)
                Put(t, line, "Price", item.N("StandardUnitPrice"));
            if (line.N("UnitCost") == 0)
                Put(t, line, "UnitCost", item.N("StandardUnitCost"));
            if (line.N("Cost") == 0)
                Put(t, line, "Cost", item.N("StandardUnitCost"));
        }

        private static readonly string[] NotCopiedFromOrder = { "InvoiceNo", "HeaderSeqNo", "InvoiceType", "InvoiceDate", "BatchNo", "OrderStatus", "LastInvoiceNo" };

        /// <summary>
        /// Shipping / invoice data entry: naming the sales order of a new invoice copies the order's
        /// header and its open lines (quantity ordered = ordered - already shipped).
        /// </summary>
        private int CopySalesOrderToInvoice(Record rec, out string message)
        {
            message = null;
            List<Record> so = Master("SO_SalesOrderHeader", "SalesOrderNo = ?", rec.S("SalesOrderNo"));
            if (so.Count == 0)
            {
                message = string.Format("Sales order {0} is not on file.", rec.S("SalesOrderNo"));
                return 0;
            }
            if (!CurrentIsNew || !ReferenceEquals(rec, Current) || LinesTable == null)
                return 1;
            CopySameNamed(Table, rec, so[0], n => !NotCopiedFromOrder.Contains(n, StringComparer.OrdinalIgnoreCase));
            List<Record> lines = EnsureLines();
            if (lines.Count > 0)
                return 1;
            TableInfo soLines = MasDb.Table(Cn, "SO_SalesOrderDetail");
            List<Record> source = MasDb.Query(Cn, null, soLines, "SELECT * FROM SO_SalesOrderDetail WHERE SalesOrderNo = ? ORDER BY LineSeqNo, LineKey", rec.S("SalesOrderNo"));
            foreach (Record s in source)
            {
                decimal open = s.N("QuantityOrdered") - s.N("QuantityShipped");
                if (open <= 0)
                    continue;
                Record l = NewLine();
                CopySameNamed(LinesTable, l, s, n => !n.Equals("LineSeqNo", StringComparison.OrdinalIgnoreCase) &&
                                                     !n.Equals("LineKey", StringComparison.OrdinalIgnoreCase));
                Put(LinesTable, l, "OrderLineKey", s.S("LineKey"));
                Put(LinesTable, l, "QuantityOrdered", open);
                Put(LinesTable, l, "QuantityShipped", 0m);
                Put(LinesTable, l, "QuantityBackordered", open);
                Put(LinesTable, l, "ExtensionAmt", 0m);
                lines.Add(l);
            }
            return 1;
        }

        protected override bool TryGetProperty(string name, out object value)
        {
            switch (name.ToLowerInvariant())
            {
                case "slasterrormsg":
                    value = LastErrorMsg;
                    return true;
                case "nbatchenabled":
                    value = BatchEnabled() ? 1 : 0;
                    return true;
                case "olines":
                    if (LinesTable == null)
                        break;
                    if (_linesObject == null)
                        _linesObject = new LinesObject(this);
                    value = _linesObject;
                    return true;
            }
            return ReadField(Table, Current, name, out value);
        }

        /// <summary>s&lt;Column&gt; as text, n&lt;Column&gt; as a number, of the given record (blank/0 when none).</summary>
        internal static bool ReadField(TableInfo t, Record rec, string name, out object value)
        {
            value = null;
            if (name.Length < 2 || (name[0] != 's' && name[0] != 'S' && name[0] != 'n' && name[0] != 'N'))
                return false;
            ColumnInfo c = t.Find(name.Substring(1));
            if (c == null)
                return false;
            object v = null;
            if (rec != null)
                rec.TryGetValue(c.Name, out v);
            if (v == null)
                v = c.IsNumeric ? (object)0m : c.IsDate ? null : string.Empty;
            if (char.ToLowerInvariant(name[0]) == 's')
                value = MasValue.ToText(v);
            else
                value = MasValue.ToNumber(v);
            return true;
        }
        #endregion

        #region write / delete
        public int nWrite()
        {
            if (Current == null)
                return Fail("There is no current record to write.");
            foreach (string r in Def.Required)
            {
                if (Table.Find(r) != null && Current.S(r).Length == 0)
                    return Fail(string.Format("{0} is required.", r));
            }
            if (Table.Find("DateUpdated") != null)
                Current["DateUpdated"] = Session.SessionDate;
            if (CurrentIsNew && Table.Find("DateCreated") != null && Current["DateCreated"] == null)
                Current["DateCreated"] = Session.SessionDate;
            if (Def.TotalColumn != null && _lines != null && Table.Find(Def.TotalColumn) != null)
                Current[Def.TotalColumn] = Math.Round(_lines.Sum(l => l.N("ExtensionAmt")), 2);

            OdbcTransaction tx = null;
            try
            {
                tx = Cn.BeginTransaction();
                MasDb.Upsert(Cn, tx, Table, Current);
                List<ColumnInfo> headerKey = Table.PrimaryKey;
                if (_lines != null && LinesTable != null)
                {
                    DeleteChildren(tx, LinesTable);
                    foreach (Record l in _lines)
                    {
                        foreach (ColumnInfo k in headerKey)
                            l[k.Name] = Current[k.Name];
                        MasDb.Insert(Cn, tx, LinesTable, l);
                    }
                }
                if (_dists != null && DistTable != null)
                {
                    DeleteChildren(tx, DistTable);
                    foreach (Record d in _dists)
                    {
                        foreach (ColumnInfo k in headerKey)
                            d[k.Name] = Current[k.Name];
                        MasDb.Insert(Cn, tx, DistTable, d);
                    }
                }
                AfterWrite(tx);
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null)
                {
                    try { tx.Rollback(); } catch (Exception) { }
                }
                return Fail(ex.Message);
            }
            finally
            {
                if (tx != null)
                    tx.Dispose();
            }
            ResetDocument();
            _browse = null;
            LastErrorMsg = string.Empty;
            return 1;
        }

        /// <summary>Last receipt / invoice numbers the host keeps on the originating order.</summary>
        private void AfterWrite(OdbcTransaction tx)
        {
            if (Table.Name.Equals("PO_ReceiptHeader", StringComparison.OrdinalIgnoreCase) && Current.S("PurchaseOrderNo").Length > 0)
            {
                if (Current.S("ReceiptType") == "I")
                    MasDb.Execute(Cn, tx, "UPDATE PO_PurchaseOrderHeader SET LastInvoiceNo = ? WHERE PurchaseOrderNo = ?",
                                  Current.S("InvoiceNo").Length > 0 ? Current.S("InvoiceNo") : Current.S("ReceiptNo"), Current.S("PurchaseOrderNo"));
                else
                    MasDb.Execute(Cn, tx, "UPDATE PO_PurchaseOrderHeader SET LastReceiptNo = ? WHERE PurchaseOrderNo = ?",
                                  Current.S("ReceiptNo"), Current.S("PurchaseOrderNo"));
            }
            if (Table.Name.Equals("SO_InvoiceHeader", StringComparison.OrdinalIgnoreCase) && Current.S("SalesOrderNo").Length > 0)
                MasDb.Execute(Cn, tx, "UPDATE SO_SalesOrderHeader SET LastInvoiceNo = ? WHERE SalesOrderNo = ?",
                              Current.S("InvoiceNo"), Current.S("SalesOrderNo"));
        }

        private void DeleteChildren(OdbcTransaction tx, TableInfo child)
        {
            List<ColumnInfo> keys = Table.PrimaryKey.Where(k => child.Find(k.Name) != null).ToList();
            MasDb.Execute(Cn, tx, "DELETE FROM " + MasDb.Q(child.Name) + " WHERE " + MasDb.Where(keys), MasDb.Values(Current, keys));
        }

        public int nDelete()
        {
            if (Current == null || CurrentIsNew)
                return Fail("The record is not on file.");
            OdbcTransaction tx = null;
            try
            {
                tx = Cn.BeginTransaction();
                if (DistTable != null)
                    DeleteChildren(tx, DistTable);
                if (LinesTable != null)
                    DeleteChildren(tx, LinesTable);
                MasDb.Execute(Cn, tx, "DELETE FROM " + MasDb.Q(Table.Name) + " WHERE " + MasDb.Where(Table.PrimaryKey), MasDb.Values(Current, Table.PrimaryKey));
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null)
                {
                    try { tx.Rollback(); } catch (Exception) { }
                }
                return Fail(ex.Message);
            }
            finally
            {
                if (tx != null)
                    tx.Dispose();
            }
            ResetDocument();
            _browse = null;
            LastErrorMsg = string.Empty;
            return 1;
        }
        #endregion

        #region lines and distribution of the current document
        /// <summary>The current document's lines, read from the lines table on first use.</summary>
        internal List<Record> EnsureLines()
        {
            if (_lines != null)
                return _lines;
            _lines = new List<Record>();
            if (Current != null && !CurrentIsNew && LinesTable != null)
            {
                List<ColumnInfo> keys = Table.PrimaryKey.Where(k => LinesTable.Find(k.Name) != null).ToList();
                string order = LinesTable.Find("LineSeqNo") != null ? " ORDER BY LineSeqNo, LineKey" : " ORDER BY LineKey";
                _lines = MasDb.Query(Cn, null, LinesTable, "SELECT * FROM " + MasDb.Q(LinesTable.Name) + " WHERE " + MasDb.Where(keys) + order,
                                     MasDb.Values(Current, keys));
            }
            return _lines;
        }

        internal List<Record> EnsureDists()
        {
            if (_dists != null)
                return _dists;
            _dists = new List<Record>();
            if (Current != null && !CurrentIsNew && DistTable != null)
            {
                List<ColumnInfo> keys = Table.PrimaryKey.Where(k => DistTable.Find(k.Name) != null).ToList();
                _dists = MasDb.Query(Cn, null, DistTable, "SELECT * FROM " + MasDb.Q(DistTable.Name) + " WHERE " + MasDb.Where(keys),
                                     MasDb.Values(Current, keys));
            }
            return _dists;
        }

        /// <summary>A new line of the current document: header key, next line key and sequence.</summary>
        internal Record NewLine()
        {
            Record l = MasDb.NewRecord(LinesTable);
            foreach (ColumnInfo k in Table.PrimaryKey)
            {
                if (LinesTable.Find(k.Name) != null)
                    l[k.Name] = Current[k.Name];
            }
            List<Record> lines = EnsureLines();
            int next = lines.Select(x => { int n; return int.TryParse(x.S("LineKey"), out n) ? n : 0; }).DefaultIfEmpty(0).Max() + 1;
            ColumnInfo lk = LinesTable.Find("LineKey");
            l["LineKey"] = next.ToString(CultureInfo.InvariantCulture).PadLeft(lk != null && lk.Length > 0 ? lk.Length : 6, '0');
            if (LinesTable.Find("LineSeqNo") != null)
                l["LineSeqNo"] = next.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0');
            if (LinesTable.Find("WarehouseCode") != null && Current.S("WarehouseCode").Length > 0)
                l["WarehouseCode"] = Current.S("WarehouseCode");
            if (LinesTable.Find("InvoiceType") != null && Table.Find("InvoiceType") != null)
                l["InvoiceType"] = Current.S("InvoiceType");
            return l;
        }
        #endregion

        #region browse
        private void LoadBrowse()
        {
            IEnumerable<ColumnInfo> order = _browseIndex.Concat(Table.PrimaryKey.Where(k => !_browseIndex.Contains(k)));
            List<Record> rows = MasDb.Query(Cn, null, Table, "SELECT * FROM " + MasDb.Q(Table.Name) + " ORDER BY " +
                                            string.Join(", ", order.Select(c => MasDb.Q(c.Name))));
            if (_browseFilter.Length > 0)
                rows = rows.Where(r => MasDb.KeyString(r, PaddedIndex()).StartsWith(_browseFilter, StringComparison.Ordinal)).ToList();
            _browse = rows;
        }

        /// <summary>Filters compare against the browse key with every column padded.</summary>
        private List<ColumnInfo> PaddedIndex()
        {
            List<ColumnInfo> cols = new List<ColumnInfo>(_browseIndex);
            cols.Add(new ColumnInfo { Name = "\u0001", DataType = "varchar" });
            return cols;
        }

        private int Move(int how)
        {
            try
            {
                if (how == 0 || how == 3 || _browse == null)
                {
                    LoadBrowse();
                    if (how == 1)
                        how = 0;
                    else if (how == 2)
                        how = 3;
                }
                switch (how)
                {
                    case 0: _pos = 0; break;
                    case 3: _pos = _browse.Count - 1; break;
                    case 1: _pos = Math.Min(_pos + 1, _browse.Count); break;
                    case 2: _pos = Math.Max(_pos - 1, -1); break;
                }
                ResetDocument();
                if (_pos >= 0 && _pos < _browse.Count)
                {
                    Current = _browse[_pos].Clone();
                    CurrentIsNew = false;
                }
                LastErrorMsg = string.Empty;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }

        public int nEOF()
        {
            return _browse == null || _pos < 0 || _pos >= _browse.Count ? 1 : 0;
        }

        public int nSetBrowseIndex(string index)
        {
            List<ColumnInfo> cols;
            if (!Table.Indexes.TryGetValue(index ?? string.Empty, out cols))
                return Fail(string.Format("The index {0} is not defined for {1}.", index, Table.Name));
            _browseIndex = cols;
            _browseFilter = string.Empty;
            _browse = null;
            _pos = -1;
            return 1;
        }

        public int nSetBrowseFilter(string filter)
        {
            _browseFilter = filter ?? string.Empty;
            _browse = null;
            _pos = -1;
            return 1;
        }
        #endregion

        #region numbers, batches, copies, packages
        /// <summary>nGetNext...No(ref no): the next free number, zero-padded; the counter moves on.</summary>
        private object GetNextNo(object[] args)
        {
            try
            {
                string no = NextNumber(Def.Module, Def.NextNoField, Def.NextNoWidth,
                                       (n, tx) => Exists(tx, Table.Name, Def.NextNoField, n) ||
                                                  (Def.NextNoHistoryTable != null && Exists(tx, Def.NextNoHistoryTable, Def.NextNoField, n)));
                if (args.Length > 0)
                    args[0] = no;
                LastErrorMsg = string.Empty;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }

        private bool Exists(OdbcTransaction tx, string table, string column, string value, string extraWhere = null, params object[] extra)
        {
            object n = MasDb.Scalar(Cn, tx, "SELECT COUNT(*) FROM " + MasDb.Q(table) + " WHERE " + MasDb.Q(column) + " = ?" + (extraWhere ?? string.Empty),
                                    new object[] { value }.Concat(extra).ToArray());
            return MasValue.ToDecimal(n) > 0;
        }

        internal string NextNumber(string module, string field, int width, Func<string, OdbcTransaction, bool> taken)
        {
            OdbcTransaction tx = Cn.BeginTransaction();
            try
            {
                object cur = MasDb.Scalar(Cn, tx, "SELECT NextNo FROM SY_NextNumber WHERE ModuleCode = ? AND FieldName = ? FOR UPDATE", module, field);
                int next = cur == null ? 1 : (int)MasValue.ToDecimal(cur);
                string no = next.ToString(CultureInfo.InvariantCulture).PadLeft(width, '0');
                while (taken(no, tx))
                {
                    next++;
                    no = next.ToString(CultureInfo.InvariantCulture).PadLeft(width, '0');
                }
                if (cur == null)
                    MasDb.Execute(Cn, tx, "INSERT INTO SY_NextNumber (ModuleCode, FieldName, NextNo) VALUES (?, ?, ?)", module, field, next + 1);
                else
                    MasDb.Execute(Cn, tx, "UPDATE SY_NextNumber SET NextNo = ? WHERE ModuleCode = ? AND FieldName = ?", next + 1, module, field);
                tx.Commit();
                return no;
            }
            catch
            {
                try { tx.Rollback(); } catch (Exception) { }
                throw;
            }
            finally
            {
                tx.Dispose();
            }
        }

        /// <summary>Batch entry is on for the module (SY_ModuleOptions) and the object takes batches.</summary>
        private bool BatchEnabled()
        {
            if (!Def.Batches)
                return false;
            try
            {
                object v = MasDb.Scalar(Cn, null, "SELECT BatchEntry FROM SY_ModuleOptions WHERE ModuleCode = ?", Def.Module);
                return v != null && v.ToString() == "Y";
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The batch of (module, type) named by no, created when it is not on file; an empty no takes
        /// the next batch number. Returns the batch number.
        /// </summary>
        private string OpenBatch(string module, string type, string no, string subType, string privateBatch, string comment)
        {
            no = (no ?? string.Empty).Trim();
            int numeric;
            if (no.Length > 0 && no.Length < 5 && int.TryParse(no, out numeric))
                no = no.PadLeft(5, '0');
            if (no.Length > 5)
                throw new ArgumentException(string.Format("The batch number {0} exceeds the maximum length of 5.", no));
            if (no.Length == 0)
                no = NextNumber(module, "BatchNo", 5, (n, tx) => Exists(tx, "GL_CompanyActiveBatch", "BatchNo", n, " AND ModuleCode = ? AND BatchType = ?", module, type));
            if (MasDb.Scalar(Cn, null, "SELECT BatchNo FROM GL_CompanyActiveBatch WHERE ModuleCode = ? AND BatchType = ? AND BatchNo = ?", module, type, no) == null)
            {
                MasDb.Execute(Cn, null,
                    "INSERT INTO GL_CompanyActiveBatch (ModuleCode, BatchType, BatchNo, BatchSubType, PrivateBatch, Comment, DateCreated, UserCreatedKey) VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
                    module, type, no, subType ?? string.Empty, string.IsNullOrEmpty(privateBatch) ? "N" : privateBatch.Substring(0, 1),
                    (comment ?? string.Empty).Length > 30 ? comment.Substring(0, 30) : (comment ?? string.Empty), Session.SessionDate, Session.UserLogon);
            }
            return no;
        }

        /// <summary>nSelectBatch(ref batch) / nSelectNewBatch(ref batch, private, comment).</summary>
        private object SelectBatch(object[] args, bool isNew)
        {
            try
            {
                string no = OpenBatch(Def.Module, "01", Str(args, 0), Def.BatchSubType, isNew ? Str(args, 1) : "N", isNew ? Str(args, 2) : string.Empty);
                _selectedBatch = no;
                if (Current != null && CurrentIsNew && Table.Find("BatchNo") != null)
                    Current["BatchNo"] = no;
                if (args.Length > 0)
                    args[0] = no;
                LastErrorMsg = string.Empty;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }

        /// <summary>SY_BatchManager_BUS nCreateBatch(ref batch, private Y/N, comment, flag).</summary>
        private object nCreateBatch(object[] args)
        {
            try
            {
                // Batches opened from shipping data entry are shipping batches (sub-type S).
                string subType = _program.IndexOf("Shipping", StringComparison.OrdinalIgnoreCase) >= 0 ? "S"
                               : _program.IndexOf("Invoice", StringComparison.OrdinalIgnoreCase) >= 0 ? "I" : string.Empty;
                string no = OpenBatch(_batchModule, _batchType, Str(args, 0), subType, Str(args, 1), Str(args, 2));
                if (args.Length > 0)
                    args[0] = no;
                _browse = null;
                LastErrorMsg = string.Empty;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }

        /// <summary>
        /// Drop-ship purchase order: copies from the sales order named in SalesOrderNo its ship-to
        /// address and the drop-ship lines whose item's primary vendor is this order's vendor.
        /// </summary>
        private object nCopySalesOrder()
        {
            if (Current == null)
                return Fail("There is no current purchase order.");
            string soNo = Current.S("SalesOrderNo");
            if (soNo.Length == 0)
                return Fail("Sales order number is required.");
            try
            {
                List<Record> so = Master("SO_SalesOrderHeader", "SalesOrderNo = ?", soNo);
                if (so.Count == 0)
                    return Fail(string.Format("Sales order {0} is not on file.", soNo));
                CopySameNamed(Table, Current, so[0], n => n.StartsWith("ShipTo", StringComparison.OrdinalIgnoreCase) ||
                                                          n.Equals("ARDivisionNo", StringComparison.OrdinalIgnoreCase) ||
                                                          n.Equals("CustomerNo", StringComparison.OrdinalIgnoreCase) ||
                                                          n.Equals("ShipVia", StringComparison.OrdinalIgnoreCase));
                TableInfo soLines = MasDb.Table(Cn, "SO_SalesOrderDetail");
                TableInfo items = MasDb.Table(Cn, "CI_Item");
                List<Record> source = MasDb.Query(Cn, null, soLines,
                    "SELECT d.* FROM SO_SalesOrderDetail d JOIN CI_Item i ON i.ItemCode = d.ItemCode " +
                    "WHERE d.SalesOrderNo = ? AND d.DropShip = 'Y' AND i.PrimaryAPDivisionNo = ? AND i.PrimaryVendorNo = ? ORDER BY d.LineSeqNo, d.LineKey",
                    soNo, Current.S("APDivisionNo"), Current.S("VendorNo"));
                if (source.Count == 0)
                    return Fail(string.Format("Sales order {0} has no drop-ship lines for vendor {1}-{2}.", soNo, Current.S("APDivisionNo"), Current.S("VendorNo")));
                List<Record> lines = EnsureLines();
                foreach (Record s in source)
                {
                    Record l = NewLine();
                    CopySameNamed(LinesTable, l, s, n => !n.Equals("LineSeqNo", StringComparison.OrdinalIgnoreCase) &&
                                                         !n.Equals("LineKey", StringComparison.OrdinalIgnoreCase) &&
                                                         !n.Equals("UnitCost", StringComparison.OrdinalIgnoreCase) &&
                                                         !n.Equals("ExtensionAmt", StringComparison.OrdinalIgnoreCase));
                    List<Record> item = MasDb.Query(Cn, null, items, "SELECT * FROM CI_Item WHERE ItemCode = ?", s.S("ItemCode"));
                    if (item.Count > 0)
                        Put(LinesTable, l, "UnitCost", item[0].N("StandardUnitCost"));
                    Put(LinesTable, l, "OrderLineKey", s.S("LineKey"));
                    Put(LinesTable, l, "SalesOrderNo", soNo);
                    Put(LinesTable, l, "OriginalQuantityOrdered", s.N("QuantityOrdered"));
                    LinesObject.Extend(this, l);
                    lines.Add(l);
                }
                LastErrorMsg = string.Empty;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }

        private int CountForInvoice(string invoiceNo)
        {
            return (int)MasValue.ToDecimal(MasDb.Scalar(Cn, null, "SELECT COUNT(*) FROM " + MasDb.Q(Table.Name) + " WHERE InvoiceNo = ?", invoiceNo));
        }

        private object RemoveForInvoice(string invoiceNo)
        {
            try
            {
                MasDb.Execute(Cn, null, "DELETE FROM " + MasDb.Q(Table.Name) + " WHERE InvoiceNo = ?", invoiceNo);
                ResetDocument();
                _browse = null;
                LastErrorMsg = string.Empty;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }
        #endregion
    }
}
