/*
 * Carries one document row for reporting. It has sixteen private fields, and each is exposed as a
 * DataMember property and written by ToXml. Every setter hands the field by reference, the new
 * value and a name string to the base class's UpdateField. ToXml passes the same fields and the
 * same names to the base class's typed ToXml overloads, and it reads the private fields directly
 * rather than the properties. Adding a value therefore takes three matching edits: the field, the
 * property with its name string, and a ToXml call using that same string.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml;


namespace Obdalia.Int.Pub.Common.DataObjects.dsoReportingData
{
    /// <summary>
    /// One sent or received document together with its creation, send and acknowledgment dates.
    /// Each data member takes its property's name, so renaming a property changes the service
    /// contract. Without an Order, members travel alphabetically.
    /// </summary>
    [DataContract]
    public class droReportingDocuments : droBaseDataRow
    {
        #region Private members

        /// <summary>
        /// The serializer does not run these initializers when it deserializes. Absent strings
        /// arrive as null rather than empty, and absent dates and amounts stay null.
        /// </summary>
        private int _TxnID = 0;
        private string _DocNum = string.Empty;
        private string _AltDocNum = string.Empty;
        private string _IntegratedDocNum = string.Empty;
        /// <summary>
        /// Nullable so that an unknown amount stays distinct from 0m. ToXml receives it as
        /// decimal?, which selects the nullable-decimal base overload, so any null handling happens
        /// there.
        /// </summary>
        private decimal? _TransactionAmount = null;
        private string _CurrencyCode = string.Empty;
        private string _TxnCtrlNum = string.Empty;
        private string _TxnType = string.Empty;
        private string _EdiDocNumber = string.Empty;
        private string _EdiDocName = string.Empty;
        /// <summary>
        /// A plain bool has no unset state. It is false from the initializer and from the type
        /// default alike, so a deserialized row that lacks this member also reads false.
        /// </summary>
        private bool _Direction = false;
        /// <summary>
        /// _CreationDate, _SendDate and _AcknowledgedDate are independent of each other, and
        /// nothing here requires one to be set before another or checks their order.
        /// </summary>
        private DateTime? _CreationDate = null;
        private string _CreationUser = string.Empty;
        private string _CreationMethod = string.Empty;
        /// <summary>
        /// Null means the date is not set.
        /// </summary>
        private DateTime? _SendDate = null;
        private DateTime? _AcknowledgedDate = null;

        #endregion

        #region Properties
        /// <summary>
        /// Each name string handed to UpdateField matches its property name and the name in the
        /// matching ToXml call. A typo in one of them would make the name given to UpdateField and
        /// the name written to XML disagree for the same field.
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
        public string TxnCtrlNum { get { return _TxnCtrlNum; } set { UpdateField(ref _TxnCtrlNum, value, "TxnCtrlNum"); } }
        [DataMember]
        public string TxnType { get { return _TxnType; } set { UpdateField(ref _TxnType, value, "TxnType"); } }
        [DataMember]
        public string EdiDocNumber { get { return _EdiDocNumber; } set { UpdateField(ref _EdiDocNumber, value, "EdiDocNumber"); } }
        [DataMember]
        public string EdiDocName { get { return _EdiDocName; } set { UpdateField(ref _EdiDocName, value, "EdiDocName"); } }
        /// <summary>
        /// Only this setter passes a fourth argument, null. Dropping it would bind the call the
        /// same way the other setters bind, so check the base signature before removing it.
        /// </summary>
        [DataMember]
        public bool Direction { get { return _Direction; } set { UpdateField(ref _Direction, value, "Direction", null); } }
        [DataMember]
        public DateTime? CreationDate { get { return _CreationDate; } set { UpdateField(ref _CreationDate, value, "CreationDate"); } }
        [DataMember]
        public string CreationUser { get { return _CreationUser; } set { UpdateField(ref _CreationUser, value, "CreationUser"); } }
        [DataMember]
        public string CreationMethod { get { return _CreationMethod; } set { UpdateField(ref _CreationMethod, value, "CreationMethod"); } }
        [DataMember]
        public DateTime? SendDate { get { return _SendDate; } set { UpdateField(ref _SendDate, value, "SendDate"); } }
        [DataMember]
        public DateTime? AcknowledgedDate { get { return _AcknowledgedDate; } set { UpdateField(ref _AcknowledgedDate, value, "AcknowledgedDate"); } }
        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the fields in this fixed order, and reordering the calls changes the element
        /// sequence. CurrencyCode is written after CreationUser rather than beside TransactionAmount.
        /// </summary>
        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            // All sixteen calls receive the same WriteAsAttributes value unchanged. The
            // compile-time type of each field (int, string, decimal?, bool or DateTime?) decides
            // which base ToXml overload runs, so changing a field's type changes how that field is
            // written.
            ToXml(output, WriteAsAttributes, _TxnID, "TxnID", "o");
            ToXml(output, WriteAsAttributes, _DocNum, "DocNum", "o");
            ToXml(output, WriteAsAttributes, _AltDocNum, "AltDocNum", "o");
            ToXml(output, WriteAsAttributes, _IntegratedDocNum, "IntegratedDocNum", "o");
            ToXml(output, WriteAsAttributes, _TransactionAmount, "TransactionAmount", "o");
            ToXml(output, WriteAsAttributes, _TxnCtrlNum, "TxnCtrlNum", "o");
            ToXml(output, WriteAsAttributes, _TxnType, "TxnType", "o");
            ToXml(output, WriteAsAttributes, _EdiDocNumber, "EdiDocNumber", "o");
            ToXml(output, WriteAsAttributes, _EdiDocName, "EdiDocName", "o");
            ToXml(output, WriteAsAttributes, _Direction, "Direction", "o");
            ToXml(output, WriteAsAttributes, _CreationDate, "CreationDate", "o");
            ToXml(output, WriteAsAttributes, _CreationUser, "CreationUser", "o");
            ToXml(output, WriteAsAttributes, _CurrencyCode, "CurrencyCode", "o");
            ToXml(output, WriteAsAttributes, _CreationMethod, "CreationMethod", "o");
            ToXml(output, WriteAsAttributes, _SendDate, "SendDate", "o");
            ToXml(output, WriteAsAttributes, _AcknowledgedDate, "AcknowledgedDate", "o");
        }

        #endregion
    }
}
