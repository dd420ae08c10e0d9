/*
 * Data-contract enum of report output kinds: a report, PDF, or XLS.
 */
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common
{
    [DataContract]
    public enum TransactionReportOutput
    {
        [EnumMember]
        Report,
        [EnumMember]
        PDF,
        [EnumMember]
        XLS
    }
}
