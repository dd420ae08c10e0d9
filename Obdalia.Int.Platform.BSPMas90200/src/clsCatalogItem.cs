using System;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// Represents items in warehouse details
    /// </summary>
    internal struct ItemWarehouse
    {
        /// <summary>
        /// Quantities here are decimals so fractional units of measure are kept.
        /// </summary>
        public string ItemCode { get; set; }
        public string WarehouseCode { get; set; }
        public decimal QuantityOnHand { get; set; }
        public decimal QuantityOnPurchaseOrder { get; set; }
        public decimal QuantityOnSalesOrder { get; set; }
        public decimal QuantityOnBackOrder { get; set; }
        public decimal QuantityInShipping { get; set; }
    }

    /// <summary>
    /// Represents the item details segment of the 832 for DC Locations
    /// </summary>
    internal struct CatalogItemDetail
    {
        /// <summary>
        /// Prices, weight and volume are held as text so they pass to the catalog output unchanged.
        /// </summary>
        public string ItemCode { get; set; }
        public string ItemCodeDesc { get; set; }
        public string ProductLine { get; set; }
        public string ProductType { get; set; }
        public string ShipWeight { get; set; }
        public string Volume { get; set; }
        public string WarrantyCode { get; set; }
        public string SuggestedRetailPrice { get; set; }
        public string StandardUnitPrice { get; set; }
    }

    /// <summary>
    /// Represents units of measure in catalog item details
    /// </summary>
    internal struct CatalogUnitofMeasure
    {
        public string StandardUnitOfMeasure { get; set; }
        /// <summary>
        /// The pack quantity is text, taken as it will appear in output.
        /// </summary>
        public string PackQty { get; set; }
        public string SalesUnitOfMeasure { get; set; }
    }

    /// <summary>
    /// Represents warehouse details in catalog item details
    /// </summary>
    internal struct CatalogWarehouseDetail
    {
        public string WarehouseCode { get; set; }
        public string WarehouseDesc { get; set; }
        public decimal QuantityOnHand { get; set; }
        public decimal QuantityOnPurchaseOrder { get; set; }
        public decimal QuantityOnSalesOrder { get; set; }
        public decimal QuantityOnBackOrder { get; set; }
        /// <summary>
        /// Committed and available are held alongside the raw quantities; this type does not derive
        /// them.
        /// </summary>
        public decimal Committed { get; set; }
        public decimal Available { get; set; }
        public decimal QuantityInShipping { get; set; }
        /// <summary>
        /// Stored as given; this type does not work it out from on-hand and shipping quantities.
        /// </summary>
        public decimal OnHandLessShip { get; set; }
        public string LastPhysicalCountDate { get; set; }
    }

    /// <summary>
    /// Represents alias details in catalog item details
    /// </summary>
    internal struct CatalogAliasDetail
    {
        public string AliasItemNo { get; set; }
        public string Type { get; set; }
        public string AliasItemDesc { get; set; }
        /// <summary>
        /// Number is stored as text.
        /// </summary>
        public string Number { get; set; }
    }

    /// <summary>
    /// Represents order details in catalog item details
    /// </summary>
    internal struct OrderDetail
    {
        public string OrderNo { get; set; }
        public string LineKey { get; set; }
        /// <summary>
        /// Line key and sequence number are text so leading zeros are kept.
        /// </summary>
        public string LineSeqNo { get; set; }
        public string ItemCode { get; set; }
    }
}
