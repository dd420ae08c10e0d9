namespace Obdalia.Int.Platform.BSPMas90200 {
    using System.ComponentModel;

    /// <summary>
    /// One inventory item as the AutoPack item maintenance grid shows it: its pack quantity
    /// (UDF_TC_PACK_QTY) and ship weight are the two values the grid edits.
    /// </summary>
    public class tcItem : INotifyPropertyChanged {
        private const string STATUS_ACTIVE = "Active";
        private const string STATUS_INACTIVE = "Inactive";

        private int iPackQuantity;
        private string sShipWeight;
        private bool bInactiveItem;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The item's position in the catalog; an item and its backup share it.
        /// </summary>
        public int Key { get; set; }

        public string ItemCode { get; set; }

        public string ItemCodeDesc { get; set; }

        public string StandardUnitOfMeasure { get; set; }

        /// <summary>
        /// Setting a different value marks the item Modified, so it is written back on Accept.
        /// </summary>
        public int PackQuantity {
            get { return iPackQuantity; }
            set {
                if (iPackQuantity != value) {
                    iPackQuantity = value;
                    Modified = true;
                    OnPropertyChanged("PackQuantity");
                }
            }
        }

        /// <summary>
        /// The weight as the item record holds it (text); a different value marks the item
        /// Modified.
        /// </summary>
        public string ShipWeight {
            get { return sShipWeight; }
            set {
                if (sShipWeight != value) {
                    sShipWeight = value;
                    Modified = true;
                    OnPropertyChanged("ShipWeight");
                }
            }
        }

        public bool InactiveItem {
            get { return bInactiveItem; }
            set {
                bInactiveItem = value;
                OnPropertyChanged("Status");
            }
        }

        public bool Modified { get; set; }

        /// <summary>
        /// The grid's status column: Inactive for an inactive item, else Active.
        /// </summary>
        public string Status {
            get { return bInactiveItem ? STATUS_INACTIVE : STATUS_ACTIVE; }
        }

        private void OnPropertyChanged(string sPropertyName) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(sPropertyName));
        }
    }
}
