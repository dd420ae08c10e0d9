/*
 * Holds one company's identifier, name and a set of integer counts as a data row that can be
 * serialized by data contract or written to XML. Each property reads its backing field and sends
 * writes through the base class's UpdateField, passing the field by reference with a name string.
 * Only properties marked DataMember take part in contract serialization. Two unmarked properties
 * are aliases over fields that other properties already expose. ToXml writes the backing fields
 * directly, so what it emits does not depend on the getters.
 */
using System.Xml;
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common.DataObjects.dsoScheduler
{
    [DataContract]
    public class droBspCompanyData : droBaseDataRow
    {
        /// <summary>
        /// Ints start at zero and the name starts empty, so a row that has never been set still
        /// serializes every member with a value.
        /// </summary>
        private int  _BspCompanyID = 0;
        private string _CompanyName = string.Empty;
        private int _NonIntegratedCount = 0;
        private int _IntegratedCount = 0;
        private int _CloudCount = 0;
        private int _RestApiCount = 0;

        //Blob store company chcecks
        private int _CloudFlatFileCount = 0;
        private int _CloudShipImportCount = 0;
        private int _CloudShipExportCount = 0;
        private int _NonCloudShipImportCount = 0;
        private int _NonCloudShipExportCount = 0;
        
        private int _IntegrationAS2Formats = 0;


        [DataMember]
        public int BspCompanyID
        {
            get { return _BspCompanyID; }
            // The name string passed to UpdateField is the same one this field is written under in
            // ToXml, so both stay in step.
            set { UpdateField(ref _BspCompanyID, value, "BspCompanyID"); }
        }

        [DataMember]
        public string CompanyName
        {
            get { return _CompanyName; }
            set { UpdateField(ref _CompanyName, value, "CompanyName"); }
        }

        [DataMember]
        public int NonIntegratedCount
        {
            get { return _NonIntegratedCount; }
            set { UpdateField(ref _NonIntegratedCount, value, "NonIntegratedCount"); }
        }
        
        /// <summary>
        /// Alias over _NonIntegratedCount without DataMember, so it adds nothing to the contract;
        /// its setter reports the change under "NonIntegratedCount", the same as a write through
        /// NonIntegratedCount.
        /// </summary>
        public int FlatFileCount
        {
            get { return _NonIntegratedCount; }
            set { UpdateField(ref _NonIntegratedCount, value, "NonIntegratedCount"); }
        }

        [DataMember]
        public int IntegratedCount
        {
            get { return _IntegratedCount; }
            set { UpdateField(ref _IntegratedCount, value, "IntegratedCount"); }
        }

        /// <summary>
        /// Alias over _IntegratedCount, handled in the same way as FlatFileCount; writes through
        /// either property change the one shared value.
        /// </summary>
        public int FrameworkCount
        {
            get { return _IntegratedCount; }
            set { UpdateField(ref _IntegratedCount, value, "IntegratedCount"); }
        }

        [DataMember]
        public int CloudCount
        {
            get { return _CloudCount; }
            set { UpdateField(ref _CloudCount, value, "CloudCount"); }
        }

        [DataMember]
        public int RestApiCount
        {
            get { return _RestApiCount; }
            set { UpdateField(ref _RestApiCount, value, "RestApiCount"); }
        }

        [DataMember]
        public int IntegrationAS2Count
        {
            // The backing field is _IntegrationAS2Formats, but the property, the UpdateField name
            // and the XML name all use IntegrationAS2Count, so renaming the field alone changes no
            // output.
            get { return _IntegrationAS2Formats; }
            set { UpdateField(ref _IntegrationAS2Formats, value, "IntegrationAS2Count"); }
        }

        [DataMember]
        public int CloudFlatFileCount
        {
            get { return _CloudFlatFileCount; }
            set { UpdateField(ref _CloudFlatFileCount, value, "CloudFlatFileCount"); }
        }

        [DataMember]
        public int CloudShipImportCount
        {
            get { return _CloudShipImportCount; }
            set { UpdateField(ref _CloudShipImportCount, value, "CloudShipImportCount"); }
        }

        [DataMember]
        public int CloudShipExportCount
        {
            get { return _CloudShipExportCount; }
            set { UpdateField(ref _CloudShipExportCount, value, "CloudShipExportCount"); }
        }

        [DataMember]
        public int NonCloudShipImportCount
        {
            get { return _NonCloudShipImportCount; }
            set { UpdateField(ref _NonCloudShipImportCount, value, "NonCloudShipImportCount"); }
        }

        [DataMember]
        public int NonCloudShipExportCount
        {
            get { return _NonCloudShipExportCount; }
            set { UpdateField(ref _NonCloudShipExportCount, value, "NonCloudShipExportCount"); }
        }


        /// <summary>
        /// Writes every backing field once with the same trailing "o" argument and the caller's
        /// WriteAsAttributes choice. The two aliases share fields with other properties and so
        /// produce no extra entries.
        /// </summary>
        public override void ToXml (XmlWriter output, bool WriteAsAttributes)
        {
            // Get all data
            ToXml(output, WriteAsAttributes, _BspCompanyID, "BspCompanyID", "o");
            ToXml(output, WriteAsAttributes, _CompanyName, "CompanyName", "o");
            ToXml(output, WriteAsAttributes, _NonIntegratedCount, "NonIntegratedCount", "o");

            ToXml(output, WriteAsAttributes, _IntegratedCount, "IntegratedCount", "o");
            ToXml(output, WriteAsAttributes, _CloudCount, "CloudCount", "o");
            ToXml(output, WriteAsAttributes, _RestApiCount, "RestApiCount", "o");
            ToXml(output, WriteAsAttributes, _IntegrationAS2Formats, "IntegrationAS2Count", "o");

            // Blob store company counts
            ToXml(output, WriteAsAttributes, _CloudFlatFileCount, "CloudFlatFileCount", "o");
            // Export is written before import in both the cloud and non-cloud pairs, the reverse
            // of the order in which those properties are declared.
            ToXml(output, WriteAsAttributes, _CloudShipExportCount, "CloudShipExportCount", "o");
            ToXml(output, WriteAsAttributes, _CloudShipImportCount, "CloudShipImportCount", "o");
            ToXml(output, WriteAsAttributes, _NonCloudShipExportCount, "NonCloudShipExportCount", "o");
            ToXml(output, WriteAsAttributes, _NonCloudShipImportCount, "NonCloudShipImportCount", "o");
        }
    }
}
