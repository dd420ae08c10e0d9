// Stand-in: the Sage 100 (MAS 90/200) web service, the part of the host that the plug-in reaches
// through IMasService (003 src/masws/IMasService.cs, ConfigurationName "masws.IMasService") for
// "Purchase Order via Web Service". A small self-hosted WCF service (BasicHttpBinding over
// ServiceHost) on 127.0.0.1 serving ONLY the operations the plug-in calls: GetNextSalesOrderNo and
// CreateSalesOrder. It works over the same MAS database as the ProvideX stand-in, through the DSN
// TcSOTAMAS90 with the Logon of each call (UID/PWD), so what it writes the plug-in's SQL reads.
//   usage: mono MasWebService.exe [address=http://127.0.0.1:18090/MasService]
//          (runs until stdin closes or a line "quit" is read; needs ODBCSYSINI/ODBCINI from
//          stubs/start.sh)
//   in-process: MasWebServiceHost.Start(address) ... Stop()
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TcMasWebService
{
    // ---- the contract, as the client declares it (only the operations served) ----------------

    [DataContract(Name = "Logon", Namespace = "http://mas90.sage.com/ws")]
    public class Logon
    {
        [DataMember(EmitDefaultValue = false)] public string Username { get; set; }
        [DataMember(EmitDefaultValue = false)] public string Password { get; set; }
    }

    [DataContract(Name = "MasFault", Namespace = "http://mas90.sage.com/ws")]
    public class MasFault
    {
        [DataMember(EmitDefaultValue = false)] public string Message { get; set; }
    }

    [DataContract(Name = "SalesOrderLine", Namespace = "http://mas90.sage.com/ws")]
    public class SalesOrderLine
    {
        [DataMember(EmitDefaultValue = false)] public string ItemCode { get; set; }
        [DataMember(EmitDefaultValue = false)] public double? QuantityOrdered { get; set; }
        [DataMember(EmitDefaultValue = false)] public double? UnitPrice { get; set; }
        [DataMember(EmitDefaultValue = false)] public string CommentText { get; set; }
    }

    [DataContract(Name = "SalesOrder", Namespace = "http://mas90.sage.com/ws")]
    public class SalesOrder
    {
        [DataMember(EmitDefaultValue = false)] public string SalesOrderNo { get; set; }
        [DataMember(EmitDefaultValue = false)] public DateTime? OrderDate { get; set; }
        [DataMember(EmitDefaultValue = false)] public string ARDivisionNo { get; set; }
        [DataMember(EmitDefaultValue = false)] public string CustomerNo { get; set; }
        [DataMember(EmitDefaultValue = false)] public string CustomerPONo { get; set; }
        [DataMember(EmitDefaultValue = false)] public string ShipToCode { get; set; }
        [DataMember(EmitDefaultValue = false)] public string ShipToName { get; set; }
        [DataMember(EmitDefaultValue = false)] public string ShipToAddress1 { get; set; }
        [DataMember(EmitDefaultValue = false)] public string ShipToAddress2 { get; set; }
        [DataMember(EmitDefaultValue = false)] public string ShipToAddress3 { get; set; }
        [DataMember(EmitDefaultValue = false)] public string ShipToCity { get; set; }
        [DataMember(EmitDefaultValue = false)] public string ShipToState { get; set; }
        [DataMember(EmitDefaultValue = false)] public string ShipToZipCode { get; set; }
        [DataMember(EmitDefaultValue = false)] public string ShipToCountryCode { get; set; }
        [DataMember(EmitDefaultValue = false)] public string Comment { get; set; }
        [DataMember(EmitDefaultValue = false)] public SalesOrderLine[] Lines { get; set; }
    }

    [ServiceContract(Namespace = "http://mas90.sage.com/ws", Name = "IMasService")]
    public interface IMasService
    {
        [OperationContract(Action = "http://mas90.sage.com/ws/IMasService/GetNextSalesOrderNo", ReplyAction = "http://mas90.sage.com/ws/IMasService/GetNextSalesOrderNoResponse")]
        [FaultContract(typeof(MasFault), Action = "http://mas90.sage.com/ws/faulted", Name = "MasFault")]
        string GetNextSalesOrderNo(Logon logon, string companyCode);

        [OperationContract(Action = "http://mas90.sage.com/ws/IMasService/CreateSalesOrder", ReplyAction = "http://mas90.sage.com/ws/IMasService/CreateSalesOrderResponse")]
        [FaultContract(typeof(MasFault), Action = "http://mas90.sage.com/ws/faulted", Name = "MasFault")]
        void CreateSalesOrder(Logon logon, string companyCode, SalesOrder salesOrder);
    }

    // ---- the service ----------------------------------------------------------------------------

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MasService : IMasService
    {
        private const string DSN = "TcSOTAMAS90";
        private const int SALES_ORDER_NO_LENGTH = 7;
        private static readonly object NumberLock = new object();

        private static MasFault Fault(string message)
        {
            return new MasFault { Message = message };
        }

        private static FaultException<MasFault> Error(string message)
        {
            return new FaultException<MasFault>(Fault(message), new FaultReason(message));
        }

        private static OdbcConnection Open(Logon logon, string companyCode)
        {
            if (logon == null || string.IsNullOrEmpty(logon.Username))
                throw Error("Logon required.");
            var connection = new OdbcConnection(string.Format("DSN={0};UID={1};PWD={2};Company={3}",
                DSN, logon.Username, logon.Password, companyCode));
            try
            {
                connection.Open();
            }
            catch (OdbcException ex)
            {
                connection.Dispose();
                throw Error("Logon failed: " + ex.Message);
            }
            using (var command = Command(connection, null, "select CompanyCode from SY_Company where CompanyCode = ?", companyCode ?? ""))
            {
                if (command.ExecuteScalar() == null)
                {
                    connection.Dispose();
                    throw Error(string.Format("Company {0} is not on file.", companyCode));
                }
            }
            return connection;
        }

        private static OdbcCommand Command(OdbcConnection connection, OdbcTransaction transaction, string sql, params object[] values)
        {
            var command = connection.CreateCommand();
            command.Transaction = transaction;
            command.CommandText = sql;
            foreach (object value in values)
                command.Parameters.AddWithValue("p" + command.Parameters.Count, value ?? DBNull.Value);
            return command;
        }

        /// <summary>
        /// The next sales order number of the company: the S/O SalesOrderNo counter of
        /// SY_NextNumber (the one the sales order business object uses), skipping numbers already
        /// on file, and advanced past the number returned.
        /// </summary>
        public string GetNextSalesOrderNo(Logon logon, string companyCode)
        {
            lock (NumberLock)
            {
                using (var connection = Open(logon, companyCode))
                using (var transaction = connection.BeginTransaction())
                {
                    object next;
                    using (var command = Command(connection, transaction,
                        "select NextNo from SY_NextNumber where ModuleCode = ? and FieldName = ?", "S/O", "SalesOrderNo"))
                        next = command.ExecuteScalar();
                    int number = next == null || next is DBNull ? 1 : Convert.ToInt32(next, CultureInfo.InvariantCulture);
                    string salesOrderNo;
                    while (true)
                    {
                        salesOrderNo = number.ToString(CultureInfo.InvariantCulture).PadLeft(SALES_ORDER_NO_LENGTH, '0');
                        using (var command = Command(connection, transaction,
                            "select count(*) from SO_SalesOrderHeader where SalesOrderNo = ?", salesOrderNo))
                        {
                            if (Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture) == 0) break;
                        }
                        number++;
                    }
                    string sql = next == null
                        ? "insert into SY_NextNumber (NextNo, ModuleCode, FieldName) values (?, ?, ?)"
                        : "update SY_NextNumber set NextNo = ? where ModuleCode = ? and FieldName = ?";
                    using (var command = Command(connection, transaction, sql, number + 1, "S/O", "SalesOrderNo"))
                        command.ExecuteNonQuery();
                    transaction.Commit();
                    return salesOrderNo;
                }
            }
        }

        /// <summary>
        /// Writes the sales order (header and lines) as the sales order business object would:
        /// the customer and items must be on file, the number must be new; the bill-to comes
        /// from the customer, the ship-to address from the ship-to code when only the code is
        /// given, the item's description and standard price fill what the order leaves out. All
        /// or nothing.
        /// </summary>
        public void CreateSalesOrder(Logon logon, string companyCode, SalesOrder salesOrder)
        {
            if (salesOrder == null)
                throw Error("Sales order required.");
            if (string.IsNullOrEmpty(salesOrder.SalesOrderNo))
                throw Error("The Sales Order No. is required.");
            if (salesOrder.SalesOrderNo.Length > SALES_ORDER_NO_LENGTH)
                throw Error(string.Format("The Sales Order No. {0} is longer than {1} characters.", salesOrder.SalesOrderNo, SALES_ORDER_NO_LENGTH));
            if (salesOrder.Lines == null || salesOrder.Lines.Length == 0)
                throw Error("The sales order has no lines.");

            using (var connection = Open(logon, companyCode))
            using (var transaction = connection.BeginTransaction())
            {
                using (var command = Command(connection, transaction,
                    "select count(*) from SO_SalesOrderHeader where SalesOrderNo = ?", salesOrder.SalesOrderNo))
                {
                    if (Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture) > 0)
                        throw Error(string.Format("Sales Order {0} already exists.", salesOrder.SalesOrderNo));
                }

                var customer = new DataTable();
                using (var command = Command(connection, transaction,
                    "select CustomerName, AddressLine1, AddressLine2, AddressLine3, City, State, ZipCode, CountryCode from AR_Customer where ARDivisionNo = ? and CustomerNo = ?",
                    salesOrder.ARDivisionNo ?? "", salesOrder.CustomerNo ?? ""))
                using (var reader = command.ExecuteReader())
                    customer.Load(reader);
                if (customer.Rows.Count == 0)
                    throw Error(string.Format("Customer {0}-{1} is not on file.", salesOrder.ARDivisionNo, salesOrder.CustomerNo));
                DataRow billTo = customer.Rows[0];

                // Only a ship-to code: the address is the customer's ship-to of that code.
                if (!string.IsNullOrEmpty(salesOrder.ShipToCode) && string.IsNullOrEmpty(salesOrder.ShipToName) && string.IsNullOrEmpty(salesOrder.ShipToAddress1))
                {
                    var shipTo = new DataTable();
                    using (var command = Command(connection, transaction,
                        "select ShipToName, ShipToAddress1, ShipToAddress2, ShipToAddress3, ShipToCity, ShipToState, ShipToZipCode, ShipToCountryCode from SO_ShipToAddress where ARDivisionNo = ? and CustomerNo = ? and ShipToCode = ?",
                        salesOrder.ARDivisionNo ?? "", salesOrder.CustomerNo ?? "", salesOrder.ShipToCode))
                    using (var reader = command.ExecuteReader())
                        shipTo.Load(reader);
                    if (shipTo.Rows.Count == 0)
                        throw Error(string.Format("Ship-to code {0} is not on file for customer {1}-{2}.", salesOrder.ShipToCode, salesOrder.ARDivisionNo, salesOrder.CustomerNo));
                    DataRow row = shipTo.Rows[0];
                    salesOrder.ShipToName = Convert.ToString(row["ShipToName"]);
                    salesOrder.ShipToAddress1 = Convert.ToString(row["ShipToAddress1"]);
                    salesOrder.ShipToAddress2 = Convert.ToString(row["ShipToAddress2"]);
                    salesOrder.ShipToAddress3 = Convert.ToString(row["ShipToAddress3"]);
                    salesOrder.ShipToCity = Convert.ToString(row["ShipToCity"]);
                    salesOrder.ShipToState = Convert.ToString(row["ShipToState"]);
                    salesOrder.ShipToZipCode = Convert.ToString(row["ShipToZipCode"]);
                    salesOrder.ShipToCountryCode = Convert.ToString(row["ShipToCountryCode"]);
                }

                var header = new List<KeyValuePair<string, object>>
                {
                    Pair("SalesOrderNo", salesOrder.SalesOrderNo),
                    Pair("OrderDate", (salesOrder.OrderDate ?? DateTime.Today).Date),
                    Pair("OrderType", "S"),
                    Pair("OrderStatus", "N"),
                    Pair("ARDivisionNo", salesOrder.ARDivisionNo),
                    Pair("CustomerNo", salesOrder.CustomerNo),
                    Pair("CustomerPONo", salesOrder.CustomerPONo ?? ""),
                    Pair("BillToName", billTo["CustomerName"]),
                    Pair("BillToAddress1", billTo["AddressLine1"]),
                    Pair("BillToAddress2", billTo["AddressLine2"]),
                    Pair("BillToAddress3", billTo["AddressLine3"]),
                    Pair("BillToCity", billTo["City"]),
                    Pair("BillToState", billTo["State"]),
                    Pair("BillToZipCode", billTo["ZipCode"]),
                    Pair("BillToCountryCode", billTo["CountryCode"]),
                    Pair("ShipToCode", salesOrder.ShipToCode ?? ""),
                    Pair("ShipToName", salesOrder.ShipToName ?? ""),
                    Pair("ShipToAddress1", salesOrder.ShipToAddress1 ?? ""),
                    Pair("ShipToAddress2", salesOrder.ShipToAddress2 ?? ""),
                    Pair("ShipToAddress3", salesOrder.ShipToAddress3 ?? ""),
                    Pair("ShipToCity", salesOrder.ShipToCity ?? ""),
                    Pair("ShipToState", salesOrder.ShipToState ?? ""),
                    Pair("ShipToZipCode", salesOrder.ShipToZipCode ?? ""),
                    Pair("ShipToCountryCode", salesOrder.ShipToCountryCode ?? ""),
                    Pair("Comment", salesOrder.Comment ?? ""),
                };

                decimal total = 0;
                int lineNo = 0;
                var lines = new List<List<KeyValuePair<string, object>>>();
                foreach (SalesOrderLine line in salesOrder.Lines)
                {
                    lineNo++;
                    if (line == null || string.IsNullOrEmpty(line.ItemCode))
                        throw Error(string.Format("Line {0}: the Item Code is required.", lineNo));
                    var item = new DataTable();
                    using (var command = Command(connection, transaction,
                        "select ItemType, ItemCodeDesc, ProductLine, Valuation, SalesUnitOfMeasure, StandardUnitPrice, StandardUnitCost, DefaultWarehouseCode, TaxClass, InactiveItem from CI_Item where ItemCode = ?",
                        line.ItemCode))
                    using (var reader = command.ExecuteReader())
                        item.Load(reader);
                    if (item.Rows.Count == 0)
                        throw Error(string.Format("Line {0}: Item {1} is not on file.", lineNo, line.ItemCode));
                    DataRow row = item.Rows[0];
                    if (Convert.ToString(row["InactiveItem"]) == "Y")
                        throw Error(string.Format("Line {0}: Item {1} is inactive.", lineNo, line.ItemCode));
                    decimal quantity = (decimal)(line.QuantityOrdered ?? 0);
                    if (quantity < 0)
                        throw Error(string.Format("Line {0}: the quantity ordered can't be negative.", lineNo));
                    decimal price = line.UnitPrice.HasValue ? (decimal)line.UnitPrice.Value : Convert.ToDecimal(row["StandardUnitPrice"], CultureInfo.InvariantCulture);
                    decimal extension = Math.Round(quantity * price, 2);
                    total += extension;
                    string lineKey = lineNo.ToString("000000", CultureInfo.InvariantCulture);
                    lines.Add(new List<KeyValuePair<string, object>>
                    {
                        Pair("SalesOrderNo", salesOrder.SalesOrderNo),
                        Pair("LineKey", lineKey),
                        Pair("LineSeqNo", lineKey),
                        Pair("ItemCode", line.ItemCode),
                        Pair("ItemType", row["ItemType"]),
                        Pair("ItemCodeDesc", row["ItemCodeDesc"]),
                        Pair("Valuation", row["Valuation"]),
                        Pair("ProductLine", row["ProductLine"]),
                        Pair("WarehouseCode", row["DefaultWarehouseCode"]),
                        Pair("UnitOfMeasure", row["SalesUnitOfMeasure"]),
                        Pair("QuantityOrdered", quantity),
                        Pair("OriginalQty", quantity),
                        Pair("UnitPrice", price),
                        Pair("UnitCost", row["StandardUnitCost"]),
                        Pair("ExtensionAmt", extension),
                        Pair("TaxClass", row["TaxClass"]),
                        Pair("CommentText", line.CommentText ?? ""),
                    });
                }
                // The whole order total goes to NonTaxableAmt, whatever each line's TaxClass, and
                // no tax is computed. The Sage 100 sales order object splits taxable and
                // non-taxable amounts by tax class.
                header.Add(Pair("NonTaxableAmt", total));

                Insert(connection, transaction, "SO_SalesOrderHeader", header);
                foreach (var line in lines)
                    Insert(connection, transaction, "SO_SalesOrderDetail", line);
                transaction.Commit();
            }
        }

        private static KeyValuePair<string, object> Pair(string column, object value)
        {
            return new KeyValuePair<string, object>(column, value);
        }

        private static void Insert(OdbcConnection connection, OdbcTransaction transaction, string table, List<KeyValuePair<string, object>> values)
        {
            var columns = new List<string>();
            var marks = new List<string>();
            var data = new List<object>();
            foreach (var pair in values)
            {
                columns.Add(pair.Key);
                marks.Add("?");
                data.Add(pair.Value);
            }
            string sql = string.Format("insert into {0} ({1}) values ({2})", table, string.Join(", ", columns), string.Join(", ", marks));
            using (var command = Command(connection, transaction, sql, data.ToArray()))
                command.ExecuteNonQuery();
        }
    }

    // ---- hosting ---------------------------------------------------------------------------------

    public static class MasWebServiceHost
    {
        public const string DefaultAddress = "http://127.0.0.1:18090/MasService";
        private static ServiceHost _host;

        /// <summary>Starts the service at the address (127.0.0.1 only); a second call is a no-op.</summary>
        public static void Start(string address = DefaultAddress)
        {
            lock (typeof(MasWebServiceHost))
            {
                if (_host != null) return;
                var uri = new Uri(address);
                if (!uri.IsLoopback)
                    throw new ArgumentException("The web service stand-in listens on 127.0.0.1 only: " + address);
                var host = new ServiceHost(typeof(MasService), uri);
                host.AddServiceEndpoint(typeof(IMasService), new BasicHttpBinding(), "");
                host.Open();
                _host = host;
            }
        }

        public static void Stop()
        {
            lock (typeof(MasWebServiceHost))
            {
                if (_host == null) return;
                try { _host.Close(); } catch { _host.Abort(); }
                _host = null;
            }
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : MasWebServiceHost.DefaultAddress;
            MasWebServiceHost.Start(address);
            Console.WriteLine("Sage 100 web service stand-in listening on " + address);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit") { }
            MasWebServiceHost.Stop();
            return 0;
        }
    }
}
