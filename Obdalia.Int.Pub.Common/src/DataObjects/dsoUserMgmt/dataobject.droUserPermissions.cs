using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Obdalia.Int.Pub.Common.DataObjects.dsoUserMgmt
{
    /// <summary>
    /// Links one role to one permission by their ids. IsActive switches that permission on or off
    /// for the role.
    /// </summary>
    [DataContract()]
    public class droUserPermissions : droBaseDataRow
    {
        #region Raw DataMembers
        private int _RoleId = 0;
        private int _PermissionId = 0;
        /// <summary>
        /// Defaults to off. A deserialized row without IsActive also reads as false, because bool
        /// defaults to false without the initializer.
        /// </summary>
        private bool _IsActive = false;
        #endregion

        #region Public Properties
        [DataMember()]
        public int RoleId
        {
            get { return _RoleId; }
            set { UpdateField<int>(ref _RoleId, value, "RoleId"); }
        }
        [DataMember()]
        public int PermissionId
        {
            get { return _PermissionId; }
            set { UpdateField<int>(ref _PermissionId, value, "PermissionId"); }
        }
        [DataMember()]
        public bool IsActive { get { return _IsActive; } set { UpdateField(ref _IsActive, value, "IsActive"); } }

        #endregion

        #region Public Methods

        /// <summary> Writes this object as XML to a XmlWriter - used to dump this object when logging.
        /// </summary>
        /// <param name="output">The XmlWriter the object is written to.</param>
        /// <param name="WriteAsAttributes">If TRUE, this object is dumped as a list of XML attributes. 
        /// Otherwise, the object is dumped as a list of child XML elements</param>
        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            // Ids first, then the flag. The call order is the order of the logged output.
            ToXml(output, WriteAsAttributes, _RoleId, "RoleId");
            ToXml(output, WriteAsAttributes, _PermissionId, "PermissionId");
            ToXml(output, WriteAsAttributes, _IsActive, "IsActive");
        }

        #endregion
    }
}
