/*
 * Holds the parameters of a system-activity event (folder, log ids, search filters and trading
 * partners) as a data contract, and writes the parameters that fit the event kind as XML.
 * SysActivityEvt picks which fields ArgsToXml writes. PageNumber and PageSize from the base class
 * are appended after every kind. Trading partners are kept as one string and offered as
 * XmlDocument or XNode views that are parsed through TcXmlExtensions on each read. Log ids come
 * either singly through LogId or as a list through LogIdAdd and LogIds, and the details event uses
 * the list when it has entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml;
using System.Xml.Linq;
using Obdalia.Int.Pub.Common;

namespace Obdalia.Int.Pub.Common.Events
{
    /// <summary>
    /// Only members marked DataMember are serialized, so the XmlDocument and XNode views of trading
    /// partners are left out and the data travels as TradingPartnersXMLAsString.
    /// </summary>
    [DataContract()]
    [ServiceKnownType(typeof(EnumPublic.SysActivityEvent))]
    public class SysActivityEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Picks the switch branch in ArgsToXml, and with it which fields reach the XML output.
        /// </summary>
        private EnumPublic.SysActivityEvent _SysActivityEvt;
        private int _FolderId;
        private int _LogId;
        private int _Status;
        private string _DocumentType;
        private DateTime _FromDate;
        private DateTime _ToDate;
        private string _FromDocNum;
        private string _ToDocNum;
        private string _FolderName;
        private string _ControlName;
        /// <summary>
        /// One backing store for all three trading partner properties, so setting any of them
        /// replaces what the other two return.
        /// </summary>
        private string _sTradingPartnersXML;
        public delegate void SystemActivityEventHandler(object sender, SysActivityEventArgs e);
        public SysActivityEventArgs()
        {
            List<string> lstImportFields = new List<string>() { };
            List<string> lstDocFields = new List<string>() { };
            List<string> lstUidFields = new List<string>() { };
        }
        [DataMember()]
        public EnumPublic.SysActivityEvent SysActivityEvt
        {
            get { return _SysActivityEvt; }
            set { _SysActivityEvt = value; }
        }
        [DataMember()]
        public int FolderId
        {
            get { return _FolderId; }
            set { _FolderId = value; }
        }
        /// <summary>
        /// Starts as an empty string rather than null, and ArgsToXml never writes it.
        /// </summary>
        private string _FolderKey = "";
        [DataMember()]
        public string FolderKey
        {
            get { return _FolderKey; }
            set { _FolderKey = value; }
        }
        [DataMember()]
        public int LogId
        {
            get { return _LogId; }
            set { _LogId = value; }
        }
        /// <summary>
        /// Starts as an empty list, so LogIdAdd and the Count check in ArgsToXml work with no
        /// setup. The setter can swap in any list, but the details and cancel events need a
        /// non-null list here.
        /// </summary>
        private List<int> _LogIds = new List<int>();
        public void LogIdAdd(int LogId)
        {
            _LogIds.Add(LogId);
        }
        public void LogIdClear()
        {
            _LogIds.Clear();
        }
        [DataMember()]
        public List<int> LogIds
        {
            get { return _LogIds; }
            set { _LogIds = value; }
        }
        [DataMember()]
        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        [DataMember()]
        public string DocumentType
        {
            get { return _DocumentType; }
            set { _DocumentType = value; }
        }
        [DataMember()]
        public DateTime FromDate
        {
            get { return _FromDate; }
            set { _FromDate = value; }
        }
        [DataMember()]
        public DateTime ToDate
        {
            get { return _ToDate; }
            set { _ToDate = value; }
        }
        [DataMember()]
        public string FromDocNum
        {
            get { return _FromDocNum; }
            set { _FromDocNum = value; }
        }
        [DataMember()]
        public string ToDocNum
        {
            get { return _ToDocNum; }
            set { _ToDocNum = value; }
        }
        [DataMember()]
        public string FolderName
        {
            get { return _FolderName; }
            set { _FolderName = value; }
        }
        [DataMember()]
        public string ControlName
        {
            get { return _ControlName; }
            set { _ControlName = value; }
        }
        [DataMember()]
        public string TradingPartnersXMLAsString
        {
            get { return _sTradingPartnersXML; }
            set { _sTradingPartnersXML = value; }
        }
        /// <summary>
        /// The getter parses the stored string on every read. The setter keeps a snapshot of
        /// OuterXml at assignment time, so later edits to the assigned document are not picked up.
        /// </summary>
        public XmlDocument TradingPartnersXML
        {
            get { return TcXmlExtensions.GetXmlDocument(_sTradingPartnersXML); }
            set { _sTradingPartnersXML = value.OuterXml; }
        }
        /// <summary>
        /// The setter stores the node's ToString() text, which the XmlDocument getter then parses
        /// like any other value.
        /// </summary>
        public XNode TradingPartnersXMLAsXNode
        {
            get { return TcXmlExtensions.GetXNode(_sTradingPartnersXML); }
            set { _sTradingPartnersXML = value.ToString(); }
        }
        /// <summary>
        /// Writes child elements for the current event kind. Kinds that are not listed write only
        /// the paging elements at the end.
        /// </summary>
        protected override void ArgsToXml(XmlTextWriter writer)
        {
            switch (SysActivityEvt)
            {
                case EnumPublic.SysActivityEvent.SystemIntActDelete:
                    writer.WriteStartElement("FolderId");
                    writer.WriteString(FolderId.ToString());
                    writer.WriteEndElement();
                    writer.WriteStartElement("FolderName");
                    writer.WriteString(FolderName);
                    writer.WriteEndElement();
                    break;

                // Writes the folder id under the element name "Folder", while the other branches
                // use "FolderId".
                case EnumPublic.SysActivityEvent.SystemIntActivitySearchGet:
                    writer.WriteStartElement("Folder");
                    writer.WriteString(this.FolderId.ToString());
                    writer.WriteEndElement();
                    writer.WriteStartElement("FolderName");
                    writer.WriteString(FolderName);
                    writer.WriteEndElement();
                    break;

                case EnumPublic.SysActivityEvent.SystemIntActivitySearch:
                case EnumPublic.SysActivityEvent.SystemIntActivitySearchSave:

                    // A FolderId of 0 leaves out the FolderId element completely. The filters
                    // below are always written, even when they are empty.
                    if (this.FolderId != 0)
                    {
                        writer.WriteStartElement("FolderId");
                        writer.WriteString(FolderId.ToString());
                        writer.WriteEndElement();
                    }

                    writer.WriteStartElement("Status");
                    writer.WriteString(this.Status.ToString());
                    writer.WriteEndElement();

                    // A null DocumentType still writes the element with no content, so readers can
                    // count on DocType being present.
                    writer.WriteStartElement("DocType");
                    if (DocumentType != null)
                        writer.WriteString(this.DocumentType);
                    writer.WriteEndElement();

                    writer.WriteStartElement("FromDate");
                    // A year of 1 catches the default DateTime (MinValue) and leaves the element
                    // empty. Other values are written in the round-trip "o" format, which keeps
                    // fractional seconds and the time-zone information.
                    if (!(FromDate.Year == 1))
                        writer.WriteString(this.FromDate.ToString("o"));
                    writer.WriteEndElement();

                    writer.WriteStartElement("ToDate");
                    if (!(ToDate.Year == 1))
                        writer.WriteString(this.ToDate.ToString("o"));
                    writer.WriteEndElement();


                    writer.WriteStartElement("FromDocNum");
                    if (FromDocNum != null)
                        writer.WriteString(this.FromDocNum.ToString());
                    writer.WriteEndElement();

                    writer.WriteStartElement("ToDocNum");
                    if (ToDocNum != null)
                        writer.WriteString(this.ToDocNum.ToString());
                    writer.WriteEndElement();

                    // The trading partners string must parse to XML that has a TradingPartners
                    // root element. SelectSingleNode returns null when that node is missing, and
                    // the call to WriteTo then fails. The node is copied as it stands into the
                    // output.
                    TradingPartnersXML.SelectSingleNode("TradingPartners").WriteTo(writer);

                    break;

                case EnumPublic.SysActivityEvent.SystemIntActFolderRename:
                    writer.WriteStartElement("FolderId");
                    writer.WriteString(FolderId.ToString());
                    writer.WriteEndElement();
                    writer.WriteStartElement("FolderName");
                    writer.WriteString(FolderName);
                    writer.WriteEndElement();
                    break;

                case EnumPublic.SysActivityEvent.SystemIntActGetDetails:
                    // A non-empty list wins over the single property. For example, LogIds [5, 7]
                    // gives a LogIds element with two LogId children, and LogId is ignored. An
                    // empty list falls back to one LogId element.
                    if (_LogIds.Count > 0)
                    {
                        writer.WriteStartElement("LogIds");
                        foreach (int i in _LogIds)
                        {
                            writer.WriteStartElement("LogId");
                            writer.WriteString(i.ToString());
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    else
                    {
                        writer.WriteStartElement("LogId");
                        writer.WriteString(LogId.ToString());
                        writer.WriteEndElement();
                    }
                    break;

                case EnumPublic.SysActivityEvent.AsyncEventCancel:
                    // The format call produces the element name "PerformanceLogIds". Each id goes
                    // in an attribute of an empty LogId element, unlike the text content used by
                    // the details event. An empty list still writes the empty container.
                    writer.WriteStartElement(string.Format("{0}s", "PerformanceLogId"));
                    foreach (var logId in _LogIds)
                    {
                        writer.WriteStartElement("LogId");
                        writer.WriteAttributeString("LogId", logId.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    break;

                default:
                    break;
            }
            // PageNumber is always written. PageSize is left out when it is -1, while a PageSize
            // of 50 gives PageSize with the text 50.
            writer.WriteElementString("PageNumber", PageNumber.ToString());
            if (PageSize != -1)
                writer.WriteElementString("PageSize", PageSize.ToString());

        }

    }
}
