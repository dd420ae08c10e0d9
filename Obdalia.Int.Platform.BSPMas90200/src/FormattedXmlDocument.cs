using System.IO;
using System.Text;
using System.Xml;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// Builds XML through a writer that strips invalid characters, then loads the buffered output
    /// into an XmlDocument.
    /// </summary>
    internal class FormattedXmlDocument
    {
        internal XmlDocument doc;
        private readonly Encoding encoding;
        internal XmlWriterSettings settings;
        internal XmlRemoveInvalidCharacterWriter writer;
        internal MemoryStream xmlStream;

        /// <summary>
        /// Creates a new XmlDocument with UTF-8 encoded XmlWriter
        /// </summary>
        internal FormattedXmlDocument()
        {
            doc = new XmlDocument();
            xmlStream = new MemoryStream();
            // Fragment conformance lets content be written without a single root element, though
            // the loaded document still needs one.
            settings = new XmlWriterSettings() { ConformanceLevel = ConformanceLevel.Fragment };
            // The encoding field is never set before this runs, so the default constructor always
            // uses the writer's default encoding.
            if (encoding != null)
                writer = new XmlRemoveInvalidCharacterWriter(xmlStream, encoding);
            else
                writer = new XmlRemoveInvalidCharacterWriter(xmlStream);
        }

        /// <summary>
        /// Creates a new XmlDocument with the encoding of the constructor XmlWriter
        /// </summary>
        internal FormattedXmlDocument(Encoding encoding) : this()
        {
            this.encoding = encoding;
            // Replaces the writer built by the chained constructor; both wrap the same stream.
            if (encoding != null)
                writer = new XmlRemoveInvalidCharacterWriter(xmlStream, encoding);
        }

        /// <summary>
        /// Load an encoded data stream to XML
        /// </summary>
        /// <param name="xmlStream"></param>
        internal void Load(MemoryStream xmlStream)
        {
            // Flushing first pushes any buffered output into the stream before it is read.
            writer.Flush();
            // The stream is rewound because writing leaves its position at the end.
            xmlStream.Position = 0;
            doc.Load(xmlStream);
        }

        /// <summary>
        /// Load the constructor's encoded data stream to XML
        /// </summary>
        internal void Load()
        {
            Load(xmlStream);
        }
    }
}
