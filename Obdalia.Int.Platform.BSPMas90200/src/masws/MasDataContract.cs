/*
 * Shared base of the service data contracts, which raises INotifyPropertyChanged events for them.
 */
namespace Obdalia.Int.Platform.BSPMas90200.masws {
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Base of the Sage 100 web service data contracts: change notification for bound screens.
    /// </summary>
    [System.SerializableAttribute()]
    [DataContract(Name="MasDataContract", Namespace="http://mas90.sage.com/ws")]
    public abstract class MasDataContract : INotifyPropertyChanged {

        [field: System.NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            // The handler is read into a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
