/*
 * Defines the argument objects for the integration framework's events, each with its handler
 * delegate nested inside its class. A handler type is therefore named through its class, as in
 * IntegrationEventArgs.IntegrationEvtHandler. All data sits in public mutable fields, so a handler
 * can write values such as Response, Configuration or PropertyValue into the same object it
 * received. Enumerations groups three enums for message kinds, integration types and caller
 * contexts.
 */
using System;
using System.Diagnostics;
using Obdalia.Int.Pub.Integration;

namespace Obdalia.Int.Pub.Integration 
{
	public class IntegrationEventArgs
	{
		public object Format = null;
		public string Request = "";
		public string Response = "";
		/// <summary>
		/// Cancel starts false and Success starts true, so a handler that changes nothing leaves
		/// the arguments marked as successful and not cancelled.
		/// </summary>
		public bool Cancel = false;
		public bool Success = true;

		public IntegrationEventArgs()
		{
		}

		/// <summary>
		/// Stores the payload in Request, while Response keeps its empty-string default rather than
		/// null.
		/// </summary>
		public IntegrationEventArgs(string EventData)
		{
			this.Request = EventData;
		}

		public delegate void IntegrationEvtHandler(object sender, IntegrationEventArgs e);
	
	}

	public class IntegrationConfigurationEventArgs
	{
		public string TradingPartner = String.Empty;
		public string AccountID = String.Empty;
		public string TransactionID = String.Empty;
		public string TransactionFormat = String.Empty;
		public string Configuration = String.Empty;
		public bool   Cancel = false;
		public bool   Success = true;
		public bool   MergeConfigurations = false;
        public bool   PartnerLevelSettings = false;
        public string NextDocumentNumber = "";
        /// <summary>
        /// Starts at -1, and no constructor sets it, so it stays -1 until a caller assigns it.
        /// </summary>
        public int    SessionID = -1;
        public string NextDocumentControl = FrameworkConst.DEFAULT_NEXT_DOC_CONTROL;


        public IntegrationConfigurationEventArgs()
		{
		}

		/// <summary>
		/// A call with two strings resolves here, with MergeConfigurations false and Configuration
		/// left empty. The (string, bool) overload below instead leaves TransactionFormat empty.
		/// </summary>
		public IntegrationConfigurationEventArgs(string AccountID, string TransactionFormat, bool MergeConfigurations = false)
		{
			this.AccountID = AccountID;
			this.TransactionFormat = TransactionFormat;
			this.MergeConfigurations = MergeConfigurations;
		}

        public IntegrationConfigurationEventArgs(string AccountID, bool UsePartnerLevelSettings)
		{
			this.AccountID = AccountID;
			this.PartnerLevelSettings = UsePartnerLevelSettings;
		}

		public IntegrationConfigurationEventArgs(string AccountID, string TransactionFormat, string Configuration, bool MergeConfigurations = false)
		{
			this.AccountID = AccountID;
			this.TransactionFormat = TransactionFormat;
			this.Configuration = Configuration;
			this.MergeConfigurations = MergeConfigurations;
		}

		public delegate void IntegrationConfigurationEvtHandler(object sender, IntegrationConfigurationEventArgs e);
	
	}

	public class IntegrationLoggingEventArgs
	{
		public TraceEventType eventType;
		public object[] args;

		public IntegrationLoggingEventArgs()
		{
			eventType = TraceEventType.Information;
			args = new object[0];
		}

		/// <summary>
		/// A single string argument binds to this overload rather than the params one, and is
		/// wrapped in a one-element args array.
		/// </summary>
		public IntegrationLoggingEventArgs(TraceEventType eventType, string message)
		{
			this.eventType = eventType;
			this.args = new object[]{message};
		}

		public IntegrationLoggingEventArgs(TraceEventType eventType, params object[] args)
		{
			this.eventType = eventType;
			// The array is kept by reference, so an array passed directly stays shared with the
			// caller, and later changes to it appear in args.
			this.args = args;
		}

		public delegate void IntegrationLoggingEvtHandler(object sender, IntegrationLoggingEventArgs e);
	
	}

    public class IntegrationPropertyEventArgs
    {
        public string AccountID = String.Empty;
        public string TransactionFormat = String.Empty;
        public string PropertyName = String.Empty;
        public string PropertyValue = String.Empty;

        public IntegrationPropertyEventArgs()
        {
        }

        /// <summary>
        /// PropertyValue stays empty with this overload, because only the four-argument constructor
        /// sets it.
        /// </summary>
        public IntegrationPropertyEventArgs(string AccountID,
                                    string TransactionFormat,
                                    string PropertyName)
        {
            this.AccountID = AccountID;
            this.TransactionFormat = TransactionFormat;
            this.PropertyName = PropertyName;

        }

        public IntegrationPropertyEventArgs(string AccountID,
                                    string TransactionFormat,
                                    string PropertyName,
                                    string PropertyValue
                                    )
        {
            this.AccountID = AccountID;
            this.TransactionFormat = TransactionFormat;
            this.PropertyName = PropertyName;
            this.PropertyValue = PropertyValue;
        }

        public delegate void IntegrationPropertyEvtHandler(object sender, IntegrationPropertyEventArgs e);
    }

	public class Enumerations
	{
		/// <summary>
		/// Members have no explicit values, so they number from 0: Success is 0 and Exception is 6,
		/// and reordering them changes those numbers.
		/// </summary>
		public enum MessageType
		{
			Success,
			Error,
			Warning,
			Information,
			Progress,
			Diagnostic,
			Exception
		}

        public enum IntegrationType
        {
            LocalFlatFile,
            LocalFramework,
            CloudFramework,
            CloudFlatFile,
            RestAPI,
            AS2
        }

		/// <summary>
		/// Numbering starts at 1, so default(CallerContext) is 0, which matches no named member.
		/// </summary>
		public enum CallerContext
		{
			Default = 1,
			Web = 2,
			WindowsService = 3,
			Scheduler = 4,
			WebService = 5,
			Direct = 6
		}
	}
}
