/*
 * Holds one reporting header record as a serializable data row. Each public property reads its
 * private field directly and sends every assignment through the base class's UpdateField together
 * with a name string. The ToXml override walks the same fields in a fixed sequence and hands each
 * value, a name and the same flag to the base class's per-value ToXml overload. The written XML
 * layout therefore follows that sequence, not the declaration order.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml;


namespace Obdalia.Int.Pub.Common.DataObjects.dsoReportingData
{
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized, so every field here
    /// travels through its property and the private fields are excluded.
    /// </summary>
    [DataContract]
    public class droReportingHeader : droBaseDataRow
    {
        #region Private members

        /// <summary>
        /// These starting values describe an untouched row: the ID and all counters begin at zero
        /// and the strings begin empty, so before any assignment only TransactionAmount and
        /// CreationDate hold null.
        /// </summary>
        private int _TxnID = 0;
        private string _DocNum = string.Empty;
        private string _AltDocNum = string.Empty;
        private string _IntegratedDocNum = string.Empty;
        private decimal? _TransactionAmount = null;
        private string _TxnCtrlNum = string.Empty;
        private string _TxnType = string.Empty;
        private string _EdiDocNumber = string.Empty;
        private string _EdiDocName = string.Empty;
        private bool _Direction = false;
        private DateTime?  _CreationDate = null;
        private string _CreationUser = string.Empty;
        /// <summary>
        /// The status counters are plain integers, and nothing in this class limits their range or
        /// checks the values assigned to them.
        /// </summary>
        private int _StatPrinted = 0;
        private int _StatLabelsPrinted = 0;
        private int _StatPackingListPrinted = 0;
        private int _StatSent = 0;
        private int _StatAcknowledged = 0;
        private int _StatExportedToShipping = 0;
        private int _StatImportedFromShipping = 0;
        private int _StatExported = 0;
        private int _StatFulfilled = 0;
        private string _StoreNum = "";
        private int _LogType = 0;
        private string _Description = "";
        private string _CurrencyCode = "";
        #endregion

        #region Properties
        /// <summary>
        /// Each setter passes its backing field by reference to UpdateField along with a name
        /// string. The base class receives that string, not the property name, so renaming a
        /// property leaves it unchanged and the compiler cannot catch a mistyped one.
        /// </summary>
        [DataMember]
        public int TxnID { get { return _TxnID; } set { UpdateField(ref _TxnID, value, "TxnID"); } }
        [DataMember]
        public string DocNum { get { return _DocNum; } set { UpdateField(ref _DocNum, value, "DocNum"); } }
        [DataMember]
        public string AltDocNum { get { return _AltDocNum; } set { UpdateField(ref _AltDocNum, value, "AltDocNum"); } }
        [DataMember]
        public string IntegratedDocNum { get { return _IntegratedDocNum; } set { UpdateField(ref _IntegratedDocNum, value, "IntegratedDocNum"); } }
        [DataMember]
        public decimal? TransactionAmount { get { return _TransactionAmount; } set { UpdateField(ref _TransactionAmount, value, "TransactionAmount"); } }
        /// <summary>
        /// CurrencyCode is declared next to TransactionAmount, but ToXml writes it last, after
        /// Description.
        /// </summary>
        [DataMember]
        public string CurrencyCode { get { return _CurrencyCode; } set { UpdateField(ref _CurrencyCode, value, "CurrencyCode"); } }
        [DataMember]
        public string TxnCtrlNum { get { return _TxnCtrlNum; } set { UpdateField(ref _TxnCtrlNum, value, "TxnCtrlNum"); } }
        [DataMember]
        public string TxnType { get { return _TxnType; } set { UpdateField(ref _TxnType, value, "TxnType"); } }
        [DataMember]
        public string EdiDocNumber { get { return _EdiDocNumber; } set { UpdateField(ref _EdiDocNumber, value, "EdiDocNumber"); } }
        [DataMember]
        public string EdiDocName { get { return _EdiDocName; } set { UpdateField(ref _EdiDocName, value, "EdiDocName"); } }
        /// <summary>
        /// Unlike every other setter here, Direction uses the UpdateField overload with a fourth
        /// argument, passed as null.
        /// </summary>
        [DataMember]
        public bool Direction { get { return _Direction; } set { UpdateField(ref _Direction, value, "Direction", null); } }
        [DataMember]
        public DateTime? CreationDate { get { return _CreationDate; } set { UpdateField(ref _CreationDate, value, "CreationDate"); } }
        [DataMember]
        public string CreationUser { get { return _CreationUser; } set { UpdateField(ref _CreationUser, value, "CreationUser"); } }
        [DataMember]
        public int StatPrinted { get { return _StatPrinted; } set { UpdateField(ref _StatPrinted, value, "StatPrinted"); } }
        [DataMember]
        public int StatLabelsPrinted { get { return _StatLabelsPrinted; } set { UpdateField(ref _StatLabelsPrinted, value, "StatLabelsPrinted"); } }
        [DataMember]
        public int StatPackingListPrinted { get { return _StatPackingListPrinted; } set { UpdateField(ref _StatPackingListPrinted, value, "StatPackingListPrinted"); } }
        [DataMember]
        public int StatSent { get { return _StatSent; } set { UpdateField(ref _StatSent, value, "StatSent"); } }
        [DataMember]
        public int StatAcknowledged { get { return _StatAcknowledged; } set { UpdateField(ref _StatAcknowledged, value, "StatAcknowledged"); } }
        [DataMember]
        public int StatExportedToShipping { get { return _StatExportedToShipping; } set { UpdateField(ref _StatExportedToShipping, value, "StatExportedToShipping"); } }
        [DataMember]
        public int StatImportedFromShipping { get { return _StatImportedFromShipping; } set { UpdateField(ref _StatImportedFromShipping, value, "StatImportedFromShipping"); } }
        [DataMember]
        public int StatExported { get { return _StatExported; } set { UpdateField(ref _StatExported, value, "StatExported"); } }
        /// <summary>
        /// Both the change name given to UpdateField and the name written by ToXml are
        /// StatExportedToPackAndShip rather than StatFulfilled, so code matching on field names
        /// must use that string.
        /// </summary>
        [DataMember]
        public int StatFulfilled { get { return _StatFulfilled; } set { UpdateField(ref _StatFulfilled, value, "StatExportedToPackAndShip"); } }
        [DataMember]
        public string StoreNum { get { return _StoreNum; } set { UpdateField(ref _StoreNum, value, "StoreNum"); } }
        [DataMember]
        public int LogType { get { return _LogType; } set { UpdateField(ref _LogType, value, "LogType"); } }
        [DataMember]
        public string Description { get { return _Description; } set { UpdateField(ref _Description, value, "Description"); } }
        #endregion

        #region Public Methods

        /// <summary>
        /// Each field is written by the base overload with the caller's WriteAsAttributes value
        /// forwarded unchanged, so one flag picks the form for the whole row. No element is opened
        /// or closed here, so the caller owns the surrounding structure.
        /// </summary>
        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            // Every call passes the same "o" argument, so all fields are handled alike by the base
            // overload.
            ToXml(output, WriteAsAttributes, _TxnID, "TxnID", "o");
            ToXml(output, WriteAsAttributes, _DocNum, "DocNum", "o");
            ToXml(output, WriteAsAttributes, _AltDocNum, "AltDocNum", "o");
            ToXml(output, WriteAsAttributes, _IntegratedDocNum, "IntegratedDocNum", "o");
            // TransactionAmount and CreationDate are passed as nullable values; how a null is
            // written is left to the base overload.
            ToXml(output, WriteAsAttributes, _TransactionAmount, "TransactionAmount", "o");
            ToXml(output, WriteAsAttributes, _TxnCtrlNum, "TxnCtrlNum", "o");
            ToXml(output, WriteAsAttributes, _TxnType, "TxnType", "o");
            ToXml(output, WriteAsAttributes, _EdiDocNumber, "EdiDocNumber", "o");
            ToXml(output, WriteAsAttributes, _EdiDocName, "EdiDocName", "o");
            ToXml(output, WriteAsAttributes, _Direction, "Direction", "o");
            ToXml(output, WriteAsAttributes, _CreationDate, "CreationDate", "o");
            ToXml(output, WriteAsAttributes, _CreationUser, "CreationUser", "o");
            ToXml(output, WriteAsAttributes, _StatPrinted, "StatPrinted", "o");
            ToXml(output, WriteAsAttributes, _StatLabelsPrinted, "StatLabelsPrinted", "o");
            ToXml(output, WriteAsAttributes, _StatPackingListPrinted, "StatPackingListPrinted", "o");
            ToXml(output, WriteAsAttributes, _StatSent, "StatSent", "o");
            ToXml(output, WriteAsAttributes, _StatAcknowledged, "StatAcknowledged", "o");
            ToXml(output, WriteAsAttributes, _StatExportedToShipping, "StatExportedToShipping", "o");
            ToXml(output, WriteAsAttributes, _StatImportedFromShipping, "StatImportedFromShipping", "o");
            ToXml(output, WriteAsAttributes, _StatExported, "StatExported", "o");
            // This is the second place that ties StatFulfilled to the StatExportedToPackAndShip
            // name, and it matches the setter.
            ToXml(output, WriteAsAttributes, _StatFulfilled, "StatExportedToPackAndShip", "o");
            ToXml(output, WriteAsAttributes, _StoreNum, "StoreNum", "o");
            ToXml(output, WriteAsAttributes, _LogType, "LogType", "o");
            ToXml(output, WriteAsAttributes, _Description, "Description", "o");
            // A field added to the class appears in the XML only if a call is added to this
            // sequence as well as a property above.
            ToXml(output, WriteAsAttributes, _CurrencyCode, "CurrencyCode", "o");
        }

        #endregion
    }
}
