using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Obdalia.Int.Pub.Common.DataObjects.dsoUserMgmt
{
    /// <summary>
    /// Deserialized instances skip the initializers below, so an absent PermissionName arrives as
    /// null, not string.Empty.
    /// </summary>
    [DataContract()]
    public class droPermissions : droBaseDataRow
    {
        #region Raw DataMembers
        private int _PermissionId = 0;
        private string _PermissionName = string.Empty;
        #endregion

        #region Public Properties
        [DataMember()]
        public int PermissionId
        {
            get { return _PermissionId; }
            // Deserialization also assigns through these setters, so UpdateField runs for each
            // member read from the message.
            set { UpdateField<int>(ref _PermissionId, value, "PermissionId"); }
        }
        [DataMember()]
        public string PermissionName
        {
            get { return _PermissionName; }
            set { UpdateField<string>(ref _PermissionName, value, "PermissionName"); }
        }
        #endregion

        #region Public Methods

        /// <summary> Writes this object as XML to a XmlWriter - used to dump this object when logging.
        /// </summary>
        /// <param name="output">The XmlWriter the object is written to.</param>
        /// <param name="WriteAsAttributes">If TRUE, this object is dumped as a list of XML attributes. 
        /// Otherwise, the object is dumped as a list of child XML elements</param>
        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            // Uses the property names, which are also the contract member names, so the logged XML
            // matches the serialized fields.
            ToXml(output, WriteAsAttributes, _PermissionId, "PermissionId");
            ToXml(output, WriteAsAttributes, _PermissionName, "PermissionName");
        }

        #endregion
    }
}
