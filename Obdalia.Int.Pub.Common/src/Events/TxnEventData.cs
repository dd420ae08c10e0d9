using System;
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common.Events
{
    /// <summary>
    /// One transaction a TxnEventArgs request acts on. FolderID and PartnerConfigID are null when
    /// the request's own FolderID / partner applies.
    /// </summary>
    [DataContract]
    public class TxnEventTransaction
    {
        public TxnEventTransaction(int txnID)
            : this(txnID, null, null, null, null, null)
        {
        }

        public TxnEventTransaction(int txnID, int bspCompanyID)
            : this(txnID, null, null, null, bspCompanyID, null)
        {
        }

        public TxnEventTransaction(int txnID, int? folderID, int? partnerConfigID)
            : this(txnID, folderID, partnerConfigID, null, null, null)
        {
        }

        public TxnEventTransaction(int txnID, int? folderID, int? partnerConfigID, string txnNumber, int? bspCompanyID, int? bspFormatID)
        {
            TxnID = txnID;
            FolderID = folderID;
            PartnerConfigID = partnerConfigID;
            TxnNumber = txnNumber;
            BspCompanyID = bspCompanyID;
            BspFormatID = bspFormatID;
        }

        [DataMember]
        public int TxnID { get; set; }

        [DataMember]
        public int? FolderID { get; set; }

        [DataMember]
        public int? PartnerConfigID { get; set; }

        [DataMember]
        public string TxnNumber { get; set; }

        [DataMember]
        public int? BspCompanyID { get; set; }

        [DataMember]
        public int? BspFormatID { get; set; }
    }

    /// <summary>
    /// One file to import for a company: its name, optional content and flat-file id, and the
    /// name of the file it came from.
    /// </summary>
    [DataContract]
    public class TxnEventImportData
    {
        public TxnEventImportData(int bspCompanyID, string fileName, string data, Guid? fileID, string sourceFileName)
        {
            BspCompanyID = bspCompanyID;
            FileName = fileName;
            Data = data;
            FileID = fileID;
            SourceFileName = sourceFileName;
        }

        [DataMember]
        public int BspCompanyID { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string Data { get; set; }

        [DataMember]
        public Guid? FileID { get; set; }

        [DataMember]
        public string SourceFileName { get; set; }
    }

    /// <summary>
    /// One status message (an XML fragment) for the file with the given guid.
    /// </summary>
    [DataContract]
    public class TxnEventStatusData
    {
        public TxnEventStatusData(string guid, string message)
        {
            Guid = guid;
            Message = message;
        }

        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string Message { get; set; }
    }

    /// <summary>
    /// The shipping export default of a company: format and export path.
    /// </summary>
    [DataContract]
    public class TxnEventShippingData
    {
        public TxnEventShippingData(int bspCompanyID, int bspFormatID, string exportPath)
        {
            BSPCompanyID = bspCompanyID;
            BSPFormatID = bspFormatID;
            ExportPath = exportPath;
        }

        [DataMember]
        public int BSPCompanyID { get; set; }

        [DataMember]
        public int BSPFormatID { get; set; }

        [DataMember]
        public string ExportPath { get; set; }
    }

    /// <summary>
    /// The framework configuration (an XML fragment) of a partner for one format.
    /// </summary>
    [DataContract]
    public class TxnPartnerFrameworkConfigData
    {
        public TxnPartnerFrameworkConfigData(int partnerConfigID, int bspFormatID, int formatConfigID, string partnerFrameworkConfigData)
        {
            PartnerConfigID = partnerConfigID;
            BSPFormatID = bspFormatID;
            FormatConfigID = formatConfigID;
            PartnerFrameworkConfigData = partnerFrameworkConfigData;
        }

        [DataMember]
        public int PartnerConfigID { get; set; }

        [DataMember]
        public int BSPFormatID { get; set; }

        [DataMember]
        public int FormatConfigID { get; set; }

        [DataMember]
        public string PartnerFrameworkConfigData { get; set; }
    }

    /// <summary>
    /// The report to use for a partner's transactions.
    /// </summary>
    [DataContract]
    public class TxnEventReportingData
    {
        public TxnEventReportingData(int partnerConfigID, string reportName)
        {
            PartnerConfigID = partnerConfigID;
            ReportName = reportName;
        }

        [DataMember]
        public int PartnerConfigID { get; set; }

        [DataMember]
        public string ReportName { get; set; }
    }

    /// <summary>
    /// Element type of TxnEventArgs.AutoTurnaroundDocs: an automatic turnaround document setting.
    /// </summary>
    [DataContract]
    public class AutoTurnaroundDocSetting
    {
    }

    /// <summary>
    /// Element type of TxnEventArgs.P2PAutoTurnaroundDocs: an automatic partner-to-partner
    /// turnaround document setting.
    /// </summary>
    [DataContract]
    public class P2PAutoTurnaroundDocSetting
    {
    }
}
