-- Sample rows for the example requests, written into the Sage 100 stand-in's MAS database.
-- Run after `. stubs/start.sh` (which recreates the database empty):
--     mariadb -h127.0.0.1 -P3306 -utcadmin -ptcadmin MAS < examples/PluginHost/requests/sample-data.sql
-- The MAS user of the requests (edi / edi-pw) is a MariaDB account granted on MAS.*.
CREATE USER IF NOT EXISTS 'edi'@'%' IDENTIFIED BY 'edi-pw';
CREATE USER IF NOT EXISTS 'edi'@'localhost' IDENTIFIED BY 'edi-pw';
GRANT SELECT, INSERT, UPDATE, DELETE ON MAS.* TO 'edi'@'%';
GRANT SELECT, INSERT, UPDATE, DELETE ON MAS.* TO 'edi'@'localhost';

REPLACE INTO SY_Company (CompanyCode, CompanyName) VALUES ('ABC', 'ABC Distribution');

REPLACE INTO AR_Customer (ARDivisionNo, CustomerNo, CustomerName) VALUES
  ('01', 'ABC', 'ABC Stores'), ('01', 'ACME', 'Acme Retail'), ('02', 'BIGBOX', 'Big Box Inc');
REPLACE INTO AR_BillToSoldTo (BillToDivisionNo, BillToCustomerNo, SoldToDivisionNo, SoldToCustomerNo) VALUES
  ('01', 'ACME', '01', 'ABC');
REPLACE INTO AP_Vendor (APDivisionNo, VendorNo, VendorName) VALUES
  ('01', 'AVEND', 'A Vendor Supply'), ('02', 'BVEND', 'B Vendor Parts'), ('03', 'CVEND', 'C Vendor');
REPLACE INTO SO_ShipToAddress (ARDivisionNo, CustomerNo, ShipToCode, ShipToName, ShipToAddress1, ShipToCity, ShipToState, ShipToZipCode) VALUES
  ('01', 'ABC', '0001', 'ABC Store 1', '1 Main St', 'Springfield', 'IL', '62701'),
  ('01', 'ABC', '0002', 'ABC Store 2', '2 Elm St', 'Springfield', 'IL', '62702'),
  ('01', 'ACME', '0001', 'Acme DC', '9 Dock Rd', 'Joliet', 'IL', '60431');

REPLACE INTO IM_Warehouse (WarehouseCode, WarehouseDesc) VALUES ('000', 'Main warehouse'), ('001', 'East warehouse');
REPLACE INTO IM_ProductLine (ProductLine, ProductLineDesc) VALUES ('WIDG', 'Widgets'), ('RAW', 'Raw stock');
REPLACE INTO CI_Item (ItemCode, ItemCodeDesc, ProductLine, ProductType, StandardUnitPrice, ShipWeight, DateUpdated) VALUES
  ('W1', 'Widget one', 'WIDG', 'F', 9.99, '1.5', '2024-05-01'),
  ('W2', 'Widget two', 'WIDG', 'F', 19.99, '2', '2024-05-01'),
  ('R1', 'Raw steel', 'RAW', 'R', 1.25, '10', '2024-05-01'),
  ('X1', 'Old widget', 'WIDG', 'D', 5.00, '1', '2024-05-01');
REPLACE INTO IM_ItemWarehouse (ItemCode, WarehouseCode, QuantityOnHand, QuantityOnSalesOrder, QuantityOnBackOrder, QuantityOnPurchaseOrder) VALUES
  ('W1', '000', 100, 10, 0, 50), ('W1', '001', 40, 0, 5, 0), ('W2', '000', 7, 2, 0, 0), ('R1', '001', 500, 0, 0, 0);
REPLACE INTO IM_AliasItem (ItemCode, AliasItemNo, Type, ARDivisionNo, CustomerNo, AliasItemDesc) VALUES
  ('W1', 'ABC-W1', '2', '01', 'ABC', 'ABC part W1');

REPLACE INTO SO_InvoiceHeader (InvoiceNo, InvoiceType, InvoiceDate, ARDivisionNo, CustomerNo, BatchNo, OrderStatus, CustomerPONo, TaxableAmt, NonTaxableAmt, SalesTaxAmt, FreightAmt, DiscountAmt) VALUES
  ('0000101', 'IN', '2024-03-01', '01', 'ABC', '00001', 'N', 'P100', 100.00, 20.00, 8.00, 5.00, 3.00),
  ('0000102', 'CM', '2024-04-15', '01', 'ACME', '00001', 'O', 'P101', 0.00, 50.00, 0.00, 0.00, 0.00);
REPLACE INTO AR_InvoiceHistoryHeader (InvoiceNo, InvoiceType, InvoiceDate, ModuleCode, ARDivisionNo, CustomerNo, TaxableSalesAmt, NonTaxableSalesAmt, SalesTaxAmt, FreightAmt, DiscountAmt) VALUES
  ('0000090', 'IN', '2024-02-10', 'S/O', '01', 'ABC', 200.00, 0.00, 16.00, 10.00, 0.00);
REPLACE INTO PO_PurchaseOrderHeader (PurchaseOrderNo, PurchaseOrderDate, OrderType, OrderStatus, APDivisionNo, VendorNo, TaxableAmt, NonTaxableAmt, SalesTaxAmt, FreightAmt, UDF_TC_REVISION_NO) VALUES
  ('0000201', '2024-06-01', 'S', 'O', '01', 'AVEND', 300.00, 0.00, 24.00, 12.00, '1'),
  ('0000202', '2024-06-02', 'S', 'N', '02', 'BVEND', 80.00, 0.00, 0.00, 0.00, ''),
  ('0000203', '2023-12-20', 'S', 'O', '01', 'AVEND', 10.00, 0.00, 0.00, 0.00, '');
REPLACE INTO SO_SalesOrderHeader (SalesOrderNo, OrderDate, OrderType, ARDivisionNo, CustomerNo, CustomerPONo, TaxableAmt) VALUES
  ('0000301', '2024-05-01', 'S', '01', 'ABC', 'P300', 120.00),
  ('0000302', '2024-05-03', 'B', '01', 'ABC', 'P301', 40.00),
  ('0000303', '2024-05-04', 'S', '01', 'ACME', '', 15.00);
REPLACE INTO SO_InvoiceHeader (InvoiceNo, InvoiceType, InvoiceDate, ARDivisionNo, CustomerNo, OrderStatus, CustomerPONo, ShipVia, ShipDate, UDF_TC_ASN_TYPE, UDF_TC_ASN_CONSOLIDATION, UDF_TC_DC_CODE, TaxableAmt) VALUES
  ('0000103', 'IN', '2024-05-10', '02', 'BIGBOX', 'N', 'B500', 'UPS', '2024-05-10', 'No Pack', 'DC', 'DC1', 60.00),
  ('0000104', 'IN', '2024-05-10', '02', 'BIGBOX', 'N', 'B501', 'UPS', '2024-05-10', 'No Pack', 'DC', 'DC1', 30.00),
  ('0000105', 'IN', '2024-05-11', '02', 'BIGBOX', 'N', 'B502', 'UPS', '2024-05-11', 'Standard', '', '', 45.00);
REPLACE INTO SO_InvoiceTracking (InvoiceNo, PackageNo, TrackingID) VALUES ('0000105', '0001', '1Z0000105');
