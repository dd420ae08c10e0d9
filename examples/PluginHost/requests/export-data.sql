-- Extra rows for the ExportTransactions-*.xml examples (after sample-data.sql).
REPLACE INTO CI_Item (ItemCode, ItemCodeDesc, ProductLine, ProductType, StandardUnitPrice, StandardUnitCost, PrimaryAPDivisionNo, PrimaryVendorNo)
  VALUES ('DS1', 'Drop-ship widget', 'WIDG', 'F', 30.00, 12.50, '01', 'AVEND');
REPLACE INTO AR_Customer (ARDivisionNo, CustomerNo, CustomerName, AddressLine1, City, State, ZipCode) VALUES ('04', 'D4CUST', 'D4 Customer', '4 Main St', 'Springfield', 'IL', '62704');
REPLACE INTO AP_Vendor (APDivisionNo, VendorNo, VendorName) VALUES ('04', 'D4VEND', 'D4 Vendor');
REPLACE INTO CI_Item (ItemCode, ItemCodeDesc, Valuation, StandardUnitPrice, StandardUnitCost) VALUES ('D4-LOT', 'Lot widget', '5', 12.5, 6);
REPLACE INTO CI_Item (ItemCode, ItemCodeDesc, Valuation, StandardUnitPrice, StandardUnitCost) VALUES ('D4-BOX', 'Box', '1', 3, 1.25);
REPLACE INTO SY_ModuleOptions (ModuleCode, BatchEntry) VALUES ('S/O', 'Y');
DELETE FROM SO_SalesOrderDetail WHERE SalesOrderNo = 'D400001';
REPLACE INTO SO_SalesOrderHeader (SalesOrderNo, OrderDate, ARDivisionNo, CustomerNo, BillToName, CustomerPONo) VALUES ('D400001', '2024-05-01', '04', 'D4CUST', 'D4 Customer', 'D4-PO-1');
INSERT INTO SO_SalesOrderDetail (SalesOrderNo, LineKey, LineSeqNo, ItemCode, ItemCodeDesc, Valuation, QuantityOrdered, UnitPrice, ExtensionAmt) VALUES ('D400001', '000001', '000001', 'D4-LOT', 'Lot widget', '5', 10, 12.5, 125);
INSERT INTO SO_SalesOrderDetail (SalesOrderNo, LineKey, LineSeqNo, ItemCode, ItemCodeDesc, Valuation, QuantityOrdered, UnitPrice, ExtensionAmt) VALUES ('D400001', '000002', '000002', 'D4-BOX', 'Box', '1', 4, 3, 12);
DELETE FROM PO_PurchaseOrderDetail WHERE PurchaseOrderNo = 'D4PO001';
REPLACE INTO PO_PurchaseOrderHeader (PurchaseOrderNo, PurchaseOrderDate, APDivisionNo, VendorNo, PurchaseName) VALUES ('D4PO001', '2024-05-01', '04', 'D4VEND', 'D4 Vendor');
INSERT INTO PO_PurchaseOrderDetail (PurchaseOrderNo, LineKey, LineSeqNo, ItemCode, ItemCodeDesc, Valuation, QuantityOrdered, OriginalQuantityOrdered, UnitCost) VALUES ('D4PO001', '000001', '000001', 'D4-BOX', 'Box', '1', 20, 20, 1.25);
INSERT INTO PO_PurchaseOrderDetail (PurchaseOrderNo, LineKey, LineSeqNo, ItemCode, ItemCodeDesc, Valuation, QuantityOrdered, OriginalQuantityOrdered, UnitCost) VALUES ('D4PO001', '000002', '000002', 'D4-LOT', 'Lot widget', '5', 8, 8, 6);
REPLACE INTO GL_Account (AccountKey, Account, AccountDesc) VALUES ('D4000400', '400-00-04', 'D4 Sales');
