// STAND-IN for the Sage 100 (MAS 90/200) business object catalogue: which table(s) each business
// object named to ProvideX.Script.NewObject works on. Keys and columns come from the MAS database
// itself (stubs/schema), so this list holds only what the tables cannot say.
using System;
using System.Collections.Generic;

namespace ProvideX
{
    internal sealed class ObjectDef
    {
        public string Name;
        public string Module;
        /// <summary>Header table; null for CM_UDTMaint_Bus, whose table comes from NewObject.</summary>
        public string Table;
        public string LinesTable;
        public string DistributionTable;
        /// <summary>Next-number method (by ref) and the field, width and extra table it checks.</summary>
        public string NextNoMethod;
        public string NextNoField;
        public int NextNoWidth = 7;
        public string NextNoHistoryTable;
        /// <summary>Header date column set to the session date on new records.</summary>
        public string DateColumn;
        /// <summary>Columns that must hold a value before nWrite.</summary>
        public string[] Required = new string[0];
        /// <summary>Line quantity and price whose product is the line's ExtensionAmt.</summary>
        public string LineQty;
        public string LinePrice;
        /// <summary>Header column that receives the sum of the lines' ExtensionAmt.</summary>
        public string TotalColumn;
        /// <summary>Selecting batches is offered (nSelectBatch / nSelectNewBatch).</summary>
        public bool Batches;
        public string BatchSubType = string.Empty;
        /// <summary>Line item codes must be on file in CI_Item.</summary>
        public bool ValidateItems = true;
        public bool IsBatchManager;
        public bool IsUdt;
        public bool IsPackage;
        public bool IsTracking;
    }

    internal static class ObjectRegistry
    {
        private static readonly Dictionary<string, ObjectDef> _defs = new Dictionary<string, ObjectDef>(StringComparer.OrdinalIgnoreCase);

        static ObjectRegistry()
        {
            Add(new ObjectDef { Name = "CI_ItemCode_BUS", Module = "C/I", Table = "CI_Item" });
            Add(new ObjectDef
            {
                Name = "AR_Customer_BUS", Module = "A/R", Table = "AR_Customer",
                NextNoMethod = "nGetNextCustomerNo", NextNoField = "CustomerNo"
            });
            Add(new ObjectDef { Name = "AR_CustomerContact_bus", Module = "A/R", Table = "AR_CustomerContact" });
            Add(new ObjectDef { Name = "SO_ShipToAddress_bus", Module = "S/O", Table = "SO_ShipToAddress" });
            Add(new ObjectDef { Name = "SO_ShipperID_BUS", Module = "S/O", Table = "SO_ShipperID" });
            Add(new ObjectDef
            {
                Name = "SO_SalesOrder_bus", Module = "S/O", Table = "SO_SalesOrderHeader", LinesTable = "SO_SalesOrderDetail",
                NextNoMethod = "nGetNextSalesOrderNo", NextNoField = "SalesOrderNo", NextNoHistoryTable = "SO_SalesOrderHistoryHeader",
                DateColumn = "OrderDate", Required = new[] { "ARDivisionNo", "CustomerNo" },
                LineQty = "QuantityOrdered", LinePrice = "UnitPrice", TotalColumn = "NonTaxableAmt"
            });
            foreach (string name in new[] { "SO_Invoice_bus", "SO_Shipping_BUS" })
            {
                Add(new ObjectDef
                {
                    Name = name, Module = "S/O", Table = "SO_InvoiceHeader", LinesTable = "SO_InvoiceDetail",
                    DistributionTable = "SO_InvoiceTierDistribution",
                    NextNoMethod = "nGetNextInvoiceNo", NextNoField = "InvoiceNo", NextNoHistoryTable = "AR_InvoiceHistoryHeader",
                    DateColumn = "InvoiceDate", Required = new[] { "ARDivisionNo", "CustomerNo" },
                    LineQty = "QuantityShipped", LinePrice = "UnitPrice", TotalColumn = "NonTaxableAmt",
                    Batches = true, BatchSubType = name == "SO_Shipping_BUS" ? "S" : "I"
                });
            }
            Add(new ObjectDef
            {
                Name = "PO_PurchaseOrder_bus", Module = "P/O", Table = "PO_PurchaseOrderHeader", LinesTable = "PO_PurchaseOrderDetail",
                NextNoMethod = "nGetNextPurchaseOrderNo", NextNoField = "PurchaseOrderNo",
                DateColumn = "PurchaseOrderDate", Required = new[] { "APDivisionNo", "VendorNo" },
                LineQty = "QuantityOrdered", LinePrice = "UnitCost", TotalColumn = "NonTaxableAmt"
            });
            Add(new ObjectDef
            {
                Name = "PO_Receipt_BUS", Module = "P/O", Table = "PO_ReceiptHeader", LinesTable = "PO_ReceiptDetail",
                DistributionTable = "PO_ReceiptTierDistribution",
                NextNoMethod = "nGetNextReceiptNo", NextNoField = "ReceiptNo", NextNoWidth = 6,
                DateColumn = "ReceiptDate", Required = new[] { "APDivisionNo", "VendorNo" },
                LineQty = "QuantityReceived", LinePrice = "UnitCost", TotalColumn = "NonTaxableAmt",
                Batches = true, BatchSubType = "R"
            });
            Add(new ObjectDef
            {
                Name = "AR_Invoice_bus", Module = "A/R", Table = "AR_InvoiceHeader", LinesTable = "AR_InvoiceDetail",
                NextNoMethod = "nGetNextInvoiceNo", NextNoField = "InvoiceNo", NextNoHistoryTable = "AR_InvoiceHistoryHeader",
                DateColumn = "InvoiceDate", Required = new[] { "ARDivisionNo", "CustomerNo" },
                LineQty = "Quantity", LinePrice = "Price", TotalColumn = "NonTaxableSalesAmt", Batches = true
            });
            Add(new ObjectDef
            {
                Name = "AP_Invoice_bus", Module = "A/P", Table = "AP_InvoiceHeader", LinesTable = "AP_InvoiceDetail",
                NextNoMethod = "nGetNextInvoiceNo", NextNoField = "InvoiceNo", NextNoHistoryTable = "AP_InvoiceHistoryHeader",
                DateColumn = "InvoiceDate", Required = new[] { "APDivisionNo", "VendorNo" },
                LineQty = "Quantity", LinePrice = "UnitCost", TotalColumn = "NonTaxableAmt", Batches = true, ValidateItems = false
            });
            Add(new ObjectDef { Name = "SO_PackageTrackingByItem_BUS", Module = "S/O", Table = "SO_PackageTrackingByItem", IsPackage = true });
            Add(new ObjectDef { Name = "SO_InvoiceTracking_BUS", Module = "S/O", Table = "SO_InvoiceTracking", IsTracking = true });
            Add(new ObjectDef { Name = "SY_BatchManager_BUS", Module = "S/O", Table = "GL_CompanyActiveBatch", IsBatchManager = true });
            Add(new ObjectDef { Name = "CM_UDTMaint_Bus", Module = "C/M", IsUdt = true });
        }

        private static void Add(ObjectDef def)
        {
            _defs[def.Name] = def;
        }

        /// <summary>
        /// Only the object names registered above can be created and any other name throws here,
        /// although Sage 100 offers many more business objects than this list.
        /// </summary>
        public static BusinessObject Create(SY_Session session, string name, object[] args)
        {
            ObjectDef def;
            if (!_defs.TryGetValue(name ?? string.Empty, out def))
            {
                session.LastErrorMsg = string.Format("{0} is not a business object of this MAS 90/200 stand-in.", name);
                throw new ArgumentException(session.LastErrorMsg);
            }
            session.EnsureReady(name);

            string table = def.Table;
            string batchModule = def.Module;
            string batchType = "01";
            if (def.IsUdt)
            {
                table = args.Length > 1 && args[1] != null ? args[1].ToString() : string.Empty;
                if (table.Length == 0)
                {
                    session.LastErrorMsg = "CM_UDTMaint_Bus needs the user-defined table name.";
                    throw new ArgumentException(session.LastErrorMsg);
                }
            }
            if (def.IsBatchManager)
            {
                if (args.Length > 1 && args[1] != null && args[1].ToString().Length > 0)
                    batchModule = args[1].ToString();
                if (args.Length > 2 && args[2] != null && args[2].ToString().Length > 0)
                    batchType = args[2].ToString();
            }

            TableInfo header = MasDb.Table(session.Connection, table);
            if (header == null)
            {
                session.LastErrorMsg = string.Format("The table {0} of {1} does not exist in the MAS database.", table, name);
                throw new InvalidOperationException(session.LastErrorMsg);
            }
            TableInfo lines = def.LinesTable == null ? null : MasDb.Table(session.Connection, def.LinesTable);
            TableInfo dist = def.DistributionTable == null ? null : MasDb.Table(session.Connection, def.DistributionTable);
            return new BusinessObject(session, def, header, lines, dist, batchModule, batchType);
        }
    }
}
