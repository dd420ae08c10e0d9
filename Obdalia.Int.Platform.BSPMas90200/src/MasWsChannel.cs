/*
 * Sends sales-order calls to the Sage 100 web service over one WCF channel per instance. The
 * constructor loads the client endpoint from configuration, may point it at another server, and
 * then creates the channel that every later call reuses. Each call passes the logon and company
 * code stored at construction. The data-contract members below are the fields callers set on the
 * logon and the order before CreateSalesOrder.
 */
using System;
using System.ServiceModel;
using Obdalia.Int.Platform.BSPMas90200.masws;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// A channel to the Sage 100 web service (IMasService) for one logon and company. The endpoint
    /// (address and binding) comes from the host's configuration: the client endpoint whose
    /// contract is "masws.IMasService". A server name, when given, replaces the host of that
    /// address. Dispose closes the channel, or aborts it when it has faulted.
    /// </summary>
    public class MasWsChannel : IDisposable
    {
        /// <summary>
        /// As the endpoint configuration name, "*" lets ChannelFactory pick the configured client
        /// endpoint by contract instead of by name; the constructor throws
        /// InvalidOperationException when it cannot load one.
        /// </summary>
        private const string ENDPOINT_ANY = "*";

        private readonly ChannelFactory<IMasService> _oFactory;
        private readonly IMasService _oService;
        private readonly Logon _oLogon;
        private readonly string _sCompanyCode;

        public MasWsChannel(Logon oLogon, string sCompanyCode, string sServerName = null)
        {
            _oLogon = oLogon;
            _sCompanyCode = sCompanyCode;
            try
            {
                _oFactory = new ChannelFactory<IMasService>(ENDPOINT_ANY);
            }
            catch (InvalidOperationException ex)
            {
                throw new Exception("No client endpoint for the contract masws.IMasService in the host's configuration: " + ex.Message, ex);
            }

            if (!string.IsNullOrEmpty(sServerName))
            {
                UriBuilder oUri = new UriBuilder(_oFactory.Endpoint.Address.Uri);
                // Only host and port change; scheme and path stay as configured. "srv2:8080" sets
                // host srv2 and port 8080, while "srv2" or "srv2:abc" keeps the configured port.
                string[] sServer = sServerName.Split(':');
                oUri.Host = sServer[0];
                int iPort;
                if (sServer.Length > 1 && int.TryParse(sServer[1], out iPort))
                {
                    oUri.Port = iPort;
                }
                // This must happen before CreateChannel below, because the channel takes the
                // address the factory holds at that moment.
                _oFactory.Endpoint.Address = new EndpointAddress(oUri.Uri);
            }

            _oService = _oFactory.CreateChannel();
        }

        public string Address
        {
            // When a server name was given, this shows the rewritten address rather than the
            // configured one.
            get { return _oFactory.Endpoint.Address.Uri.ToString(); }
        }

        public string GetNextSalesOrderNo()
        {
            return _oService.GetNextSalesOrderNo(_oLogon, _sCompanyCode);
        }

        public void CreateSalesOrder(SalesOrder oSalesOrder)
        {
            _oService.CreateSalesOrder(_oLogon, _sCompanyCode, oSalesOrder);
        }

        public void Dispose()
        {
            ICommunicationObject oChannel = _oService as ICommunicationObject;
            // The channel is shut down before the factory that made it. A proxy that is not an
            // ICommunicationObject leaves oChannel null, and the loop skips it.
            foreach (ICommunicationObject oObject in new ICommunicationObject[] { oChannel, _oFactory })
            {
                if (oObject == null) continue;
                try
                {
                    // Close on a faulted object throws, so a faulted object is aborted straight
                    // away.
                    if (oObject.State == CommunicationState.Faulted)
                        oObject.Abort();
                    else
                        oObject.Close();
                }
                catch
                {
                    // Close can also throw on a timeout or a communication error; Abort still
                    // releases the object, so Dispose itself does not throw.
                    oObject.Abort();
                }
            }
        }
    }
}

namespace Obdalia.Int.Platform.BSPMas90200.masws
{
    using System.Runtime.Serialization;

    // The members of the web service contracts that MasWsChannel's callers fill in (the contract
    // classes themselves are in MasDataContracts.cs).

    public partial class Logon
    {
        /// <summary>
        /// With EmitDefaultValue = false, a null member is left out of the message rather than sent
        /// as an empty element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string Username { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Password { get; set; }
    }

    public partial class SalesOrder
    {
        [DataMember(EmitDefaultValue = false)]
        public string SalesOrderNo { get; set; }

        /// <summary>
        /// A null date is omitted. A set date is always sent, because the default of a Nullable is
        /// null, not DateTime.MinValue.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public System.Nullable<System.DateTime> OrderDate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ARDivisionNo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string CustomerNo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string CustomerPONo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ShipToCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ShipToName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ShipToAddress1 { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ShipToAddress2 { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ShipToAddress3 { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ShipToCity { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ShipToState { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ShipToZipCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ShipToCountryCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Comment { get; set; }

        /// <summary>
        /// A null array sends no Lines element at all; an empty array is still sent.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SalesOrderLine[] Lines { get; set; }
    }

    [System.SerializableAttribute()]
    [DataContractAttribute(Name = "SalesOrderLine", Namespace = "http://mas90.sage.com/ws")]
    public partial class SalesOrderLine : MasDataContract
    {
        [DataMember(EmitDefaultValue = false)]
        public string ItemCode { get; set; }

        /// <summary>
        /// A quantity of 0 is sent, because only null counts as the default here; leave it null to
        /// omit it.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public System.Nullable<double> QuantityOrdered { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public System.Nullable<double> UnitPrice { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string CommentText { get; set; }
    }
}
