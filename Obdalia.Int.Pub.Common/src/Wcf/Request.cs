using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using Obdalia.Int.Pub.Common.Events;



namespace Obdalia.Int.Pub.Common.Wcf
{
    /// <summary>
    /// Message sent to the service. The session travels encrypted in Session and also as a plain
    /// SessionData member. Both members wrap the same backing field.
    /// </summary>
    [ServiceKnownType(typeof(SessionData))]
    [ServiceKnownType(typeof(BaseEventArgs))]
    [ServiceKnownType(typeof(ControlDates))]
    [DataContract]
    public class Request
    {
        #region<Attributes>

        /// <summary>
        /// The backing field starts non-null, and the getters below recreate it if it is lost, so
        /// readers never see null.
        /// </summary>
        private SessionData _SessionData = new SessionData();

        #endregion<Attributes>

        #region <Properties>

        /// <summary>
        /// Holds the Arguments aimed at determining the type of operation to be performed
        /// </summary>
        [DataMember]
        public BaseEventArgs EventData { get; set; }
        [DataMember]
        public string Session
        {
            // Serializes the current session and encrypts it on every read. Each read therefore
            // produces a fresh ciphertext for the state at that moment.
            get
            {
                if (_SessionData == null)
                {
                    _SessionData = new SessionData();
                }

                MemoryStream mem = new MemoryStream();
                DataContractSerializer ser = new DataContractSerializer(typeof(SessionData));
                ser.WriteObject(mem, _SessionData);
                // GetBuffer may be longer than the written data, so only Length bytes are decoded.
                string data = Encoding.UTF8.GetString(mem.GetBuffer(), 0, (int)mem.Length);
                return DataEncryption.Encrypt(data);
            }
            set
            {
                // A null value is ignored, so the current session is kept. Any other value must be
                // a string from DataEncryption.Encrypt, or the decrypt or ReadObject step throws.
                if (value != null)
                {
                    string data = DataEncryption.Decrypt(value);
                    MemoryStream reader = new MemoryStream(Encoding.UTF8.GetBytes(data));
                    DataContractSerializer ser = new DataContractSerializer(typeof(SessionData));

                    // This replaces the whole session, including any value set earlier through
                    // SessionData.
                    _SessionData = (SessionData)ser.ReadObject(reader);
                }
            }
        }
        [DataMember]
        public SessionData SessionData 
        {
            get
            {
                if (_SessionData == null)
                {
                    _SessionData = new SessionData();
                }
                return _SessionData;
            }
            // A null value is ignored, so the session can never be cleared to null through this
            // setter.
            set
            {
                if (value != null)
                {
                    this._SessionData = value;
                }
            }
        }
        /// <summary>
        /// The order in which the serializer sets Session and SessionData decides which one wins
        /// when a message carries both.
        /// </summary>
        [DataMember]
        public ControlDates ControlDates { get; set; }

        /// <summary>
        /// Holds the base URL for the service
        /// </summary>
        [DataMember]
        public string ServiceUrl = null;

        /// <summary>
        /// Holds the Integration Service ID. This will be populate using information from database.
        /// </summary>
        [DataMember]
        public string IntegrationServiceID = null;

        /// <summary>
        /// Holds the Integration Service version. This will be populate using information from database.
        /// </summary>
        [DataMember]
        public string IntegrationServiceVersion = null;

      

        #endregion <Properties>

        #region <Constructors>

        /// <summary>
        /// Constructor of the Request Class (Default constructor).
        /// </summary>
        public Request()
        {
            // PerformanceLogId starts at -1. That marks a request with no performance log entry.
            EventData = null;
            PerformanceLogId = -1;
            this.SessionData = new SessionData();
            this.ControlDates = new ControlDates();
        }

        #endregion <Constructors>

        /// <summary>
        /// Deserialize the Request
        /// </summary>
        /// <param name="SerializedRequest">Serialized Request</param>
        /// <returns>Request Object</returns>
        public static Request DeserializeRequest(string SerializedRequest)
        {
            // The text must be the UTF-8 XML produced by SerializeRequest. ReadObject throws on
            // anything else.
            MemoryStream Reader = new MemoryStream(Encoding.UTF8.GetBytes(SerializedRequest));
            DataContractSerializer Ser = new DataContractSerializer(typeof(Request));
            return (Request)Ser.ReadObject(Reader);
        }

        /// <summary>
        /// Serializes the Request
        /// </summary>
        /// <returns>Serialized Request as String</returns>
        public string SerializeRequest()
        {
            using(MemoryStream Mem = new MemoryStream())
            {
                DataContractSerializer Ser = new DataContractSerializer(typeof(Request));
                Ser.WriteObject(Mem, this);
                // Only the Length bytes that were written are decoded, not the whole buffer from
                // GetBuffer.
                return Encoding.UTF8.GetString(Mem.GetBuffer(), 0, (int)Mem.Length);
            }

        }

        public int PerformanceLogId { get; set; }

    }
}
