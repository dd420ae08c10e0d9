// STAND-IN for the Sage 100 (MAS 90/200) line object oLines of a document business object and for
// the lot/serial/bin distribution objects of a line (oDistribution, oTierBinDistribution,
// oBinDistribution, oScancoMultiBin, ...). Lines and distribution rows are held with the document
// and reach the database when the header's nWrite runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProvideX
{
    public class LinesObject : PvxObject
    {
        private readonly BusinessObject _doc;
        internal Record Work;
        internal bool WorkIsNew;
        private string _filter = string.Empty;
        private List<Record> _view;
        private int _pos = -1;

        internal LinesObject(BusinessObject doc)
        {
            _doc = doc;
            Method("nAddLine", a => nAddLine());
            Method("nSetValue", a => nSetValue(Str(a, 0), a.Length > 1 ? a[1] : null));
            Method("nWrite", a => nWrite());
            Method("nBackOrder", a => nBackOrder());
            Method("nCopyPurchaseOrderLines", a => nCopyPurchaseOrderLines(Str(a, 0)));
            Method("nSetBrowseFilter", a => { _filter = Str(a, 0); _view = null; _pos = -1; return 1; });
            Method("nMoveFirst", a => Move(true));
            Method("nMoveNext", a => Move(false));
            Method("nEOF", a => _view == null || _pos < 0 || _pos >= _view.Count ? 1 : 0);
        }

        protected override string ObjectName { get { return _doc.Def.Name + ".oLines"; } }

        internal BusinessObject Document { get { return _doc; } }

        internal void Reset()
        {
            Work = null;
            WorkIsNew = false;
            _view = null;
            _pos = -1;
            _filter = string.Empty;
        }

        public int nAddLine()
        {
            if (_doc.Current == null)
                return Fail("There is no current document; set the header key first.");
            Work = _doc.NewLine();
            WorkIsNew = true;
            LastErrorMsg = string.Empty;
            return 1;
        }

        public int nSetValue(string field, object value)
        {
            if (Work == null)
                return Fail("There is no current line; add or edit a line first.");
            return _doc.SetField(this, _doc.LinesTable, Work, WorkIsNew, BusinessObject.Field(field), value, BusinessObject.FieldScope.Line, Work);
        }

        public int nWrite()
        {
            if (Work == null)
                return Fail("There is no current line to write.");
            if (_doc.LinesTable.Find("ItemCode") != null && Work.S("ItemCode").Length == 0)
                return Fail("Item code is required.");
            Extend(_doc, Work);
            List<Record> lines = _doc.EnsureLines();
            Record existing = lines.FirstOrDefault(l => l.S("LineKey") == Work.S("LineKey"));
            if (existing == null)
                lines.Add(Work.Clone());
            else
            {
                foreach (KeyValuePair<string, object> kv in Work)
                    existing[kv.Key] = kv.Value;
            }
            WorkIsNew = false;
            LastErrorMsg = string.Empty;
            return 1;
        }

        /// <summary>ExtensionAmt = quantity x price of the line, as the host computes it.</summary>
        internal static void Extend(BusinessObject doc, Record line)
        {
            TableInfo t = doc.LinesTable;
            if (doc.Def.LineQty == null || t.Find("ExtensionAmt") == null || t.Find(doc.Def.LineQty) == null || t.Find(doc.Def.LinePrice) == null)
                return;
            line["ExtensionAmt"] = Math.Round(line.N(doc.Def.LineQty) * line.N(doc.Def.LinePrice), 2);
        }

        public int nBackOrder()
        {
            if (Work == null)
                return Fail("There is no current line.");
            TableInfo t = _doc.LinesTable;
            if (t.Find("QuantityBackordered") != null && t.Find("QuantityOrdered") != null && t.Find("QuantityShipped") != null)
            {
                Work["QuantityBackordered"] = Math.Max(0m, Work.N("QuantityOrdered") - Work.N("QuantityShipped"));
                Record existing = _doc.EnsureLines().FirstOrDefault(l => l.S("LineKey") == Work.S("LineKey"));
                if (existing != null)
                    existing["QuantityBackordered"] = Work["QuantityBackordered"];
            }
            LastErrorMsg = string.Empty;
            return 1;
        }

        /// <summary>Receipts: copies the open lines of a purchase order onto the receipt.</summary>
        public int nCopyPurchaseOrderLines(string poNo)
        {
            if (_doc.Current == null)
                return Fail("There is no current receipt.");
            if (_doc.Table.Find("PurchaseOrderNo") == null)
                return Fail("Purchase order lines can be copied onto receipts only.");
            try
            {
                if (_doc.SetField(this, _doc.Table, _doc.Current, _doc.CurrentIsNew, "PurchaseOrderNo", poNo, BusinessObject.FieldScope.Header, null) == 0)
                    return 0;
                TableInfo poLines = MasDb.Table(_doc.Cn, "PO_PurchaseOrderDetail");
                List<Record> source = MasDb.Query(_doc.Cn, null, poLines,
                    "SELECT * FROM PO_PurchaseOrderDetail WHERE PurchaseOrderNo = ? ORDER BY LineSeqNo, LineKey", poNo);
                List<Record> lines = _doc.EnsureLines();
                int copied = 0;
                foreach (Record s in source)
                {
                    decimal open = s.N("QuantityOrdered") - s.N("QuantityReceived");
                    if (open <= 0)
                        continue;
                    Record l = _doc.NewLine();
                    BusinessObject.CopySameNamed(_doc.LinesTable, l, s, n =>
                        !new[] { "LineKey", "LineSeqNo", "QuantityReceived", "QuantityInvoiced", "ExtensionAmt", "QuantityOrdered" }
                            .Contains(n, StringComparer.OrdinalIgnoreCase));
                    l["OrderLineKey"] = s.S("LineKey");
                    if (_doc.LinesTable.Find("PurchaseOrderNo") != null)
                        l["PurchaseOrderNo"] = poNo;
                    if (_doc.LinesTable.Find("OriginalQuantityOrdered") != null)
                        l["OriginalQuantityOrdered"] = s.N("QuantityOrdered");
                    l["QuantityOrdered"] = open;
                    lines.Add(l);
                    copied++;
                }
                _view = null;
                if (copied == 0)
                    return Fail(string.Format("Purchase order {0} has no open lines.", poNo));
                LastErrorMsg = string.Empty;
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
        }

        private bool Matches(Record line)
        {
            if (_filter.Length == 0)
                return true;
            string docNo = string.Concat(_doc.Table.PrimaryKey.Select(c => line.S(c.Name)));
            return docNo.StartsWith(_filter, StringComparison.Ordinal) ||
                   MasDb.KeyString(line, _doc.LinesTable.PrimaryKey).StartsWith(_filter, StringComparison.Ordinal) ||
                   _doc.Table.PrimaryKey.Any(c => line.S(c.Name).Length > 0 && line.S(c.Name).StartsWith(_filter, StringComparison.Ordinal));
        }

        private int Move(bool first)
        {
            if (_view == null || first)
            {
                _view = _doc.Current == null ? new List<Record>() : _doc.EnsureLines().Where(Matches).ToList();
                _pos = 0;
            }
            else
                _pos = Math.Min(_pos + 1, _view.Count);
            Work = _pos >= 0 && _pos < _view.Count ? _view[_pos].Clone() : null;
            WorkIsNew = false;
            LastErrorMsg = string.Empty;
            return 1;
        }

        protected override bool TryGetProperty(string name, out object value)
        {
            if (name.Equals("sLastErrorMsg", StringComparison.OrdinalIgnoreCase))
            {
                value = LastErrorMsg;
                return true;
            }
            if (name.Length > 1 && (name[0] == 'o' || name[0] == 'O') && _doc.DistTable != null && _doc.LinesTable.Find(name.Substring(1)) == null)
            {
                value = new DistributionObject(this, name);
                return true;
            }
            return BusinessObject.ReadField(_doc.LinesTable, Work, name, out value);
        }
    }

    public class DistributionObject : PvxObject
    {
        private readonly LinesObject _lines;
        private readonly BusinessObject _doc;
        private readonly string _name;
        private Record _work;
        private bool _workIsNew;

        internal DistributionObject(LinesObject lines, string name)
        {
            _lines = lines;
            _doc = lines.Document;
            _name = name;
            Method("nSetKey", a => nSetKey(Str(a, 0)));
            Method("nSetValue", a => nSetValue(Str(a, 0), a.Length > 1 ? a[1] : null));
            Method("nAddDistributionLine", a => nAddDistributionLine(a));
            Method("nWrite", a => nWrite());
        }

        protected override string ObjectName { get { return _doc.Def.Name + ".oLines." + _name; } }

        private TableInfo T { get { return _doc.DistTable; } }

        /// <summary>Distribution key columns below the line (lot / serial number, bin).</summary>
        private List<ColumnInfo> TierKey
        {
            get { return T.PrimaryKey.Where(k => _doc.LinesTable.Find(k.Name) == null || !_doc.LinesTable.IsKey(k.Name)).ToList(); }
        }

        private IEnumerable<Record> LineRows(Record line)
        {
            List<ColumnInfo> lineKey = _doc.LinesTable.PrimaryKey.Where(k => T.Find(k.Name) != null).ToList();
            return _doc.EnsureDists().Where(d => lineKey.All(k => d.S(k.Name) == line.S(k.Name)));
        }

        private Record NewRow(Record line)
        {
            Record r = MasDb.NewRecord(T);
            foreach (ColumnInfo k in _doc.LinesTable.PrimaryKey)
            {
                if (T.Find(k.Name) != null)
                    r[k.Name] = line[k.Name];
            }
            if (T.Find("UnitCost") != null && _doc.LinesTable.Find("UnitCost") != null)
                r["UnitCost"] = line.N("UnitCost");
            if (T.Find("TierType") != null)
            {
                string valuation = line.S("Valuation");
                r["TierType"] = valuation == "5" ? "3" : valuation == "6" ? "4" : string.Empty;
            }
            return r;
        }

        private Record FindRow(Record line, Record tier)
        {
            List<ColumnInfo> tierKey = TierKey;
            return LineRows(line).FirstOrDefault(d => tierKey.All(k => d.S(k.Name) == MasValue.ToText(tier.ContainsKey(k.Name) ? tier[k.Name] : k.Default)));
        }

        /// <summary>
        /// Key = document number + line key + lot/serial (receipts prefix the receipt type), as the
        /// callers build it; the part after the line names the distribution row.
        /// </summary>
        public int nSetKey(string key)
        {
            Record line = _lines.Work;
            if (line == null)
                return Fail("There is no current line for the distribution.");
            string k = key ?? string.Empty;
            List<string> headerValues = _doc.Table.PrimaryKey.Select(c => line.S(c.Name)).ToList();
            List<string> nonDefault = _doc.Table.PrimaryKey.Where(c => line.S(c.Name) != MasValue.ToText(c.Default)).Select(c => line.S(c.Name)).ToList();
            string lineKey = line.S("LineKey");
            string[] prefixes =
            {
                string.Concat(headerValues) + lineKey,
                string.Concat(nonDefault) + lineKey,
                headerValues.Count > 0 ? headerValues[headerValues.Count - 1] + lineKey : lineKey,
                lineKey
            };
            string rest = k;
            foreach (string p in prefixes.OrderByDescending(p => p.Length))
            {
                if (p.Length > 0 && k.StartsWith(p, StringComparison.Ordinal))
                {
                    rest = k.Substring(p.Length);
                    break;
                }
            }
            Record tier = MasDb.ParseKey(rest, TierKey);
            foreach (ColumnInfo c in TierKey)
            {
                if (c.IsString && c.Length > 0 && MasValue.ToText(tier[c.Name]).Length > c.Length)
                    return Fail(string.Format("The {0} value '{1}' exceeds the maximum length of {2}.", c.Name, tier[c.Name], c.Length));
            }
            Record found = FindRow(line, tier);
            LastErrorMsg = string.Empty;
            if (found != null)
            {
                _work = found.Clone();
                _workIsNew = false;
                return 1;
            }
            _work = NewRow(line);
            foreach (KeyValuePair<string, object> kv in tier)
                _work[kv.Key] = kv.Value;
            _workIsNew = true;
            return 2;
        }

        /// <summary>(lot, bin, to-bin, line no, pallet) | (lot, bin) | (bin): selects or starts that row.</summary>
        public int nAddDistributionLine(object[] args)
        {
            Record line = _lines.Work;
            if (line == null)
                return Fail("There is no current line for the distribution.");
            string lot = string.Empty, bin, toBin = string.Empty, lineNo = string.Empty, pallet = string.Empty;
            if (args.Length >= 3)
            {
                lot = Str(args, 0); bin = Str(args, 1); toBin = Str(args, 2); lineNo = Str(args, 3); pallet = Str(args, 4);
            }
            else if (args.Length == 2)
            {
                lot = Str(args, 0); bin = Str(args, 1);
            }
            else
                bin = Str(args, 0);

            Record tier = new Record();
            tier["LotSerialNo"] = lot;
            tier["BinNo"] = bin;
            foreach (KeyValuePair<string, object> kv in tier)
            {
                ColumnInfo c = T.Find(kv.Key);
                if (c != null && c.Length > 0 && MasValue.ToText(kv.Value).Length > c.Length)
                    return Fail(string.Format("The {0} value '{1}' exceeds the maximum length of {2}.", c.Name, kv.Value, c.Length));
            }
            Record found = FindRow(line, tier);
            if (found != null)
            {
                _work = found.Clone();
                _workIsNew = false;
            }
            else
            {
                _work = NewRow(line);
                foreach (KeyValuePair<string, object> kv in tier)
                {
                    if (T.Find(kv.Key) != null)
                        _work[kv.Key] = kv.Value;
                }
                _workIsNew = true;
            }
            if (toBin.Length > 0 && T.Find("ToBinNo") != null) _work["ToBinNo"] = toBin;
            if (lineNo.Length > 0 && T.Find("LineNo") != null) _work["LineNo"] = lineNo;
            if (pallet.Length > 0 && T.Find("PalletID") != null) _work["PalletID"] = pallet;
            LastErrorMsg = string.Empty;
            return 1;
        }

        public int nSetValue(string field, object value)
        {
            if (_work == null)
                return Fail("There is no current distribution row; set its key first.");
            return _doc.SetField(this, T, _work, _workIsNew, BusinessObject.Field(field), value, BusinessObject.FieldScope.Distribution, _lines.Work);
        }

        public int nWrite()
        {
            if (_work == null)
                return Fail("There is no current distribution row to write.");
            List<Record> dists = _doc.EnsureDists();
            string key = MasDb.KeyString(_work, T.PrimaryKey);
            Record existing = dists.FirstOrDefault(d => MasDb.KeyString(d, T.PrimaryKey) == key);
            if (existing == null)
                dists.Add(_work.Clone());
            else
            {
                foreach (KeyValuePair<string, object> kv in _work)
                    existing[kv.Key] = kv.Value;
            }
            _workIsNew = false;
            LastErrorMsg = string.Empty;
            return 1;
        }

        protected override bool TryGetProperty(string name, out object value)
        {
            if (name.Equals("sLastErrorMsg", StringComparison.OrdinalIgnoreCase))
            {
                value = LastErrorMsg;
                return true;
            }
            return BusinessObject.ReadField(T, _work, name, out value);
        }
    }
}
