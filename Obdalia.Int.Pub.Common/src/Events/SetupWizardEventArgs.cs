/*
 * Carries a setup wizard step change as a serializable event argument: IDs, step details, and
 * three XML fragments for checklist rows that were modified, deleted or added. Each fragment lives
 * in one XNode field, reached three ways: an XNode data member, a string data member that only
 * accepts input, and an XmlNode view that is not serialized and converts through extension
 * methods. Two data members write the same field, so when both arrive with content, the one
 * applied later wins. ArgsToXml ignores nearly all of this state and writes only the wizard
 * definition ID.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Obdalia.Int.Pub.Common.Events
{
    /// <summary>
    /// Summary description for SetupWizardEventArgs
    /// </summary>
    [DataContract]
    [ServiceKnownType(typeof(EnumPublic.SetupWizardEvent))]
    public class SetupWizardEventArgs : BaseEventArgs
    {
        /// <summary>
        /// These identity and ID fields hold plain values with no checks. When unset, the ints stay
        /// 0 and the Guids stay Guid.Empty.
        /// </summary>
        private Guid _WizardDefinitionID;

        private Guid _WizardStepID;

        private int _iBspCompanyID;

        private int _iCustProfileID;

        private int _iPartnerConfigID;

        private int _iPlugInConfigID;

        private bool _bRequired;

        private bool _bCompleted;

        private string _sUserName;

        private DateTime _dtDateModified;

        private bool _bAllPlugIns;

        private int _iBspPlugInID;

        private int _iPartnerID;

        private string _sBusinessSystemName;

        private string _sStepName;

        private int _iStepIndex;

        private XNode _ModifiedChecklistRows;

        private XNode _DeletedChecklistRows;

        private XNode _AddedChecklistRows;

        [DataMember]
        public Guid WizardDefinitionID
        {
            get { return _WizardDefinitionID; }
            set { _WizardDefinitionID = value; }
        }

        [DataMember]
        public Guid WizardStepID
        {
            get { return _WizardStepID; }
            set { _WizardStepID = value; }
        }

        [DataMember]
        public int BspCompanyID
        {
            get { return _iBspCompanyID; }
            set { _iBspCompanyID = value; }
        }

        [DataMember]
        public int CustProfileID
        {
            get { return _iCustProfileID; }
            set { _iCustProfileID = value; }
        }

        [DataMember]
        public int PartnerConfigID
        {
            get { return _iPartnerConfigID; }
            set { _iPartnerConfigID = value; }
        }

        [DataMember]
        public int PlugInConfigID
        {
            get { return _iPlugInConfigID; }
            set { _iPlugInConfigID = value; }
        }

        [DataMember]
        public string UserName
        {
            get { return _sUserName; }
            set { _sUserName = value; }
        }


        [DataMember]
        public bool Required
        {
            get { return _bRequired; }
            set { _bRequired = value; }
        }

        [DataMember]
        public bool Completed
        {
            get { return _bCompleted; }
            set { _bCompleted = value; }
        }

        [DataMember]
        public DateTime DateModified
        {
            get { return _dtDateModified; }
            set { _dtDateModified = value; }
        }

        [DataMember]
        public bool AllPlugIns
        {
            get { return _bAllPlugIns; }
            set { _bAllPlugIns = value; }
        }

        [DataMember]
        public int BspPlugInID
        {
            get { return _iBspPlugInID; }
            set { _iBspPlugInID = value; }
        }

        [DataMember]
        public int PartnerID
        {
            get { return _iPartnerID; }
            set { _iPartnerID = value; }
        }

        [DataMember]
        public string BusinessSystemName
        {
            get { return _sBusinessSystemName; }
            set { _sBusinessSystemName = value; }
        }

        [DataMember]
        public string StepName
        {
            get { return _sStepName; }
            set { _sStepName = value; }
        }

        [DataMember]
        public int StepIndex
        {
            get { return _iStepIndex; }
            set { _iStepIndex = value; }
        }

        /// <summary>
        /// Serialized directly as an XNode. It shares its field with the string and XmlNode members
        /// below, so setting any one of them changes what the others return.
        /// </summary>
        [DataMember]
        public XNode ModifiedChecklistRowsAsXNode
        {
            get { return _ModifiedChecklistRows; }
            set { _ModifiedChecklistRows = value; }
        }

        /// <summary>
        /// Input-only path: the getter always returns null. With EmitDefaultValue false, this
        /// member is left out when serializing, so the fragment goes out only through the XNode
        /// member.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string ModifiedChecklistRowsAsXMLString
        {
            get
            {
                return null;
            }
            set
            {
                // Null or empty input leaves the current fragment unchanged, so a missing or blank
                // string cannot wipe a value already set through the XNode member. Non-empty text
                // is passed to TcXmlExtensions.GetXNode and replaces the field.
                if (!string.IsNullOrEmpty(value))
                {
                    _ModifiedChecklistRows = TcXmlExtensions.GetXNode(value);
                }
            }
        }

        [DataMember]
        public XNode DeletedChecklistRowsAsXNode
        {
            get { return _DeletedChecklistRows; }
            set { _DeletedChecklistRows = value; }
        }

        /// <summary>
        /// This member lacks the EmitDefaultValue false that the Modified and Added string members
        /// have, so serialization still writes it, with a null value.
        /// </summary>
        [DataMember]
        public string DeletedChecklistRowsAsXMLString
        {
            get
            {
                return null;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _DeletedChecklistRows = TcXmlExtensions.GetXNode(value);
                }
            }
        }

        [DataMember]
        public XNode AddedCheckListRowsAsXNode
        {
            get { return _AddedChecklistRows; }
            set { _AddedChecklistRows = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public string AddedChecklistRowsAsXMLString
        {
            get
            {
                return null;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _AddedChecklistRows = TcXmlExtensions.GetXNode(value);
                }
            }
        }

        /// <summary>
        /// Not a data member, so it only serves callers that work with System.Xml types. Get
        /// returns GetXmlNode of the stored XNode, and set stores GetXNode of the given node.
        /// </summary>
        public System.Xml.XmlNode ModifiedChecklistRows
        {
            get { return _ModifiedChecklistRows.GetXmlNode(); }
            set { _ModifiedChecklistRows = value.GetXNode(); }
        }

        public System.Xml.XmlNode DeletedChecklistRows
        {
            get { return _DeletedChecklistRows.GetXmlNode(); }
            set { _DeletedChecklistRows = value.GetXNode(); }
        }

        /// <summary>
        /// This is the same conversion pair for the added rows, under the name AddedchecklistRows
        /// as it stands.
        /// </summary>
        public System.Xml.XmlNode AddedchecklistRows
        {
            get { return _AddedChecklistRows.GetXmlNode(); }
            set { _AddedChecklistRows = value.GetXNode(); }
        }

        protected override void ArgsToXml(XmlTextWriter writer)
        {
            // Only the definition ID reaches the event XML. Every other field, including the
            // checklist fragments, travels only through the data contract.
            writer.WriteStartElement("SetupWizard");
            
            // The element name is WizardDefintionID as written, and Guid.ToString gives the
            // hyphenated 36-character form in 8-4-4-4-12 hex digit groups.
            writer.WriteElementString("WizardDefintionID", this.WizardDefinitionID.ToString());
            
            writer.WriteEndElement();
        }

    }
}
