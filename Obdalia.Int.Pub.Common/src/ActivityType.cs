using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common
{
    /// <summary>
    /// The activities logged against a transaction, as read by the history and report queries.
    /// Requests carry them as numbers, so members keep their declaration order; append new ones at
    /// the end only.
    /// </summary>
    [DataContract]
    public enum ActivityType
    {
        [EnumMember]
        TransactionCreated,
        [EnumMember]
        TransactionCopied,
        [EnumMember]
        TransactionReceived,
        [EnumMember]
        TransactionImported,
        [EnumMember]
        TransactionTurnaround,
        [EnumMember]
        PartnerToPartnerTurnaround,
        [EnumMember]
        TransactionAcknowledgedOutbound,
        [EnumMember]
        TransactionModified,
        [EnumMember]
        TransactionExported,
        [EnumMember]
        TransactionExportedToShipping,
        [EnumMember]
        TransactionImportedFromShipping,
        [EnumMember]
        TransactionPrinted,
        [EnumMember]
        PackingListPrinted,
        [EnumMember]
        LabelsPrinted,
        [EnumMember]
        TransactionSent,
        [EnumMember]
        TransactionAcknowledgedInbound
    }
}
