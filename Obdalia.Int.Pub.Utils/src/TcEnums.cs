namespace Obdalia.Int.Pub.Utils
{
    /// <summary>
    /// Enumerations shared by the Utils reports.
    /// </summary>
    public static class TcEnums
    {
        /// <summary>
        /// Transaction history action (milestone) IDs, as stored in the ActionID column of the
        /// transaction-history data.
        /// </summary>
        public enum ActionStatus
        {
            ParseComplete = 1,
            Printed = 2,
            Exported = 3,
            Fulfilled = 4,
            Sent = 5,
            AckDataReceived = 6,
            AckSpooling = 7,
            WarehouseDocPrinted = 8,
            WarehouseDataExported = 9,
            WarehouseDataImported = 10,
            WarehsouseLabelPrinted = 11
        }
    }
}
