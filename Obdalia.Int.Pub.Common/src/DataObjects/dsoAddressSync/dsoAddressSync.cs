using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common.DataObjects.dsoAddressSync
{
    /// <summary>
    /// The data set of an address synchronization, known to the service through
    /// AddressSyncEventArgs. The addresses themselves travel in the event's parameters, so the set
    /// registers no tables.
    /// </summary>
    [DataContract]
    public class dsoAddressSync : dsoBaseDataSet
    {
        public dsoAddressSync() : base()
        {
            Name = "dsAddressSync";
        }
    }
}
