/*
 * Moves parsed XML item and package data onto a tcMasDocument: lot, serial and bin distributions
 * for a document line, package and package-tracking records tied to an invoice, invoice-line
 * shipped quantities, and unit price checks against a configured tolerance, plus SQL lookups for
 * GL accounts, duplicate PO numbers and sales order numbers. UpdateInvoiceLine finds an invoice
 * line, adds the shipped quantity and then passes the item to DistributeLotSerialAndBin, which
 * writes a distribution entry for each Lot child it handles. CheckInvoiceLinesQtyShipped runs the
 * same distribution routine in check-only mode, so over-shipment can be reported before anything
 * is written. Problems are added as errors or warnings on the document passed in, and the line and
 * package routines report success through a returned flag. The package and tracking helpers reuse
 * plugin-level document objects, and a caller-owned list of line, lot and bin keys carries state
 * across calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace Obdalia.Int.Platform.BSPMas90200 {
    public partial class BSPMas90200 : BSPPlugin.BSPBasePlugin {

        #region DistributeLotSerialAndBin
        /// <summary>
        /// Writes a distribution entry for each handled Lot child of xmlItem onto the current line
        /// of oMasDocument. When bOnlyCheckQty is true it stops at the first Lot that carries a
        /// shipped quantity and only compares that quantity with the ordered quantity. It returns
        /// false only when a lot's shipped quantity exceeds the ordered quantity; other problems
        /// are added to the document's errors and the method still returns true.
        /// </summary>
        private bool DistributeLotSerialAndBin(tcMasDocument oMasDocument, XmlNode xmlItem, string sInvoiceNo, List<string> oItemLotList, bool bOnlyCheckQty = false) {
            string sItemCode, sLineKey, sXMLNodeNameCheck, sLotSerialNo = "", sBinNo = "", sValuation;
            double dCurrentQtyShipped, dQty, dQtyReceived, dQtyShipped;
            double dCurrentQtyReceived = 0;
            double dTotalQtyReceived;
            bool hasItemLotSerialLevel = false;
            bool hasLineLevelBin = false;
            LogTrace("DistributeLotSerialAndBin() xmlItem : " + xmlItem.OuterXml);
            LogTrace("Document Type: " + oMasDocument.DocType.ToString());

            // Having both multi-bin modes on at once is reported but does not stop processing; the
            // XOR test below is then false, so only lot and serial valuations still get
            // distributed.
            if (_bUseACSMultiBin && _bUseScanForceMultiBin) {
                oMasDocument.AddError(MSG_MULTIPLE_MULTIBINS_ENABLED, "", "");
            }

            // The indexer returns null when the item has no item-code node, so an item without one
            // throws here.
            sItemCode = xmlItem[BSP_FIELD_ITEM_CODE].InnerText;

            //2019.02.04 vvv
            sValuation = string.Empty;
            // Valuation "5" maps to the lot tier type and "6" to the serial tier type further
            // down; "2" is tested only for the ScanForce invoice key.
            oMasDocument.GetLineValue("sValuation", out sValuation);
            //^^^ 2019.02.04
            if (sValuation == "5" || sValuation == "6" || _bUseACSMultiBin ^ _bUseScanForceMultiBin) {
                // Typical usage: Validate Serial or Lot Numbers.
                // Enable Distribution for validation
                foreach (XmlNode child in xmlItem.SelectNodes(".//Lot")) {
                    //2019.02.04 vvv
                    XmlNode xmlBinNo, xmlLotSerialNo;

                    // The bin can arrive under either of two element names, and the primary name
                    // wins when both are present.
                    xmlBinNo = child[BSP_FIELD_BIN_NO];
                    xmlLotSerialNo = child[BSP_FIELD_LOT_SERIAL_NO];

                    if (xmlBinNo == null) {
                        xmlBinNo = child[BSP_FIELD_BIN_NO_ALT];

                    }

                    //2019.01.31 Added the predefined distribution type items.
                    if (xmlBinNo != null) {
                        // Both flags are declared outside the loop and are never reset, so once
                        // any Lot sets them they stay true for the later Lots of the same item.
                        hasItemLotSerialLevel = true;
                        // With ScanForce, GetDistribution gets true only when a lot or serial
                        // number comes with the bin; a bin-only Lot opens the distribution with
                        // false and passes a blank lot number.
                        if (_bUseScanForceMultiBin) {

                            if (xmlLotSerialNo != null) {
                                hasLineLevelBin = true;
                                //2019.06.18
                                oMasDocument.GetDistribution(SCANFORCE_MULTIBIN_OBJECT, true);
                                oMasDocument.SetDistributionLineScanForce(xmlBinNo.InnerText, xmlLotSerialNo.InnerText);

                            }
                            else {
                                //2019.06.18
                                oMasDocument.GetDistribution(SCANFORCE_MULTIBIN_OBJECT, false);
                                oMasDocument.SetDistributionLineScanForce(xmlBinNo.InnerText, "");
                            }
                            LogTrace("Multi-bin Distribution Object: SCANFORCE_MULTIBIN");
                        }
                        else if (_bUseACSMultiBin) {
                            // ACS opens the distribution with true whether or not a lot number is
                            // present; only the lot argument passed to SetDistributionLineACS
                            // changes.
                            if (xmlLotSerialNo != null) {
                                hasLineLevelBin = true;
                                oMasDocument.GetDistribution(ACS_MULTIBIN_OBJECT, true);
                                oMasDocument.SetDistributionLineACS(xmlBinNo.InnerText, xmlLotSerialNo.InnerText, "", "", "");
                            }
                            else {
                                oMasDocument.GetDistribution(ACS_MULTIBIN_OBJECT, true);
                                oMasDocument.SetDistributionLineACS(xmlBinNo.InnerText, "", "", "", "");
                            }
                            LogTrace("Multi-bin Distribution Object: ACS_MULTIBIN");
                        }
                        else {
                            //2019.06.17 Changed the Flow.
                            if (xmlLotSerialNo != null) {
                                hasLineLevelBin = true;
                            }
                            // Neither multi-bin mode applies here, so the configured alternate
                            // distribution object is opened and no bin line is set.
                            oMasDocument.GetDistribution(_sAltDistributionObj, true);


                        }


                    }
                    else {
                        //2019.06.17 Changed the Flow.
                        if (xmlLotSerialNo != null) {
                            hasLineLevelBin = true;
                        }
                        // A Lot without a bin always goes through the alternate distribution
                        // object, whatever multi-bin mode is active.
                        oMasDocument.GetDistribution(_sAltDistributionObj, true);

                    }

                    LogTrace("Distribution Object: " + _sAltDistributionObj);

                    // A Lot with neither a bin nor a lot number is skipped when no earlier Lot has
                    // set a flag, and it produces no distribution entry.
                    if (hasLineLevelBin | hasItemLotSerialLevel) {
                        sLotSerialNo = "";
                        sBinNo = "";
                        if (xmlLotSerialNo != null) {
                            sLotSerialNo = xmlLotSerialNo.InnerText;
                        }
                        if (xmlBinNo != null) {
                            sBinNo = xmlBinNo.InnerText;
                        }

                        //2019.02.04
                        sLineKey = string.Empty;
                        // The line key becomes part of both the distribution key and the
                        // duplicate-lot key below.
                        oMasDocument.GetLineValue(BSP_FIELD_LINE_KEY, out sLineKey);
                        //^^^
                        if (oMasDocument.DocType == Mas90200DocumentType.ReceiptOfGoods || oMasDocument.DocType == Mas90200DocumentType.ReceiptOfInvoice) {
                            // Receipts are checked against the original ordered quantity; every
                            // other document type uses the current QuantityOrdered.
                            oMasDocument.GetLineValue("OriginalQuantityOrdered", out dQty);
                        }
                        else {
                            oMasDocument.GetLineValue("QuantityOrdered", out dQty);
                        }

                        LogTrace(String.Format("{0} Qty Ordered : {1}", "DistributeLotSerialAndBin()", dQty.ToString()));
                        LogTrace(String.Format("{0} DocType : {1}", "DistributeLotSerialAndBin()", oMasDocument.DocType));
                        LogTrace(String.Format("{0} ItemValuation : {1}", "DistributeLotSerialAndBin()", sValuation));
                        LogTrace(String.Format("{0} InvoiceNo : {1}", "DistributeLotSerialAndBin()", sInvoiceNo));
                        LogTrace(String.Format("{0} LineKey : {1}", "DistributeLotSerialAndBin()", sLineKey));
                        LogTrace(String.Format("{0} LotSerial : {1}", "DistributeLotSerialAndBin()", sLotSerialNo));
                        LogTrace(String.Format("{0} BinNumber : {1}", "DistributeLotSerialAndBin()", sBinNo));

                        //2019.02.04
                        if (!hasItemLotSerialLevel) {
                            if (oMasDocument.DocType == Mas90200DocumentType.ReceiptOfGoods) {
                                oMasDocument.SetDistributionKey("G" + sInvoiceNo + sLineKey + sLotSerialNo);
                            }
                            else if (oMasDocument.DocType == Mas90200DocumentType.ReceiptOfInvoice) {
                                oMasDocument.SetDistributionKey("I" + sInvoiceNo + sLineKey + sLotSerialNo);
                            }
                            else {
                                oMasDocument.SetDistributionKey(sInvoiceNo + sLineKey + sLotSerialNo);
                            }
                        }
                        //2019.01.31 start
                        else if (hasItemLotSerialLevel && _bUseScanForceMultiBin && sValuation == "2" && oMasDocument.DocType == Mas90200DocumentType.Invoice) {
                            // The non Scanforce MultiBin Object, does not have the second distribution level, so a distribution key could be issued and that would overwrite the primary distribution that was just constructed.
                            oMasDocument.SetDistributionKey(sInvoiceNo + sLineKey + sBinNo);
                        }
                        //^^^ 2019/01/31 end

                        // We have to set the TierType when the item is a Lot or Serial item
                        if (sValuation == "5") {
                            // Only valuations 5 and 6 set TierType, to 3 and 4; every other
                            // valuation leaves it untouched.
                            oMasDocument.SetDistributionValue("TierType", "3");
                            LogTrace("DistributeLotSerialAndBin() TierType : LOT");
                        }
                        else if (sValuation == "6") {
                            oMasDocument.SetDistributionValue("TierType", "4");
                            LogTrace("DistributeLotSerialAndBin() TierType : SERIAL");
                        }
                        // If we don't have existing distribution, then we create a new one
                        if (child[BSP_FIELD_QUANTITYSHIPPED] != null) {
                            // Reads the quantity the distribution already holds, so a lot repeated
                            // in a later package of the same document can be added onto it.
                            oMasDocument.GetDistributionValue("QuantityShipped", out dCurrentQtyShipped);
                            LogTrace("Current Qty Shipped: " + dCurrentQtyShipped.ToString());

                            //2019.02.04
                            // A lot seen for the first time in this document starts from 0; a later
                            // package of the same lot adds to it.
                            if (!bOnlyCheckQty && !oItemLotList.Contains(sLineKey + sLotSerialNo + sBinNo)) {
                                // Reaching here means this line + lot + bin key is new to the
                                // caller's list, so the held quantity starts again from 0; in
                                // check-only mode the list is neither read nor changed, so a check
                                // pass leaves the later writing pass unaffected.
                                if (dCurrentQtyShipped > 0) {
                                LogTrace("Resetting Distribution to 0, was: " + dCurrentQtyShipped.ToString());
                                dCurrentQtyShipped = 0;
                                }
                                oItemLotList.Add(sLineKey + sLotSerialNo + sBinNo);
                            }
                            // TryParse sets its out value to 0 on failure, so a non-numeric lot
                            // quantity counts as 0.
                            double.TryParse(child[BSP_FIELD_QUANTITYSHIPPED].InnerText, out dQtyShipped);
                            //^^^
                            if (dQtyShipped > dQty) {
                                // A single lot above the ordered quantity fails the whole item at
                                // once, before this Lot is written and before any later Lot is
                                // looked at.
                                LogTrace(String.Format("Quantity Shipped is greater than Quantity Ordered for item {0}", sItemCode));
                                oMasDocument.AddError(String.Format("Quantity Shipped is greater than Quantity Ordered for item {0}", sItemCode), string.Empty, string.Empty);
                                return false;
                            }
                            // Use for checking quantity for Shipped Quantity for all Serial/Lot Line Items
                            // Used in Shipping Document for Multiple Usage of Item Code for the whole document (Adding up quantity validation)
                            if (bOnlyCheckQty) {
                                // Check-only mode returns after the first Lot that carries a
                                // shipped quantity, so later Lots of the item are not compared.
                                LogTrace("returning from checking Quantity");
                                return true;
                            }
                            LogTrace(String.Format("{0} CurrentQtyShipped : {1}", "DistributeLotSerialAndBin()", dCurrentQtyShipped));
                            LogTrace(String.Format("{0} QtyShipped : {1}", "DistributeLotSerialAndBin()", dQtyShipped));
                            // The running total is capped at the ordered quantity rather than
                            // rejected: with 10 ordered, 6 already held and 5 in this lot, 11
                            // exceeds 10, so QuantityShipped is set to 10.
                            if (dCurrentQtyShipped + dQtyShipped <= dQty) {
                                oMasDocument.SetDistributionValue("QuantityShipped", dCurrentQtyShipped + dQtyShipped);
                                LogTrace(String.Format("{0} Dist QuantityShipped = CurrentQtyShipped[ {1} ] + QtyShipped[ {2} ]", "DistributeLotSerialAndBin()", dCurrentQtyShipped, dQtyShipped));
                            }
                            else {
                                oMasDocument.SetDistributionValue("QuantityShipped", dQty);
                                LogTrace(String.Format("{0} Dist QuantityShipped = QtyOrdered[ {1} ]", "DistributeLotSerialAndBin()", dQty));
                            }
                        }
                        // // SAMPLE Code for Quantity Received
                        if (child[BSP_FIELD_QUANTITYRECEIVED] != null) {
                            // Received quantities are checked against the item's total received
                            // quantity, and dCurrentQtyReceived sums only the lots of this call;
                            // with a total of 10 and lots of 4, 5 and 3, the first two are
                            // accepted (running 4, then 9) and the third is rejected because 12
                            // exceeds 10.
                            double.TryParse(child[BSP_FIELD_QUANTITYRECEIVED].InnerText, out dQtyReceived);
                            // A Lot with a received quantity needs the item itself to carry a
                            // received-quantity node; without one the indexer returns null and
                            // InnerText throws.
                            double.TryParse(xmlItem[BSP_FIELD_QUANTITYRECEIVED].InnerText, out dTotalQtyReceived);
                            LogTrace(String.Format("BEFORE: Current: {0}, Prev: {1}, Total: {2}", dQtyReceived, dCurrentQtyReceived, dTotalQtyReceived));
                            if (dQtyReceived + dCurrentQtyReceived <= dTotalQtyReceived) {
                                dCurrentQtyReceived += dQtyReceived;
                                // Each distribution receives only its own lot's quantity; the
                                // running sum is used just for the limit check.
                                oMasDocument.SetDistributionValue("QuantityReceived", dQtyReceived);

                                LogTrace(string.Format("Current Quantity Received: {0}; Quantity Left to Distribute: {1}", dQtyReceived, dTotalQtyReceived - dCurrentQtyReceived));
                            }
                            else {
                                LogTrace(string.Format("Current Quantity Received: {0}; Quantity Left to Distribute: {1}; Quantity OverDistributed", dQtyReceived, dTotalQtyReceived - dCurrentQtyReceived));
                                // An over-distributed lot only adds an error; its other fields are
                                // still set and its distribution is still written below.
                                oMasDocument.AddError(MSG_LOT_QUANTITY_OVER_DISTRIBUTED, BSP_FIELD_QUANTITYRECEIVED.Substring(1, BSP_FIELD_QUANTITYRECEIVED.Length - 1), dQtyReceived.ToString());
                            }
                            LogTrace(string.Format("AFTER: Current: {0}, Prev: {1}, Total: {2}", dQtyReceived, dCurrentQtyReceived, dTotalQtyReceived));
                            //^^^
                        }
                        LogTrace("DistributeLotSerialAndBin() Begin XmlLotSerialChildLoop");
                        // Every other child of the Lot is copied onto the distribution through
                        // SetDistributionValue; the bin, lot, shipped and received nodes are left
                        // out because they were handled above.
                        foreach (XmlNode childNode in child.ChildNodes) {
                            LogTrace("DistributeLotSerialAndBin() XmlLotSerialChildLoop NewNode " + childNode.OuterXml);
                            sXMLNodeNameCheck = childNode.Name;
                            if (
                                sXMLNodeNameCheck != BSP_FIELD_LOT_SERIAL_NO &
                                sXMLNodeNameCheck != BSP_FIELD_QUANTITYSHIPPED &
                                sXMLNodeNameCheck != BSP_FIELD_BIN_NO &
                                sXMLNodeNameCheck != BSP_FIELD_BIN_NO_ALT &
                                sXMLNodeNameCheck != BSP_FIELD_QUANTITYRECEIVED
                                ) {
                                SetDistributionValue(oMasDocument, childNode, null);
                            }
                        }
                        // Write the Distribution Entry for each Lot/Serial Entry.
                        oMasDocument.WriteDistribution();
                    }
                }

                dCurrentQtyReceived = 0; // total quantity received, not portion received
                LogTrace("DistributeLotSerialAndBin() end");
            }
            return true;
        }
        #endregion

        #region CreatePackageTracking
        /// <summary>
        /// Writes one package-tracking record, keyed by invoice and package number, when the
        /// package node has a tracking ID. Returns true when there is no tracking ID, or when the
        /// tracking document reports no errors after Write; its errors and warnings are copied onto
        /// oSO_Invoice with the tracking ID in the text.
        /// </summary>
        private bool CreatePackageTracking(tcMasDocument oSO_Invoice, XmlNode xmlPackage, string sInvoiceNo, string sPackageNo) {
            bool bValid = true;
            string sTrackingID;
            if (xmlPackage[BSP_FIELD_TRACKING_ID] != null) {
                bValid = false;
                // The tracking document lives in a plugin field and is reused between packages;
                // Clear and ClearLogs reset it, and if either throws, a new document replaces it.
                if (_oSO_PackageTracking == null) {
                    _oSO_PackageTracking = new tcMasDocument(_oSY_Session, Mas90200DocumentType.PackageTracking, null, false);
                }
                else {
                    try {
                        _oSO_PackageTracking.Clear();
                        _oSO_PackageTracking.ClearLogs();
                    }
                    catch {
                        _oSO_PackageTracking = new tcMasDocument(_oSY_Session, Mas90200DocumentType.PackageTracking, null, false);
                    }
                }
                // Both key parts are set before SetKey, and the values written afterward go to
                // that key.
                _oSO_PackageTracking.SetKeyValue("InvoiceNo", sInvoiceNo);
                _oSO_PackageTracking.SetKeyValue("PackageNo", sPackageNo);
                _oSO_PackageTracking.SetKey();
                sTrackingID = xmlPackage[BSP_FIELD_TRACKING_ID].InnerText;
                // The field constants carry a one-character prefix, which Substring(1) removes to
                // get the document field name.
                _oSO_PackageTracking.SetValue(BSP_FIELD_TRACKING_ID.Substring(1, BSP_FIELD_TRACKING_ID.Length - 1), sTrackingID);
                if (xmlPackage[BSP_FIELD_COMMENT] != null) {
                    _oSO_PackageTracking.SetValue(BSP_FIELD_COMMENT.Substring(1, BSP_FIELD_COMMENT.Length - 1), xmlPackage[BSP_FIELD_COMMENT].InnerText);
                }
                _oSO_PackageTracking.Write();
                if (_oSO_PackageTracking.ErrorCount == 0) {
                    bValid = true;
                }
                else {
                    for (int i = 0; i < _oSO_PackageTracking.ErrorCount; i++) {
                        oSO_Invoice.AddError(
                            String.Format(
                                "Package Tracking Error (Package Number: {0}): {1}",
                                sTrackingID,
                                _oSO_PackageTracking.GetError(i)
                                ),
                            string.Empty,
                            string.Empty);
                    }
                }
                // Warnings are copied whether or not the write succeeded, and they never change
                // the result.
                for (int i = 0; i < _oSO_PackageTracking.WarningCount; i++) {
                    oSO_Invoice.AddWarning(
                        String.Format(
                            "Package Tracking Warning (Package Number: {0}): {1}",
                            sTrackingID,
                            _oSO_PackageTracking.GetError(i)
                            ),
                        string.Empty,
                        string.Empty);
                }
            }
            return bValid;
        }
        #endregion

        #region CreatePkgByItem
        /// <summary>
        /// Writes one package detail record for an item, keyed by invoice, package number and item
        /// code, from the item's child nodes. Returns true only when the package document reports
        /// no errors after Write; an item with a missing or empty item code writes nothing and
        /// returns false.
        /// </summary>
        private bool CreatePkgByItem(tcMasDocument oSO_Invoice, string sInvoiceNo, string sPackageNo, XmlNode xmlItem) {
            LogTrace("CreatePkgByItem() start");
            bool bValid = false;
            string
                sItemCode = string.Empty,
                sXMLNodeName,
                sXMLNodeValueType;
            double dQtyShipped;

            if (xmlItem[BSP_FIELD_ITEM_CODE] != null) {
                sItemCode = xmlItem[BSP_FIELD_ITEM_CODE].InnerText;
            }
            if (!String.IsNullOrEmpty(sItemCode)) {
                // Uses the same reuse pattern as the tracking document: one plugin-level package
                // document, cleared for each call and recreated if clearing throws.
                if (_oSO_Package == null) {
                    _oSO_Package = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Package, null, false);
                }
                else {
                    try {
                        _oSO_Package.Clear();
                        _oSO_Package.ClearLogs();
                    }
                    catch {
                        _oSO_Package = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Package, null, false);
                    }
                }
                _oSO_Package.SetKeyValue("InvoiceNo", sInvoiceNo);
                _oSO_Package.SetKeyValue("PackageNo", sPackageNo);
                _oSO_Package.SetKeyValue("ItemCode", sItemCode);
                _oSO_Package.SetKey();
                LogTrace("CreatePkgByItem() PackageKey: " + sInvoiceNo + sPackageNo + sItemCode);
                // ItemType is always written as "1" for these records.
                _oSO_Package.SetValue("ItemType", "1");
                foreach (XmlNode childPackage in xmlItem.ChildNodes) {
                    sXMLNodeName = childPackage.Name;
                    // The item code is already part of the key, and the backordered quantity and
                    // order line key are also not copied to the package.
                    if (
                        sXMLNodeName != BSP_FIELD_ITEM_CODE &
                        sXMLNodeName != BSP_FIELD_QUANTITY_BACKORDERED &
                        sXMLNodeName != BSP_FIELD_ORDER_LINE_KEY
                        ) {
                        // The first letter of each element name is a type prefix: "s" and "d"
                        // values are passed as text, "r" values are parsed as numbers, and any
                        // other prefix is ignored.
                        sXMLNodeValueType = sXMLNodeName.Substring(0, 1);
                        LogTrace("CreatePkgByItem() " + sXMLNodeName + ": " + childPackage.InnerText);
                        if (sXMLNodeValueType == "s" | sXMLNodeValueType == "d") {
                            _oSO_Package.SetValue(sXMLNodeName.Substring(1, sXMLNodeName.Length - 1), childPackage.InnerText);
                        }
                        // For this package record, the VAL_RATE MAS always passes is 1.
                        // Therefore, we multiply the quantity by the conversion factor to get the correct value for Quantity.
                        // Problem:  The Quantity is increased for every single Lot Number if the Item is a Lot/Serial Item
                        // Fix:  Instead of just setting the Quantity Value to zero, but the quantity into an existing value holder.  (Get the Quantity, Add to the Quantity, Set the Quantity)
                        else if (sXMLNodeValueType == "r") {
                            if (double.TryParse(childPackage.InnerText, out dQtyShipped)) {
                                // When the package record already holds 4 and this node parses to
                                // 2, the record is set to 6.
                                if (sXMLNodeName == BSP_FIELD_QUANTITY) {
                                    double dCurrentQty;
                                    _oSO_Package.GetValue(sXMLNodeName.Substring(1, sXMLNodeName.Length - 1), out dCurrentQty);
                                    LogTrace(String.Format("{0} CurrentQty[ {1} ] + QtyShipped[ {2} ]", "CreatePkgByItem()", dCurrentQty, dQtyShipped));
                                    dQtyShipped = dQtyShipped + dCurrentQty;
                                }
                                _oSO_Package.SetValue(sXMLNodeName.Substring(1, sXMLNodeName.Length - 1), dQtyShipped);
                            }
                            else {
                                // A non-numeric "r" value is recorded on the package document with
                                // its field name and text, and the remaining nodes are still
                                // processed.
                                _oSO_Package.AddError(MSG_INVALID_VALUE, sXMLNodeName.Substring(1, sXMLNodeName.Length - 1), childPackage.InnerText);
                            }
                        }
                    }
                }
                _oSO_Package.Write();
                if (_oSO_Package.ErrorCount == 0) {
                    bValid = true;
                }
                else {
                    for (int i = 0; i < _oSO_Package.ErrorCount; i++) {
                        oSO_Invoice.AddError(
                            String.Format(
                                "Package Error (Item: {0}): {1}",
                                sItemCode,
                                _oSO_Package.GetError(i)
                                ),
                            string.Empty,
                            string.Empty);
                    }
                }
                // Warnings are copied in the same way as for tracking records and never change the
                // result.
                for (int i = 0; i < _oSO_Package.WarningCount; i++) {
                    oSO_Invoice.AddWarning(
                        String.Format(
                            "Package Warning (Item: {0}): {1}",
                            sItemCode,
                            _oSO_Package.GetError(i)
                            ),
                        string.Empty,
                        string.Empty);
                }
            }
            LogTrace("CreatePkgByItem() end");
            return bValid;
        }
        #endregion

        #region CheckInvoiceLinesQtyShipped
        /// <summary>
        /// Validates every direct Item child of a package or order node before anything is written.
        /// Each item needs an item code and a nonzero parsable quantity, must match an invoice
        /// line, and its lots must pass the check-only distribution. Processing stops at the first
        /// failing item, which adds one error to oSO_Invoice, and the method then returns false.
        /// </summary>
        private bool CheckInvoiceLinesQtyShipped(tcMasDocument oSO_Invoice, XmlNode xmlPackageorOrder, string sInvoiceNo, List<string> oItemLotList) {
            LogTrace("CheckInvoiceLinesQtyShipped() start");
            LogTrace(String.Format("{0} InvoiceNo : {1}", "CheckInvoiceLinesQtyShipped()", sInvoiceNo));
            string sItemCode, sOrderLineKey, sSalesOrderNo;
            double dOrderedQty, dQtyShipped;
            bool bResult, bValid = true;


            //2019.02.04

            XmlNodeList nodes = xmlPackageorOrder.SelectNodes("Item");
            // SelectNodes("Item") matches only direct children, so items nested more deeply are
            // not validated.
            foreach (XmlNode item in nodes) {
                if (item[BSP_FIELD_ITEM_CODE] == null) {
                    LogTrace("Item Code required.");
                    oSO_Invoice.AddError("Item Code required.", string.Empty, string.Empty);
                    bValid = false;
                    break;
                }
                sItemCode = item[BSP_FIELD_ITEM_CODE].InnerText;
                sOrderLineKey = string.Empty;
                if (item[BSP_FIELD_ORDER_LINE_KEY] != null) {
                    sOrderLineKey = item[BSP_FIELD_ORDER_LINE_KEY].InnerText;
                }
                dQtyShipped = 0;
                if (item[BSP_FIELD_QUANTITY] != null) {
                    if (!double.TryParse(item[BSP_FIELD_QUANTITY].InnerText, out dQtyShipped)) {
                        dQtyShipped = 0;
                    }
                }
                // A missing or unparsable quantity becomes 0 and is rejected just like an explicit
                // 0; negative values pass this test.
                if (dQtyShipped == 0) {
                    LogTrace("Invalid Quantity Shipped.");
                    oSO_Invoice.AddError("Invalid Quantity Shipped.", BSP_FIELD_QUANTITY, dQtyShipped.ToString());
                    bValid = false;
                    break;
                }
                // Without an order line key the line is found by invoice, item code and quantity;
                // with a key, the key alone picks the line, which tells apart lines that share an
                // item code.
                if (string.IsNullOrEmpty(sOrderLineKey)) {
                    bResult = oSO_Invoice.GetLine(sInvoiceNo, sItemCode, dQtyShipped);
                }
                else {
                    bResult = oSO_Invoice.GetLineByOrderLineKey(sInvoiceNo, sOrderLineKey);
                }
                if (bResult) // First Item Line
                {
                    // We get the quantity for each item to validate
                    LogTrace(String.Format("{0} Successfully got Line for Invoice '{1}' containing Item '{2}'", "CheckInvoiceLinesQtyShipped()", sInvoiceNo, sItemCode));
                    // The true argument makes DistributeLotSerialAndBin only compare lot
                    // quantities and return before it writes anything or touches oItemLotList.
                    if (!DistributeLotSerialAndBin(oSO_Invoice, item, sInvoiceNo, oItemLotList, true)) {
                        bValid = false;
                        break;
                    }
                    // QuantityOrdered is read here for every document type, and only this one
                    // item's quantity is compared with it.
                    oSO_Invoice.GetLineValue("QuantityOrdered", out dOrderedQty);
                    LogTrace(string.Format("Quantity Ordered: {0}, Quantity Shipped: {1}", dOrderedQty, dQtyShipped));
                    // We compare and check if the data is correct
                    if (dOrderedQty < dQtyShipped) {
                        LogTrace(string.Format("Quantity Shipped is greater than Ordered Quantity for Item {0}", sItemCode));
                        oSO_Invoice.AddError(string.Format("Quantity Shipped is greater than Ordered Quantity for Item {0}", sItemCode), BSP_FIELD_QUANTITY, dQtyShipped.ToString());
                        bValid = false;
                        break; // If one Item Line is Incorrect, we break.
                    }
                }
                else {
                    sSalesOrderNo = string.Empty;
                    // The sales order number affects only the wording of the error.
                    oSO_Invoice.GetValue("SalesOrderNo", out sSalesOrderNo);
                    string text;
                    if (String.IsNullOrEmpty(sSalesOrderNo)) {
                        text = string.Format("Item '{0}' not found in order.", sItemCode);
                    }
                    else {
                        text = string.Format("Item '{0}' not found in Sales Order No '{1}'.", sItemCode, sSalesOrderNo);
                    }
                    LogTrace(text);
                    oSO_Invoice.AddError(text, string.Empty, string.Empty);
                    bValid = false;
                    break;
                }

            }
            if (!bValid) {
                return bValid;
            }
            LogTrace(String.Format("CheckInvoiceLinesQtyShipped end"));
            return true;
        }
        #endregion

        #region UpdateInvoiceLine
        /// <summary>
        /// Adds one item's shipped quantity to its invoice line, distributes its lots, copies the
        /// item's other fields onto the line, writes the line and calls BackOrder. Returns true
        /// only when no errors were added during this call; an item that matches no invoice line
        /// adds an error and returns false.
        /// </summary>
        private bool UpdateInvoiceLine(tcMasDocument oSO_Invoice, XmlNode xmlItem, string sInvoiceNo, List<string> oItemLotList, bool bStartShipQty0 = false) {
            LogTrace("UpdateInvoiceLine() start");
            LogTrace(String.Format("{0} InvoiceNo : {1}", "UpdateInvoiceLine()", sInvoiceNo));
            LogTrace(String.Format("{0} ItemXml : {1}", "UpdateInvoiceLine()", xmlItem.OuterXml));
            bool bValid = false, bResult;
            // The error count on entry is kept so that errors already on the invoice from earlier
            // lines do not fail this one.
            int iInitErrorCount = oSO_Invoice.ErrorCount;
            List<string> oItemList = null;
            // The list is created fresh on every call, so when bStartShipQty0 is set the check
            // below always finds the item new, and any quantity already shipped on the line is
            // replaced rather than added to.
            if (bStartShipQty0) {
                oItemList = new List<string>();
            }

            // A missing item-code node throws here; CheckInvoiceLinesQtyShipped rejects such items
            // before anything is written.
            string sItemCode = xmlItem[BSP_FIELD_ITEM_CODE].InnerText;
            string sOrderLineKey = string.Empty;
            if (xmlItem[BSP_FIELD_ORDER_LINE_KEY] != null) {
                sOrderLineKey = xmlItem[BSP_FIELD_ORDER_LINE_KEY].InnerText;
            }
            double dQtyShipped = 0;
            if (xmlItem[BSP_FIELD_QUANTITY] != null) {
                // A missing or non-numeric quantity adds 0 to the line.
                double.TryParse(xmlItem[BSP_FIELD_QUANTITY].InnerText, out dQtyShipped);
            }
            double dCurrentInvQtyShipped;
            bResult = false;
            if (string.IsNullOrEmpty(sOrderLineKey)) {
                bResult = oSO_Invoice.GetLine(sInvoiceNo, sItemCode, dQtyShipped);
            }
            else {
                bResult = oSO_Invoice.GetLineByOrderLineKey(sInvoiceNo, sOrderLineKey);
            }
            if (bResult)//2019.02.04 line no
            {
                LogTrace(String.Format("{0} Successfully got Line for Invoice '{1}' containing Item '{2}'", "UpdateInvoiceLine()", sInvoiceNo, sItemCode));
                oSO_Invoice.GetLineValue("QuantityShipped", out dCurrentInvQtyShipped);
                if (oItemList != null) {
                    if (!oItemList.Contains(sItemCode)) {
                        if (dCurrentInvQtyShipped > 0) {
                            LogTrace(String.Format("Resetting Shipped Qty for line '{0}' from {1} to 0", sItemCode, dCurrentInvQtyShipped.ToString()));
                            dCurrentInvQtyShipped = 0;
                        }
                        oItemList.Add(sItemCode);
                    }
                }
                // Quantities accumulate: 3 already shipped plus 2 in this item gives 5, unless the
                // reset above has set the current value to 0.
                oSO_Invoice.SetLineValue("QuantityShipped", dCurrentInvQtyShipped + dQtyShipped);
                // The returned flag is not used, but an over-ordered lot adds an error to the
                // document, and the error-count comparison below still catches it.
                DistributeLotSerialAndBin(oSO_Invoice, xmlItem, sInvoiceNo, oItemLotList);
                // We update the fields in the xml to the invoice line
                foreach (XmlNode longDesNode in xmlItem) {
                    if (longDesNode.Name != BSP_FIELD_ITEM_CODE && longDesNode.Name != BSP_FIELD_QUANTITY) {
                        SetLineValue(oSO_Invoice, longDesNode, null);
                    }
                }

                LogTrace(String.Format("{0} CurrentInvQtyShipped[ {1} ] + QtyShipped[ {2} ]", "UpdateInvoiceLine()", dCurrentInvQtyShipped, dQtyShipped));
                oSO_Invoice.WriteLine();
                // Counting against the entry value means only errors raised by this line's
                // distribution, field updates and write fail it.
                if (oSO_Invoice.ErrorCount == iInitErrorCount) {
                    bValid = true;
                }
                // Check flag if backorders should be created
                oSO_Invoice.BackOrder();
            }
            else {
                string sSalesOrderNo = string.Empty;
                oSO_Invoice.GetValue("SalesOrderNo", out sSalesOrderNo);
                string text;
                if (String.IsNullOrEmpty(sSalesOrderNo)) {
                    text = string.Format("Item '{0}' not found in order.", sItemCode);
                }
                else {
                    text = string.Format("Item '{0}' not found in Sales Order No '{1}'.", sItemCode, sSalesOrderNo);
                }
                LogTrace(text);
                oSO_Invoice.AddError(text, string.Empty, string.Empty);
            }
            LogTrace("UpdateInvoiceLine end");
            return bValid;
        }
        #endregion

        /// <summary>
        /// Doubles single quotes so the value can sit inside a single-quoted SQL literal, and
        /// returns null unchanged.
        /// </summary>
        private static string EscapeSqlValue(string sValue) {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Looks up a GL account by either its key or its account number and writes the key into
        /// the line field named by sAccountName without its one-character prefix; when nothing
        /// matches, it adds "Account not found" with the value it was given.
        /// </summary>
        private void GetAccountKey(string sAccountName, string sAccountValue, tcMasDocument oMasDocument) {
            string sqlstring = String.Format("select AccountKey from GL_Account where AccountKey = '{0}' or Account = '{0}'", EscapeSqlValue(sAccountValue));
            DataTable oDataTable;
            LogTrace(String.Format(XML_SQL_STRING, sqlstring));
            oDataTable = _oSY_Session.RunSql(sqlstring);
            if (oDataTable.Rows.Count > 0) {
                LogTrace("count > 0");
                // If the value matches more than one row, the first row returned is used.
                oMasDocument.SetLineValue(sAccountName.Substring(1, sAccountName.Length - 1), oDataTable.Rows[0][0].ToString());
            }
            else {
                LogTrace("count = 0");
                oMasDocument.AddError("Account not found", sAccountName.Substring(1, sAccountName.Length - 1), sAccountValue);
            }
        }

        #region ProcessUnitPrice
        /// <summary>
        /// Compares the incoming EDI price with the price the document already holds, within a
        /// percentage tolerance from configuration, and writes the EDI price onto the line.
        /// PRICEVERIFICATION picks the behavior: the MAS-price mode leaves the line alone, the EDI
        /// mode warns on a mismatch and the validate mode adds an error. An invalid tolerance adds
        /// an error and returns before any price is read.
        /// </summary>
        private void ProcessUnitPrice(tcMasDocument oMasDocument, XmlNode xmlEdiPrice, string sItemCode) {
            LogTrace("ProcessUnitPrice() start");
            string sPriceVer = _oConfigSettings.GetValue("PRICEVERIFICATION", PRICE_VER_MAS_PRICE);
            string sPriceTol = _oConfigSettings.GetValue("PRICEVERIFICATIONTOLERANCE", "0");
            double priceVarianceTolerance = 0, masPrice, ediPrice, ub, lb;

            const System.Globalization.NumberStyles Currency =
                System.Globalization.NumberStyles.Number;

            if (String.IsNullOrEmpty(sPriceVer)) {
                // An empty setting is read again with a third argument of false, still defaulting
                // to the MAS-price mode.
                sPriceVer = _oConfigSettings.GetValue("PRICEVERIFICATION", PRICE_VER_MAS_PRICE, false);
            }
            if (String.IsNullOrEmpty(sPriceTol)) {
                sPriceTol = "0";
            }
            try {
                // NumberStyles.Number accepts a sign, thousands separators and decimals; the value
                // is rounded to four places, and a negative or unparsable value ends up in the
                // catch.
                priceVarianceTolerance = Math.Round(double.Parse(sPriceTol, Currency), 4);
                if (priceVarianceTolerance < 0)
                    throw new Exception();
            }
            catch (Exception) {
                priceVarianceTolerance = 0;
                oMasDocument.AddError(String.Format(MSG_INVALID_NUMBER, "Price Verification Tolerance"), string.Empty, string.Empty);
                return;
            }

            // We just use the value in the MAS Document since nothing is manually configured
            if (sPriceVer != PRICE_VER_MAS_PRICE) {
                string costField;
                // Purchase orders and receipts compare unit cost, A/R invoices compare Price and
                // all other types compare unit price; costField names the matching line field that
                // is written.
                if (
                        (oMasDocument.DocType == Mas90200DocumentType.PurchaseOrder |
                        oMasDocument.DocType == Mas90200DocumentType.ReceiptOfGoods |
                        oMasDocument.DocType == Mas90200DocumentType.ReceiptOfInvoice
                        )
                        ) {
                    masPrice = oMasDocument.GetUnitCost();
                    costField = BSP_FIELD_UNIT_COST.Substring(1, BSP_FIELD_UNIT_COST.Length - 1);
                }
                else if (oMasDocument.DocType == Mas90200DocumentType.ARInvoice) {
                    masPrice = oMasDocument.GetPrice();
                    costField = BSP_FIELD_PRICE.Substring(1, BSP_FIELD_PRICE.Length - 1);
                }
                else {
                    masPrice = oMasDocument.GetUnitPrice();
                    costField = BSP_FIELD_UNIT_PRICE.Substring(1, BSP_FIELD_UNIT_PRICE.Length - 1);
                }
                try {
                    // A null xmlEdiPrice throws on InnerText and ends in the catch, giving an EDI
                    // price of 0; non-numeric text gives 0 through TryParse.
                    double.TryParse(xmlEdiPrice.InnerText, out ediPrice);
                }
                catch {
                    ediPrice = 0;
                }
                masPrice = Math.Round(masPrice, 4);
                ediPrice = Math.Round(ediPrice, 4);
                // The band is the MAS price plus or minus the tolerance percentage: a MAS price of
                // 20.00 with tolerance 5 gives 19.00 to 21.00, so 21.50 falls outside. With a MAS
                // price of 0 the band is 0 to 0, and any nonzero EDI price falls outside.
                ub = masPrice + (masPrice * (priceVarianceTolerance / 100));
                lb = masPrice - (masPrice * (priceVarianceTolerance / 100));

                LogTrace(string.Format("ProcessUnitPrice(): MasPrice = {0}, EdiPrice = {1}, Tolerance = {2}%", masPrice.ToString(), ediPrice.ToString(), priceVarianceTolerance.ToString()));
                // When both prices are 0, nothing is written or reported.
                if (masPrice != 0 || ediPrice != 0) {
                    // When there is no price node, the MAS price stays on the line and only a
                    // warning is added.
                    if (xmlEdiPrice == null && masPrice != 0) {
                        oMasDocument.AddWarning(String.Format(MSG_PRICE_DIFFERENCE, sItemCode, "<no value>", masPrice), string.Empty, string.Empty);
                        LogTrace("ProcessUnitPrice(): Using MAS Price.");
                    }
                    else {
                        // The EDI price is written before the band check, so it replaces the
                        // document's price even when a warning or error follows.
                        oMasDocument.SetLineValue(costField, ediPrice);

                        // For any other PRICEVERIFICATION value, the price is written and a
                        // mismatch is not reported.
                        if (ediPrice > ub || ediPrice < lb) {
                            if (sPriceVer == PRICE_VER_EDI_PRICE) {
                                oMasDocument.AddWarning(String.Format(MSG_PRICE_DIFFERENCE, sItemCode, ediPrice, masPrice), string.Empty, string.Empty);
                            }
                            else if (sPriceVer == PRICE_VER_VALIDATE) {
                                oMasDocument.AddError(String.Format(MSG_PRICE_DIFFERENCE, sItemCode, ediPrice, masPrice), string.Empty, string.Empty);
                            }
                        }
                    }
                }
            }
            else {
                LogTrace("ProcessUnitPrice(): Using MAS Price.");
            }
            LogTrace("ProcessUnitPrice() end");
        }
        #endregion

        #region CheckDuplicatePONo
        /// <summary>
        /// Reports whether a customer PO number, or the invoice number for A/P invoices, already
        /// exists for the given document type, checking the open header table first and the history
        /// table second. An empty number returns false without querying; an unsupported document
        /// type throws NotImplementedException.
        /// </summary>
        private bool CheckDuplicatePONo(Mas90200DocumentType docType, string poNumber, string partnerNumber) {
            if (String.IsNullOrEmpty(poNumber)) {
                return false;
            }

            // Suppress runs these lookups outside any ambient transaction the caller may have
            // open.
            using (var scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Suppress)) {
                string
                    sqlstring,
                    sqlstring_hist;

                LogTrace("Checking for duplicate PO " + poNumber);

                switch (docType) {
                    case Mas90200DocumentType.ARInvoice:
                        // A/R and S/O history share one table and are told apart by ModuleCode.
                        sqlstring = "select top 1 CustomerPONo from AR_InvoiceHeader where CustomerPONo = '{0}'";
                        sqlstring_hist = "select top 1 CustomerPONo from AR_InvoiceHistoryHeader where CustomerPONo = '{0}' and ModuleCode = 'A/R'";
                        break;
                    case Mas90200DocumentType.SOInvoice:
                        sqlstring = "select top 1 CustomerPONo from SO_InvoiceHeader where CustomerPONo = '{0}'";
                        sqlstring_hist = "select top 1 CustomerPONo from AR_InvoiceHistoryHeader where CustomerPONo = '{0}' and ModuleCode = 'S/O'";
                        break;
                    case Mas90200DocumentType.APInvoice:
                        sqlstring = "select top 1 InvoiceNo from AP_InvoiceHeader where InvoiceNo = '{0}'";
                        sqlstring_hist = "select top 1 InvoiceNo from AP_InvoiceHistoryHeader where InvoiceNo = '{0}' and ModuleCode = 'A/P'";
                        break;
                    case Mas90200DocumentType.SalesOrder:
                        sqlstring = "select top 1 CustomerPONo from SO_SalesOrderHeader where CustomerPONo = '{0}' and CustomerNo = '{1}'";
                        // Sales order history counts only orders whose status is C or A.
                        sqlstring_hist = "select top 1 CustomerPONo from SO_SalesOrderHistoryHeader where CustomerPONo = '{0}' and CustomerNo = '{1}' and (OrderStatus = 'C' or OrderStatus = 'A')";
                        break;
                    default:
                        throw new NotImplementedException("Document type is invalid");
                }

                // Only the sales-order queries contain {1}; for the other types String.Format
                // ignores the extra partner argument.
                sqlstring = String.Format(sqlstring, EscapeSqlValue(poNumber), EscapeSqlValue(partnerNumber));
                LogTrace(String.Format(XML_SQL_STRING, sqlstring));
                DataTable oDT_Invoice = _oSY_Session.RunSql(sqlstring);
                // A null table counts as no match, and the history query still runs.
                if (oDT_Invoice != null)
                    if (oDT_Invoice.Rows.Count > 0) {
                        return true;
                    }

                sqlstring_hist = String.Format(sqlstring_hist, EscapeSqlValue(poNumber), EscapeSqlValue(partnerNumber));
                LogTrace(String.Format(XML_SQL_STRING, sqlstring_hist));
                // The history query runs only when the open table had no match.
                DataTable oDT_History = _oSY_Session.RunSql(sqlstring_hist);
                if (oDT_History != null)
                    if (oDT_History.Rows.Count > 0)
                        return true;
            }

            return false;

        }
        #endregion

        // SalesOrderNo SQL lookup
        private string GetSalesOrderNo(XmlNode xmlPoNo, XmlNode xmlStoreNo = null) {
            // Finds the highest sales order number for a customer PO, optionally narrowed by the
            // store-number field. A null xmlPoNo throws on InnerText and is caught, which returns
            // an empty string.
            LogTrace("GetSalesOrderNo start");
            string
                sSalesOrderNo = string.Empty,
                sStoreNo = string.Empty,
                sPoNumber = string.Empty,
                sqlstring;
            try {
                sPoNumber = xmlPoNo.InnerText;
            }
            catch {
                return string.Empty;
            }
            // An aggregate without GROUP BY returns a single row even when no order matches, so
            // the Rows.Count test passes, and the null cell's ToString yields an empty string.
            sqlstring = String.Format("select max(SalesOrderNo) from SO_SalesOrderHeader where CustomerPONo = '{0}'", EscapeSqlValue(sPoNumber));
            if (xmlStoreNo != null) {
                sStoreNo = xmlStoreNo.InnerText;
                // The store filter is appended only when a store node is supplied, and is escaped
                // in the same way as the PO number.
                sqlstring += String.Format(" AND UDF_TC_STORE_NO = '{0}'", EscapeSqlValue(sStoreNo));
            }
            LogTrace(sqlstring);
            DataTable oDataTable = _oSY_Session.RunSql(sqlstring);
            if (oDataTable.Rows.Count != 0) {
                sSalesOrderNo = oDataTable.Rows[0][0].ToString();
            }
            LogTrace("GetSalesOrderNo end");
            return sSalesOrderNo;
        }
    }
}
