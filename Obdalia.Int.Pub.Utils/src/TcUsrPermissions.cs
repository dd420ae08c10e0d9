/*
 * Holds a user's permissions as a DataTable built from XML and answers whether a permission id is
 * active. The XmlNode overload of getTcUsrPermissionsInstance creates the static instance and
 * replaces any earlier one on each call. The parameterless overload returns that instance, or
 * throws TcIntException if none has been created yet.
 */
using System.Data;
using System.Xml;

namespace Obdalia.Int.Pub.Utils
{
    public class TcUsrPermissions
    {
        #region Constant String Values
        private const string DATATABLE_PERMISSIONS = "Permissions";
        private const string FIELD_PERMISSION_ID = "PermissionId";
        private const string FIELD_IS_ACTIVE = "IsActive";
        private const string IS_ACTIVE_TRUE = "true";
        private const string ERROR_PERM_NOT_SET = "Permissions not set";
        #endregion

        private static TcUsrPermissions _pvtTcUsrPermissions;
        private DataTable _dtPermissions = null;
        #region constructors
        private TcUsrPermissions(XmlNode xmlPermissions)
        {
            _dtPermissions = new System.Data.DataTable();
            LoadUserPermissions (xmlPermissions);
        }

        public static TcUsrPermissions getTcUsrPermissionsInstance()
        {
            if (_pvtTcUsrPermissions == null)
            {
                throw new TcIntException(Obdalia.Int.Pub.Common.EnumPublic.ErrorModule.SESSIONMGR, ERROR_PERM_NOT_SET);
            }
            return _pvtTcUsrPermissions;
        }

        public static TcUsrPermissions getTcUsrPermissionsInstance(XmlNode xmlPermissions)
        {
            _pvtTcUsrPermissions = new TcUsrPermissions(xmlPermissions);
            return _pvtTcUsrPermissions;
        }
        #endregion

        #region public methods
        public bool IsPermissionActive(int iPermissionId)
        {
            bool bIsPermissionActive = false;

            // A missing table, an empty table and a permission id with no matching row all give
            // false.
            if (_dtPermissions != null && _dtPermissions.Rows.Count > 0) //Permissions should always be set
            {
                //Find the permission
                string sFilter = string.Format("{0} = '{1}'", FIELD_PERMISSION_ID, iPermissionId.ToString());
                // The filter text reads like PermissionId = '42'. Only the first matching row is
                // checked, and its IsActive text must equal "true" exactly, including case.
                DataRow[] dr = _dtPermissions.Select(sFilter);

                if (dr.Length > 0)
                {
                    if (dr[0][FIELD_IS_ACTIVE].ToString() == IS_ACTIVE_TRUE)
                    {
                        bIsPermissionActive = true;
                    }
                }
            }
            return bIsPermissionActive;
        }
        #endregion
        #region public methods
        /// <summary>
        /// Creates an instance with an empty table that is not stored as the static instance. Every
        /// check returns false until LoadUserPermissions fills the table.
        /// </summary>
        public TcUsrPermissions()
        {
            _dtPermissions = new System.Data.DataTable();
        }
        public void LoadUserPermissions(XmlNode xmlPermissions)
        {
            if (xmlPermissions != null)
            {
                XmlNodeReader xmlReader = new System.Xml.XmlNodeReader(xmlPermissions);
                DataSet ds = new System.Data.DataSet();
                ds.ReadXml(xmlReader, XmlReadMode.InferSchema);
                // The schema is inferred from the XML. If no element maps to a Permissions table,
                // the indexer yields null and every check returns false. A null node leaves the
                // current table unchanged.
                _dtPermissions = ds.Tables[DATATABLE_PERMISSIONS];
            }
        }
        #endregion
    }
}
