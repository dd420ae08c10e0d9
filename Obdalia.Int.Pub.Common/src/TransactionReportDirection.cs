/*
 * Data-contract enum telling whether a transaction report covers incoming or outgoing
 * transactions.
 */
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common
{
    [DataContract]
    public enum TransactionReportDirection
    {
        [EnumMember]
        Incoming,
        [EnumMember]
        Outgoing
    }
}
