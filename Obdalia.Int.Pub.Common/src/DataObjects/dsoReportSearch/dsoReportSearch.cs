/*
 * Holds a report-search data set made of six typed tables, each a list of typed row objects that
 * can be serialized as data contracts. The outer set creates one instance of each table in field
 * initializers and registers them in its table collection in the constructor. Its property setters
 * swap a table by calling Delete on the old instance and Add on the new one. Each table keeps live
 * rows and deleted rows in two observable collections, sends changes of the live collection to the
 * base RowsCollectionChanged handler, and gives the base copies of both as plain lists. Load fills
 * a table from an ADO.NET DataTable by reading named columns into new row objects, and each row
 * class stores its fields through UpdateField and writes them in a fixed order in ToXml.
 */
using System.Data;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Obdalia.Int.Pub.Common.DataObjects.dsoReportSearch
{
	[DataContract()]
	[ServiceKnownType(typeof(dtoReportSearchData))]
	[ServiceKnownType(typeof(dtoCompanies))]
	[ServiceKnownType(typeof(dtoTradingPartners))]
	[ServiceKnownType(typeof(dtoDocuments))]
	[ServiceKnownType(typeof(dtoOutgoingDocuments))]
	[ServiceKnownType(typeof(dtoReturnData))]
	public class dsoReportSearch : dsoBaseDataSet
	{
		/// <summary>
		/// Field initializers have already run when this body starts, so each of the six tables is
		/// a live instance here. They go into _Tables directly, in this order, rather than through
		/// Add.
		/// </summary>
		public dsoReportSearch()
		{
			Name = "dsReportSearch";
			_Tables.Add(_ReportSearchData);
			_Tables.Add(_Companies);
			_Tables.Add(_TradingPartners);
			_Tables.Add(_Documents);
			_Tables.Add(_OutgoingDocuments);
			_Tables.Add(_ReturnData);
		}

		/// <summary>
		/// Created with the object, so ReportSearchData returns a table before any assignment.
		/// Subclasses can reach the field directly, which skips the Delete and Add pair in the
		/// setter.
		/// </summary>
		protected dtoReportSearchData _ReportSearchData = new dtoReportSearchData();

		[DataMember()]
		public dtoReportSearchData ReportSearchData
		{
			get { return _ReportSearchData; }
			set
			{
				// Order matters here. Delete gets the table being replaced while the field still
				// holds it. Add gets the new one only after the field is updated, so the getter
				// already returns the new table while Add runs.
				Delete(_ReportSearchData);
				_ReportSearchData = value;
				Add(_ReportSearchData);
			}
		}

		protected dtoCompanies _Companies = new dtoCompanies();

		[DataMember()]
		public dtoCompanies Companies
		{
			get { return _Companies; }
			set
			{
				// Same swap as ReportSearchData: the outgoing Companies table goes to Delete
				// before the field changes.
				Delete(_Companies);
				_Companies = value;
				Add(_Companies);
			}
		}

		protected dtoTradingPartners _TradingPartners = new dtoTradingPartners();

		[DataMember()]
		public dtoTradingPartners TradingPartners
		{
			get { return _TradingPartners; }
			set
			{
				Delete(_TradingPartners);
				_TradingPartners = value;
				Add(_TradingPartners);
			}
		}

		protected dtoDocuments _Documents = new dtoDocuments();

		[DataMember()]
		public dtoDocuments Documents
		{
			get { return _Documents; }
			set
			{
				Delete(_Documents);
				_Documents = value;
				Add(_Documents);
			}
		}

		protected dtoOutgoingDocuments _OutgoingDocuments = new dtoOutgoingDocuments();

		[DataMember()]
		public dtoOutgoingDocuments OutgoingDocuments
		{
			get { return _OutgoingDocuments; }
			set
			{
				Delete(_OutgoingDocuments);
				_OutgoingDocuments = value;
				Add(_OutgoingDocuments);
			}
		}

		protected dtoReturnData _ReturnData = new dtoReturnData();

		[DataMember()]
		public dtoReturnData ReturnData
		{
			get { return _ReturnData; }
			set
			{
				Delete(_ReturnData);
				_ReturnData = value;
				Add(_ReturnData);
			}
		}
		/// <summary>
		/// Table of report-search rows, each with a search id, a folder id and a parameter XML
		/// string. The five table classes after it repeat this structure, with only the row type,
		/// table name and loaded columns changed.
		/// </summary>
		[DataContract()]
		[ServiceKnownType(typeof(droReportSearchData))]
		public class dtoReportSearchData : dtoBaseDataTable 
		{
			public dtoReportSearchData()
			{
				// _Rows already exists from its field initializer at this point, so the handler
				// can be attached. Later changes made through the indexer, AddRow or RemoveRow
				// raise CollectionChanged into the base handler.
				_Rows.CollectionChanged += RowsCollectionChanged;
				Name = "ReportSearchData";
			}
			protected ObservableCollection<droReportSearchData> _Rows = new ObservableCollection<droReportSearchData>();

			/// <summary>
			/// AddDeletedRow, RemoveDeletedRow and ClearDeletedRows act on this collection. Unlike
			/// _Rows, it never has a CollectionChanged handler attached.
			/// </summary>
			protected ObservableCollection<droReportSearchData> _DeletedRows = new ObservableCollection<droReportSearchData>();

			/// <summary>
			/// Reads and replaces by position in the live collection with no range check of its
			/// own, so an index outside 0 to Count-1 throws ArgumentOutOfRangeException from the
			/// collection. A replace raises a Replace change into the base handler.
			/// </summary>
			public droReportSearchData this[int index]
			{
				get { return _Rows[index];}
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
			/// The base passes rows as droBaseDataRow, and the cast narrows them to this table's
			/// row type. A row of any other type throws InvalidCastException before anything is
			/// added.
			/// </summary>
			protected override void AddRow(droBaseDataRow row)
			{
				_Rows.Add((droReportSearchData)row);
			}

			protected override void AddDeletedRow(droBaseDataRow row)
			{
				_DeletedRows.Add((droReportSearchData)row);
			}

			protected override void RemoveRow(droBaseDataRow row)
			{
				_Rows.Remove((droReportSearchData)row);
			}

			protected override void RemoveDeletedRow(droBaseDataRow row)
			{
				_DeletedRows.Remove((droReportSearchData)row);
			}
			/// <summary>
			/// Builds a new List on every read, holding the same row objects in the same order.
			/// Adding to or removing from that list leaves _Rows unchanged, but edits to a row
			/// object are seen through both. The result is null only when _Rows is null.
			/// </summary>
			protected override List<droBaseDataRow> BaseRows
			{
				get { return _Rows == null ? null : _Rows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}

			protected override List<droBaseDataRow> DeletedBaseRows
			{
				get { return _DeletedRows == null ? null : _DeletedRows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}
			[DataMember()]
			public ObservableCollection<droReportSearchData> Rows
			{
				get { return _Rows; }
				set
				{
					// A DataContract deserializer creates the object without running constructors
					// or field initializers, so _Rows can still be null the first time this setter
					// runs. In that case the check skips detaching the handler.
					if(_Rows != null) _Rows.CollectionChanged -= RowsCollectionChanged;
					// Clear runs while _Rows still refers to the old collection, after that
					// collection's handler has been detached.
					Clear();
					_Rows = value;
					// Relink runs once the new collection is in place but before the handler is
					// attached to it. Any change it makes to the collection is therefore not
					// reported to RowsCollectionChanged.
					Relink();
					_Rows.CollectionChanged += RowsCollectionChanged;
				}
			}

			/// <summary>
			/// Unlike Rows, this setter only replaces the collection. It does no Clear, no Relink
			/// and no handler wiring.
			/// </summary>
			[DataMember()]
			public ObservableCollection<droReportSearchData> DeletedRows
			{
				get { return _DeletedRows; }
				set 
				{
				_DeletedRows = value; 
				}
			}
			/// <summary>
			/// Rebuilds the table from an ADO.NET DataTable. The table is cleared first, so a null
			/// dataTable leaves it empty and skips Relink and Reset.
			/// </summary>
			public override void Load(System.Data.DataTable dataTable, bool xmlAsFields = false)
			{
				Clear();
				if(dataTable != null)
				{
					// Each DataRow becomes one row object, with its fields read by column name
					// through ConvertIntField and ConvertStringField. ToList builds the whole list
					// before it is wrapped and assigned through Rows. For example, a DataTable
					// whose two rows have SearchId 5 and 7 ends up as two rows here with SearchId
					// 5 and 7, in that order.
					var tmpRows = dataTable.AsEnumerable().Select(
							row => new droReportSearchData { 
								SearchId = ConvertIntField (row, "SearchId"),
								FolderId = ConvertIntField (row, "FolderId"),
								SearchParameterXml = ConvertStringField (row, "SearchParameterXml"),
												 }).ToList();
					Rows = new ObservableCollection<droReportSearchData>(tmpRows);
					Relink();
					// Reset runs last, after the loaded rows have been assigned and relinked.
					Reset();
				}
			}
		}
		/// <summary>
		/// Companies table. Each row holds BspCompanyID, BspPlugInID and CompanyName, and the table
		/// uses the same live and deleted collections, handler wiring and load steps as
		/// dtoReportSearchData.
		/// </summary>
		[DataContract()]
		[ServiceKnownType(typeof(droCompanies))]
		public class dtoCompanies : dtoBaseDataTable 
		{
			public dtoCompanies()
			{
				_Rows.CollectionChanged += RowsCollectionChanged;
				Name = "Companies";
			}
			protected ObservableCollection<droCompanies> _Rows = new ObservableCollection<droCompanies>();

			protected ObservableCollection<droCompanies> _DeletedRows = new ObservableCollection<droCompanies>();

			public droCompanies this[int index]
			{
				get { return _Rows[index];}
				set { _Rows[index] = value; }
			}
			protected override void ClearRows()
			{
				_Rows.Clear();
			}
			/// <summary>
			/// Empties only the deleted-row collection; the live rows and their handler stay as
			/// they are.
			/// </summary>
			protected override void ClearDeletedRows()
			{
				_DeletedRows.Clear();
			}

			protected override void AddRow(droBaseDataRow row)
			{
				_Rows.Add((droCompanies)row);
			}

			protected override void AddDeletedRow(droBaseDataRow row)
			{
				_DeletedRows.Add((droCompanies)row);
			}

			/// <summary>
			/// Remove finds the row by Equals and removes only the first match. It returns quietly
			/// if the row is absent, and a successful removal raises CollectionChanged into the
			/// base handler.
			/// </summary>
			protected override void RemoveRow(droBaseDataRow row)
			{
				_Rows.Remove((droCompanies)row);
			}

			protected override void RemoveDeletedRow(droBaseDataRow row)
			{
				_DeletedRows.Remove((droCompanies)row);
			}
			protected override List<droBaseDataRow> BaseRows
			{
				get { return _Rows == null ? null : _Rows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}

			protected override List<droBaseDataRow> DeletedBaseRows
			{
				get { return _DeletedRows == null ? null : _DeletedRows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}
			[DataMember()]
			public ObservableCollection<droCompanies> Rows
			{
				get { return _Rows; }
				set
				{
					if(_Rows != null) _Rows.CollectionChanged -= RowsCollectionChanged;
					Clear();
					_Rows = value;
					Relink();
					_Rows.CollectionChanged += RowsCollectionChanged;
				}
			}

			[DataMember()]
			public ObservableCollection<droCompanies> DeletedRows
			{
				get { return _DeletedRows; }
				set 
				{
				_DeletedRows = value; 
				}
			}
			public override void Load(System.Data.DataTable dataTable, bool xmlAsFields = false)
			{
				Clear();
				if(dataTable != null)
				{
					// Fields are read from the columns BspCompanyID, BspPlugInID and CompanyName,
					// picked by the names passed here rather than by position.
					var tmpRows = dataTable.AsEnumerable().Select(
							row => new droCompanies { 
								BspCompanyID = ConvertIntField (row, "BspCompanyID"),
								BspPlugInID = ConvertIntField (row, "BspPlugInID"),
								CompanyName = ConvertStringField (row, "CompanyName"),
												 }).ToList();
					Rows = new ObservableCollection<droCompanies>(tmpRows);
					Relink();
					Reset();
				}
			}
		}
		/// <summary>
		/// Trading-partner table. Its rows carry a company id, a partner id and two strings: a
		/// partner name and an alias.
		/// </summary>
		[DataContract()]
		[ServiceKnownType(typeof(droTradingPartners))]
		public class dtoTradingPartners : dtoBaseDataTable 
		{
			public dtoTradingPartners()
			{
				_Rows.CollectionChanged += RowsCollectionChanged;
				Name = "TradingPartners";
			}
			protected ObservableCollection<droTradingPartners> _Rows = new ObservableCollection<droTradingPartners>();

			protected ObservableCollection<droTradingPartners> _DeletedRows = new ObservableCollection<droTradingPartners>();

			public droTradingPartners this[int index]
			{
				get { return _Rows[index];}
				// Replacing a row at an index swaps the object in place. This code does not move
				// the replaced row into _DeletedRows.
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
				_Rows.Add((droTradingPartners)row);
			}

			protected override void AddDeletedRow(droBaseDataRow row)
			{
				_DeletedRows.Add((droTradingPartners)row);
			}

			protected override void RemoveRow(droBaseDataRow row)
			{
				_Rows.Remove((droTradingPartners)row);
			}

			protected override void RemoveDeletedRow(droBaseDataRow row)
			{
				_DeletedRows.Remove((droTradingPartners)row);
			}
			protected override List<droBaseDataRow> BaseRows
			{
				get { return _Rows == null ? null : _Rows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}

			protected override List<droBaseDataRow> DeletedBaseRows
			{
				get { return _DeletedRows == null ? null : _DeletedRows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}
			[DataMember()]
			public ObservableCollection<droTradingPartners> Rows
			{
				get { return _Rows; }
				set
				{
					if(_Rows != null) _Rows.CollectionChanged -= RowsCollectionChanged;
					Clear();
					_Rows = value;
					Relink();
					_Rows.CollectionChanged += RowsCollectionChanged;
				}
			}

			[DataMember()]
			public ObservableCollection<droTradingPartners> DeletedRows
			{
				get { return _DeletedRows; }
				set 
				{
				_DeletedRows = value; 
				}
			}
			public override void Load(System.Data.DataTable dataTable, bool xmlAsFields = false)
			{
				Clear();
				if(dataTable != null)
				{
					// Four columns are read for each trading partner: the two ids through
					// ConvertIntField and the two names through ConvertStringField.
					var tmpRows = dataTable.AsEnumerable().Select(
							row => new droTradingPartners { 
								BspCompanyID = ConvertIntField (row, "BspCompanyID"),
								PartnerID = ConvertIntField (row, "PartnerID"),
								PartnerName = ConvertStringField (row, "PartnerName"),
								TradingPartnerNameAlias = ConvertStringField (row, "TradingPartnerNameAlias"),
												 }).ToList();
					Rows = new ObservableCollection<droTradingPartners>(tmpRows);
					Relink();
					Reset();
				}
			}
		}
		/// <summary>
		/// Documents table. Its rows hold a company id plus a transaction number and name, both
		/// stored as strings.
		/// </summary>
		[DataContract()]
		[ServiceKnownType(typeof(droDocuments))]
		public class dtoDocuments : dtoBaseDataTable 
		{
			public dtoDocuments()
			{
				_Rows.CollectionChanged += RowsCollectionChanged;
				Name = "Documents";
			}
			protected ObservableCollection<droDocuments> _Rows = new ObservableCollection<droDocuments>();

			protected ObservableCollection<droDocuments> _DeletedRows = new ObservableCollection<droDocuments>();

			public droDocuments this[int index]
			{
				get { return _Rows[index];}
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
				_Rows.Add((droDocuments)row);
			}

			protected override void AddDeletedRow(droBaseDataRow row)
			{
				_DeletedRows.Add((droDocuments)row);
			}

			protected override void RemoveRow(droBaseDataRow row)
			{
				_Rows.Remove((droDocuments)row);
			}

			protected override void RemoveDeletedRow(droBaseDataRow row)
			{
				_DeletedRows.Remove((droDocuments)row);
			}
			protected override List<droBaseDataRow> BaseRows
			{
				get { return _Rows == null ? null : _Rows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}

			protected override List<droBaseDataRow> DeletedBaseRows
			{
				get { return _DeletedRows == null ? null : _DeletedRows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}
			[DataMember()]
			public ObservableCollection<droDocuments> Rows
			{
				get { return _Rows; }
				set
				{
					if(_Rows != null) _Rows.CollectionChanged -= RowsCollectionChanged;
					Clear();
					_Rows = value;
					Relink();
					_Rows.CollectionChanged += RowsCollectionChanged;
				}
			}

			[DataMember()]
			public ObservableCollection<droDocuments> DeletedRows
			{
				get { return _DeletedRows; }
				set 
				{
				_DeletedRows = value; 
				}
			}
			public override void Load(System.Data.DataTable dataTable, bool xmlAsFields = false)
			{
				// Clear runs even when dataTable is null, so Load(null) empties both collections
				// as far as Clear does and never reaches Reset.
				Clear();
				if(dataTable != null)
				{
					// TxnNumber is read with ConvertStringField, not ConvertIntField, so it is
					// stored as text as given.
					var tmpRows = dataTable.AsEnumerable().Select(
							row => new droDocuments { 
								BspCompanyID = ConvertIntField (row, "BspCompanyID"),
								TxnNumber = ConvertStringField (row, "TxnNumber"),
								TxnName = ConvertStringField (row, "TxnName"),
												 }).ToList();
					Rows = new ObservableCollection<droDocuments>(tmpRows);
					Relink();
					Reset();
				}
			}
		}
		/// <summary>
		/// Outgoing-documents table with the same three columns as dtoDocuments but its own row
		/// type and the table name OutgoingDocuments. The casts in AddRow and the other overrides
		/// reject rows of the documents type.
		/// </summary>
		[DataContract()]
		[ServiceKnownType(typeof(droOutgoingDocuments))]
		public class dtoOutgoingDocuments : dtoBaseDataTable 
		{
			public dtoOutgoingDocuments()
			{
				_Rows.CollectionChanged += RowsCollectionChanged;
				Name = "OutgoingDocuments";
			}
			protected ObservableCollection<droOutgoingDocuments> _Rows = new ObservableCollection<droOutgoingDocuments>();

			protected ObservableCollection<droOutgoingDocuments> _DeletedRows = new ObservableCollection<droOutgoingDocuments>();

			public droOutgoingDocuments this[int index]
			{
				get { return _Rows[index];}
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
				_Rows.Add((droOutgoingDocuments)row);
			}

			protected override void AddDeletedRow(droBaseDataRow row)
			{
				_DeletedRows.Add((droOutgoingDocuments)row);
			}

			protected override void RemoveRow(droBaseDataRow row)
			{
				_Rows.Remove((droOutgoingDocuments)row);
			}

			protected override void RemoveDeletedRow(droBaseDataRow row)
			{
				_DeletedRows.Remove((droOutgoingDocuments)row);
			}
			/// <summary>
			/// Same copy behaviour as the other tables: a fresh list on each read, typed as the
			/// base row class.
			/// </summary>
			protected override List<droBaseDataRow> BaseRows
			{
				get { return _Rows == null ? null : _Rows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}

			protected override List<droBaseDataRow> DeletedBaseRows
			{
				get { return _DeletedRows == null ? null : _DeletedRows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}
			[DataMember()]
			public ObservableCollection<droOutgoingDocuments> Rows
			{
				get { return _Rows; }
				set
				{
					if(_Rows != null) _Rows.CollectionChanged -= RowsCollectionChanged;
					Clear();
					_Rows = value;
					Relink();
					_Rows.CollectionChanged += RowsCollectionChanged;
				}
			}

			[DataMember()]
			public ObservableCollection<droOutgoingDocuments> DeletedRows
			{
				get { return _DeletedRows; }
				set 
				{
				_DeletedRows = value; 
				}
			}
			public override void Load(System.Data.DataTable dataTable, bool xmlAsFields = false)
			{
				Clear();
				if(dataTable != null)
				{
					var tmpRows = dataTable.AsEnumerable().Select(
							row => new droOutgoingDocuments { 
								BspCompanyID = ConvertIntField (row, "BspCompanyID"),
								TxnNumber = ConvertStringField (row, "TxnNumber"),
								TxnName = ConvertStringField (row, "TxnName"),
												 }).ToList();
					Rows = new ObservableCollection<droOutgoingDocuments>(tmpRows);
					Relink();
					Reset();
				}
			}
		}
		/// <summary>
		/// Return-data table. Its rows carry only the search id and folder id, the same two ints as
		/// the report-search rows, without the parameter XML.
		/// </summary>
		[DataContract()]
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

			public droReturnData this[int index]
			{
				get { return _Rows[index];}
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
				get { return _Rows == null ? null : _Rows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}

			protected override List<droBaseDataRow> DeletedBaseRows
			{
				get { return _DeletedRows == null ? null : _DeletedRows.Select(value => value).Cast<droBaseDataRow>().ToList(); }
			}
			[DataMember()]
			public ObservableCollection<droReturnData> Rows
			{
				get { return _Rows; }
				set
				{
					if(_Rows != null) _Rows.CollectionChanged -= RowsCollectionChanged;
					Clear();
					_Rows = value;
					Relink();
					_Rows.CollectionChanged += RowsCollectionChanged;
				}
			}

			[DataMember()]
			public ObservableCollection<droReturnData> DeletedRows
			{
				get { return _DeletedRows; }
				set 
				{
				_DeletedRows = value; 
				}
			}
			public override void Load(System.Data.DataTable dataTable, bool xmlAsFields = false)
			{
				Clear();
				if(dataTable != null)
				{
					// Only SearchId and FolderId are read, and any other columns in the DataTable
					// are ignored.
					var tmpRows = dataTable.AsEnumerable().Select(
							row => new droReturnData { 
								SearchId = ConvertIntField (row, "SearchId"),
								FolderId = ConvertIntField (row, "FolderId"),
												 }).ToList();
					Rows = new ObservableCollection<droReturnData>(tmpRows);
					Relink();
					Reset();
				}
			}
		}
		/// <summary>
		/// Row of the report-search table. Each setter passes the backing field by reference to
		/// UpdateField, together with a name string identical to the property name, so renaming a
		/// property means changing that string too.
		/// </summary>
		[DataContract()]
		public class droReportSearchData : droBaseDataRow
		{
			/// <summary>
			/// Defaults are 0 for ints and an empty string for strings, so a fresh row has no null
			/// string fields until one is assigned.
			/// </summary>
			private int _SearchId = 0;
			[DataMember()]
			public int SearchId
			{
				get { return _SearchId; }
				set { UpdateField(ref _SearchId, value, "SearchId"); }
			}
			private int _FolderId = 0;
			[DataMember()]
			public int FolderId
			{
				get { return _FolderId; }
				set { UpdateField(ref _FolderId, value, "FolderId"); }
			}
			private string _SearchParameterXml = string.Empty;
			[DataMember()]
			public string SearchParameterXml
			{
				get { return _SearchParameterXml; }
				set { UpdateField(ref _SearchParameterXml, value, "SearchParameterXml"); }
			}

			/// <summary>
			/// Writes the three fields in declaration order through the base ToXml overload, each
			/// with its name and the same "o" argument. WriteAsAttributes is passed through
			/// unchanged, and the order of these calls sets the order of the output.
			/// </summary>
			public override void ToXml(System.Xml.XmlWriter output, bool WriteAsAttributes)
			{
				// Reads the private fields rather than the properties, so nothing passes through
				// UpdateField while writing.
				ToXml(output, WriteAsAttributes, _SearchId, "SearchId", "o");
				ToXml(output, WriteAsAttributes, _FolderId, "FolderId", "o");
				ToXml(output, WriteAsAttributes, _SearchParameterXml, "SearchParameterXml", "o");
			}
		}
		/// <summary>
		/// Company row with two int ids and a name, filled by dtoCompanies.Load.
		/// </summary>
		[DataContract()]
		public class droCompanies : droBaseDataRow
		{
			private int _BspCompanyID = 0;
			[DataMember()]
			public int BspCompanyID
			{
				get { return _BspCompanyID; }
				set { UpdateField(ref _BspCompanyID, value, "BspCompanyID"); }
			}
			private int _BspPlugInID = 0;
			[DataMember()]
			public int BspPlugInID
			{
				get { return _BspPlugInID; }
				set { UpdateField(ref _BspPlugInID, value, "BspPlugInID"); }
			}
			private string _CompanyName = string.Empty;
			[DataMember()]
			public string CompanyName
			{
				get { return _CompanyName; }
				set { UpdateField(ref _CompanyName, value, "CompanyName"); }
			}

			/// <summary>
			/// The output order is BspCompanyID, then BspPlugInID, then CompanyName.
			/// </summary>
			public override void ToXml(System.Xml.XmlWriter output, bool WriteAsAttributes)
			{
				ToXml(output, WriteAsAttributes, _BspCompanyID, "BspCompanyID", "o");
				ToXml(output, WriteAsAttributes, _BspPlugInID, "BspPlugInID", "o");
				ToXml(output, WriteAsAttributes, _CompanyName, "CompanyName", "o");
			}
		}
		/// <summary>
		/// Trading-partner row. PartnerName and TradingPartnerNameAlias are separate fields, each
		/// set and written on its own.
		/// </summary>
		[DataContract()]
		public class droTradingPartners : droBaseDataRow
		{
			private int _BspCompanyID = 0;
			[DataMember()]
			public int BspCompanyID
			{
				get { return _BspCompanyID; }
				set { UpdateField(ref _BspCompanyID, value, "BspCompanyID"); }
			}
			private int _PartnerID = 0;
			[DataMember()]
			public int PartnerID
			{
				get { return _PartnerID; }
				set { UpdateField(ref _PartnerID, value, "PartnerID"); }
			}
			private string _PartnerName = string.Empty;
			[DataMember()]
			public string PartnerName
			{
				get { return _PartnerName; }
				set { UpdateField(ref _PartnerName, value, "PartnerName"); }
			}
			private string _TradingPartnerNameAlias = string.Empty;
			[DataMember()]
			public string TradingPartnerNameAlias
			{
				get { return _TradingPartnerNameAlias; }
				set { UpdateField(ref _TradingPartnerNameAlias, value, "TradingPartnerNameAlias"); }
			}

			/// <summary>
			/// Writes four values: the two ids first, then the two names.
			/// </summary>
			public override void ToXml(System.Xml.XmlWriter output, bool WriteAsAttributes)
			{
				ToXml(output, WriteAsAttributes, _BspCompanyID, "BspCompanyID", "o");
				ToXml(output, WriteAsAttributes, _PartnerID, "PartnerID", "o");
				ToXml(output, WriteAsAttributes, _PartnerName, "PartnerName", "o");
				ToXml(output, WriteAsAttributes, _TradingPartnerNameAlias, "TradingPartnerNameAlias", "o");
			}
		}
		/// <summary>
		/// Document row. TxnNumber and TxnName are both strings, while BspCompanyID is the only
		/// int.
		/// </summary>
		[DataContract()]
		public class droDocuments : droBaseDataRow
		{
			private int _BspCompanyID = 0;
			[DataMember()]
			public int BspCompanyID
			{
				get { return _BspCompanyID; }
				set { UpdateField(ref _BspCompanyID, value, "BspCompanyID"); }
			}
			private string _TxnNumber = "";
			[DataMember()]
			public string TxnNumber
			{
				get { return _TxnNumber; }
				set { UpdateField(ref _TxnNumber, value, "TxnNumber"); }
			}
			private string _TxnName = string.Empty;
			[DataMember()]
			public string TxnName
			{
				get { return _TxnName; }
				set { UpdateField(ref _TxnName, value, "TxnName"); }
			}

			/// <summary>
			/// BspCompanyID is written first, followed by the two transaction strings.
			/// </summary>
			public override void ToXml(System.Xml.XmlWriter output, bool WriteAsAttributes)
			{
				ToXml(output, WriteAsAttributes, _BspCompanyID, "BspCompanyID", "o");
				ToXml(output, WriteAsAttributes, _TxnNumber, "TxnNumber", "o");
				ToXml(output, WriteAsAttributes, _TxnName, "TxnName", "o");
			}
		}
		/// <summary>
		/// Same fields and XML output as droDocuments, kept as a separate type so each belongs to
		/// its own table.
		/// </summary>
		[DataContract()]
		public class droOutgoingDocuments : droBaseDataRow
		{
			private int _BspCompanyID = 0;
			[DataMember()]
			public int BspCompanyID
			{
				get { return _BspCompanyID; }
				set { UpdateField(ref _BspCompanyID, value, "BspCompanyID"); }
			}
			private string _TxnNumber = "";
			[DataMember()]
			public string TxnNumber
			{
				get { return _TxnNumber; }
				set { UpdateField(ref _TxnNumber, value, "TxnNumber"); }
			}
			private string _TxnName = string.Empty;
			[DataMember()]
			public string TxnName
			{
				get { return _TxnName; }
				set { UpdateField(ref _TxnName, value, "TxnName"); }
			}

			public override void ToXml(System.Xml.XmlWriter output, bool WriteAsAttributes)
			{
				ToXml(output, WriteAsAttributes, _BspCompanyID, "BspCompanyID", "o");
				ToXml(output, WriteAsAttributes, _TxnNumber, "TxnNumber", "o");
				ToXml(output, WriteAsAttributes, _TxnName, "TxnName", "o");
			}
		}
		/// <summary>
		/// Row with only a search id and a folder id, loaded by dtoReturnData.Load.
		/// </summary>
		[DataContract()]
		public class droReturnData : droBaseDataRow
		{
			private int _SearchId = 0;
			[DataMember()]
			public int SearchId
			{
				get { return _SearchId; }
				set { UpdateField(ref _SearchId, value, "SearchId"); }
			}
			private int _FolderId = 0;
			[DataMember()]
			public int FolderId
			{
				get { return _FolderId; }
				set { UpdateField(ref _FolderId, value, "FolderId"); }
			}

			/// <summary>
			/// Writes just the two ints, SearchId before FolderId.
			/// </summary>
			public override void ToXml(System.Xml.XmlWriter output, bool WriteAsAttributes)
			{
				ToXml(output, WriteAsAttributes, _SearchId, "SearchId", "o");
				ToXml(output, WriteAsAttributes, _FolderId, "FolderId", "o");
			}
		}

	}
}
