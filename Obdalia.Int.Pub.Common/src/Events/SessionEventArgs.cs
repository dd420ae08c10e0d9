#region Using directives

using System.Xml;
using System.Runtime.Serialization;

#endregion


namespace Obdalia.Int.Pub.Common.Events
{
	/// <summary>
	/// Session event arg class.
	/// This class defines the properties and behavior associated with 
	/// each session event. Inherits from BaseEventArgs.
	/// </summary>
	[DataContract]
	public class SessionEventArgs : BaseEventArgs
	{
		public delegate void SessionEvtHandler(object sender, SessionEventArgs e );

		#region Private member declarations		

		private const string XML_NAME = "Name";
		private const string XML_VALUE = "Value";
		protected EnumPublic.SessionEvent _sessionEvent;
		protected string		_sName;
		protected string		_sValue;
		protected int _iSessionId;
		protected int _iProfileId;

		private bool _bWriteRaw = false;

		#endregion

		#region Construction / Destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		public SessionEventArgs() : base()
		{
			// intialize properties
			_sName = "";
			_sValue = "";
			// Ids start at -1 as the unset value until a caller assigns them.
			_iSessionId = -1;
			_iProfileId = -1;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Outputs event argument to xml
		/// </summary>
		/// <param name="writer">XmlWriter to write to</param>
		protected override void ArgsToXml( XmlTextWriter writer )
		{
			// Element order here is the order the receiving side sees: profile id, session id,
			// name, then value.
			writer.WriteElementString( "CustProfileId", _iProfileId.ToString() );
			writer.WriteElementString( "SessionId", _iSessionId.ToString() );
			
			writer.WriteElementString( XML_NAME, _sName );
			// With WriteRaw set the value is inserted unescaped and must already be well-formed
			// XML; otherwise it is escaped as element text.
			if(_bWriteRaw)
			{
				writer.WriteStartElement(XML_VALUE);
				writer.WriteRaw(_sValue);
				writer.WriteEndElement();
			}
			else
			{
				writer.WriteElementString( XML_VALUE, _sValue );
			}

		}

		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the name associated with this session specific property
		/// </summary>
		[DataMember]
		public string Name 
		{
			get { return _sName; }
			set { _sName = value; }
		}

		/// <summary>
		/// Gets or sets the value associated with this session specific property
		/// </summary>
		/// <remarks>Note, the value must already be in a format that can be displayed to a user.</remarks>
		[DataMember]
		public string Value 
		{
			get { return _sValue; }
			set { _sValue = value; }
		}

		/// <summary>
		/// Gets or sets the sessionId associated with this session specific property
		/// </summary>
		[DataMember]
		public int SessionId 
		{
			get { return _iSessionId; }
			set { _iSessionId = value; }
		}

		/// <summary>
		/// Gets or sets the profileId associated with this session specific property
		/// </summary>
		[DataMember]
		public int ProfileId 
		{
			get { return _iProfileId; }
			set { _iProfileId = value; }
		}

		/// <summary>
		/// The value property will be output as RAW XML from the xml writer onto the stream, rather than to be escaped.
		/// </summary>
		[DataMember]
		public bool WriteRaw
		{
			get { return _bWriteRaw; }
			set { _bWriteRaw = value; }
		}
		#endregion
		
	}
}
