using System.Xml;
using System.Xml.Linq;
using Obdalia.Pub.Utils;

namespace Obdalia.Int.Pub.Utils
{
	/// <summary>
	/// Represents raw Xml in an LINQ To Xml node which can be inserted into the LINQ To Xml XML document while retaining the format of the raw Xml string inserted.
	/// </summary>
	public class XTcXmlWriter : XText
	{
		/// <summary>
		/// The string is kept as the node's plain text value until it is written.
		/// </summary>
		public XTcXmlWriter(string sData)
			: base(sData)
		{
		}

		/// <summary>
		/// Writes the serialized value without escaping, so its XML markup and formatting reach the
		/// output unchanged.
		/// </summary>
		public override void WriteTo(XmlWriter writer)
		{
			writer.WriteRaw(TcXml.SerializeElement(this.Value));
		}
	}
}
