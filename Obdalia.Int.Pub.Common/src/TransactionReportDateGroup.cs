using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common
{
    /// <summary>
    /// The period report totals are grouped by. Members are numbered by declaration order; append
    /// new ones at the end only.
    /// </summary>
    [DataContract]
    public enum TransactionReportDateGroup
    {
        [EnumMember]
        Month,
        [EnumMember]
        Year,
        [EnumMember]
        Day,
        [EnumMember]
        Week
    }
}
