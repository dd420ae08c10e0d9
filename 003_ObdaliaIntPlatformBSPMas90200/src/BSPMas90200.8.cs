using System;
using System.Xml;

namespace Obdalia.Int.Platform.BSPMas90200
{
    public partial class BSPMas90200
    {
        // Export of the transaction types other than the orders (shipments, invoices, receipts,
        // customers). Returns false when the type is not one of them.
        private bool DoExportOtherTxn(XmlElement xmlTransaction, string sTransactionType, string sAccountID)
        {
            return false;
        }
    }
}
