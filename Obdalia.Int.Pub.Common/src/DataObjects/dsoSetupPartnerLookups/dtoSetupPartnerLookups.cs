/*
 * Defines the tables of the partner lookup setup set. There are four row-holding tables and two
 * that only carry a name. Each row-holding table pairs a live row collection with a deleted-row
 * collection behind typed overrides of the dtoBaseDataTable hooks. Each Load clears the table,
 * projects every DataRow into a typed row through the base Convert helpers, installs the result
 * through the Rows setter, and then calls Relink and Reset. The Rows setter is also the path the
 * DataContract serializer takes, so it moves the CollectionChanged handler from the old collection
 * to the new one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using Obdalia.Int.Pub.Common.DataObjects.dsoSetupPartnerLabels;

namespace Obdalia.Int.Pub.Common.DataObjects.dsoSetupPartnerLookups
{
    /// <summary>
    /// Default-field definitions merged with the partner's own default values. Same shape as dsoReportSearch.dtoCompanies: _Rows holds the live rows,
    /// _DeletedRows the rows removed from it; both are data members.
    /// </summary>
    [DataContract]
    [ServiceKnownType(typeof(droPrtDefaults))]
    public class dtoPrtDefaults : dtoBaseDataTable
    {
        /// <summary>
        /// Field initializers have run by the time this constructor body executes, so _Rows exists
        /// and the handler can be hooked. A deserialized table skips this constructor and gets its
        /// handler through the Rows setter instead.
        /// </summary>
        public dtoPrtDefaults()
        {
            _Rows.CollectionChanged += RowsCollectionChanged;
            Name = "PrtDefaults";
        }
        /// <summary>
        /// This is the live row collection. Its initializer does not run when the serializer builds
        /// the table, so in that case the field stays null until Rows is assigned.
        /// </summary>
        protected ObservableCollection<droPrtDefaults> _Rows = new ObservableCollection<droPrtDefaults>();

        protected ObservableCollection<droPrtDefaults> _DeletedRows = new ObservableCollection<droPrtDefaults>();

        /// <summary>
        /// Reads or replaces the live row at index. An index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException, and a set raises a Replace change on _Rows.
        /// </summary>
        public droPrtDefaults this[int index]
        {
            get { return _Rows[index]; }
            set { _Rows[index] = value; }
        }
        protected override void ClearRows()
        {
            _Rows.Clear();
        }
        protected override void ClearDeletedRows()
        {
            _DeletedRows.Clear();
        }

        /// <summary>
        /// The base table hands in rows as droBaseDataRow; any row that is not a droPrtDefaults
        /// throws InvalidCastException here.
        /// </summary>
        protected override void AddRow(droBaseDataRow row)
        {
            _Rows.Add((droPrtDefaults)row);
        }

        protected override void AddDeletedRow(droBaseDataRow row)
        {
            _DeletedRows.Add((droPrtDefaults)row);
        }

        protected override void RemoveRow(droBaseDataRow row)
        {
            _Rows.Remove((droPrtDefaults)row);
        }

        protected override void RemoveDeletedRow(droBaseDataRow row)
        {
            _DeletedRows.Remove((droPrtDefaults)row);
        }
        /// <summary>
        /// Builds a new list on every read, so adding to or removing from the result leaves _Rows
        /// untouched. It is null only when _Rows is null, as during deserialization before Rows is
        /// set.
        /// </summary>
        protected override List<droBaseDataRow> BaseRows
        {
            get { return _Rows == null ? null : _Rows.Cast<droBaseDataRow>().ToList(); }
        }

        protected override List<droBaseDataRow> DeletedBaseRows
        {
            get { return _DeletedRows == null ? null : _DeletedRows.Cast<droBaseDataRow>().ToList(); }
        }
        [DataMember]
        public ObservableCollection<droPrtDefaults> Rows
        {
            get { return _Rows; }
            set
            {
                // Unhooking first stops edits to the outgoing collection from reaching this table.
                // The null check covers the serializer's call, when no collection was ever
                // created.
                if (_Rows != null) _Rows.CollectionChanged -= RowsCollectionChanged;
                Clear();
                _Rows = value;
                Relink();
                // The handler is attached last, after Clear and Relink; value must not be null,
                // because the handler is attached to it.
                _Rows.CollectionChanged += RowsCollectionChanged;
            }
        }

        /// <summary>
        /// This is a plain assignment: the deleted collection gets no CollectionChanged handler,
        /// either in the constructor or here.
        /// </summary>
        [DataMember]
        public ObservableCollection<droPrtDefaults> DeletedRows
        {
            get { return _DeletedRows; }
            set { _DeletedRows = value; }
        }
        /// <summary>
        /// With a null dataTable only Clear runs, and the table keeps whatever state Clear left it
        /// in.
        /// </summary>
        public override void Load(DataTable dataTable, bool xmlAsFields = false)
        {
            Clear();
            if (dataTable != null)
            {
                // For example, a DataTable of three rows becomes three droPrtDefaults in the same
                // order, each column read by name. The projection is materialized with ToList
                // before any collection is replaced.
                var tmpRows = dataTable.AsEnumerable().Select(
                        row => new droPrtDefaults {
                            BspDefaultFieldsID = ConvertIntField(row, "BspDefaultFieldsID"),
                            BspPlugInID = ConvertIntField(row, "BspPlugInID"),
                            DefaultName = ConvertStringField(row, "DefaultName"),
                            DefaultField = ConvertStringField(row, "DefaultField"),
                            PrtDefaultDataID = ConvertNullableIntField(row, "PrtDefaultDataID"),
                            PartnerConfigID = ConvertNullableIntField(row, "PartnerConfigID"),
                            DefaultValue = ConvertStringField(row, "DefaultValue"),
                        }).ToList();
                // Assigning through the property rather than the field moves the handler to the
                // new collection. Relink then runs a second time, after the setter's own call, and
                // Reset runs last.
                Rows = new ObservableCollection<droPrtDefaults>(tmpRows);
                Relink();
                Reset();
            }
        }
    }

    /// <summary>
    /// Lookup fields of a plug-in. Same shape as dsoReportSearch.dtoCompanies: _Rows holds the live rows,
    /// _DeletedRows the rows removed from it; both are data members.
    /// </summary>
    [DataContract]
    [ServiceKnownType(typeof(droBspLookupFields))]
    public class dtoBspLookupFields : dtoBaseDataTable
    {
        /// <summary>
        /// This constructor has the same wiring as dtoPrtDefaults: only a table created with new
        /// gets its handler here.
        /// </summary>
        public dtoBspLookupFields()
        {
            _Rows.CollectionChanged += RowsCollectionChanged;
            Name = "BspLookupFields";
        }
        protected ObservableCollection<droBspLookupFields> _Rows = new ObservableCollection<droBspLookupFields>();

        protected ObservableCollection<droBspLookupFields> _DeletedRows = new ObservableCollection<droBspLookupFields>();

        public droBspLookupFields this[int index]
        {
            get { return _Rows[index]; }
            set { _Rows[index] = value; }
        }
        protected override void ClearRows()
        {
            _Rows.Clear();
        }
        protected override void ClearDeletedRows()
        {
            _DeletedRows.Clear();
        }

        /// <summary>
        /// A row of any other type throws InvalidCastException. A valid row is appended after the
        /// existing live rows.
        /// </summary>
        protected override void AddRow(droBaseDataRow row)
        {
            _Rows.Add((droBspLookupFields)row);
        }

        protected override void AddDeletedRow(droBaseDataRow row)
        {
            _DeletedRows.Add((droBspLookupFields)row);
        }

        /// <summary>
        /// Remove matches by the collection's default equality and takes out the first equal row; a
        /// row that is not present leaves _Rows unchanged.
        /// </summary>
        protected override void RemoveRow(droBaseDataRow row)
        {
            _Rows.Remove((droBspLookupFields)row);
        }

        protected override void RemoveDeletedRow(droBaseDataRow row)
        {
            _DeletedRows.Remove((droBspLookupFields)row);
        }
        protected override List<droBaseDataRow> BaseRows
        {
            get { return _Rows == null ? null : _Rows.Cast<droBaseDataRow>().ToList(); }
        }

        /// <summary>
        /// Lets base code walk removed rows as droBaseDataRow without knowing the derived type.
        /// Like BaseRows, it returns a copy.
        /// </summary>
        protected override List<droBaseDataRow> DeletedBaseRows
        {
            get { return _DeletedRows == null ? null : _DeletedRows.Cast<droBaseDataRow>().ToList(); }
        }
        [DataMember]
        public ObservableCollection<droBspLookupFields> Rows
        {
            get { return _Rows; }
            set
            {
                if (_Rows != null) _Rows.CollectionChanged -= RowsCollectionChanged;
                // Clear is called while _Rows still refers to the outgoing collection, not to
                // value.
                Clear();
                _Rows = value;
                Relink();
                _Rows.CollectionChanged += RowsCollectionChanged;
            }
        }

        [DataMember]
        public ObservableCollection<droBspLookupFields> DeletedRows
        {
            get { return _DeletedRows; }
            set { _DeletedRows = value; }
        }
        public override void Load(DataTable dataTable, bool xmlAsFields = false)
        {
            Clear();
            if (dataTable != null)
            {
                // A DataTable with no rows yields an empty collection, which still goes through
                // the setter, Relink and Reset.
                var tmpRows = dataTable.AsEnumerable().Select(
                        row => new droBspLookupFields {
                            BspLookupFieldsID = ConvertIntField(row, "BspLookupFieldsID"),
                            BspPlugInID = ConvertIntField(row, "BspPlugInID"),
                            LookupName = ConvertStringField(row, "LookupName"),
                            InternalField = ConvertStringField(row, "InternalField"),
                            ExternalField = ConvertStringField(row, "ExternalField"),
                            LookupType = ConvertIntField(row, "LookupType"),
                            Hint = ConvertStringField(row, "Hint"),
                        }).ToList();
                Rows = new ObservableCollection<droBspLookupFields>(tmpRows);
                Relink();
                Reset();
            }
        }
    }

    /// <summary>
    /// Partner-specific internal/external value pairs of the lookup fields. Same shape as dsoReportSearch.dtoCompanies: _Rows holds the live rows,
    /// _DeletedRows the rows removed from it; both are data members.
    /// </summary>
    [DataContract]
    [ServiceKnownType(typeof(droPrtLookupData))]
    public class dtoPrtLookupData : dtoBaseDataTable
    {
        public dtoPrtLookupData()
        {
            _Rows.CollectionChanged += RowsCollectionChanged;
            Name = "PrtLookupData";
        }
        /// <summary>
        /// Rows taken out of the live set are kept here. Both collections are data members through
        /// their public properties, so a receiver gets removed rows as well as live ones.
        /// </summary>
        protected ObservableCollection<droPrtLookupData> _Rows = new ObservableCollection<droPrtLookupData>();

        protected ObservableCollection<droPrtLookupData> _DeletedRows = new ObservableCollection<droPrtLookupData>();

        public droPrtLookupData this[int index]
        {
            get { return _Rows[index]; }
            set { _Rows[index] = value; }
        }
        protected override void ClearRows()
        {
            _Rows.Clear();
        }
        protected override void ClearDeletedRows()
        {
            _DeletedRows.Clear();
        }

        /// <summary>
        /// Appending raises an Add change through the handler hooked in the constructor or in the
        /// Rows setter.
        /// </summary>
        protected override void AddRow(droBaseDataRow row)
        {
            _Rows.Add((droPrtLookupData)row);
        }

        protected override void AddDeletedRow(droBaseDataRow row)
        {
            _DeletedRows.Add((droPrtLookupData)row);
        }

        protected override void RemoveRow(droBaseDataRow row)
        {
            _Rows.Remove((droPrtLookupData)row);
        }

        protected override void RemoveDeletedRow(droBaseDataRow row)
        {
            // Taking a row out of _DeletedRows does not put it back into _Rows.
            _DeletedRows.Remove((droPrtLookupData)row);
        }
        protected override List<droBaseDataRow> BaseRows
        {
            get { return _Rows == null ? null : _Rows.Cast<droBaseDataRow>().ToList(); }
        }

        protected override List<droBaseDataRow> DeletedBaseRows
        {
            get { return _DeletedRows == null ? null : _DeletedRows.Cast<droBaseDataRow>().ToList(); }
        }
        [DataMember]
        public ObservableCollection<droPrtLookupData> Rows
        {
            get { return _Rows; }
            set
            {
                if (_Rows != null) _Rows.CollectionChanged -= RowsCollectionChanged;
                // Clear runs after the old handler is detached, so any change Clear makes to the
                // outgoing collection does not reach RowsCollectionChanged.
                Clear();
                _Rows = value;
                Relink();
                _Rows.CollectionChanged += RowsCollectionChanged;
            }
        }

        [DataMember]
        public ObservableCollection<droPrtLookupData> DeletedRows
        {
            get { return _DeletedRows; }
            set { _DeletedRows = value; }
        }
        public override void Load(DataTable dataTable, bool xmlAsFields = false)
        {
            Clear();
            if (dataTable != null)
            {
                // PartnerConfigID is read with ConvertIntField here, whereas dtoPrtDefaults reads
                // it with ConvertNullableIntField.
                var tmpRows = dataTable.AsEnumerable().Select(
                        row => new droPrtLookupData {
                            PrtLookupDataID = ConvertIntField(row, "PrtLookupDataID"),
                            BspLookupFieldsID = ConvertIntField(row, "BspLookupFieldsID"),
                            PartnerConfigID = ConvertIntField(row, "PartnerConfigID"),
                            InternalValue = ConvertStringField(row, "InternalValue"),
                            ExternalValue = ConvertStringField(row, "ExternalValue"),
                        }).ToList();
                Rows = new ObservableCollection<droPrtLookupData>(tmpRows);
                Relink();
                Reset();
            }
        }
    }

    /// <summary>
    /// The one-row result: partner and plug-in ids and the two status flags. Same shape as dsoReportSearch.dtoCompanies: _Rows holds the live rows,
    /// _DeletedRows the rows removed from it; both are data members.
    /// </summary>
    [DataContract]
    [ServiceKnownType(typeof(droReturnData))]
    public class dtoReturnData : dtoBaseDataTable
    {
        public dtoReturnData()
        {
            _Rows.CollectionChanged += RowsCollectionChanged;
            Name = "ReturnData";
        }
        protected ObservableCollection<droReturnData> _Rows = new ObservableCollection<droReturnData>();

        protected ObservableCollection<droReturnData> _DeletedRows = new ObservableCollection<droReturnData>();

        /// <summary>
        /// Indexing an empty table throws ArgumentOutOfRangeException, so check Rows.Count before
        /// reading this[0].
        /// </summary>
        public droReturnData this[int index]
        {
            get { return _Rows[index]; }
            set { _Rows[index] = value; }
        }
        protected override void ClearRows()
        {
            _Rows.Clear();
        }
        protected override void ClearDeletedRows()
        {
            _DeletedRows.Clear();
        }

        protected override void AddRow(droBaseDataRow row)
        {
            _Rows.Add((droReturnData)row);
        }

        protected override void AddDeletedRow(droBaseDataRow row)
        {
            _DeletedRows.Add((droReturnData)row);
        }

        protected override void RemoveRow(droBaseDataRow row)
        {
            _Rows.Remove((droReturnData)row);
        }

        protected override void RemoveDeletedRow(droBaseDataRow row)
        {
            _DeletedRows.Remove((droReturnData)row);
        }
        protected override List<droBaseDataRow> BaseRows
        {
            get { return _Rows == null ? null : _Rows.Cast<droBaseDataRow>().ToList(); }
        }

        protected override List<droBaseDataRow> DeletedBaseRows
        {
            get { return _DeletedRows == null ? null : _DeletedRows.Cast<droBaseDataRow>().ToList(); }
        }
        [DataMember]
        public ObservableCollection<droReturnData> Rows
        {
            get { return _Rows; }
            set
            {
                if (_Rows != null) _Rows.CollectionChanged -= RowsCollectionChanged;
                Clear();
                _Rows = value;
                Relink();
                _Rows.CollectionChanged += RowsCollectionChanged;
            }
        }

        [DataMember]
        public ObservableCollection<droReturnData> DeletedRows
        {
            get { return _DeletedRows; }
            set { _DeletedRows = value; }
        }
        public override void Load(DataTable dataTable, bool xmlAsFields = false)
        {
            Clear();
            if (dataTable != null)
            {
                // Each input row gives one droReturnData. A DataTable with two rows gives two,
                // because the code sets no row limit.
                var tmpRows = dataTable.AsEnumerable().Select(
                        row => new droReturnData {
                            PartnerConfigID = ConvertIntField(row, "PartnerConfigID"),
                            BspPlugInID = ConvertIntField(row, "BspPlugInID"),
                            LookupsDefined = ConvertBoolField(row, "LookupsDefined"),
                            LabelPlugInInstalled = ConvertBoolField(row, "LabelPlugInInstalled"),
                        }).ToList();
                Rows = new ObservableCollection<droReturnData>(tmpRows);
                Relink();
                Reset();
            }
        }
    }

    /// <summary>
    /// Names the paging result of a lookup request in the set. It has no row class: it holds no
    /// rows.
    /// </summary>
    [DataContract]
    public class dtoPagingData : dtoBaseDataTable
    {
        /// <summary>
        /// Declares no data members of its own, so it carries only what dtoBaseDataTable
        /// serializes, with Name set to PagingData.
        /// </summary>
        public dtoPagingData()
        {
            Name = "PagingData";
        }
    }

    /// <summary>
    /// Names the downloads result of a lookup request in the set. It has no row class: it holds
    /// no rows.
    /// </summary>
    [DataContract]
    public class dtoDownloads : dtoBaseDataTable
    {
        /// <summary>
        /// Like dtoPagingData, it differs from the base table only in its Name.
        /// </summary>
        public dtoDownloads()
        {
            Name = "Downloads";
        }
    }
}
