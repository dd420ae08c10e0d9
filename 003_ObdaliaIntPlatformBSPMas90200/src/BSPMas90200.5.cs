using System;
using System.Data;
using System.Xml;
using Obdalia.Int.Platform.BSPPlugin;

namespace Obdalia.Int.Platform.BSPMas90200
{
    public partial class BSPMas90200 : BSPBasePlugin
    {
        private void WriteBspFrameworkResponseStart(XmlWriter xmlWriter) { throw new NotImplementedException(); }
        private void WriteBspFrameworkResponseEnd(XmlWriter xmlWriter) { throw new NotImplementedException(); }
        private void WriteResponseStatusXml(XmlWriter xmlWriter) { throw new NotImplementedException(); }
        private void WriteResponseData(XmlWriter xmlWriter, Func<string> getSql, string sNodeName) { throw new NotImplementedException(); }
        private void WriteResponseData(XmlWriter xmlWriter, string sSql, string sNodeName) { throw new NotImplementedException(); }
        private void WriteDataColumn(XmlWriter xmlWriter, DataRow row, DataColumn column) { throw new NotImplementedException(); }
        private string DataRowToXmlString(DataRow row, string sNodeName) { throw new NotImplementedException(); }
        private string GetCriteriaSql(string sCriteria, string sField, string sValue, string sRangeFrom, string sRangeTo) { throw new NotImplementedException(); }
        private string ConvertToSqlProductType(string sProductType) { throw new NotImplementedException(); }
        private void AddDocumentDateRangeCriteria(ref string sSql, string sOperator, string sField) { throw new NotImplementedException(); }
        private void AddDocumentNumberRangeCriteria(ref string sSql, string sOperator, string sField) { throw new NotImplementedException(); }
        private void AddCustomerNameCriteria(ref string sSql, string sOperator, string sField) { throw new NotImplementedException(); }
        private void AddDivisionNoCriteria(ref string sSql, string sOperator, string sField) { throw new NotImplementedException(); }
        private void AddBatchNoCriteria(ref string sSql, string sOperator, string sField) { throw new NotImplementedException(); }
        private void Add_UDF_TC_EDI_DISABLE(ref string sSql) { throw new NotImplementedException(); }
        private string GetDocumentTypeSegment(string sTransactionKey) { throw new NotImplementedException(); }
        private string GetDocumentNumberSegment(string sTransactionKey) { throw new NotImplementedException(); }
        private void WriteTransactionListResponseData(XmlWriter xmlWriter) { throw new NotImplementedException(); }
        private void ValidateInventoryReportFilters() { throw new NotImplementedException(); }
        private void WriteInventoryReport(XmlWriter xmlWriter) { throw new NotImplementedException(); }
    }
}
