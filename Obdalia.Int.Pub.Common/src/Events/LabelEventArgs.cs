/*
 * Carries a label request as a serializable event argument. Callers queue transaction IDs, with or
 * without container details, through the Add methods, and ArgsToXml turns that queue into a Report
 * document whose shape depends on the inherited SDK interface value. The list interface writes
 * each distinct transaction ID once. The print interface also writes folder, ship-from and address
 * settings, and nests each run of container codes under its transaction. The container list is the
 * only state these methods share, so the order of adding decides the grouping in the print output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml;

namespace Obdalia.Int.Pub.Common.Events
{
    /// <summary>
    /// One queued label entry. Every field is a data member, and the string fields stay null when
    /// only a transaction was queued.
    /// </summary>
    [DataContract]
    public class LblEventContainer

    {
        private int _iTxnID;

        private string _sContainerCode;

        private string _sTradingPartner;

        private string _sShipmentID;

        private string _sStoreNumber;

        private string _sDCNumber;

        private string _sItemNumber;

        [DataMember]
        public int TxnID
        {
            get { return _iTxnID; }
            set { _iTxnID = value; }
        }

        [DataMember]
        public string ContainerCode
        {
            get { return _sContainerCode; }
            set { _sContainerCode = value; }
        }

        [DataMember]
        public string TradingPartner
        {
            get { return _sTradingPartner; }
            set { _sTradingPartner = value; }
        }

        [DataMember]
        public string ShipmentID
        {
            get { return _sShipmentID; }
            set { _sShipmentID = value; }
        }

        [DataMember]
        public string StoreNumber
        {
            get { return _sStoreNumber; }
            set { _sStoreNumber = value; }
        }

        [DataMember]
        public string DCNumber
        {
            get { return _sDCNumber; }
            set { _sDCNumber = value; }
        }

        [DataMember]
        public string ItemNumber
        {
            get { return _sItemNumber; }
            set { _sItemNumber = value; }
        }

        public LblEventContainer(int txnId, string tradingPartner, string containerCode, string shipmentID, string storeNumber, string dcNumber, string itemNumber)
        {
            this.TxnID = txnId;
            this.TradingPartner = tradingPartner;
            this.ContainerCode = containerCode;
            this.ShipmentID = shipmentID;
            this.StoreNumber = storeNumber;
            this.DCNumber = dcNumber;
            this.ItemNumber = itemNumber;
        }


    }

    [DataContract]
    [ServiceKnownType(typeof(EnumPublic.TxnEvent))]
    public class LabelEventArgs : BaseEventArgs
    {
        private List<LblEventContainer> _Containers = new List<LblEventContainer>();

        /// <summary>
        /// FolderID and AddressID start at -1 and are written unchanged, so a caller that never
        /// sets them sends -1.
        /// </summary>
        private int _FolderID = -1;

        private int _AddressID = -1;

        /// <summary>
        /// Defaults to true and is written through bool.ToString, so the print XML carries True or
        /// False.
        /// </summary>
        private bool _UsePreviousShipFrom = true;

        /// <summary>
        /// The setter replaces the whole list, and the Add, Clear and ArgsToXml methods then work
        /// on the new list; a null list makes those later calls throw.
        /// </summary>
        [DataMember]
        public List<LblEventContainer> Containers
        {
            get { return _Containers; }
            set { _Containers = value; }
        }

        [DataMember]
        public int FolderID
        {
            get { return _FolderID; }
            set { _FolderID = value; }
        }

        [DataMember]
        public int AddressID
        {
            get { return _AddressID; }
            set { _AddressID = value; }
        }

        [DataMember]
        public bool UsePreviousShipFrom
        {
            get { return _UsePreviousShipFrom; }
            set { _UsePreviousShipFrom = value; }
        }

        /// <summary>
        /// Queues a transaction with no container details. Under the print interface it yields a
        /// Txn with an empty ContainerCodes element unless adjacent entries with the same ID add
        /// codes.
        /// </summary>
        public void AddTransaction(int TxnID)
        {
            this._Containers.Add(new LblEventContainer(TxnID, null, null, null, null, null, null));
        }

        public void AddContainer(int txnId, string tradingPartner, string container, string shipmentId, string storeNumber, string dcNumber, string itemNumber)
        {
            _Containers.Add(new LblEventContainer(txnId, tradingPartner, container, shipmentId, storeNumber, dcNumber, itemNumber));
        }

        public void ClearContainers()
        {
            _Containers.Clear();
        }

        protected override void ArgsToXml(XmlTextWriter writer)
        {
            // Distinct drops repeated IDs, so entries (5,A), (5,B), (7) write Txn 5 and Txn 7 once
            // each. The query is deferred and only runs when the list case enumerates it.
            IEnumerable<int> selectedTxnIDs = (from txns in _Containers select txns.TxnID).Distinct();

            // Interface values other than these two cases write nothing to the writer.
            switch (_sdkInterface)
            {
                case EnumSdkServices.SdkInterfaces.LabelList:
                    writer.WriteStartElement("Report");
                    
                    writer.WriteElementString("FolderID", this.FolderID.ToString());

                    writer.WriteStartElement("Transactions");

                    foreach (int i in selectedTxnIDs)
                    {
                        writer.WriteStartElement("Txn");
                        writer.WriteAttributeString("TxnID", i.ToString());
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    break;

                case EnumSdkServices.SdkInterfaces.LabelPrint:
                    writer.WriteStartElement("Report");
                    
                    writer.WriteElementString("FolderID", this.FolderID.ToString());
                    
                    writer.WriteElementString("UsePreviousShipFrom", this.UsePreviousShipFrom.ToString());
                    
                    writer.WriteElementString("AddressID", this.AddressID.ToString());

                    writer.WriteStartElement("Transactions");

                    // Each entry is compared only with the one before it, so equal IDs must be
                    // adjacent to share a Txn: IDs 5,5,7 give two Txn elements, but 5,7,5 give
                    // three. Starting at -1 lets the first entry open a Txn whenever its ID
                    // differs from -1.
                    int previousTxnID = -1;

                    bool isStarted = false;

                    for (int count = 0; count < _Containers.Count; count++)
                    {
                        if (_Containers[count].TxnID != previousTxnID)
                        {
                            // Closes the previous ContainerCodes and Txn pair before the next one
                            // opens; isStarted stops this from closing elements that were never
                            // opened.
                            if (isStarted) { writer.WriteEndElement(); writer.WriteEndElement(); }

                            writer.WriteStartElement("Txn");
                            
                            writer.WriteAttributeString("TxnID", _Containers[count].TxnID.ToString());
                            
                            writer.WriteStartElement("ContainerCodes");

                            isStarted = true;
                        }
                        
                        // Null or empty codes are skipped, so an entry from AddTransaction adds no
                        // ContainerCode child.
                        if(!string.IsNullOrEmpty(_Containers[count].ContainerCode))
                        {
                            writer.WriteElementString("ContainerCode", _Containers[count].ContainerCode);
                        }
                        
                        previousTxnID = _Containers[count].TxnID;
                    }

                    // Closes the last open pair. With an empty list nothing was opened, and the
                    // output holds an empty Transactions element.
                    if (isStarted) { writer.WriteEndElement(); writer.WriteEndElement(); }

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    break;
            }
        }
    }
}
