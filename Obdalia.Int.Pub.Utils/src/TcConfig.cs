/*
 * Keeps settings as text under a section name and an entry name, and reads them back as string,
 * bool or int, falling back to the caller's default. TcConfig holds the conversion rules and
 * leaves storage to GetEntryText and SetEntryText. TcConfigXml keeps the settings in one XML file.
 * Each read and each write reloads the whole file under a lock held by that instance, and each
 * write saves the file at once. So two instances on the same file see each other's saved changes,
 * but they do not share a lock.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Obdalia.Int.Pub.TcConfig
{
    /// <summary>
    /// A profile of named sections holding named entries. Reads give the caller's default when the
    /// entry is missing or its text does not convert to the requested type.
    /// </summary>
    public abstract class TcConfig
    {
        /// <summary>The stored text of the entry, or null when the section or entry is missing.</summary>
        protected abstract string GetEntryText(string sSection, string sEntry);

        /// <summary>Stores the text of the entry, creating the section and entry as needed.</summary>
        protected abstract void SetEntryText(string sSection, string sEntry, string sValue);

        public bool HasEntry(string sSection, string sEntry)
        {
            // An entry stored with an empty value still counts as present, because only null means
            // missing; SetValue with null stores empty text, so HasEntry is true afterwards.
            return GetEntryText(sSection, sEntry) != null;
        }

        public string GetValue(string sSection, string sEntry, string sDefault)
        {
            string sValue = GetEntryText(sSection, sEntry);
            return sValue ?? sDefault;
        }

        public bool GetValue(string sSection, string sEntry, bool bDefault)
        {
            string sValue = GetEntryText(sSection, sEntry);
            if (sValue == null)
                return bDefault;
            bool bValue;
            // bool.TryParse accepts "true" or "False" in any case. Failing that, an integer is
            // read, so "1" or "-3" give true and "0" gives false. Any other text, such as "yes",
            // gives the default.
            if (bool.TryParse(sValue.Trim(), out bValue))
                return bValue;
            int iValue;
            if (int.TryParse(sValue.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue))
                return iValue != 0;
            return bDefault;
        }

        public int GetValue(string sSection, string sEntry, int iDefault)
        {
            string sValue = GetEntryText(sSection, sEntry);
            int iValue;
            // The Integer style allows surrounding whitespace and a leading sign, but no thousands
            // separator or decimal point. So "1,000", "2.5" and a number outside the int range all
            // give the default.
            if (sValue != null && int.TryParse(sValue.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue))
                return iValue;
            return iDefault;
        }

        public void SetValue(string sSection, string sEntry, object oValue)
        {
            // An empty name is rejected just like a null one, with ArgumentNullException in both
            // cases.
            if (String.IsNullOrEmpty(sSection))
                throw new ArgumentNullException("sSection");
            if (String.IsNullOrEmpty(sEntry))
                throw new ArgumentNullException("sEntry");
            // Null is stored as empty text. GetValue returns that text as is for strings, but
            // turns it into the default for bool and int. The invariant culture writes 2.5 the
            // same way on every machine, and a bool is written as "True" or "False", which the
            // bool reader accepts.
            string sValue = oValue == null ? "" : Convert.ToString(oValue, CultureInfo.InvariantCulture);
            SetEntryText(sSection, sEntry, sValue);
        }
    }

    /// <summary>
    /// A TcConfig kept in an XML file:
    /// &lt;profile&gt;&lt;section name="..."&gt;&lt;entry name="..."&gt;value&lt;/entry&gt;&lt;/section&gt;&lt;/profile&gt;.
    /// A missing file is an empty profile; every SetValue writes the file at once.
    /// </summary>
    public class TcConfigXml : TcConfig
    {
        private const string ROOT = "profile";
        private const string SECTION = "section";
        private const string ENTRY = "entry";
        private const string NAME = "name";

        private readonly string _sFileName;
        private readonly object _oLock = new object();

        public TcConfigXml(string sFileName)
        {
            // Callers build the path with '\\'; where that is not the separator, use the native one.
            if (Path.DirectorySeparatorChar != '\\' && sFileName != null)
                sFileName = sFileName.Replace('\\', Path.DirectorySeparatorChar);
            _sFileName = sFileName;
        }

        private XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(_sFileName))
            {
                doc.Load(_sFileName);
            }
            // Only a missing file leaves the document without a root here, since Load throws on a
            // file with no root element or with malformed XML. The declaration and the empty
            // profile root are built in memory, and they reach disk only with the next
            // SetEntryText.
            if (doc.DocumentElement == null)
            {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                doc.AppendChild(doc.CreateElement(ROOT));
            }
            return doc;
        }

        private static XmlElement FindChild(XmlElement parent, string sElement, string sName)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement el = node as XmlElement;
                // The element name and the name attribute are compared case-sensitively. If names
                // repeat, the first match in document order wins, and later duplicates are neither
                // read nor updated.
                if (el != null && el.Name == sElement && el.GetAttribute(NAME) == sName)
                    return el;
            }
            return null;
        }

        protected override string GetEntryText(string sSection, string sEntry)
        {
            lock (_oLock)
            {
                XmlDocument doc = Load();
                XmlElement section = FindChild(doc.DocumentElement, SECTION, sSection);
                if (section == null)
                    return null;
                XmlElement entry = FindChild(section, ENTRY, sEntry);
                // InnerText joins all the text under the entry. An entry with no text gives an
                // empty string, not null.
                return entry == null ? null : entry.InnerText;
            }
        }

        protected override void SetEntryText(string sSection, string sEntry, string sValue)
        {
            lock (_oLock)
            {
                XmlDocument doc = Load();
                XmlElement section = FindChild(doc.DocumentElement, SECTION, sSection);
                if (section == null)
                {
                    section = doc.CreateElement(SECTION);
                    section.SetAttribute(NAME, sSection);
                    doc.DocumentElement.AppendChild(section);
                }
                XmlElement entry = FindChild(section, ENTRY, sEntry);
                if (entry == null)
                {
                    entry = doc.CreateElement(ENTRY);
                    entry.SetAttribute(NAME, sEntry);
                    section.AppendChild(entry);
                }
                // Setting InnerText replaces any child nodes and escapes markup characters, so a
                // value holding < or & is read back as the same text.
                entry.InnerText = sValue;

                // GetFullPath resolves a relative file name against the current directory, so the
                // folder is created where Save will write. Save then overwrites the whole file.
                string sDir = Path.GetDirectoryName(Path.GetFullPath(_sFileName));
                if (!String.IsNullOrEmpty(sDir) && !Directory.Exists(sDir))
                    Directory.CreateDirectory(sDir);
                doc.Save(_sFileName);
            }
        }
    }
}
