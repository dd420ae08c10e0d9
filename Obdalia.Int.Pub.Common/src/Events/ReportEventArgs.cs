using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Xml;

namespace Obdalia.Int.Pub.Common.Events
{
    [DataContract]
    [ServiceKnownType(typeof(EnumPublic.ReportingEvent))]
    [ServiceKnownType(typeof(TransactionReportType))]
    [ServiceKnownType(typeof(TransactionReportFormat))]
    [ServiceKnownType(typeof(TransactionReportOutput))]
    [ServiceKnownType(typeof(TransactionReportActionType))]
    [ServiceKnownType(typeof(TransactionReportDateGroup))]
    [ServiceKnownType(typeof(TransactionReportDateRange))]
    [ServiceKnownType(typeof(TransactionReportDirection))]
    [ServiceKnownType(typeof(TransactionReportFieldGroup))]
    [ServiceKnownType(typeof(ActivityType))]
    public class ReportEventArgs : BaseEventArgs
    {
        public ReportEventArgs() { }

        public ReportEventArgs(XmlDocument xmlReporting, string sSdkRequestNode)
        {
            // The request node is found at Interchange/ApplicationData/<sSdkRequestNode>; if it is
            // missing, every field keeps its declared default and _sdkInterface is not set here.
            _SdkRequestXML = xmlReporting.SelectSingleNode(string.Format("{0}/{1}/{2}", EnumSdkServices.SdkApplicationData.Interchange, EnumSdkServices.SdkApplicationData.ApplicationData, sSdkRequestNode));

            if (_SdkRequestXML != null)
            {
                // The node name must parse as an SdkInterfaces member; if it does not, nothing is
                // read and _sSdkEnum stays unset, so ArgsToXml writes no elements.
                if (Enum.TryParse(sSdkRequestNode, out _sdkInterface))
                {
                    _sSdkEnum = sSdkRequestNode;
                    XmlNodeList nodeList;

                    switch (_sdkInterface)
                    {
                        case EnumSdkServices.SdkInterfaces.ReportSearchGet:
                            // Convert.ToInt32 throws FormatException on non-numeric text, and a
                            // missing child element gives a NullReferenceException; neither is
                            // caught, so the constructor fails.
                            _SearchID = Convert.ToInt32(SdkRequestXML["SearchId"].InnerText);
                            break;
                        case EnumSdkServices.SdkInterfaces.ReportSearchSet:
                            _SearchID = Convert.ToInt32(SdkRequestXML["SearchId"].InnerText);
                            _FolderID = Convert.ToInt32(SdkRequestXML["FolderID"].InnerText);
                            _FolderName = SdkRequestXML["FolderName"].InnerText;
                            // InnerText holds the saved search parameters as plain text, so any
                            // markup that was escaped in the request comes back as an XML string
                            // here.
                            _SearchParameterXml = SdkRequestXML["SearchParameters"].InnerText;
                            break;
                        case EnumSdkServices.SdkInterfaces.ReportSearchDelete:
                        case EnumSdkServices.SdkInterfaces.ReportSearchRename:
                        case EnumSdkServices.SdkInterfaces.ReportSearchNew:
                            // Delete, Rename and New share one layout: folder ID, folder name and
                            // report title, all required.
                            _FolderID = Convert.ToInt32(SdkRequestXML["FolderID"].InnerText);
                            _FolderName = SdkRequestXML["FolderName"].InnerText;
                            _sReportTitle = SdkRequestXML["ReportTitle"].InnerText;
                            break;
                        case EnumSdkServices.SdkInterfaces.ReportSearchMove:
                            _FolderID = Convert.ToInt32(SdkRequestXML["FolderID"].InnerText);
                            // Move reads the source folder and the destination folder; both
                            // default to -1 when a request is built in code instead.
                            _DestinationFolderID = Convert.ToInt32(SdkRequestXML["DestinationFolderID"].InnerText);
                            break;
                        case EnumSdkServices.SdkInterfaces.HistorySingleTxnQuery:
                        case EnumSdkServices.SdkInterfaces.HistoryMultiTxnQuery:
                        case EnumSdkServices.SdkInterfaces.HistoryMultipleReportingHeaders:
                            {
                                // Transaction IDs go through AddTransaction, so a repeated TxnID
                                // is kept only once, in first-seen order.
                                nodeList = _SdkRequestXML.SelectNodes(string.Format("{0}/{1}", "Transactions", "TxnID"));
                                foreach (XmlElement txnIdNode in nodeList)
                                    AddTransaction(Convert.ToInt32(txnIdNode.InnerText));

                                // Multiple reporting headers carry no activity list, and ArgsToXml
                                // also skips Activities for them, so reading and writing stay
                                // symmetric.
                                if (_sdkInterface != EnumSdkServices.SdkInterfaces.HistoryMultipleReportingHeaders)
                                {
                                    // An Activities element is optional here; SelectNodes returns
                                    // an empty list when it is absent.
                                    foreach (XmlElement actNode in _SdkRequestXML.SelectNodes(string.Format("{0}/{1}", "Activities", "Activity")))
                                        try
                                        {
                                            // A non-numeric activity throws in Convert.ToInt32 and
                                            // is silently dropped by the empty catch; a numeric
                                            // value outside the enum is cast without a check and
                                            // kept.
                                            AddActivity((ActivityType)Convert.ToInt32(actNode.InnerText));
                                        }
                                        catch
                                        {
                                        }
                                }
                                // TryParse leaves _eReportOutput at
                                // default(TransactionReportOutput) on failure, not at the field
                                // initializer, because an out argument is always assigned.
                                Enum.TryParse(_SdkRequestXML["ReportOutput"].InnerText, out _eReportOutput);
                                _sReportTitle = _SdkRequestXML["ReportTitle"].InnerText;
                                break;
                            }
                        case EnumSdkServices.SdkInterfaces.ReportSearchQuery:
                            // Each of these TryParse calls overwrites its field with the enum
                            // default when the text does not match, so an unrecognised value loses
                            // the initializer default.
                            Enum.TryParse(_SdkRequestXML["ReportType"].InnerText, out _eReportType);
                            Enum.TryParse(_SdkRequestXML["ReportFormat"].InnerText, out _eReportFormat);
                            Enum.TryParse(_SdkRequestXML["ReportOutput"].InnerText, out _eReportOutput);
                            _sReportTitle = _SdkRequestXML["ReportTitle"].InnerText;
                            // BSPCompanyID is required and must be numeric; unlike the enum fields
                            // it is not parsed leniently.
                            _iBSPCompanyID = Convert.ToInt32(SdkRequestXML["BSPCompanyID"].InnerText);
                            Enum.TryParse(_SdkRequestXML["Actions"].InnerText, out _eReportActionType);
                            Enum.TryParse(_SdkRequestXML["DateGroup"].InnerText, out _eReportDateGroup);
                            Enum.TryParse(_SdkRequestXML["DateRange"].InnerText, out _eReportDateRange);
                            Enum.TryParse(_SdkRequestXML["FieldGroup"].InnerText, out _eReportFieldGroup);

                            // Start and end dates are read only for a Custom range; for every
                            // other range they keep the UtcNow default truncated to midnight by
                            // the setters.
                            if (_eReportDateRange == TransactionReportDateRange.Custom)
                            {
                                // Convert.ToDateTime uses the current culture, then the kind is
                                // forced to Utc without shifting the clock value; the setter then
                                // keeps only the date, e.g. "2020-03-05" becomes 5 March 00:00
                                // Utc.
                                ReportStartDate = DateTime.SpecifyKind(Convert.ToDateTime(_SdkRequestXML["StartDate"].InnerText), DateTimeKind.Utc);
                                ReportEndDate = DateTime.SpecifyKind(Convert.ToDateTime(_SdkRequestXML["EndDate"].InnerText), DateTimeKind.Utc);
                            }
                            // The flag is true only when the text is exactly "True" as written by
                            // bool.ToString(); "true" or "1" reads as false.
                            _bStoreBreakdown = _SdkRequestXML["StoreBreakdown"].InnerText == true.ToString();
                            _bIncludeDuplicateOrders = _SdkRequestXML["IncludeDuplicateOrders"].InnerText == true.ToString();
                            _bIncludeDuplicateControlNumbers = _SdkRequestXML["IncludeDuplicateControlNumbers"].InnerText == true.ToString();

                            //Load the document transaction directions
                            XmlNodeList nodeDirectionList = _SdkRequestXML.SelectNodes(string.Format("{0}/{1}", "Directions", "Direction"));
                            // Directions go through AddDirection, so duplicates collapse; an
                            // unparsable entry is dropped by the empty catch.
                            foreach (XmlElement directionNode in nodeDirectionList)
                                try
                                {
                                    AddDirection((TransactionReportDirection)Convert.ToInt32(directionNode.InnerText));
                                }
                                catch
                                {
                                }
                            //Load the document types and partner names
                            _bIncludeAllDocumentTypes = _SdkRequestXML["Documents"].Attributes["IncludeAllDocuments"].InnerText == true.ToString();
                            // The Documents element and its IncludeAllDocuments attribute must
                            // both exist, otherwise the line above throws a
                            // NullReferenceException.
                            nodeList = _SdkRequestXML.SelectNodes(string.Format("{0}/{1}", "Documents", "DocumentID"));
                            foreach (XmlElement doctypeNode in nodeList)
                                AddDocumentType(doctypeNode.InnerText);

                            // Load related document types
                            _bIncludeAllRelatedDocumentTypes = _SdkRequestXML["RelatedDocuments"].Attributes["IncludeAllDocuments"].InnerText == true.ToString();
                            // RelatedDocuments reuses the attribute name IncludeAllDocuments and
                            // the child name DocumentID from Documents.
                            nodeList = _SdkRequestXML.SelectNodes(string.Format("{0}/{1}", "RelatedDocuments", "DocumentID"));
                            foreach (XmlElement doctypeNode in nodeList)
                                AddRelatedDocumentType(doctypeNode.InnerText);

                            // Partners must carry the IncludeAllPartners attribute; partner names
                            // are deduplicated with ordinal string comparison.
                            _bIncludeAllPartners = _SdkRequestXML["Partners"].Attributes["IncludeAllPartners"].InnerText == true.ToString();
                            nodeList = _SdkRequestXML.SelectNodes(string.Format("{0}/{1}", "Partners", "PartnerName"));
                            foreach (XmlElement partnerNode in nodeList)
                                AddPartner(partnerNode.InnerText);

                            //Load the activities
                            nodeList = _SdkRequestXML.SelectNodes(string.Format("{0}/{1}", "Activities", "Activity"));
                            // The activity list for a search query is read the same way as for
                            // history queries: duplicates collapse and bad entries are skipped.
                            foreach (XmlElement txnIdNode in nodeList)
                                try
                                {
                                    AddActivity((ActivityType)Convert.ToInt32(txnIdNode.InnerText));
                                }
                                catch
                                {
                                }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the request body for the interface set at construction; element names and order
        /// match what the XML constructor reads, so a written request can be read back.
        /// </summary>
        protected override void ArgsToXml(XmlTextWriter writer)
        {
            switch (_sdkInterface)
            {
                case EnumSdkServices.SdkInterfaces.HistorySingleTxnQuery:
                case EnumSdkServices.SdkInterfaces.HistoryMultiTxnQuery:
                case EnumSdkServices.SdkInterfaces.HistoryMultipleReportingHeaders:
                    writer.WriteStartElement("Transactions");
                    foreach (int TxnID in _lstTxnIDs)
                        writer.WriteElementString("TxnID", TxnID.ToString());
                    writer.WriteEndElement();
                    if (_sdkInterface != EnumSdkServices.SdkInterfaces.HistoryMultipleReportingHeaders)
                    {
                        writer.WriteStartElement("Activities");
                        foreach (ActivityType ActivityType in _lstActivities)
                        {
                            writer.WriteElementString("Activity", ((int)ActivityType).ToString());
                        }
                        writer.WriteEndElement();
                    }
                    // The enum is written by name, which the constructor's Enum.TryParse accepts.
                    writer.WriteElementString("ReportOutput", _eReportOutput.ToString());
                    writer.WriteElementString("ReportTitle", _sReportTitle);
                    break;
                case EnumSdkServices.SdkInterfaces.ReportSearchGet:
                    writer.WriteElementString("SearchId", _SearchID.ToString());
                    break;
                case EnumSdkServices.SdkInterfaces.ReportSearchSet:
                    writer.WriteElementString("SearchId", _SearchID.ToString());
                    writer.WriteElementString("FolderID", _FolderID.ToString());
                    writer.WriteElementString("FolderName", _FolderName);
                    writer.WriteElementString("SearchParameters", _SearchParameterXml);
                    break;
                case EnumSdkServices.SdkInterfaces.ReportSearchDelete:
                case EnumSdkServices.SdkInterfaces.ReportSearchRename:
                case EnumSdkServices.SdkInterfaces.ReportSearchNew:
                    writer.WriteElementString("FolderID", _FolderID.ToString());
                    writer.WriteElementString("FolderName", _FolderName);
                    writer.WriteElementString("ReportTitle", _sReportTitle);
                    break;
                case EnumSdkServices.SdkInterfaces.ReportSearchMove:
                    writer.WriteElementString("FolderID", _FolderID.ToString());
                    writer.WriteElementString("DestinationFolderID", _DestinationFolderID.ToString());
                    break;
                case EnumSdkServices.SdkInterfaces.ReportSearchQuery:
                    writer.WriteElementString("ReportType", _eReportType.ToString());
                    writer.WriteElementString("ReportFormat", _eReportFormat.ToString());
                    writer.WriteElementString("ReportOutput", _eReportOutput.ToString());
                    writer.WriteElementString("ReportTitle", _sReportTitle);
                    writer.WriteElementString("BSPCompanyID", _iBSPCompanyID.ToString());
                    writer.WriteElementString("Actions", _eReportActionType.ToString());
                    writer.WriteElementString("DateGroup", _eReportDateGroup.ToString());
                    writer.WriteElementString("DateRange", _eReportDateRange.ToString());
                    writer.WriteElementString("FieldGroup", _eReportFieldGroup.ToString());

                    // Dates are written only for a Custom range, mirroring the constructor, which
                    // reads them only in that case.
                    if (_eReportDateRange == TransactionReportDateRange.Custom)
                    {
                        // Only the date part is written in ISO form, e.g. 2020-03-05; the time of
                        // day is never carried.
                        writer.WriteElementString("StartDate", _dtReportStartDate.Date.ToString("yyyy-MM-dd"));
                        writer.WriteElementString("EndDate", _dtReportEndDate.Date.ToString("yyyy-MM-dd"));
                    }

                    // bool.ToString() gives "True" or "False", the exact text the constructor
                    // compares against.
                    writer.WriteElementString("StoreBreakdown", _bStoreBreakdown.ToString());
                    writer.WriteElementString("IncludeDuplicateOrders", _bIncludeDuplicateOrders.ToString());
                    writer.WriteElementString("IncludeDuplicateControlNumbers", _bIncludeDuplicateControlNumbers.ToString());

                    //Save the document directions
                    writer.WriteStartElement("Directions");
                    foreach (TransactionReportDirection Direction in _lstDirections)
                    {
                        // Directions and activities are written as their numeric values, while
                        // report enums are written by name; the constructor reads each back the
                        // same way.
                        writer.WriteElementString("Direction", ((int)Direction).ToString());
                    }
                    writer.WriteEndElement();

                    //Save the Document types and partner names
                    writer.WriteStartElement("Documents");
                    // The attribute must be written before any child element, since XmlTextWriter
                    // cannot add attributes once content has started.
                    writer.WriteAttributeString("IncludeAllDocuments", _bIncludeAllDocumentTypes.ToString());
                    foreach (string sDocType in _lstDocumentTypes)
                        writer.WriteElementString("DocumentID", sDocType);
                    writer.WriteEndElement();

                    // Save related document types
                    writer.WriteStartElement("RelatedDocuments");
                    writer.WriteAttributeString("IncludeAllDocuments", _bIncludeAllRelatedDocumentTypes.ToString());
                    foreach (string relDocType in _lsRelatedDocumentTypes)
                        writer.WriteElementString("DocumentID", relDocType);
                    writer.WriteEndElement();

                    writer.WriteStartElement("Partners");
                    writer.WriteAttributeString("IncludeAllPartners", _bIncludeAllPartners.ToString());
                    foreach (string sPartner in _lstPartners)
                        writer.WriteElementString("PartnerName", sPartner);
                    writer.WriteEndElement();

                    writer.WriteStartElement("Activities");
                    foreach (ActivityType ActivityType in _lstActivities)
                        writer.WriteElementString("Activity", ((int)ActivityType).ToString());
                    writer.WriteEndElement();

                    break;
            }
        }

        /// <summary>
        /// Gets and sets the value of the BSP company ID for the event.
        /// </summary>
        [DataMember]
        public int BSPCompanyID
        {
            get
            { return _iBSPCompanyID; }
            set
            { _iBSPCompanyID = value; }
        }

        /// <summary>
        /// Gets and sets the list of transaction IDs for the event.
        /// </summary>
        [DataMember]
        public List<int> TxnIDs
        {
            get { return _lstTxnIDs; }
            set { _lstTxnIDs = value; }
        }

        /// <summary>
        /// Gets and sets the list of activities for the event.
        /// </summary>
        [DataMember]
        public List<ActivityType> Activities
        {
            get { return _lstActivities; }
            set { _lstActivities = value; }
        }

        /// <summary>
        /// Gets and sets the ID of the report folder.
        /// </summary>
        [DataMember]
        public int FolderID
        {
            get { return _FolderID; }
            set { _FolderID = value; }
        }

        /// <summary>
        /// Gets and sets the ID of the destination report folder.
        /// </summary>
        [DataMember]
        public int DestinationFolderID
        {
            get { return _DestinationFolderID; }
            set { _DestinationFolderID = value; }
        }

        /// <summary>
        /// Gets and sets the name of the report folder.
        /// </summary>
        [DataMember]
        public string FolderName
        {
            get { return _FolderName; }
            set { _FolderName = value; }
        }

        /// <summary>
        /// Gets and sets the ID of saved search.
        /// </summary>
        [DataMember]
        public int SearchID
        {
            get { return _SearchID; }
            set { _SearchID = value; }
        }

        /// <summary>
        /// Gets and sets the XML string representation of the saved search parameters.
        /// </summary>
        [DataMember]
        public string SearchParameterXml
        {
            get { return _SearchParameterXml; }
            set { _SearchParameterXml = value; }
        }

        /// <summary>
        /// Gets and sets the type of the report.
        /// </summary>
        [DataMember]
        public TransactionReportType ReportType
        {
            get { return _eReportType; }
            set { _eReportType = value; }
        }

        /// <summary>
        /// Gets and sets the format of the report.
        /// </summary>
        [DataMember]
        public TransactionReportFormat ReportFormat
        {
            get { return _eReportFormat; }
            set { _eReportFormat = value; }
        }

        /// <summary>
        /// Gets and sets the output mechanism of the report.
        /// </summary>
        [DataMember]
        public TransactionReportOutput ReportOutput
        {
            get { return _eReportOutput; }
            set { _eReportOutput = value; }
        }

        /// <summary>
        /// Gets and sets the action type of the report. (All, Pending, Error)
        /// </summary>
        [DataMember]
        public TransactionReportActionType ReportActionType
        {
            get { return _eReportActionType; }
            set { _eReportActionType = value; }
        }

        /// <summary>
        /// Gets and sets the date group of the report. (Month, Year, Day, Week)
        /// </summary>
        [DataMember]
        public TransactionReportDateGroup ReportDateGroup
        {
            get { return _eReportDateGroup; }
            set { _eReportDateGroup = value; }
        }

        /// <summary>
        /// Gets and sets the date range of the report. (This month, This year, This week, Custom...)
        /// </summary>
        [DataMember]
        public TransactionReportDateRange ReportDateRange
        {
            get { return _eReportDateRange; }
            set { _eReportDateRange = value; }
        }

        /// <summary>
        /// Gets and sets the start date of the report. (Used if the "Custom" date range is selected)
        /// </summary>
        [DataMember]
        public DateTime ReportStartDate
        {
            // Both getter and setter drop the time of day, so callers always see midnight.
            get { return _dtReportStartDate.Date; }
            set { _dtReportStartDate = value.Date; }
        }

        /// <summary>
        /// Gets and sets the end date of the report. (Used if the "Custom" date range is selected)
        /// </summary>
        [DataMember]
        public DateTime ReportEndDate
        {
            get { return _dtReportEndDate.Date; }
            set { _dtReportEndDate = value.Date; }
        }

        /// <summary>
        /// Gets and sets the title of the report.
        /// </summary>
        [DataMember]
        public string ReportTitle
        {
            get { return _sReportTitle; }
            set { _sReportTitle = value; }
        }

        /// <summary>
        /// Gets and sets the field group of the report. (Document Count, Total Line items, Total All Items, Total Weight)
        /// </summary>
        [DataMember]
        public TransactionReportFieldGroup ReportFieldGroup
        {
            get { return _eReportFieldGroup; }
            set { _eReportFieldGroup = value; }
        }

        /// <summary>
        /// Gets and sets the of whether to breakdown the report totals by store codes.
        /// </summary>
        [DataMember]
        public bool StoreBreakdown
        {
            get { return _bStoreBreakdown; }
            set { _bStoreBreakdown = value; }
        }

        /// <summary>
        /// Gets and sets the of whether to include duplicate orders in the report totals.
        /// </summary>
        [DataMember]
        public bool IncludeDuplicateOrders
        {
            get { return _bIncludeDuplicateOrders; }
            set { _bIncludeDuplicateOrders = value; }
        }

        /// <summary>
        /// Gets and sets the of whether to include duplicate control numbers in the report totals.
        /// </summary>
        [DataMember]
        public bool IncludeDuplicateControlNumbers
        {
            get { return _bIncludeDuplicateControlNumbers; }
            set { _bIncludeDuplicateControlNumbers = value; }
        }

        /// <summary>
        /// Gets and sets the of whether to include all partners in the report totals.
        /// </summary>
        [DataMember]
        public bool IncludeAllPartners
        {
            get { return _bIncludeAllPartners; }
            set { _bIncludeAllPartners = value; }
        }

        /// <summary>
        /// Gets and sets the of whether to include all document types in the report totals.
        /// </summary>
        [DataMember]
        public bool IncludeAllDocuments
        {
            get { return _bIncludeAllDocumentTypes; }
            set { _bIncludeAllDocumentTypes = value; }
        }

        /// <summary>
        /// Gets and sets the of whether to include all related document types in the report totals.
        /// </summary>
        [DataMember]
        public bool IncludeAllRelatedDocuments
        {
            get { return _bIncludeAllRelatedDocumentTypes; }
            set { _bIncludeAllRelatedDocumentTypes = value; }
        }

        /// <summary>
        /// Gets and sets the list of document types to include in the report totals.
        /// </summary>
        [DataMember]
        public List<string> DocumentTypes
        {
            get { return _lstDocumentTypes; }
            set { _lstDocumentTypes = value; }
        }

        [DataMember]
        public List<string> RelatedDocumentTypes
        {
            get { return _lsRelatedDocumentTypes; }
            set { _lsRelatedDocumentTypes = value; }
        }
        /// <summary>
        /// Gets and sets the list of partner names to include in the report totals.
        /// </summary>
        [DataMember]
        public List<string> Partners
        {
            get { return _lstPartners; }
            set { _lstPartners = value; }
        }

        /// <summary>
        /// Gets and sets the list of report directions.
        /// </summary>
        [DataMember]
        public List<TransactionReportDirection> Directions
        {
            get { return _lstDirections; }
            set { _lstDirections = value; }
        }

        /// <summary>
        ///  property to hold XML string containing Apt Schedule event settings
        /// </summary>
        [DataMember]
        public string SchEventSettings
        {
            get { return _sSchEventSettings; }
            set { _sSchEventSettings = value; }
        }

        /// <summary>
        /// property to hold the e-mail recipients of the report
        /// </summary>
        [DataMember]
        public string EmailTo
        {
            get { return _sEmailTo; }
            set { _sEmailTo = value; }
        }


        /// <summary>
        /// Adds a transaction ID to the list of transactions.
        /// </summary>
        /// <param name="TxnID"></param>
        public void AddTransaction(int TxnID)
        {
            // Duplicates are ignored, so the list acts as an ordered set; the same rule applies to
            // all Add methods below.
            if (!_lstTxnIDs.Contains(TxnID))
                _lstTxnIDs.Add(TxnID);
        }

        /// <summary>
        /// Adds all of the available activities logs to the list of activities.
        /// </summary>
        public void AddAllActivities()
        {
            // Clears first so the result is exactly this fixed set, in this order, whatever was
            // there before.
            _lstActivities.Clear();
            _lstActivities.Add(ActivityType.TransactionCreated);
            _lstActivities.Add(ActivityType.TransactionCopied);
            _lstActivities.Add(ActivityType.TransactionReceived);
            _lstActivities.Add(ActivityType.TransactionImported);
            _lstActivities.Add(ActivityType.TransactionTurnaround);
            _lstActivities.Add(ActivityType.PartnerToPartnerTurnaround);
            _lstActivities.Add(ActivityType.TransactionAcknowledgedOutbound);
            _lstActivities.Add(ActivityType.TransactionModified);
            _lstActivities.Add(ActivityType.TransactionExported);
            _lstActivities.Add(ActivityType.TransactionExportedToShipping);
            _lstActivities.Add(ActivityType.TransactionImportedFromShipping);
            _lstActivities.Add(ActivityType.TransactionPrinted);
            _lstActivities.Add(ActivityType.PackingListPrinted);
            _lstActivities.Add(ActivityType.LabelsPrinted);
            _lstActivities.Add(ActivityType.TransactionSent);
            _lstActivities.Add(ActivityType.TransactionAcknowledgedInbound);
        }

        /// <summary>
        /// Adds the specified activity log to the list of activities.
        /// </summary>
        /// <param name="activity"></param>
        public void AddActivity(ActivityType activity)
        {
            if (!_lstActivities.Contains(activity))
                _lstActivities.Add(activity);
        }

        /// <summary>
        /// Removes the specified activity log from the list of activities.
        /// </summary>
        /// <param name="activity"></param>
        public void RemoveActivity(ActivityType activity)
        {
            if (_lstActivities.Contains(activity))
                _lstActivities.Remove(activity);
        }

        /// <summary>
        /// Adds the specified document type to the list of document types.
        /// </summary>
        /// <param name="docType"></param>
        public void AddDocumentType(string docType)
        {
            if (!_lstDocumentTypes.Contains(docType))
                _lstDocumentTypes.Add(docType);
        }

        /// <summary>
        /// Removes the specified document type from the list of document types.
        /// </summary>
        /// <param name="docType"></param>
        public void RemoveDocumentType(string docType)
        {
            if (_lstDocumentTypes.Contains(docType))
                _lstDocumentTypes.Remove(docType);
        }

        public void AddRelatedDocumentType(string docType)
        {
            if (!_lsRelatedDocumentTypes.Contains(docType))
                _lsRelatedDocumentTypes.Add(docType);
        }

        public void RemoveRelatedDocumentType(string docType)
        {
            if (_lsRelatedDocumentTypes.Contains(docType))
                _lsRelatedDocumentTypes.Remove(docType);
        }

        /// <summary>
        /// Adds the specified partner to the list of partners.
        /// </summary>
        /// <param name="partner"></param>
        public void AddPartner(string partner)
        {
            if (!_lstPartners.Contains(partner))
                _lstPartners.Add(partner);
        }

        /// <summary>
        /// Removes the specified partner from the list of partners.
        /// </summary>
        /// <param name="partner"></param>
        public void RemovePartner(string partner)
        {
            if (_lstPartners.Contains(partner))
                _lstPartners.Remove(partner);
        }

        /// <summary>
        /// Adds the specified document transaction direction to the list of directions.
        /// </summary>
        /// <param name="direction"></param>
        public void AddDirection(TransactionReportDirection direction)
        {
            if (!_lstDirections.Contains(direction))
                _lstDirections.Add(direction);
        }

        /// <summary>
        /// Removes the specified document transaction direction from the list of directions.
        /// </summary>
        /// <param name="direction"></param>
        public void RemoveDirection(TransactionReportDirection direction)
        {
            if (_lstDirections.Contains(direction))
                _lstDirections.Remove(direction);
        }

        /// <summary>
        /// True when Incoming is in the directions list; setting it adds or removes only that entry
        /// and leaves other directions unchanged.
        /// </summary>
        public bool IncludeInboundDocuments
        {
            get { return _lstDirections.Contains(TransactionReportDirection.Incoming); }
            set
            {
                if (value)
                    AddDirection(TransactionReportDirection.Incoming);
                else
                    RemoveDirection(TransactionReportDirection.Incoming);
            }
        }

        /// <summary>
        /// Same as IncludeInboundDocuments, for Outgoing.
        /// </summary>
        public bool IncludeOutboundDocuments
        {
            get { return _lstDirections.Contains(TransactionReportDirection.Outgoing); }
            set
            {
                if (value)
                    AddDirection(TransactionReportDirection.Outgoing);
                else
                    RemoveDirection(TransactionReportDirection.Outgoing);
            }
        }

        #region Attributes
        private int _iBSPCompanyID;

        // Transaction Report Variables
        private TransactionReportType _eReportType = TransactionReportType.Summary;
        private TransactionReportFormat _eReportFormat = TransactionReportFormat.List;
        private TransactionReportOutput _eReportOutput = TransactionReportOutput.Report;
        private TransactionReportActionType _eReportActionType = TransactionReportActionType.All;
        private TransactionReportDateGroup _eReportDateGroup = TransactionReportDateGroup.Day;
        private TransactionReportDateRange _eReportDateRange = TransactionReportDateRange.ThisMonth;
        private TransactionReportFieldGroup _eReportFieldGroup = TransactionReportFieldGroup.TotalCount;
        /// <summary>
        /// -1 marks an ID that was not given; the constructor replaces it only for the interfaces
        /// that read that element.
        /// </summary>
        private int _FolderID = -1;
        private int _DestinationFolderID = -1;
        private int _SearchID = -1;
        private string _sReportTitle = String.Empty;
        private string _FolderName = "";
        private string _SearchParameterXml = "";
        private bool _bStoreBreakdown = false;
        private bool _bIncludeDuplicateOrders = false;
        private bool _bIncludeDuplicateControlNumbers = false;
        private bool _bIncludeAllPartners = false;
        private bool _bIncludeAllDocumentTypes = false;
        private bool _bIncludeAllRelatedDocumentTypes = false;
        /// <summary>
        /// Defaults to the current UTC day once the setters are used; a direct field read keeps the
        /// time of day, though ArgsToXml only writes the Date part.
        /// </summary>
        private DateTime _dtReportStartDate = DateTime.UtcNow;
        private DateTime _dtReportEndDate = DateTime.UtcNow;

        private List<int> _lstTxnIDs = new List<int>();
        private List<ActivityType> _lstActivities = new List<ActivityType>();
        private List<string> _lstDocumentTypes = new List<string>();
        private List<string> _lsRelatedDocumentTypes = new List<string>();
        private List<string> _lstPartners = new List<string>();
        private List<TransactionReportDirection> _lstDirections = new List<TransactionReportDirection>();
        private string _sSchEventSettings = "";
        private string _sEmailTo = "";
        #endregion
        /// <summary>
        /// This is the definition of the delegate that needs to be written to handle any subscribed report event.
        /// </summary>
        public delegate void ReportEvtHandler(object sender, ReportEventArgs e);
    }
}
