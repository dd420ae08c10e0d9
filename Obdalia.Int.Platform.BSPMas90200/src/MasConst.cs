using System;
using System.Collections.Generic;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// Sage 100 constants shared by the document classes.
    /// </summary>
    public static class MasConst
    {
        /// <summary>
        /// Longest value each string field holds in the MAS tables, keyed by the field name as the
        /// callers pass it (without the trailing "$"). Names match without regard to case.
        /// </summary>
        public static readonly IDictionary<string, int> FieldLengths = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            // Keys and partners
            { "ARDivisionNo", 2 },
            { "APDivisionNo", 2 },
            { "CustomerNo", 20 },
            { "VendorNo", 7 },
            { "ContactCode", 10 },
            { "ShipToCode", 4 },
            { "PrimaryShipToCode", 4 },
            // Documents
            { "SalesOrderNo", 7 },
            { "PurchaseOrderNo", 7 },
            // S/O and A/R invoices hold 7, A/P (vendor) invoices 10: the longer one is the limit.
            { "InvoiceNo", 10 },
            { "ReceiptNo", 6 },
            { "ReceiptType", 1 },
            { "OrderType", 1 },
            { "InvoiceType", 2 },
            { "BatchNo", 5 },
            { "CustomerPONo", 15 },
            { "Comment", 30 },
            { "ShipperID", 3 },
            // Ship-to address
            { "ShipToName", 30 },
            { "ShipToAddress1", 30 },
            { "ShipToAddress2", 30 },
            { "ShipToAddress3", 30 },
            { "ShipToCity", 20 },
            { "ShipToState", 2 },
            { "ShipToZipCode", 10 },
            { "ShipToCountryCode", 3 },
            // Items and lines
            { "ItemCode", 30 },
            { "ItemCodeDesc", 30 },
            { "ItemType", 1 },
            { "LineKey", 6 },
            { "OrderLineKey", 6 },
            { "CommentText", 2048 },
            { "LotSerialNo", 15 },
            { "BinLocation", 10 },
            { "TierType", 1 },
            // Packages
            { "PackageNo", 4 },
            { "TrackingID", 30 },
            // Project UDFs
            { "UDF_TC_STORE_NO", 10 },
            { "UDF_TC_PO_LINE_NO", 6 },
            { "UDF_TC_USER_3", 30 },
            { "UDF_TC_COMPANY_CODE", 3 },
            { "UDF_TC_USER_LOGIN", 30 },
            { "UDF_TC_STATUS", 1 },
            { "UDF_TC_MSG", 2048 },
        };
    }
}
