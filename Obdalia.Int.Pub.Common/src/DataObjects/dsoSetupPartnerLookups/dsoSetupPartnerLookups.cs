/*
 * Groups six tables under one data set named dsSetupPartnerLookups. Each table is created with the
 * object and registered in the inherited _Tables collection by the constructor. Replacing a table
 * through its property removes the old instance from the set and adds the new one.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Data.Common;
using den=Obdalia.Int.Pub.Common.DataObjects.dsoSetupPartnerLookups;

namespace Obdalia.Int.Pub.Common.DataObjects.dsoSetupPartnerLookups
{
    /// <summary>
    /// Lists the six table types as known types for WCF, so it can resolve them when the set passes
    /// through a service contract.
    /// </summary>
    [DataContract]
    [ServiceKnownType(typeof(dtoPrtDefaults))]
    [ServiceKnownType(typeof(dtoBspLookupFields))]
    [ServiceKnownType(typeof(dtoPrtLookupData))]
    [ServiceKnownType(typeof(dtoReturnData))]
    [ServiceKnownType(typeof(dtoPagingData))]
    [ServiceKnownType(typeof(dtoDownloads))]
    public class dsoSetupPartnerLookups : dsoBaseDataSet
    {
        /// <summary>
        /// Tables are created with the object so that the constructor can register them before any
        /// property is used.
        /// </summary>
        protected dtoPrtDefaults _PrtDefaults = new dtoPrtDefaults();
        protected dtoBspLookupFields _BspLookupFields = new dtoBspLookupFields();
        protected dtoPrtLookupData _PrtLookupData = new dtoPrtLookupData();
        protected dtoReturnData _ReturnData = new dtoReturnData();
        protected dtoPagingData _PagingData = new dtoPagingData();
        protected dtoDownloads _Downloads = new dtoDownloads();

        // Properties
        [DataMember]
        public dtoPrtDefaults PrtDefaults { get { return _PrtDefaults; } set { this.Delete(_PrtDefaults); _PrtDefaults = value; this.Add(_PrtDefaults); } }
        /// <summary>
        /// Each setter calls Delete on the current table, assigns the new one, then calls Add, so
        /// the set keeps only the instance that the property returns.
        /// </summary>
        [DataMember]
        public dtoBspLookupFields BspLookupFields { get { return _BspLookupFields; } set { this.Delete(_BspLookupFields); _BspLookupFields = value; this.Add(_BspLookupFields); } }
        [DataMember]
        public dtoPrtLookupData PrtLookupData { get { return _PrtLookupData; } set { this.Delete(_PrtLookupData); _PrtLookupData = value; this.Add(_PrtLookupData); } }
        [DataMember]
        public dtoReturnData ReturnData { get { return _ReturnData; } set { this.Delete(_ReturnData); _ReturnData = value; this.Add(_ReturnData); } }
        [DataMember]
        public dtoPagingData PagingData { get { return _PagingData; } set { this.Delete(_PagingData); _PagingData = value; this.Add(_PagingData); } }
        [DataMember]
        public dtoDownloads Downloads { get { return _Downloads; } set { this.Delete(_Downloads); _Downloads = value; this.Add(_Downloads); } }

        /// <summary>
        /// Sets Name and registers all six tables in the same order as the fields are declared.
        /// </summary>
        public dsoSetupPartnerLookups() : base()
        {
            Name = "dsSetupPartnerLookups";
            _Tables.Add(_PrtDefaults);
            _Tables.Add(_BspLookupFields);
            _Tables.Add(_PrtLookupData);
            _Tables.Add(_ReturnData);
            _Tables.Add(_PagingData);
            _Tables.Add(_Downloads);
        }
    }
}
