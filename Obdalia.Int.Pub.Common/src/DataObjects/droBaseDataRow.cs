using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml;

namespace Obdalia.Int.Pub.Common.DataObjects
{
    /// <summary>
    /// Base of every data row object. A row keeps its own state (new, modified, deleted or
    /// unchanged) and the names of the fields changed since the last Reset of its table, so the
    /// receiving side can tell what to insert, update or delete. State and field names are data
    /// members and travel with the row.
    /// </summary>
    [DataContract]
    public abstract class droBaseDataRow : IModifiable
    {
        private XmlOptions _RowState = XmlOptions.None;
        private List<string> _ModifiedFields = new List<string>();

        /// <summary>
        /// Set while the DataContract serializer fills the row: the setters then only assign, so
        /// a received row keeps the state and changed fields it was sent with.
        /// </summary>
        [NonSerialized]
        private bool _bDeserializing;

        protected droBaseDataRow()
        {
        }

        /// <summary>
        /// State of the row: None until the row enters a table, New for a row added on this side,
        /// Modified for a changed existing row, Deleted for a removed row, Active when unchanged.
        /// </summary>
        [DataMember]
        public XmlOptions RowState
        {
            get { return _RowState; }
            set { _RowState = value; }
        }

        /// <summary>
        /// Names of the fields changed since the row was last accepted, in the order of their
        /// first change; each name appears once.
        /// </summary>
        [DataMember]
        public List<string> ModifiedFields
        {
            get
            {
                // Field initializers do not run for a deserialized row, so the list is made on
                // first use.
                if (_ModifiedFields == null)
                    _ModifiedFields = new List<string>();
                return _ModifiedFields;
            }
            set { _ModifiedFields = value; }
        }

        /// <summary>
        /// True when the row is new, modified or deleted. Setting true marks the row modified;
        /// setting false accepts its changes.
        /// </summary>
        public bool Modified
        {
            get { return (_RowState & (XmlOptions.New | XmlOptions.Modified | XmlOptions.Deleted)) != 0; }
            set
            {
                if (value)
                    Modify();
                else
                    AcceptChanges();
            }
        }

        /// <summary>
        /// Marks an unchanged row modified. A new or deleted row keeps its state (it is inserted
        /// or deleted as a whole), and so does a row that is in no table yet (None): it becomes
        /// new when it is added to one.
        /// </summary>
        public void Modify()
        {
            if (_RowState == XmlOptions.Active)
                _RowState = XmlOptions.Modified;
        }

        /// <summary>
        /// Makes the row unchanged: state Active and no changed fields.
        /// </summary>
        public void AcceptChanges()
        {
            _RowState = XmlOptions.Active;
            ModifiedFields.Clear();
        }

        /// <summary>
        /// Assigns a field and, when the value differs, records the change under every name
        /// given (null names are skipped) and marks the row modified.
        /// </summary>
        protected void UpdateField<T>(ref T field, T value, string name, params string[] otherNames)
        {
            if (_bDeserializing)
            {
                field = value;
                return;
            }
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;

            field = value;
            AddModifiedField(name);
            if (otherNames != null)
            {
                foreach (string otherName in otherNames)
                    AddModifiedField(otherName);
            }
            Modify();
        }

        private void AddModifiedField(string name)
        {
            if (!string.IsNullOrEmpty(name) && !ModifiedFields.Contains(name))
                ModifiedFields.Add(name);
        }

        [OnDeserializing]
        private void OnDeserializingRow(StreamingContext context)
        {
            _bDeserializing = true;
        }

        [OnDeserialized]
        private void OnDeserializedRow(StreamingContext context)
        {
            _bDeserializing = false;
        }

        /// <summary>
        /// Writes the row's fields to output, as attributes of the current element or as child
        /// elements.
        /// </summary>
        public abstract void ToXml(XmlWriter output, bool WriteAsAttributes);

        /// <summary>
        /// Writes one value as attribute or child element named name. A null value is not written.
        /// The format applies to dates only ("o" gives the round-trip form); other values are
        /// written in the invariant culture, booleans as true/false.
        /// </summary>
        protected void ToXml<T>(XmlWriter output, bool WriteAsAttributes, T value, string name, string format = null)
        {
            object oValue = value;
            if (oValue == null)
                return;

            string sValue = FormatValue(oValue, format);
            if (WriteAsAttributes)
                output.WriteAttributeString(name, sValue);
            else
                output.WriteElementString(name, sValue);
        }

        private static string FormatValue(object value, string format)
        {
            if (value is DateTime)
                return ((DateTime)value).ToString(string.IsNullOrEmpty(format) ? "o" : format, CultureInfo.InvariantCulture);
            if (value is DateTimeOffset)
                return ((DateTimeOffset)value).ToString(string.IsNullOrEmpty(format) ? "o" : format, CultureInfo.InvariantCulture);
            if (value is bool)
                return XmlConvert.ToString((bool)value);
            IFormattable formattable = value as IFormattable;
            if (formattable != null)
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }
    }
}
