using System;
using System.Runtime.Serialization;
using System.Data;
using System.Xml;
using System.Xml.Linq;
using System.ServiceModel;
using Obdalia.Int.Pub.Common.DataObjects.dsoAddressSync;

namespace Obdalia.Int.Pub.Common.Events
{
    /// <summary>
    /// Event payload for address synchronization. Parameters are stored only as an XML string, and
    /// the three Parameters properties are views over it.
    /// </summary>
    [DataContract]
    [ServiceKnownType(typeof(EnumPublic.AddressSyncEvent))]
    [ServiceKnownType(typeof(dsoAddressSync))]
    public class AddressSyncEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Delegate on which all OPFClient subscribers can subscribe to a AddressSyncEvt event
        /// </summary>
        /// <param name="sender">the object sending the event</param>
        /// <param name="e">EventData object</param>
        public delegate void AddressSyncEvtHandler(object sender, AddressSyncEventArgs e);

        private EnumPublic.AddressSyncEvent _AddressSyncEvt;

        /// <summary>
        /// Provide access to the initialized event type
        /// </summary>
        [DataMember]
        public EnumPublic.AddressSyncEvent AddressSyncEvt
        {
            get { return _AddressSyncEvt; }
            set { _AddressSyncEvt = value; }
        }

        /// <summary>
        /// -1 is the default when no partner configuration has been set.
        /// </summary>
        private int _iPartnerConfigID = -1;

        /// <summary>
        /// Holds the Partner Configuration ID to be used.
        /// </summary>
        [DataMember]
        public int PartnerConfigID
        {
            get { return _iPartnerConfigID; }
            set { _iPartnerConfigID = value; }
        }

        /// <summary>
        /// Default for the backing string; the constructor replaces it with a single Parameter
        /// element.
        /// </summary>
        private string _sParameters = "<Parameters />";
        
        /// <summary>
        /// Holds a XML string containing the parameters to be processed.
        /// </summary>
        [DataMember]
        public string ParametersAsString
        {
            get { return _sParameters; }
            set { _sParameters = value; }
        }

        /// <summary>
        /// Not a DataMember, so the addresses are not part of the contract and are null after
        /// deserialization.
        /// </summary>
        private DataSet _dsAddresses = null;

        /// <summary>
        /// Holds a DataSet containing the addresses to process.
        /// </summary>
        public DataSet Addresses
        {
            get { return _dsAddresses; }
            set { _dsAddresses = value; }
        }
        /// <summary>
        /// Provides an XmlNode containing parameters to be processed
        /// </summary>
        public XmlNode Parameters
        {
            // Parses the stored string on every read, so each call returns a new node and changing
            // it does not change the stored value.
            get { return _sParameters.GetXmlNode(); }
            // Throws on null because OuterXml is read with no check; assign an element to clear
            // instead.
            set { _sParameters = value.OuterXml; }
        }
        /// <summary>
        /// Provides an Linq Node containing parameters to be processed
        /// </summary>
        public XNode ParametersAsXNode
        {
            // Like Parameters, this parses again on every read and throws on a null assignment.
            get { return _sParameters.GetXNode(); }
            set { _sParameters = value.ToString(); }
        }

        /// <summary>
        /// Constructor for AddressSyncEventArgs class
        /// </summary>
        public AddressSyncEventArgs()
        {
            // Initialize Params - otherwise will break subscribers
            XDocument xd = XDocument.Parse("<Parameter />");
            // Sets the stored string to a Parameter element so the Parameters getters return a
            // node rather than failing on an empty string.
            ParametersAsXNode = xd.Element("Parameter");
        }

        /// <summary>
        /// Fill the text writer with the serialized version of the members of the event args
        /// </summary>
        /// <param name="writer">XmlTextWriter to serialize the data in to</param>
        protected override void ArgsToXml(XmlTextWriter writer)
        {
            // Writes the partner id before the raw parameters, so readers of this XML find
            // PartnerConfigID first.
            writer.WriteElementString("PartnerConfigID", _iPartnerConfigID.ToString());
            // Parses the stored string again; this is null only when the string is null or empty.
            if (Parameters != null)
            {
                // WriteRaw inserts the text unescaped, so the parameters must already be
                // well-formed XML or the output will be broken.
                writer.WriteRaw(Parameters.OuterXml);
            }
        }
    }
}

namespace Obdalia.Int.Pub.Common.Events
{
    /// <summary>
    /// This is a set of Extension Methods to get NodeTypes between Xml and L.I.N.Q.
    /// </summary>
    public static class TcXmlExtensions
    {
        #region XmlNode
        /// <summary>
        /// Get an XNode from an XmlNode
        /// </summary>
        public static XNode GetXNode(this XmlNode node)
        {
            if (node == null)
            {
                return null;
            }

            // Writing into an XDocument through its writer builds the node without formatting and
            // reparsing it as text.
            XDocument xDoc = new XDocument();
            using (XmlWriter xmlWriter = xDoc.CreateWriter())
            {
                node.WriteTo(xmlWriter);
            }
            // Returns the root element, so a non-element node such as a comment or bare text gives
            // null.
            return xDoc.Root;
        }

        /// <summary>
        /// Get an XmlNode from a XNode
        /// </summary>
        public static XmlNode GetXmlNode(this XNode node)
        {
            if (node == null)
            {
                return null;
            }

            using (XmlReader xmlReader = node.CreateReader())
            {
                XmlDocument dummyDoc = new XmlDocument();
                dummyDoc.Load(xmlReader);
                // FirstChild is the first node, so an XML declaration or comment before the root
                // is returned instead of the element.
                return dummyDoc.FirstChild;
            }
        }
        #endregion XmlNode

        #region XmlDocument

        /// <summary>
        /// Get an XDocument from an XmlDocument
        /// </summary>
        public static XDocument GetXDocument(this XmlDocument document)
        {
            if (document == null)
            {
                return null;
            }

            XDocument xDoc = new XDocument();
            using (XmlWriter xmlWriter = xDoc.CreateWriter())
            {
                document.WriteTo(xmlWriter);
            }
            return xDoc;
        }

        /// <summary>
        /// Get a XmlDocument from an XDocument
        /// </summary>
        public static XmlDocument GetXmlDocument(this XDocument document)
        {
            if (document == null)
            {
                return null;
            }

            using (XmlReader xmlReader = document.CreateReader())
            {

                XmlDocument dummyDoc = new XmlDocument();
                dummyDoc.Load(xmlReader);
                return dummyDoc;
            }
        }

        /// <summary>
        /// Get a XmlDocument from an XNode
        /// </summary>
        public static XmlDocument GetXmlDocument(this XNode node)
        {
            if (node == null)
            {
                return null;
            }

            using (XmlReader xmlReader = node.CreateReader())
            {

                XmlDocument dummyDoc = new XmlDocument();
                dummyDoc.Load(xmlReader);
                return dummyDoc;
            }
        }

        /// <summary>
        /// Get a XmlDocument from a string
        /// </summary>
        public static XmlDocument GetXmlDocument(this string document)
        {
            if (string.IsNullOrEmpty(document))
            {
                return null;
            }

            XmlDocument xmlDoc = new XmlDocument();
            // No resolver is set, so external DTDs and entities are not fetched while parsing.
            xmlDoc.XmlResolver = null;
            // Setting InnerXml parses the text and throws XmlException on malformed input.
            xmlDoc.InnerXml = document;
            return xmlDoc;
        }

        /// <summary>
        /// Get a XmlNode from a string
        /// </summary>
        public static XmlNode GetXmlNode(this string node)
        {
            if (string.IsNullOrEmpty(node))
            {
                return null;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.InnerXml = node;
            // Returns the root element, so a leading declaration or comment is skipped.
            return xmlDoc.DocumentElement;
        }

        /// <summary>
        /// Get a XNode from a string
        /// </summary>
        public static XNode GetXNode(this string node)
        {
            if (string.IsNullOrEmpty(node))
            {
                return null;
            }

            // Returns only the root element, dropping any declaration or comments around it, and
            // throws on malformed text.
            return (XDocument.Parse(node).Root);
        }

        /// <summary>
        /// Get an XDocument from a string
        /// </summary>
        public static XDocument GetXDocument(this string document)
        {
            if (string.IsNullOrEmpty(document))
            {
                return null;
            }

            return (XDocument.Parse(document));
        }
        #endregion XmlDocument
    }
}
