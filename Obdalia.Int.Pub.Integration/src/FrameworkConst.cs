/*
 * Holds the shared string names for the integration framework's XML. These include element and
 * attribute names for request, response, parameter and status documents, plus XPath templates that
 * callers fill with string.Format. Each value is const, so it is copied into every assembly that
 * references it, and changing one requires rebuilding those callers. Several constants share the
 * same text, such as "Parameter", "Type", "TransactionType" and "ConsolidatedTransactions", so
 * editing one leaves its twin unchanged.
 */
using System;

namespace Obdalia.Int.Pub.Integration 
{
	public class FrameworkConst
	{
		/// <summary>
		/// Default value of IntegrationConfigurationEventArgs.NextDocumentControl, so every
		/// instance starts with this text unless a caller overwrites it.
		/// </summary>
		public const string DEFAULT_NEXT_DOC_CONTROL = "NextDocNo.NextDocumentNumber";

        /// <summary>
        /// The Obsolete attribute flags each reference to this constant at build time even though
        /// the value stays in use, so those references act as reminders.
        /// </summary>
        [Obsolete("XML_FORMAT_CONFIG_ID is not being deprecated, this is a reminder that Obdalia.Int.Platform.BSPPlugin.ConfigSettings needs to be refactored to allow for integration decoupling")]
        public const string XML_FORMAT_CONFIG_ID = "FormatConfigID";

        public	const string XML_BSPFRAMEWORK_PARAMETER                 = "Parameter";
        public	const string XML_BSPFRAMEWORK_PARAMETERS                = "Parameters";
        public	const string XML_BSPFRAMEWORK_TYPE                      = "Type";
		public	const string XML_BSPFRAMEWORK_NAME                      = "Name";
		public	const string XML_BSPFRAMEWORK_DESC                      = "Description";
		public	const string XML_BSPFRAMEWORK_CONTROLTYPE               = "ControlType";
		public	const string XML_BSPFRAMEWORK_VALUES                    = "Values";
		public	const string XML_BSPFRAMEWORK_VALUE                     = "Value";
		public	const string XML_BSPFRAMEWORK_MAXLEN                    = "MaxLength";
		
		public	const string XML_BSPFRAMEWORK_TYPE_TXN                  = "Transactions";
		public	const string XML_BSPFRAMEWORK_TYPE_ITEM                 = "Items";
		public	const string XML_BSPFRAMEWORK_TYPE_ADDR                 = "Addresses";
		public	const string XML_BSPFRAMEWORK_TYPE_PARTNER              = "Partner";
		public	const string XML_BSPFRAMEWORK_TYPE_CONFIG               = "Configuration";

		public	const string XML_BSPFRAMEWORK_TXNID                     = "TransactionID";
        public	const string XML_BSPFRAMEWORK_TXNKEY                    = "TransactionKey";
		public	const string XML_BSPFRAMEWORK_TXNTYPE                   = "TransactionType";
		public	const string XML_BSPFRAMEWORK_ASYNC_EVENT                = "AsyncEventSetting";
		public	const string XML_BSPFRAMEWORK_IS_ASYNC                   = "IsAsync";
		public	const string XML_BSPFRAMEWORK_PROCESSING_MODE            = "ProcessingMode";
		public	const string XML_BSPFRAMEWORK_TRANSACTION_REPROCESSING	 = "TransactionReprocessing";
		public	const string XML_BSPFRAMEWORK_SAVE_TRANSACTION			 = "SaveTransaction";
		public	const string XML_BSPFRAMEWORK_CONSOLIDATED_TXNS			 = "ConsolidatedTransactions";
		public	const string XML_BSPFRAMEWORK_CONSOLIDATED_TXN			 = "ConsolidatedTransaction";
		public	const string XML_BSPFRAMEWORK_TXN			             = "Transaction";

        public  const string XML_TRADINGPARTNERS                        = "TradingPartners";

        public  const string XML_BSPFRAMEWORK_PARAMETER_QUERY           = "//Parameters/Parameter[@Name=\"{0}\"]";

        public  const string XML_BSPFRAMEWORK_REQUEST_NODE	            = "TcBspFrameworkRequest";
		public  const string XML_BSPFRAMEWORK_RESPONSE_NODE	            = "TcBspFrameworkResponse";
		public  const string XML_BSPFRAMEWORK_REQUEST_SCHEMA_NODE	    = "RequestSchema";
		public  const string XML_BSPFRAMEWORK_RESPONSE_SCHEMA_NODE	    = "ResponseSchema";
		public  const string XML_BSPFRAMEWORK_REQUEST_DATA_NODE         = "RequestData";
		public  const string XML_BSPFRAMEWORK_RESPONSE_DATA_NODE        = "ResponseData";
		public  const string XML_BSPFRAMEWORK_RESPONSE_STATUS_NODE      = "ResponseStatus";
		/// <summary>
		/// Same text as XML_BSPFRAMEWORK_CONSOLIDATED_TXNS and XML_BSPFRAMEWORK_CONSOLIDATED_TXN
		/// above, but these are separate constants, so keep them in step if either changes.
		/// </summary>
		public  const string XML_BSPFRAMEWORK_RESPONSE_CONSOLIDATED_TXNS_NODE	= "ConsolidatedTransactions";
		public  const string XML_BSPFRAMEWORK_RESPONSE_CONSOLIDATED_TXN_NODE	= "ConsolidatedTransaction";

		public  const string XML_BSPFRAMEWORK_DATAMODE_ATR              = "Mode";

		public  const string XML_BSPFRAMEWORK_PARAMETERS_NODE           = "Parameters";
		public  const string XML_BSPFRAMEWORK_VALUE_NODE                = "Value";
		public  const string XML_BSPFRAMEWORK_PARAMETER_NODE            = "Parameter";
		public  const string XML_BSPFRAMEWORK_PARAMTYPE_ATR             = "Type";
		public  const string XML_BSPFRAMEWORK_PARAMNAME_ATR             = "Name";

		public  const string XML_BSPFRAMEWORK_STATUS_NODE               = "Status";
		public  const string XML_BSPFRAMEWORK_STATUS_CODE_ATR           = "StatusCode";
		public	const string XML_BSPFRAMEWORK_STATUS_SEVERITY_ATR       = "StatusSeverity";
		public  const string XML_BSPFRAMEWORK_STATUS_MESSAGE_ATR        = "StatusMessage";
		public  const string XML_BSPFRAMEWORK_STATUS_ACCOUNTID_ATR      = "AccountID";
		public  const string XML_BSPFRAMEWORK_STATUS_TXNTYPE_ATR	    = "TransactionType";
 
		/// <summary>
		/// Descendant XPath templates for one to four path steps. For example, XML_FORMAT_2 with
		/// "TcBspFrameworkResponse" and "ResponseStatus" gives
		/// //TcBspFrameworkResponse/ResponseStatus. Supplying fewer arguments than placeholders
		/// makes string.Format throw a FormatException.
		/// </summary>
		public	const string XML_FORMAT_1                               = "//{0}";
		public	const string XML_FORMAT_2                               = "//{0}/{1}";
		public	const string XML_FORMAT_3                               = "//{0}/{1}/{2}";
		public	const string XML_FORMAT_4                               = "//{0}/{1}/{2}/{3}";
	}
}
