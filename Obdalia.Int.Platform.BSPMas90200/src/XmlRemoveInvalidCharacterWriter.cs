/*
 * Text headed for the XML output is filtered before it is written: WriteString and WriteRaw pass
 * it through RemoveInvalidCharacters and hand the result to the base XmlTextWriter. The filter
 * keeps each character XmlConvert.IsXmlChar accepts and each well-formed surrogate pair, and drops
 * everything else.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// An XmlTextWriter that drops the characters XML 1.0 cannot hold (control characters,
    /// lone surrogates), so text read from Sage 100 never breaks the response document.
    /// </summary>
    internal class XmlRemoveInvalidCharacterWriter : XmlTextWriter
    {
        internal XmlRemoveInvalidCharacterWriter(Stream stream) : base(stream, null)
        {
        }

        internal XmlRemoveInvalidCharacterWriter(Stream stream, Encoding encoding) : base(stream, encoding)
        {
        }

        public override void WriteString(string text)
        {
            base.WriteString(RemoveInvalidCharacters(text));
        }

        public override void WriteRaw(string data)
        {
            base.WriteRaw(RemoveInvalidCharacters(data));
        }

        internal static string RemoveInvalidCharacters(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            // The builder is created only at the first invalid character, so text with nothing to
            // drop is returned as the same instance without copying.
            StringBuilder oResult = null;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                bool bValid;
                int iLength = 1;
                // A high surrogate directly followed by a low one is kept as a two-char unit; the
                // jump at the end of the loop then skips the low half.
                if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
                {
                    bValid = true;
                    iLength = 2;
                }
                else
                {
                    bValid = XmlConvert.IsXmlChar(c);
                }

                if (!bValid && oResult == null)
                    oResult = new StringBuilder(text, 0, i, text.Length);
                if (oResult != null && bValid)
                    oResult.Append(text, i, iLength);
                i += iLength - 1;
            }
            return oResult == null ? text : oResult.ToString();
        }
    }
}
