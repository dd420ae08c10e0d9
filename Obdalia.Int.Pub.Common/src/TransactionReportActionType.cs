using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common
{
    /// <summary>
    /// Which transactions a report counts: all, the pending ones or those in error. Members are
    /// numbered by declaration order; append new ones at the end only.
    /// </summary>
    [DataContract]
    public enum TransactionReportActionType
    {
        [EnumMember]
        All,
        [EnumMember]
        Pending,
        [EnumMember]
        Error
    }
}
