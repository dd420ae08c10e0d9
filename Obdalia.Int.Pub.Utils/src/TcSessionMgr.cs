using System.Xml;

namespace Obdalia.Int.Pub.Utils
{
    /// <summary>
    /// Represents a singletone instance for managing the user session data.
    /// </summary>
    public class TcSessionMgr
    {
        private static TcSessionMgr instance;

        /// <summary>
        /// UserName string
        /// </summary>
        public string UserName
        {
            get
            {
                return _sUserName;
            }
            private set
            {
                _sUserName = value;
            }
        }

        /// <summary>
        /// UserId string
        /// </summary>
        public string UserId
        {
            get
            {
                return _sUserId;
            }
            private set
            {
                _sUserId = value;
            }
        }

        private string _sUserName = string.Empty;
        private string _sUserId = string.Empty;

        /// <summary>
        /// Private constructor
        /// </summary>
        private TcSessionMgr()
        {
        }

        /// <summary>
        /// Returns a reference to a singleton instance on TcSessionMgr
        /// </summary>
        /// <returns>singleton of TcSessionMgr class</returns>
        public static TcSessionMgr getTcSessionMgrInstance()
        {
            // The lazy creation has no locking, so two threads calling at the same time can each
            // create an instance.
            if (instance == null)
            {
                instance = new TcSessionMgr();
            }
            return instance;
        }

        /// <summary>
        /// Clears the old values first, so a field missing from the new XML does not keep the
        /// previous user's value. The leading "//" searches from the document root, not from
        /// sessionNode.
        /// </summary>
        public void LoadSessionData(XmlNode sessionNode)
        {
            XmlNode sessionNodeData = null;
            ClearSessionData();

            sessionNodeData = sessionNode.SelectSingleNode("//Session/UserId");
            if (null != sessionNodeData)
            {
                _sUserId = sessionNodeData.InnerText;
            }

            sessionNodeData = sessionNode.SelectSingleNode("//Session/UserName");
            if (null != sessionNodeData)
            {
                _sUserName = sessionNodeData.InnerText;
            }
        }

        private void ClearSessionData()
        {
            _sUserName = string.Empty;
            _sUserId = string.Empty;
        }
    }

}
