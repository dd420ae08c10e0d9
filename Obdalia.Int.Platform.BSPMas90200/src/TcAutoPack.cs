namespace Obdalia.Int.Platform.BSPMas90200 {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// The AutoPack engine. For a sales order (or a named shipment) it creates or finds the order's
    /// shipment (S/O shipping invoice, SO_Shipping_BUS) in the shipping batch, ships its lines
    /// (every line in full when asked to ship all), and builds the packages item by item from the
    /// item's pack quantity (UDF_TC_PACK_QTY) and ship weight: one package per pack quantity of
    /// the shipped quantity, the rest in a last smaller package, or the whole quantity in one
    /// package when the item has no pack quantity. Packages are written as the plug-in writes
    /// them: one SO_PackageTrackingByItem record per package and item, and one
    /// SO_InvoiceTracking record per package holding its weight. Every outcome goes to
    /// AutopackLog and to the logging UDT SY_UDT_TC_LOGGING.
    /// </summary>
    public class TcAutoPack {
        private const string APP_NAME = "Sage ERP MAS 90/200";
        private const string ITEM_TYPE_REGULAR = "1";
        private const string VALUATION_LOT = "5";
        private const string VALUATION_SERIAL = "6";
        private const string PACKAGE_COMMENT = "AutoPack";

        private const string MSG_NO_SALES_ORDER = "Sales Order {0} is not on file.";
        private const string MSG_NO_SHIPMENT = "Shipment {0} is not on file.";
        private const string MSG_SALES_ORDER_LOCKED = "Sales Order {0} is in use and was not packed.";
        private const string MSG_SHIPMENT_LOCKED = "Shipment {0} is in use and was not packed.";
        private const string MSG_INVALID_SHIPPER_ID = "Shipper ID {0} is not on file.";
        private const string MSG_BATCH_REQUIRED = "A Batch Number is required to create the shipment of Sales Order {0}.";
        private const string MSG_NOT_IN_BATCH = "Shipment {0} is in batch {1}, not in batch {2}; it was not packed.";
        private const string MSG_OTHER_ORDER = "Shipment {0} belongs to Sales Order {1}, not to {2}.";
        private const string MSG_NOTHING_SHIPPED = "Shipment {0} has no quantity shipped; nothing was packed.";
        private const string MSG_NOT_REPACKED = "Shipment {0} already has packages; they were left as they are.";
        private const string MSG_PACKED = "Shipment {0} of Sales Order {1} packed: {2} package(s), weight {3}.";
        private const string MSG_REQUIRES_DISTRIBUTION = "Shipment {0}: item {1} needs lot/serial distribution.";
        private const string MSG_PROMPT_EACH = "Shipment {0} of Sales Order {1} already has packages.\r\rRepack it?";
        private const string MSG_PROMPT_ONCE = "Shipment {0} of Sales Order {1} already has packages.\r\rRepack the shipments that already have packages in this run?";

        private tcSY_Session _oSY_Session;
        private tcMasDocument _oSO_SalesOrder, _oSO_Shipment, _oSO_Shipper, _oCI_Item, _oSO_Package, _oSO_PackageTracking;
        private tcMasLogToUDT _oLogToUDT;
        private bool? _bRepackAnswer;
        private List<tcMasLogEntry> _oCallLog;

        /// <summary>
        /// Uses an active session obtained via a successful Login().
        /// </summary>
        public TcAutoPack(tcSY_Session SY_Session) {
            _oSY_Session = SY_Session;
            InitializeData();
        }

        /// <summary>
        /// Logs in Sage ERP MAS 90/200 the way the AutoPack forms do.
        /// </summary>
        public TcAutoPack(string sMasPath, string sMasUserLogon, string sMasPassword, string sMasCompanyCode, string sSqlServer = "", string sSqlServerUser = "", string sSqlServerPassword = "") {
            _oSY_Session = new tcSY_Session(sMasPath);
            MasFunctions.Login(_oSY_Session, sMasUserLogon, sMasPassword, sMasCompanyCode);

            if (_oSY_Session.DatabaseType == Mas90200DatabaseType.ProvideX) {
                _oSY_Session.SetupProvideXConnection(sMasUserLogon, sMasPassword, sMasCompanyCode);
            }
            else {
                _oSY_Session.SetupSqlServerConnection(sSqlServer, sSqlServerUser, sSqlServerPassword, sMasCompanyCode);
            }

            InitializeData();
        }

        /// <summary>
        /// True when many orders are packed in one go: results go to the log only. When false, each
        /// call ends with a message showing what it did.
        /// </summary>
        public bool BatchMode { get; set; }

        /// <summary>
        /// The shipping batch (without the "S/O01" prefix); used when batches are enabled.
        /// </summary>
        public string BatchNo { get; set; }

        /// <summary>
        /// The shipper set on each packed shipment; blank keeps the shipment's own.
        /// </summary>
        public string ShipperID { get; set; }

        /// <summary>
        /// What to do with a shipment that already has packages.
        /// </summary>
        public TcAutoPackRepackOption RepackMode { get; set; }

        /// <summary>
        /// Everything this instance has done, in order.
        /// </summary>
        public List<tcMasLogEntry> AutopackLog { get; private set; }

        private void InitializeData() {
            AutopackLog = new List<tcMasLogEntry>();

            _oSO_SalesOrder = new tcMasDocument(_oSY_Session, Mas90200DocumentType.SalesOrder);
            _oSO_Shipment = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Invoice);
            _oSO_Shipper = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Shipper);
            _oCI_Item = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Item);

            // The company's template gives the defaults; callers may override each after this.
            tcAutoPackTemplate oTemplate = tcAutoPackTemplate.Load(_oSY_Session.CompanyCode);
            ShipperID = oTemplate.ShipperID;
            BatchNo = oTemplate.BatchNo;
            RepackMode = oTemplate.RepackMode;
        }

        /// <summary>
        /// Packs the shipment of a sales order, creating it when the order has none.
        /// </summary>
        /// <param name="sSalesOrderNo">The sales order to pack.</param>
        /// <param name="sInvoiceNo">The shipment to use; null or blank takes the order's shipment on
        /// file, or creates one with the next shipment number.</param>
        /// <param name="bShipAll">Ship every line in full before packing.</param>
        public TcAutoPackResult AutoPackBySalesOrderNo(string sSalesOrderNo, string sInvoiceNo, bool bShipAll) {
            BeginCall();
            TcAutoPackResult eResult;
            try {
                eResult = PackSalesOrder(sSalesOrderNo, sInvoiceNo, bShipAll);
            }
            catch (Exception ex) {
                eResult = Fail(TcAutoPackResult.Error, sSalesOrderNo, sInvoiceNo, ex.Message);
            }
            EndCall(eResult);
            return eResult;
        }

        /// <summary>
        /// Packs a shipment named by its number.
        /// </summary>
        /// <param name="sInvoiceNo">The shipment (shipping invoice) number.</param>
        /// <param name="sSalesOrderNo">The shipment's sales order; null or blank accepts the one the
        /// shipment holds. Needed to create the shipment.</param>
        /// <param name="bShipAll">Ship every line in full before packing.</param>
        /// <param name="bCreateShipment">Create the shipment for sSalesOrderNo when it is not on
        /// file; otherwise a missing shipment is an error.</param>
        public TcAutoPackResult AutoPackByInvoiceNo(string sInvoiceNo, string sSalesOrderNo, bool bShipAll, bool bCreateShipment) {
            BeginCall();
            TcAutoPackResult eResult;
            try {
                eResult = PackInvoice(sInvoiceNo, sSalesOrderNo, bShipAll, bCreateShipment);
            }
            catch (Exception ex) {
                eResult = Fail(TcAutoPackResult.Error, sSalesOrderNo, sInvoiceNo, ex.Message);
            }
            EndCall(eResult);
            return eResult;
        }

        private TcAutoPackResult PackSalesOrder(string sSalesOrderNo, string sInvoiceNo, bool bShipAll) {
            if (!CheckShipper(sSalesOrderNo, sInvoiceNo))
                return TcAutoPackResult.Error;

            TcAutoPackResult eResult;
            if (!CheckSalesOrder(sSalesOrderNo, out eResult))
                return eResult;

            if (string.IsNullOrWhiteSpace(sInvoiceNo))
                sInvoiceNo = FindShipmentOfOrder(sSalesOrderNo);

            if (!string.IsNullOrEmpty(sInvoiceNo) && _oSO_Shipment.Find(sInvoiceNo))
                return PackExistingShipment(sInvoiceNo, sSalesOrderNo, bShipAll);

            _oSO_Shipment.ClearLogs();
            return PackNewShipment(sInvoiceNo, sSalesOrderNo, bShipAll);
        }

        private TcAutoPackResult PackInvoice(string sInvoiceNo, string sSalesOrderNo, bool bShipAll, bool bCreateShipment) {
            if (string.IsNullOrWhiteSpace(sInvoiceNo))
                return Fail(TcAutoPackResult.Error, sSalesOrderNo, sInvoiceNo, "No Invoice No given.");

            if (!CheckShipper(sSalesOrderNo, sInvoiceNo))
                return TcAutoPackResult.Error;

            _oSO_Shipment.ClearLogs();
            if (_oSO_Shipment.Find(sInvoiceNo))
                return PackExistingShipment(sInvoiceNo, sSalesOrderNo, bShipAll);
            _oSO_Shipment.ClearLogs();

            if (!bCreateShipment || string.IsNullOrWhiteSpace(sSalesOrderNo))
                return Fail(TcAutoPackResult.Error, sSalesOrderNo, sInvoiceNo, string.Format(MSG_NO_SHIPMENT, sInvoiceNo));

            TcAutoPackResult eResult;
            if (!CheckSalesOrder(sSalesOrderNo, out eResult))
                return eResult;
            return PackNewShipment(sInvoiceNo, sSalesOrderNo, bShipAll);
        }

        /// <summary>
        /// A blank shipper is accepted (the shipment keeps its own); any other must be on file.
        /// </summary>
        private bool CheckShipper(string sSalesOrderNo, string sInvoiceNo) {
            if (string.IsNullOrEmpty(ShipperID))
                return true;
            bool bFound = _oSO_Shipper.Find(ShipperID);
            _oSO_Shipper.ClearLogs();
            if (!bFound)
                Fail(TcAutoPackResult.Error, sSalesOrderNo, sInvoiceNo, string.Format(MSG_INVALID_SHIPPER_ID, ShipperID));
            return bFound;
        }

        /// <summary>
        /// The order must be on file and free: it is taken for editing and released again.
        /// </summary>
        private bool CheckSalesOrder(string sSalesOrderNo, out TcAutoPackResult eResult) {
            eResult = TcAutoPackResult.Success;
            _oSO_SalesOrder.ClearLogs();
            bool bFound = _oSO_SalesOrder.GetSalesOrder(sSalesOrderNo);
            _oSO_SalesOrder.Clear();
            if (!bFound) {
                // On file but not to be had for editing means another user holds it.
                _oSO_SalesOrder.ClearLogs();
                if (_oSO_SalesOrder.Find(sSalesOrderNo))
                    eResult = Fail(TcAutoPackResult.Locked, sSalesOrderNo, null, string.Format(MSG_SALES_ORDER_LOCKED, sSalesOrderNo));
                else
                    eResult = Fail(TcAutoPackResult.Error, sSalesOrderNo, null, string.Format(MSG_NO_SALES_ORDER, sSalesOrderNo));
            }
            _oSO_SalesOrder.ClearLogs();
            return bFound;
        }

        /// <summary>
        /// The number of the order's first shipment on file, browsing the shipments by sales order;
        /// empty when it has none.
        /// </summary>
        private string FindShipmentOfOrder(string sSalesOrderNo) {
            string sInvoiceNo = string.Empty;
            string sOrderNo;
            _oSO_Shipment.SetBrowseIndex("KSALESORDER");
            _oSO_Shipment.SetBrowseFilter(sSalesOrderNo.PadRight(MasConst.FieldLengths["SalesOrderNo"]));
            _oSO_Shipment.MoveFirst();
            if (!_oSO_Shipment.EOF()) {
                _oSO_Shipment.GetValue("SalesOrderNo", out sOrderNo);
                if (sOrderNo == sSalesOrderNo)
                    _oSO_Shipment.GetValue("InvoiceNo", out sInvoiceNo);
            }
            _oSO_Shipment.SetBrowseFilter(string.Empty);
            _oSO_Shipment.SetBrowseIndex("KPRIMARY");
            _oSO_Shipment.ClearLogs();
            return sInvoiceNo ?? string.Empty;
        }

        /// <summary>
        /// The shipment was just found (Find); its batch and order are checked before it is taken
        /// for editing.
        /// </summary>
        private TcAutoPackResult PackExistingShipment(string sInvoiceNo, string sSalesOrderNo, bool bShipAll) {
            string sShipmentBatchNo, sShipmentOrderNo;
            _oSO_Shipment.GetValue("BatchNo", out sShipmentBatchNo);
            _oSO_Shipment.GetValue("SalesOrderNo", out sShipmentOrderNo);
            sShipmentBatchNo = sShipmentBatchNo ?? string.Empty;

            if (!string.IsNullOrWhiteSpace(sSalesOrderNo) && sShipmentOrderNo != sSalesOrderNo)
                return Fail(TcAutoPackResult.Error, sSalesOrderNo, sInvoiceNo, string.Format(MSG_OTHER_ORDER, sInvoiceNo, sShipmentOrderNo, sSalesOrderNo));
            sSalesOrderNo = sShipmentOrderNo;

            string sBatchNo = string.Empty;
            if (_oSO_Shipment.IsBatchEnabled) {
                if (!string.IsNullOrEmpty(BatchNo) && sShipmentBatchNo != PaddedBatchNo())
                    return Fail(TcAutoPackResult.NotInbatch, sSalesOrderNo, sInvoiceNo, string.Format(MSG_NOT_IN_BATCH, sInvoiceNo, sShipmentBatchNo, PaddedBatchNo()));
                sBatchNo = sShipmentBatchNo;
            }

            // Packages already on file: repack, or leave the shipment as it is.
            if (HasPackages(sInvoiceNo)) {
                if (!Repack(sInvoiceNo, sSalesOrderNo)) {
                    Log(tcMasLogStatus.Info, sSalesOrderNo, sInvoiceNo, string.Format(MSG_NOT_REPACKED, sInvoiceNo));
                    return TcAutoPackResult.Success;
                }
            }

            _oSO_Shipment.ClearLogs();
            if (!_oSO_Shipment.GetInvoice(sInvoiceNo, sBatchNo)) {
                // It was on file a moment ago, so it could not be taken for editing.
                _oSO_Shipment.Clear();
                _oSO_Shipment.ClearLogs();
                return Fail(TcAutoPackResult.Locked, sSalesOrderNo, sInvoiceNo, string.Format(MSG_SHIPMENT_LOCKED, sInvoiceNo));
            }
            return ShipAndPack(sInvoiceNo, sSalesOrderNo, bShipAll, true);
        }

        private TcAutoPackResult PackNewShipment(string sInvoiceNo, string sSalesOrderNo, bool bShipAll) {
            _oSO_Shipment.ClearLogs();
            if (_oSO_Shipment.IsBatchEnabled) {
                if (string.IsNullOrEmpty(BatchNo))
                    return Fail(TcAutoPackResult.Error, sSalesOrderNo, sInvoiceNo, string.Format(MSG_BATCH_REQUIRED, sSalesOrderNo));
                _oSO_Shipment.AddBatch(PaddedBatchNo());
            }

            if (string.IsNullOrWhiteSpace(sInvoiceNo)) {
                sInvoiceNo = _oSO_Shipment.SetNextDocNumber(null);
            }
            else {
                _oSO_Shipment.SetKeyValue("InvoiceNo", sInvoiceNo);
                _oSO_Shipment.SetKey();
            }
            // Setting the order on a new shipment brings in the order's header and open lines.
            _oSO_Shipment.SetValue("SalesOrderNo", sSalesOrderNo);

            if (_oSO_Shipment.ErrorCount > 0) {
                string sErrors = _oSO_Shipment.GetErrors();
                _oSO_Shipment.Clear();
                _oSO_Shipment.ClearLogs();
                return Fail(IsLockError(sErrors) ? TcAutoPackResult.Locked : TcAutoPackResult.Error, sSalesOrderNo, sInvoiceNo, sErrors);
            }
            return ShipAndPack(sInvoiceNo, sSalesOrderNo, bShipAll, false);
        }

        /// <summary>
        /// The shipment is open for editing: ships the lines, writes the shipment with its package
        /// count and weight, then replaces its packages.
        /// </summary>
        private TcAutoPackResult ShipAndPack(string sInvoiceNo, string sSalesOrderNo, bool bShipAll, bool bExisting) {
            // Shipped quantity per item, in the order the items first appear.
            List<string> lItemCodes = new List<string>();
            Dictionary<string, double> dictShipped = new Dictionary<string, double>();
            List<string> lNeedDistribution = new List<string>();

            _oSO_Shipment.SetSOLines(sInvoiceNo);
            _oSO_Shipment.LinesMoveFirst();
            while (!_oSO_Shipment.LinesEOF()) {
                string sItemCode, sItemType, sValuation;
                double dQtyOrdered, dQtyShipped;
                _oSO_Shipment.GetLineValue("ItemCode", out sItemCode);
                _oSO_Shipment.GetLineValue("ItemType", out sItemType);
                // Only regular items are shipped and packed; miscellaneous and comment lines are not.
                if (sItemType == ITEM_TYPE_REGULAR && !string.IsNullOrEmpty(sItemCode)) {
                    _oSO_Shipment.GetLineValue("QuantityOrdered", out dQtyOrdered);
                    _oSO_Shipment.GetLineValue("QuantityShipped", out dQtyShipped);
                    if (bShipAll && dQtyShipped != dQtyOrdered) {
                        _oSO_Shipment.SetLineValue("QuantityShipped", dQtyOrdered);
                        _oSO_Shipment.WriteLine();
                        dQtyShipped = dQtyOrdered;
                    }
                    if (dQtyShipped > 0) {
                        if (!dictShipped.ContainsKey(sItemCode)) {
                            lItemCodes.Add(sItemCode);
                            dictShipped[sItemCode] = 0;
                        }
                        dictShipped[sItemCode] += dQtyShipped;

                        _oSO_Shipment.GetLineValue("Valuation", out sValuation);
                        if ((sValuation == VALUATION_LOT || sValuation == VALUATION_SERIAL) && !lNeedDistribution.Contains(sItemCode))
                            lNeedDistribution.Add(sItemCode);
                    }
                }
                _oSO_Shipment.LinesMoveNext();
            }

            if (lItemCodes.Count == 0) {
                _oSO_Shipment.Clear();
                _oSO_Shipment.ClearLogs();
                return Fail(TcAutoPackResult.Error, sSalesOrderNo, sInvoiceNo, string.Format(MSG_NOTHING_SHIPPED, sInvoiceNo));
            }

            List<tcAutoPackPackage> lPackages = BuildPackages(lItemCodes, dictShipped);
            double dTotalWeight = lPackages.Sum(p => p.Weight);

            if (!string.IsNullOrEmpty(ShipperID))
                _oSO_Shipment.SetValue("ShipperID", ShipperID);
            _oSO_Shipment.SetValue("NumberOfPackages", lPackages.Select(p => p.PackageNo).Distinct().Count());
            _oSO_Shipment.SetValue("Weight", Math.Round(dTotalWeight, 2));
            _oSO_Shipment.Write();
            if (_oSO_Shipment.ErrorCount > 0) {
                string sErrors = _oSO_Shipment.GetErrors();
                _oSO_Shipment.Clear();
                _oSO_Shipment.ClearLogs();
                return Fail(IsLockError(sErrors) ? TcAutoPackResult.Locked : TcAutoPackResult.Error, sSalesOrderNo, sInvoiceNo, sErrors);
            }
            _oSO_Shipment.ClearLogs();

            if (bExisting)
                DeletePackages(sInvoiceNo);

            List<string> lErrors = new List<string>();
            foreach (tcAutoPackPackage oPackage in lPackages) {
                WritePackage(sInvoiceNo, oPackage, lErrors);
            }
            if (lErrors.Count > 0)
                return Fail(TcAutoPackResult.Error, sSalesOrderNo, sInvoiceNo, string.Join("; ", lErrors));

            Log(tcMasLogStatus.Success, sSalesOrderNo, sInvoiceNo, string.Format(MSG_PACKED, sInvoiceNo, sSalesOrderNo,
                lPackages.Count, dTotalWeight.ToString("0.###", CultureInfo.InvariantCulture)));

            if (lNeedDistribution.Count > 0) {
                foreach (string sItemCode in lNeedDistribution)
                    Log(tcMasLogStatus.Warning, sSalesOrderNo, sInvoiceNo, string.Format(MSG_REQUIRES_DISTRIBUTION, sInvoiceNo, sItemCode));
                return TcAutoPackResult.RequiresDistribution;
            }
            return TcAutoPackResult.Success;
        }

        /// <summary>
        /// One package per pack quantity of each item's shipped quantity, the remainder in a last
        /// smaller package; an item without a pack quantity ships in one package. Package numbers
        /// run 0001, 0002, ... over the whole shipment.
        /// </summary>
        private List<tcAutoPackPackage> BuildPackages(List<string> lItemCodes, Dictionary<string, double> dictShipped) {
            List<tcAutoPackPackage> lPackages = new List<tcAutoPackPackage>();
            int iPackageNo = 0;
            foreach (string sItemCode in lItemCodes) {
                int iPackQuantity = 0;
                string sShipWeight = string.Empty;
                if (_oCI_Item.Find(sItemCode)) {
                    _oCI_Item.GetValue("UDF_TC_PACK_QTY", out iPackQuantity);
                    _oCI_Item.GetValue("ShipWeight", out sShipWeight);
                }
                _oCI_Item.ClearLogs();

                double dUnitWeight;
                if (!double.TryParse(sShipWeight, NumberStyles.Float, CultureInfo.InvariantCulture, out dUnitWeight))
                    dUnitWeight = 0;

                double dRemaining = dictShipped[sItemCode];
                double dPerPackage = iPackQuantity > 0 ? iPackQuantity : dRemaining;
                while (dRemaining > 0.0000001) {
                    double dQuantity = Math.Min(dPerPackage, dRemaining);
                    iPackageNo++;
                    lPackages.Add(new tcAutoPackPackage {
                        PackageNo = iPackageNo.ToString("0000"),
                        ItemCode = sItemCode,
                        Quantity = dQuantity,
                        Weight = dQuantity * dUnitWeight
                    });
                    dRemaining -= dQuantity;
                }
            }
            return lPackages;
        }

        private void WritePackage(string sInvoiceNo, tcAutoPackPackage oPackage, List<string> lErrors) {
            if (_oSO_Package == null)
                _oSO_Package = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Package, null, false);
            _oSO_Package.Clear();
            _oSO_Package.ClearLogs();
            _oSO_Package.SetKeyValue("InvoiceNo", sInvoiceNo);
            _oSO_Package.SetKeyValue("PackageNo", oPackage.PackageNo);
            _oSO_Package.SetKeyValue("ItemCode", oPackage.ItemCode);
            _oSO_Package.SetKey();
            _oSO_Package.SetValue("ItemType", ITEM_TYPE_REGULAR);
            _oSO_Package.SetValue("Quantity", oPackage.Quantity);
            _oSO_Package.Write();
            for (int i = 0; i < _oSO_Package.ErrorCount; i++)
                lErrors.Add(string.Format("Package Error (Item: {0}): {1}", oPackage.ItemCode, _oSO_Package.GetError(i)));

            if (_oSO_PackageTracking == null)
                _oSO_PackageTracking = new tcMasDocument(_oSY_Session, Mas90200DocumentType.PackageTracking, null, false);
            _oSO_PackageTracking.Clear();
            _oSO_PackageTracking.ClearLogs();
            _oSO_PackageTracking.SetKeyValue("InvoiceNo", sInvoiceNo);
            _oSO_PackageTracking.SetKeyValue("PackageNo", oPackage.PackageNo);
            _oSO_PackageTracking.SetKey();
            _oSO_PackageTracking.SetValue("Weight", Math.Round(oPackage.Weight, 3).ToString("0.###", CultureInfo.InvariantCulture));
            _oSO_PackageTracking.SetValue("Comment", PACKAGE_COMMENT);
            _oSO_PackageTracking.Write();
            for (int i = 0; i < _oSO_PackageTracking.ErrorCount; i++)
                lErrors.Add(string.Format("Package Tracking Error (Package Number: {0}): {1}", oPackage.PackageNo, _oSO_PackageTracking.GetError(i)));
        }

        private bool HasPackages(string sInvoiceNo) {
            if (_oSO_Package == null)
                _oSO_Package = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Package, null, false);
            if (_oSO_PackageTracking == null)
                _oSO_PackageTracking = new tcMasDocument(_oSY_Session, Mas90200DocumentType.PackageTracking, null, false);
            bool bHasPackages = _oSO_Package.HasPackages(sInvoiceNo) || _oSO_PackageTracking.HasPackages(sInvoiceNo);
            _oSO_Package.ClearLogs();
            _oSO_PackageTracking.ClearLogs();
            return bHasPackages;
        }

        private void DeletePackages(string sInvoiceNo) {
            if (HasPackages(sInvoiceNo)) {
                _oSO_Package.DeleteAllPackages(sInvoiceNo);
                _oSO_PackageTracking.DeleteAllPackages(sInvoiceNo);
                _oSO_Package.ClearLogs();
                _oSO_PackageTracking.ClearLogs();
            }
        }

        /// <summary>
        /// Whether a shipment that already has packages is repacked, by RepackMode: PromptOnce asks
        /// at the first such shipment of this instance and keeps the answer.
        /// </summary>
        private bool Repack(string sInvoiceNo, string sSalesOrderNo) {
            switch (RepackMode) {
                case TcAutoPackRepackOption.Always:
                    return true;
                case TcAutoPackRepackOption.Never:
                    return false;
                case TcAutoPackRepackOption.PromptOnce:
                    if (!_bRepackAnswer.HasValue)
                        _bRepackAnswer = MessageBox.Show(string.Format(MSG_PROMPT_ONCE, sInvoiceNo, sSalesOrderNo), APP_NAME,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    return _bRepackAnswer.Value;
                default:
                    return MessageBox.Show(string.Format(MSG_PROMPT_EACH, sInvoiceNo, sSalesOrderNo), APP_NAME,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            }
        }

        /// <summary>
        /// A numeric batch number padded to 5 digits as the batch entry pads it ("12" is "00012").
        /// </summary>
        private string PaddedBatchNo() {
            string sBatchNo = (BatchNo ?? string.Empty).Trim();
            int iBatchNo;
            if (int.TryParse(sBatchNo, out iBatchNo))
                sBatchNo = iBatchNo.ToString().PadLeft(5, '0');
            return sBatchNo;
        }

        private static bool IsLockError(string sErrors) {
            string s = (sErrors ?? string.Empty).ToLowerInvariant();
            return s.Contains("in use") || s.Contains("lock");
        }

        private void BeginCall() {
            _oCallLog = new List<tcMasLogEntry>();
        }

        /// <summary>
        /// Outside batch mode each call ends with a message showing its log.
        /// </summary>
        private void EndCall(TcAutoPackResult eResult) {
            if (BatchMode)
                return;
            MessageBoxIcon eIcon = eResult == TcAutoPackResult.Success ? MessageBoxIcon.Information
                : eResult == TcAutoPackResult.RequiresDistribution ? MessageBoxIcon.Warning : MessageBoxIcon.Error;
            MessageBox.Show(string.Join("\r", _oCallLog.Select(e => e.Message)), "Autopacking", MessageBoxButtons.OK, eIcon);
        }

        private TcAutoPackResult Fail(TcAutoPackResult eResult, string sSalesOrderNo, string sInvoiceNo, string sMessage) {
            Log(eResult == TcAutoPackResult.NotInbatch ? tcMasLogStatus.Warning : tcMasLogStatus.Error, sSalesOrderNo, sInvoiceNo, sMessage);
            return eResult;
        }

        /// <summary>
        /// Adds the entry to AutopackLog and writes it to the logging UDT.
        /// </summary>
        private void Log(tcMasLogStatus eStatus, string sSalesOrderNo, string sInvoiceNo, string sMessage) {
            tcMasLogEntry oEntry = new tcMasLogEntry(_oSY_Session, eStatus, sMessage);
            oEntry.SalesOrderNo = sSalesOrderNo ?? string.Empty;
            oEntry.InvoiceNo = sInvoiceNo ?? string.Empty;
            AutopackLog.Add(oEntry);
            if (_oCallLog != null)
                _oCallLog.Add(oEntry);

            try {
                if (_oLogToUDT == null)
                    _oLogToUDT = new tcMasLogToUDT(_oSY_Session);
                _oLogToUDT.LogMessage(oEntry);
            }
            catch (Exception ex) {
                // The run goes on without the UDT; the log in memory says why.
                _oLogToUDT = null;
                AutopackLog.Add(new tcMasLogEntry(_oSY_Session, tcMasLogStatus.Warning, "The log entry was not written to SY_UDT_TC_LOGGING: " + ex.Message));
            }
        }

        /// <summary>
        /// One package of one item.
        /// </summary>
        private class tcAutoPackPackage {
            public string PackageNo;
            public string ItemCode;
            public double Quantity;
            public double Weight;
        }
    }
}
