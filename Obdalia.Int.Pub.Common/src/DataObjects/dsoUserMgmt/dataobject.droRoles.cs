using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Obdalia.Int.Pub.Common.DataObjects.dsoUserMgmt
{
    /// <summary>
    /// A role row sent over WCF. DataContractSerializer builds it without running constructors or
    /// field initializers, so a member missing from the message stays null or zero rather than
    /// taking these defaults.
    /// </summary>
    [DataContract()]
    public class droRoles : droBaseDataRow
    {
        #region Raw DataMembers
        private int _RoleId = 0;
        private string _RoleName = string.Empty;
        private bool _IsCustom = false;
        #endregion

        #region Public Properties
        [DataMember()]
        public int RoleId
        {
            get { return _RoleId; }
            // Goes through UpdateField instead of assigning directly, so the change is reported
            // under the name passed here.
            set { UpdateField<int>(ref _RoleId, value, "RoleId"); }
        }
        [DataMember()]
        public string RoleName
        {
            get { return _RoleName; }
            set { UpdateField<string>(ref _RoleName, value, "RoleName"); }
        }
        [DataMember()]
        public bool IsCustom { get { return _IsCustom; } set { UpdateField(ref _IsCustom, value, "IsCustom"); } }

        #endregion

        #region Public Methods

        /// <summary> Writes this object as XML to a XmlWriter - used to dump this object when logging.
        /// </summary>
        /// <param name="output">The XmlWriter the object is written to.</param>
        /// <param name="WriteAsAttributes">If TRUE, this object is dumped as a list of XML attributes. 
        /// Otherwise, the object is dumped as a list of child XML elements</param>
        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            // Call order sets the order of the attributes or child elements in the logged XML.
            ToXml(output, WriteAsAttributes, _RoleId, "RoleId");
            ToXml(output, WriteAsAttributes, _RoleName, "RoleName");
            ToXml(output, WriteAsAttributes, _IsCustom, "IsCustom");
        }

        #endregion
    }
}
