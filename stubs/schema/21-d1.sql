-- STAND-IN: additions to the MAS database stand-in (Sage 100 company data behind DSN TcSOTAMAS90)
-- for the plug-in's inventory report (GetTransactionList, ProcessingMode "Inventory Report"):
-- the item columns of the catalog details, the shipping quantity and count date of the stock
-- rows, and the item aliases. Same conventions as 10-mas.sql.

ALTER TABLE CI_Item ADD COLUMN IF NOT EXISTS Volume DECIMAL(12,4) NOT NULL DEFAULT 0;
ALTER TABLE CI_Item ADD COLUMN IF NOT EXISTS WarrantyCode VARCHAR(10) NOT NULL DEFAULT '';
ALTER TABLE CI_Item ADD COLUMN IF NOT EXISTS SuggestedRetailPrice DECIMAL(16,6) NOT NULL DEFAULT 0;
ALTER TABLE CI_Item ADD COLUMN IF NOT EXISTS SalesUMConvFctr DECIMAL(12,4) NOT NULL DEFAULT 1;
ALTER TABLE CI_Item ADD COLUMN IF NOT EXISTS DateCreated DATE NULL;
ALTER TABLE CI_Item ADD COLUMN IF NOT EXISTS DateUpdated DATE NULL;

ALTER TABLE IM_ItemWarehouse ADD COLUMN IF NOT EXISTS QuantityInShipping DECIMAL(16,6) NOT NULL DEFAULT 0;
ALTER TABLE IM_ItemWarehouse ADD COLUMN IF NOT EXISTS LastPhysicalCountDate DATE NULL;

CREATE TABLE IF NOT EXISTS IM_AliasItem (
  ItemCode VARCHAR(30) NOT NULL,
  AliasItemNo VARCHAR(30) NOT NULL,
  Type VARCHAR(1) NOT NULL DEFAULT '1',
  ARDivisionNo VARCHAR(2) NOT NULL DEFAULT '',
  CustomerNo VARCHAR(20) NOT NULL DEFAULT '',
  APDivisionNo VARCHAR(2) NOT NULL DEFAULT '',
  VendorNo VARCHAR(7) NOT NULL DEFAULT '',
  AliasItemDesc VARCHAR(30) NOT NULL DEFAULT '',
  PRIMARY KEY (ItemCode, AliasItemNo, Type, ARDivisionNo, CustomerNo, APDivisionNo, VendorNo)
) ENGINE=InnoDB;
