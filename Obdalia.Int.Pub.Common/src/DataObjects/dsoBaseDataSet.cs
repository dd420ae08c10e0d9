using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common.DataObjects
{
    /// <summary>
    /// Base of every data set object: a named set of tables. A derived set registers its tables
    /// in _Tables in its constructor and swaps them through Delete/Add in its property setters.
    /// The DataContract serializer builds a set without running a constructor and then calls
    /// those setters, so Add and Delete accept a missing table list and null tables.
    /// </summary>
    [DataContract]
    [KnownType(typeof(dsoReportSearch.dsoReportSearch))]
    [KnownType(typeof(dsoSetupPartnerLookups.dsoSetupPartnerLookups))]
    [KnownType(typeof(dsoAddressSync.dsoAddressSync))]
    public abstract class dsoBaseDataSet
    {
        private string _Name = string.Empty;

        /// <summary>
        /// The tables of the set, in registration order.
        /// </summary>
        protected List<dtoBaseDataTable> _Tables = new List<dtoBaseDataTable>();

        protected dsoBaseDataSet()
        {
        }

        /// <summary>
        /// Fixed name of the set.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Registers a table once; null is ignored.
        /// </summary>
        protected void Add(dtoBaseDataTable table)
        {
            if (table == null)
                return;
            if (_Tables == null)
                _Tables = new List<dtoBaseDataTable>();
            if (!_Tables.Contains(table))
                _Tables.Add(table);
        }

        /// <summary>
        /// Deregisters a table; null or an unregistered table is ignored.
        /// </summary>
        protected void Delete(dtoBaseDataTable table)
        {
            if (table == null || _Tables == null)
                return;
            _Tables.Remove(table);
        }
    }
}
