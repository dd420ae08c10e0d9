/*
 * Data-contract enum picking which report fields to include: count, amount, or both.
 */
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common
{
    [DataContract]
    public enum TransactionReportFieldGroup
    {
        [EnumMember]
        TotalCount,
        [EnumMember]
        TotalAmount,
        [EnumMember]
        All
    }
}
