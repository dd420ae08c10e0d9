/*
 * Data-contract enum of report presentation styles: a plain list or three chart kinds.
 */
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common
{
    [DataContract]
    public enum TransactionReportFormat
    {
        [EnumMember]
        List,
        [EnumMember]
        PieChart,
        [EnumMember]
        BarChart, 
        [EnumMember]
        LineGraph
    }
}
