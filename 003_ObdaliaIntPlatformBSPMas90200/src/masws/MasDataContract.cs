namespace Obdalia.Int.Platform.BSPMas90200.masws {
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Base of the Sage 100 web service data contracts: change notification for bound screens and
    /// the extension data that keeps members this client does not know when a contract round-trips.
    /// </summary>
    [System.SerializableAttribute()]
    [DataContract(Name="MasDataContract", Namespace="http://mas90.sage.com/ws")]
    public abstract class MasDataContract : IExtensibleDataObject, INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private ExtensionDataObject extensionDataField;

        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        public ExtensionDataObject ExtensionData {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
