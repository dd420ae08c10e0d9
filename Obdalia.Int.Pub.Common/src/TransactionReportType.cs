/*
 * Data-contract enum of transaction report kinds, from summary and detail to duplicate and
 * acknowledgment checks.
 */
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common
{
    [DataContract]
    public enum TransactionReportType
    {
        [EnumMember]
        Summary,
        [EnumMember]
        DuplicateOrders,
        [EnumMember]
        DuplicateControlNumbers,
        [EnumMember]
        UnacknowledgedTransactions,
        [EnumMember]
        RelatedDocuments,
        [EnumMember]
        Detail,
        /// <summary>
        /// Members serialize by name, so renaming this one changes its wire value.
        /// </summary>
        [EnumMember]
        RejectedAcknowledgment

    }
}
