using System;
using System.Xml;

namespace Obdalia.Int.Platform.BSPMas90200
{
    public partial class BSPMas90200
    {
        /// <summary>
        /// Writes, inside ResponseData, each document asked for by TransactionKey, whole.
        /// </summary>
        private void WriteImportTransactionResponseData(XmlWriter xmlWriter)
        {
            throw new NotImplementedException();
        }
    }
}
