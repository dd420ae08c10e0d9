/*
 * Lists the modes a request's ProcessingMode parameter can select. BSPBasePlugin defaults to
 * TransactionImport (0), and the PackAndShip modes use negative values.
 */
namespace Obdalia.Int.Platform.BSPPlugin
{
    public enum ImportProcessingMode
    {
        Undefined = -1,
        TransactionImport = 0,
        FulfillmentImport = 1,
        InventoryImport = 2,
        CatalogImport = 3,
        PackAndShipWarehouseShippingDetailed = -2,
        PackAndShipWarehouseShippingSummary = -3,
        PackAndShipUpdateASN = -4,
        PackAndShipNewASN = -5,
        TransactionList = 4,
        InventoryReport = 5
    }
}
