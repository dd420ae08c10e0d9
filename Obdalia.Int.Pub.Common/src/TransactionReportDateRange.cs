using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common
{
    /// <summary>
    /// The dates a report covers. With Custom the report's start and end dates apply. Members are
    /// numbered by declaration order; append new ones at the end only.
    /// </summary>
    [DataContract]
    public enum TransactionReportDateRange
    {
        [EnumMember]
        ThisMonth,
        [EnumMember]
        ThisYear,
        [EnumMember]
        ThisWeek,
        [EnumMember]
        Custom
    }
}
