/*
 * Carries one suspected-duplicate row. It has fourteen private fields, each exposed as a
 * DataMember property and written by ToXml. Each setter passes the field by reference, the value
 * and a name string to the base class's UpdateField. ToXml passes the same fields and names to the
 * base class's typed overloads, reading the fields rather than the properties. Compared with
 * droReportingDocuments, it adds FileCtrlNum and lacks CreationMethod, SendDate and
 * AcknowledgedDate, so a row of one type does not map one to one onto the other.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml;


namespace Obdalia.Int.Pub.Common.DataObjects.dsoReportingData
{
    /// <summary>
    /// One transaction flagged as a suspected duplicate. It carries FileCtrlNum in addition to
    /// TxnCtrlNum. Each data member takes its property's name, so renaming a property changes the
    /// service contract, and without an Order members travel alphabetically.
    /// </summary>
    [DataContract]
    public class droReportingDuplicates : droBaseDataRow
    {
        #region Private members

        /// <summary>
        /// These initializers do not run on deserialization. Strings missing from the message are
        /// null rather than empty, and TransactionAmount and CreationDate stay null.
        /// </summary>
        private int _TxnID = 0;
        private string _DocNum = string.Empty;
        private string _AltDocNum = string.Empty;
        private string _IntegratedDocNum = string.Empty;
        private decimal? _TransactionAmount = null;
        private string _CurrencyCode = string.Empty;
        /// <summary>
        /// A string control number kept separate from _TxnCtrlNum. It has the same empty-string
        /// default and is passed to UpdateField and ToXml under the name FileCtrlNum.
        /// </summary>
        private string _FileCtrlNum = string.Empty;
        private string _TxnCtrlNum = string.Empty;
        private string _TxnType = string.Empty;
        private string _EdiDocNumber = string.Empty;
        private string _EdiDocName = string.Empty;
        /// <summary>
        /// A plain bool, so when the member is missing after deserialization it reads false, the
        /// type default, rather than any unset state.
        /// </summary>
        private bool _Direction = false;
        /// <summary>
        /// Nullable, so an unknown creation date stays null instead of DateTime.MinValue. ToXml
        /// passes it as DateTime?, which selects the nullable-date base overload.
        /// </summary>
        private DateTime? _CreationDate = null;
        private string _CreationUser = string.Empty;

        #endregion

        #region Properties
        /// <summary>
        /// The name strings given to UpdateField here match each property's name and its ToXml
        /// call. If one of them drifted, the same field would carry two different names.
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
        [DataMember]
        public string CurrencyCode { get { return _CurrencyCode; } set { UpdateField(ref _CurrencyCode, value, "CurrencyCode"); } }
        [DataMember]
        public string FileCtrlNum { get { return _FileCtrlNum; } set { UpdateField(ref _FileCtrlNum, value, "FileCtrlNum"); } }
        [DataMember]
        public string TxnCtrlNum { get { return _TxnCtrlNum; } set { UpdateField(ref _TxnCtrlNum, value, "TxnCtrlNum"); } }
        [DataMember]
        public string TxnType { get { return _TxnType; } set { UpdateField(ref _TxnType, value, "TxnType"); } }
        [DataMember]
        public string EdiDocNumber { get { return _EdiDocNumber; } set { UpdateField(ref _EdiDocNumber, value, "EdiDocNumber"); } }
        [DataMember]
        public string EdiDocName { get { return _EdiDocName; } set { UpdateField(ref _EdiDocName, value, "EdiDocName"); } }
        /// <summary>
        /// As with the Direction setter in droReportingDocuments, only this setter passes a
        /// trailing null. Removing it would make the call bind like the three-argument setters.
        /// </summary>
        [DataMember]
        public bool Direction { get { return _Direction; } set { UpdateField(ref _Direction, value, "Direction", null); } }
        [DataMember]
        public DateTime? CreationDate { get { return _CreationDate; } set { UpdateField(ref _CreationDate, value, "CreationDate"); } }
        [DataMember]
        public string CreationUser { get { return _CreationUser; } set { UpdateField(ref _CreationUser, value, "CreationUser"); } }
        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the fields in this fixed order. FileCtrlNum sits between TransactionAmount and
        /// TxnCtrlNum, and CurrencyCode is last. Reordering the calls changes the element sequence
        /// that readers see.
        /// </summary>
        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            // All fourteen calls receive WriteAsAttributes unchanged, and each field's
            // compile-time type picks the base overload. For example, _TxnID binds an int overload
            // while _TransactionAmount binds a decimal? one.
            ToXml(output, WriteAsAttributes, _TxnID, "TxnID", "o");
            ToXml(output, WriteAsAttributes, _DocNum, "DocNum", "o");
            ToXml(output, WriteAsAttributes, _AltDocNum, "AltDocNum", "o");
            ToXml(output, WriteAsAttributes, _IntegratedDocNum, "IntegratedDocNum", "o");
            ToXml(output, WriteAsAttributes, _TransactionAmount, "TransactionAmount", "o");
            ToXml(output, WriteAsAttributes, _FileCtrlNum, "FileCtrlNum", "o");
            ToXml(output, WriteAsAttributes, _TxnCtrlNum, "TxnCtrlNum", "o");
            ToXml(output, WriteAsAttributes, _TxnType, "TxnType", "o");
            ToXml(output, WriteAsAttributes, _EdiDocNumber, "EdiDocNumber", "o");
            ToXml(output, WriteAsAttributes, _EdiDocName, "EdiDocName", "o");
            ToXml(output, WriteAsAttributes, _Direction, "Direction", "o");
            ToXml(output, WriteAsAttributes, _CreationDate, "CreationDate", "o");
            ToXml(output, WriteAsAttributes, _CreationUser, "CreationUser", "o");
            ToXml(output, WriteAsAttributes, _CurrencyCode, "CurrencyCode", "o");
        }

        #endregion
    }
}
