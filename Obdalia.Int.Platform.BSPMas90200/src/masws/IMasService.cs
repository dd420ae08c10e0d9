namespace Obdalia.Int.Platform.BSPMas90200.masws {
    using System.ServiceModel;


    /// <summary>
    /// Mas90/200 Web service specifications.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://mas90.sage.com/ws", ConfigurationName="masws.IMasService")]
    public interface IMasService {
        
        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetContractInformation", ReplyAction="http://mas90.sage.com/ws/IMasService/GetContractInformationResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        ContractInformation GetContractInformation();

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetContractInformation", ReplyAction="http://mas90.sage.com/ws/IMasService/GetContractInformationResponse")]
        System.Threading.Tasks.Task<ContractInformation> GetContractInformationAsync();

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetDiagnosticInformation", ReplyAction="http://mas90.sage.com/ws/IMasService/GetDiagnosticInformationResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        DiagnosticInformation GetDiagnosticInformation();

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetDiagnosticInformation", ReplyAction="http://mas90.sage.com/ws/IMasService/GetDiagnosticInformationResponse")]
        System.Threading.Tasks.Task<DiagnosticInformation> GetDiagnosticInformationAsync();

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetSalesOrder", ReplyAction="http://mas90.sage.com/ws/IMasService/GetSalesOrderResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        SalesOrder GetSalesOrder(Logon logon, string companyCode, string salesOrderNo);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetSalesOrder", ReplyAction="http://mas90.sage.com/ws/IMasService/GetSalesOrderResponse")]
        System.Threading.Tasks.Task<SalesOrder> GetSalesOrderAsync(Logon logon, string companyCode, string salesOrderNo);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetNextSalesOrderNo", ReplyAction="http://mas90.sage.com/ws/IMasService/GetNextSalesOrderNoResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        string GetNextSalesOrderNo(Logon logon, string companyCode);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetNextSalesOrderNo", ReplyAction="http://mas90.sage.com/ws/IMasService/GetNextSalesOrderNoResponse")]
        System.Threading.Tasks.Task<string> GetNextSalesOrderNoAsync(Logon logon, string companyCode);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetSalesOrderTemplate", ReplyAction="http://mas90.sage.com/ws/IMasService/GetSalesOrderTemplateResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        SalesOrder GetSalesOrderTemplate(Logon logon, string companyCode, string arDivisionNo, string customerNo);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetSalesOrderTemplate", ReplyAction="http://mas90.sage.com/ws/IMasService/GetSalesOrderTemplateResponse")]
        System.Threading.Tasks.Task<SalesOrder> GetSalesOrderTemplateAsync(Logon logon, string companyCode, string arDivisionNo, string customerNo);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/PreviewSalesOrder", ReplyAction="http://mas90.sage.com/ws/IMasService/PreviewSalesOrderResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        SalesOrder PreviewSalesOrder(Logon logon, string companyCode, SalesOrder salesOrder);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/PreviewSalesOrder", ReplyAction="http://mas90.sage.com/ws/IMasService/PreviewSalesOrderResponse")]
        System.Threading.Tasks.Task<SalesOrder> PreviewSalesOrderAsync(Logon logon, string companyCode, SalesOrder salesOrder);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/CreateSalesOrder", ReplyAction="http://mas90.sage.com/ws/IMasService/CreateSalesOrderResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        void CreateSalesOrder(Logon logon, string companyCode, SalesOrder salesOrder);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/CreateSalesOrder", ReplyAction="http://mas90.sage.com/ws/IMasService/CreateSalesOrderResponse")]
        System.Threading.Tasks.Task CreateSalesOrderAsync(Logon logon, string companyCode, SalesOrder salesOrder);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/UpdateSalesOrder", ReplyAction="http://mas90.sage.com/ws/IMasService/UpdateSalesOrderResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        void UpdateSalesOrder(Logon logon, string companyCode, SalesOrder salesOrder);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/UpdateSalesOrder", ReplyAction="http://mas90.sage.com/ws/IMasService/UpdateSalesOrderResponse")]
        System.Threading.Tasks.Task UpdateSalesOrderAsync(Logon logon, string companyCode, SalesOrder salesOrder);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/DeleteSalesOrder", ReplyAction="http://mas90.sage.com/ws/IMasService/DeleteSalesOrderResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        void DeleteSalesOrder(Logon logon, string companyCode, string salesOrderNo);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/DeleteSalesOrder", ReplyAction="http://mas90.sage.com/ws/IMasService/DeleteSalesOrderResponse")]
        System.Threading.Tasks.Task DeleteSalesOrderAsync(Logon logon, string companyCode, string salesOrderNo);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetCustomer", ReplyAction="http://mas90.sage.com/ws/IMasService/GetCustomerResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        Customer GetCustomer(Logon logon, string companyCode, string arDivisionNo, string customerNo);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetCustomer", ReplyAction="http://mas90.sage.com/ws/IMasService/GetCustomerResponse")]
        System.Threading.Tasks.Task<Customer> GetCustomerAsync(Logon logon, string companyCode, string arDivisionNo, string customerNo);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetNextCustomerNo", ReplyAction="http://mas90.sage.com/ws/IMasService/GetNextCustomerNoResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        string GetNextCustomerNo(Logon logon, string companyCode);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetNextCustomerNo", ReplyAction="http://mas90.sage.com/ws/IMasService/GetNextCustomerNoResponse")]
        System.Threading.Tasks.Task<string> GetNextCustomerNoAsync(Logon logon, string companyCode);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/CreateCustomer", ReplyAction="http://mas90.sage.com/ws/IMasService/CreateCustomerResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        void CreateCustomer(Logon logon, string companyCode, Customer customer);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/CreateCustomer", ReplyAction="http://mas90.sage.com/ws/IMasService/CreateCustomerResponse")]
        System.Threading.Tasks.Task CreateCustomerAsync(Logon logon, string companyCode, Customer customer);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/UpdateCustomer", ReplyAction="http://mas90.sage.com/ws/IMasService/UpdateCustomerResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        void UpdateCustomer(Logon logon, string companyCode, Customer customer);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/UpdateCustomer", ReplyAction="http://mas90.sage.com/ws/IMasService/UpdateCustomerResponse")]
        System.Threading.Tasks.Task UpdateCustomerAsync(Logon logon, string companyCode, Customer customer);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/DeleteCustomer", ReplyAction="http://mas90.sage.com/ws/IMasService/DeleteCustomerResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        void DeleteCustomer(Logon logon, string companyCode, string arDivisionNo, string customerNo);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/DeleteCustomer", ReplyAction="http://mas90.sage.com/ws/IMasService/DeleteCustomerResponse")]
        System.Threading.Tasks.Task DeleteCustomerAsync(Logon logon, string companyCode, string arDivisionNo, string customerNo);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetCustomerContact", ReplyAction="http://mas90.sage.com/ws/IMasService/GetCustomerContactResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        CustomerContact GetCustomerContact(Logon logon, string companyCode, string arDivisionNo, string customerNo, string contactCode);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/GetCustomerContact", ReplyAction="http://mas90.sage.com/ws/IMasService/GetCustomerContactResponse")]
        System.Threading.Tasks.Task<CustomerContact> GetCustomerContactAsync(Logon logon, string companyCode, string arDivisionNo, string customerNo, string contactCode);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/CreateCustomerContact", ReplyAction="http://mas90.sage.com/ws/IMasService/CreateCustomerContactResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        void CreateCustomerContact(Logon logon, string companyCode, CustomerContact customerContact);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/CreateCustomerContact", ReplyAction="http://mas90.sage.com/ws/IMasService/CreateCustomerContactResponse")]
        System.Threading.Tasks.Task CreateCustomerContactAsync(Logon logon, string companyCode, CustomerContact customerContact);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/UpdateCustomerContact", ReplyAction="http://mas90.sage.com/ws/IMasService/UpdateCustomerContactResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        void UpdateCustomerContact(Logon logon, string companyCode, CustomerContact customerContact);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/UpdateCustomerContact", ReplyAction="http://mas90.sage.com/ws/IMasService/UpdateCustomerContactResponse")]
        System.Threading.Tasks.Task UpdateCustomerContactAsync(Logon logon, string companyCode, CustomerContact customerContact);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/DeleteCustomerContact", ReplyAction="http://mas90.sage.com/ws/IMasService/DeleteCustomerContactResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        void DeleteCustomerContact(Logon logon, string companyCode, string arDivisionNo, string customerNo, string contactCode);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/DeleteCustomerContact", ReplyAction="http://mas90.sage.com/ws/IMasService/DeleteCustomerContactResponse")]
        System.Threading.Tasks.Task DeleteCustomerContactAsync(Logon logon, string companyCode, string arDivisionNo, string customerNo, string contactCode);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/AddCreditCardToVault", ReplyAction="http://mas90.sage.com/ws/IMasService/AddCreditCardToVaultResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        string AddCreditCardToVault(Logon logon, string companyCode, string paymentType, string creditCardData);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/AddCreditCardToVault", ReplyAction="http://mas90.sage.com/ws/IMasService/AddCreditCardToVaultResponse")]
        System.Threading.Tasks.Task<string> AddCreditCardToVaultAsync(Logon logon, string companyCode, string paymentType, string creditCardData);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/PreAuthorizeCreditCard", ReplyAction="http://mas90.sage.com/ws/IMasService/PreAuthorizeCreditCardResponse")]
        [FaultContractAttribute(typeof(MasFault), Action="http://mas90.sage.com/ws/faulted", Name="MasFault")]
        PreAuthorizationResult PreAuthorizeCreditCard(Logon logon, string companyCode, string paymentType, PreAuthorizationData preAuthorizationData);

        [OperationContractAttribute(Action="http://mas90.sage.com/ws/IMasService/PreAuthorizeCreditCard", ReplyAction="http://mas90.sage.com/ws/IMasService/PreAuthorizeCreditCardResponse")]
        System.Threading.Tasks.Task<PreAuthorizationResult> PreAuthorizeCreditCardAsync(Logon logon, string companyCode, string paymentType, PreAuthorizationData preAuthorizationData);
    }
}
