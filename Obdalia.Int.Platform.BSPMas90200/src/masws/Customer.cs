namespace Obdalia.Int.Platform.BSPMas90200.masws {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Customer", Namespace="http://mas90.sage.com/ws")]
    public partial class Customer : MasDataContract {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ARDivisionNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressLine1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressLine2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressLine3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> AgingCategory1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> AgingCategory2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> AgingCategory3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> AgingCategory4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> AvgDaysOverDueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> AvgDaysPaymentInvoiceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> BalanceForwardField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BatchFaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CommentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditCardGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditHoldField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CreditLimitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CurrentBalanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomerDiscountRateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateEstablishedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateLastActivityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateLastAgingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateLastFinanceChrgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateLastPaymentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateLastStatementField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateTimeCreatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateTimeUpdatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultCostCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultCostTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultCreditCardPmtTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultItemCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultPaymentTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EBMConsumerUserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EBMEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailStatementsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FaxNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> HighestStmntBalanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InactiveReasonCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LastPaymentAmtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> NumberOfInvToUseInCalcField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OpenItemCustomerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> OpenOrderAmtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PriceLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrimaryShipToCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrintDunningMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResidentialAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> RetentionAging1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> RetentionAging2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> RetentionAging3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> RetentionAging4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> RetentionCurrentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesPersonDivisionNo2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesPersonDivisionNo3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesPersonDivisionNo4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesPersonDivisionNo5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesPersonNo2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesPersonNo3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesPersonNo4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesPersonNo5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalespersonDivisionNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalespersonNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> ServiceChargeRateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShipMethodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SortFieldField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> SplitCommRate2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> SplitCommRate3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> SplitCommRate4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> SplitCommRate5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatementCycleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxExemptNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxScheduleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TelephoneExtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TelephoneNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TemporaryCustomerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TermsCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string URLAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> UnpaidServiceChrgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserCreatedKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserUpdatedKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZipCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ARDivisionNo {
            get {
                return this.ARDivisionNoField;
            }
            set {
                if ((object.ReferenceEquals(this.ARDivisionNoField, value) != true)) {
                    this.ARDivisionNoField = value;
                    this.RaisePropertyChanged("ARDivisionNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AddressLine1 {
            get {
                return this.AddressLine1Field;
            }
            set {
                if ((object.ReferenceEquals(this.AddressLine1Field, value) != true)) {
                    this.AddressLine1Field = value;
                    this.RaisePropertyChanged("AddressLine1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AddressLine2 {
            get {
                return this.AddressLine2Field;
            }
            set {
                if ((object.ReferenceEquals(this.AddressLine2Field, value) != true)) {
                    this.AddressLine2Field = value;
                    this.RaisePropertyChanged("AddressLine2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AddressLine3 {
            get {
                return this.AddressLine3Field;
            }
            set {
                if ((object.ReferenceEquals(this.AddressLine3Field, value) != true)) {
                    this.AddressLine3Field = value;
                    this.RaisePropertyChanged("AddressLine3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> AgingCategory1 {
            get {
                return this.AgingCategory1Field;
            }
            set {
                if ((this.AgingCategory1Field.Equals(value) != true)) {
                    this.AgingCategory1Field = value;
                    this.RaisePropertyChanged("AgingCategory1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> AgingCategory2 {
            get {
                return this.AgingCategory2Field;
            }
            set {
                if ((this.AgingCategory2Field.Equals(value) != true)) {
                    this.AgingCategory2Field = value;
                    this.RaisePropertyChanged("AgingCategory2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> AgingCategory3 {
            get {
                return this.AgingCategory3Field;
            }
            set {
                if ((this.AgingCategory3Field.Equals(value) != true)) {
                    this.AgingCategory3Field = value;
                    this.RaisePropertyChanged("AgingCategory3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> AgingCategory4 {
            get {
                return this.AgingCategory4Field;
            }
            set {
                if ((this.AgingCategory4Field.Equals(value) != true)) {
                    this.AgingCategory4Field = value;
                    this.RaisePropertyChanged("AgingCategory4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> AvgDaysOverDue {
            get {
                return this.AvgDaysOverDueField;
            }
            set {
                if ((this.AvgDaysOverDueField.Equals(value) != true)) {
                    this.AvgDaysOverDueField = value;
                    this.RaisePropertyChanged("AvgDaysOverDue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> AvgDaysPaymentInvoice {
            get {
                return this.AvgDaysPaymentInvoiceField;
            }
            set {
                if ((this.AvgDaysPaymentInvoiceField.Equals(value) != true)) {
                    this.AvgDaysPaymentInvoiceField = value;
                    this.RaisePropertyChanged("AvgDaysPaymentInvoice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> BalanceForward {
            get {
                return this.BalanceForwardField;
            }
            set {
                if ((this.BalanceForwardField.Equals(value) != true)) {
                    this.BalanceForwardField = value;
                    this.RaisePropertyChanged("BalanceForward");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BatchFax {
            get {
                return this.BatchFaxField;
            }
            set {
                if ((object.ReferenceEquals(this.BatchFaxField, value) != true)) {
                    this.BatchFaxField = value;
                    this.RaisePropertyChanged("BatchFax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string City {
            get {
                return this.CityField;
            }
            set {
                if ((object.ReferenceEquals(this.CityField, value) != true)) {
                    this.CityField = value;
                    this.RaisePropertyChanged("City");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Comment {
            get {
                return this.CommentField;
            }
            set {
                if ((object.ReferenceEquals(this.CommentField, value) != true)) {
                    this.CommentField = value;
                    this.RaisePropertyChanged("Comment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ContactCode {
            get {
                return this.ContactCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactCodeField, value) != true)) {
                    this.ContactCodeField = value;
                    this.RaisePropertyChanged("ContactCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CountryCode {
            get {
                return this.CountryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CountryCodeField, value) != true)) {
                    this.CountryCodeField = value;
                    this.RaisePropertyChanged("CountryCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CreditCardGUID {
            get {
                return this.CreditCardGUIDField;
            }
            set {
                if ((object.ReferenceEquals(this.CreditCardGUIDField, value) != true)) {
                    this.CreditCardGUIDField = value;
                    this.RaisePropertyChanged("CreditCardGUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CreditHold {
            get {
                return this.CreditHoldField;
            }
            set {
                if ((object.ReferenceEquals(this.CreditHoldField, value) != true)) {
                    this.CreditHoldField = value;
                    this.RaisePropertyChanged("CreditHold");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CreditLimit {
            get {
                return this.CreditLimitField;
            }
            set {
                if ((this.CreditLimitField.Equals(value) != true)) {
                    this.CreditLimitField = value;
                    this.RaisePropertyChanged("CreditLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CurrentBalance {
            get {
                return this.CurrentBalanceField;
            }
            set {
                if ((this.CurrentBalanceField.Equals(value) != true)) {
                    this.CurrentBalanceField = value;
                    this.RaisePropertyChanged("CurrentBalance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomerDiscountRate {
            get {
                return this.CustomerDiscountRateField;
            }
            set {
                if ((this.CustomerDiscountRateField.Equals(value) != true)) {
                    this.CustomerDiscountRateField = value;
                    this.RaisePropertyChanged("CustomerDiscountRate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomerName {
            get {
                return this.CustomerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerNameField, value) != true)) {
                    this.CustomerNameField = value;
                    this.RaisePropertyChanged("CustomerName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomerNo {
            get {
                return this.CustomerNoField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerNoField, value) != true)) {
                    this.CustomerNoField = value;
                    this.RaisePropertyChanged("CustomerNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomerStatus {
            get {
                return this.CustomerStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerStatusField, value) != true)) {
                    this.CustomerStatusField = value;
                    this.RaisePropertyChanged("CustomerStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomerType {
            get {
                return this.CustomerTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerTypeField, value) != true)) {
                    this.CustomerTypeField = value;
                    this.RaisePropertyChanged("CustomerType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> DateEstablished {
            get {
                return this.DateEstablishedField;
            }
            set {
                if ((this.DateEstablishedField.Equals(value) != true)) {
                    this.DateEstablishedField = value;
                    this.RaisePropertyChanged("DateEstablished");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> DateLastActivity {
            get {
                return this.DateLastActivityField;
            }
            set {
                if ((this.DateLastActivityField.Equals(value) != true)) {
                    this.DateLastActivityField = value;
                    this.RaisePropertyChanged("DateLastActivity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> DateLastAging {
            get {
                return this.DateLastAgingField;
            }
            set {
                if ((this.DateLastAgingField.Equals(value) != true)) {
                    this.DateLastAgingField = value;
                    this.RaisePropertyChanged("DateLastAging");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> DateLastFinanceChrg {
            get {
                return this.DateLastFinanceChrgField;
            }
            set {
                if ((this.DateLastFinanceChrgField.Equals(value) != true)) {
                    this.DateLastFinanceChrgField = value;
                    this.RaisePropertyChanged("DateLastFinanceChrg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> DateLastPayment {
            get {
                return this.DateLastPaymentField;
            }
            set {
                if ((this.DateLastPaymentField.Equals(value) != true)) {
                    this.DateLastPaymentField = value;
                    this.RaisePropertyChanged("DateLastPayment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> DateLastStatement {
            get {
                return this.DateLastStatementField;
            }
            set {
                if ((this.DateLastStatementField.Equals(value) != true)) {
                    this.DateLastStatementField = value;
                    this.RaisePropertyChanged("DateLastStatement");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> DateTimeCreated {
            get {
                return this.DateTimeCreatedField;
            }
            set {
                if ((this.DateTimeCreatedField.Equals(value) != true)) {
                    this.DateTimeCreatedField = value;
                    this.RaisePropertyChanged("DateTimeCreated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> DateTimeUpdated {
            get {
                return this.DateTimeUpdatedField;
            }
            set {
                if ((this.DateTimeUpdatedField.Equals(value) != true)) {
                    this.DateTimeUpdatedField = value;
                    this.RaisePropertyChanged("DateTimeUpdated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DefaultCostCode {
            get {
                return this.DefaultCostCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultCostCodeField, value) != true)) {
                    this.DefaultCostCodeField = value;
                    this.RaisePropertyChanged("DefaultCostCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DefaultCostType {
            get {
                return this.DefaultCostTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultCostTypeField, value) != true)) {
                    this.DefaultCostTypeField = value;
                    this.RaisePropertyChanged("DefaultCostType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DefaultCreditCardPmtType {
            get {
                return this.DefaultCreditCardPmtTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultCreditCardPmtTypeField, value) != true)) {
                    this.DefaultCreditCardPmtTypeField = value;
                    this.RaisePropertyChanged("DefaultCreditCardPmtType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DefaultItemCode {
            get {
                return this.DefaultItemCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultItemCodeField, value) != true)) {
                    this.DefaultItemCodeField = value;
                    this.RaisePropertyChanged("DefaultItemCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DefaultPaymentType {
            get {
                return this.DefaultPaymentTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultPaymentTypeField, value) != true)) {
                    this.DefaultPaymentTypeField = value;
                    this.RaisePropertyChanged("DefaultPaymentType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EBMConsumerUserID {
            get {
                return this.EBMConsumerUserIDField;
            }
            set {
                if ((object.ReferenceEquals(this.EBMConsumerUserIDField, value) != true)) {
                    this.EBMConsumerUserIDField = value;
                    this.RaisePropertyChanged("EBMConsumerUserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EBMEnabled {
            get {
                return this.EBMEnabledField;
            }
            set {
                if ((object.ReferenceEquals(this.EBMEnabledField, value) != true)) {
                    this.EBMEnabledField = value;
                    this.RaisePropertyChanged("EBMEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EmailAddress {
            get {
                return this.EmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailAddressField, value) != true)) {
                    this.EmailAddressField = value;
                    this.RaisePropertyChanged("EmailAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EmailStatements {
            get {
                return this.EmailStatementsField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailStatementsField, value) != true)) {
                    this.EmailStatementsField = value;
                    this.RaisePropertyChanged("EmailStatements");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string FaxNo {
            get {
                return this.FaxNoField;
            }
            set {
                if ((object.ReferenceEquals(this.FaxNoField, value) != true)) {
                    this.FaxNoField = value;
                    this.RaisePropertyChanged("FaxNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> HighestStmntBalance {
            get {
                return this.HighestStmntBalanceField;
            }
            set {
                if ((this.HighestStmntBalanceField.Equals(value) != true)) {
                    this.HighestStmntBalanceField = value;
                    this.RaisePropertyChanged("HighestStmntBalance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string InactiveReasonCode {
            get {
                return this.InactiveReasonCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.InactiveReasonCodeField, value) != true)) {
                    this.InactiveReasonCodeField = value;
                    this.RaisePropertyChanged("InactiveReasonCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> LastPaymentAmt {
            get {
                return this.LastPaymentAmtField;
            }
            set {
                if ((this.LastPaymentAmtField.Equals(value) != true)) {
                    this.LastPaymentAmtField = value;
                    this.RaisePropertyChanged("LastPaymentAmt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> NumberOfInvToUseInCalc {
            get {
                return this.NumberOfInvToUseInCalcField;
            }
            set {
                if ((this.NumberOfInvToUseInCalcField.Equals(value) != true)) {
                    this.NumberOfInvToUseInCalcField = value;
                    this.RaisePropertyChanged("NumberOfInvToUseInCalc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string OpenItemCustomer {
            get {
                return this.OpenItemCustomerField;
            }
            set {
                if ((object.ReferenceEquals(this.OpenItemCustomerField, value) != true)) {
                    this.OpenItemCustomerField = value;
                    this.RaisePropertyChanged("OpenItemCustomer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> OpenOrderAmt {
            get {
                return this.OpenOrderAmtField;
            }
            set {
                if ((this.OpenOrderAmtField.Equals(value) != true)) {
                    this.OpenOrderAmtField = value;
                    this.RaisePropertyChanged("OpenOrderAmt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PriceLevel {
            get {
                return this.PriceLevelField;
            }
            set {
                if ((object.ReferenceEquals(this.PriceLevelField, value) != true)) {
                    this.PriceLevelField = value;
                    this.RaisePropertyChanged("PriceLevel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PrimaryShipToCode {
            get {
                return this.PrimaryShipToCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.PrimaryShipToCodeField, value) != true)) {
                    this.PrimaryShipToCodeField = value;
                    this.RaisePropertyChanged("PrimaryShipToCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PrintDunningMessage {
            get {
                return this.PrintDunningMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.PrintDunningMessageField, value) != true)) {
                    this.PrintDunningMessageField = value;
                    this.RaisePropertyChanged("PrintDunningMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ResidentialAddress {
            get {
                return this.ResidentialAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.ResidentialAddressField, value) != true)) {
                    this.ResidentialAddressField = value;
                    this.RaisePropertyChanged("ResidentialAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> RetentionAging1 {
            get {
                return this.RetentionAging1Field;
            }
            set {
                if ((this.RetentionAging1Field.Equals(value) != true)) {
                    this.RetentionAging1Field = value;
                    this.RaisePropertyChanged("RetentionAging1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> RetentionAging2 {
            get {
                return this.RetentionAging2Field;
            }
            set {
                if ((this.RetentionAging2Field.Equals(value) != true)) {
                    this.RetentionAging2Field = value;
                    this.RaisePropertyChanged("RetentionAging2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> RetentionAging3 {
            get {
                return this.RetentionAging3Field;
            }
            set {
                if ((this.RetentionAging3Field.Equals(value) != true)) {
                    this.RetentionAging3Field = value;
                    this.RaisePropertyChanged("RetentionAging3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> RetentionAging4 {
            get {
                return this.RetentionAging4Field;
            }
            set {
                if ((this.RetentionAging4Field.Equals(value) != true)) {
                    this.RetentionAging4Field = value;
                    this.RaisePropertyChanged("RetentionAging4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> RetentionCurrent {
            get {
                return this.RetentionCurrentField;
            }
            set {
                if ((this.RetentionCurrentField.Equals(value) != true)) {
                    this.RetentionCurrentField = value;
                    this.RaisePropertyChanged("RetentionCurrent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SalesPersonDivisionNo2 {
            get {
                return this.SalesPersonDivisionNo2Field;
            }
            set {
                if ((object.ReferenceEquals(this.SalesPersonDivisionNo2Field, value) != true)) {
                    this.SalesPersonDivisionNo2Field = value;
                    this.RaisePropertyChanged("SalesPersonDivisionNo2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SalesPersonDivisionNo3 {
            get {
                return this.SalesPersonDivisionNo3Field;
            }
            set {
                if ((object.ReferenceEquals(this.SalesPersonDivisionNo3Field, value) != true)) {
                    this.SalesPersonDivisionNo3Field = value;
                    this.RaisePropertyChanged("SalesPersonDivisionNo3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SalesPersonDivisionNo4 {
            get {
                return this.SalesPersonDivisionNo4Field;
            }
            set {
                if ((object.ReferenceEquals(this.SalesPersonDivisionNo4Field, value) != true)) {
                    this.SalesPersonDivisionNo4Field = value;
                    this.RaisePropertyChanged("SalesPersonDivisionNo4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SalesPersonDivisionNo5 {
            get {
                return this.SalesPersonDivisionNo5Field;
            }
            set {
                if ((object.ReferenceEquals(this.SalesPersonDivisionNo5Field, value) != true)) {
                    this.SalesPersonDivisionNo5Field = value;
                    this.RaisePropertyChanged("SalesPersonDivisionNo5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SalesPersonNo2 {
            get {
                return this.SalesPersonNo2Field;
            }
            set {
                if ((object.ReferenceEquals(this.SalesPersonNo2Field, value) != true)) {
                    this.SalesPersonNo2Field = value;
                    this.RaisePropertyChanged("SalesPersonNo2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SalesPersonNo3 {
            get {
                return this.SalesPersonNo3Field;
            }
            set {
                if ((object.ReferenceEquals(this.SalesPersonNo3Field, value) != true)) {
                    this.SalesPersonNo3Field = value;
                    this.RaisePropertyChanged("SalesPersonNo3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SalesPersonNo4 {
            get {
                return this.SalesPersonNo4Field;
            }
            set {
                if ((object.ReferenceEquals(this.SalesPersonNo4Field, value) != true)) {
                    this.SalesPersonNo4Field = value;
                    this.RaisePropertyChanged("SalesPersonNo4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SalesPersonNo5 {
            get {
                return this.SalesPersonNo5Field;
            }
            set {
                if ((object.ReferenceEquals(this.SalesPersonNo5Field, value) != true)) {
                    this.SalesPersonNo5Field = value;
                    this.RaisePropertyChanged("SalesPersonNo5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SalespersonDivisionNo {
            get {
                return this.SalespersonDivisionNoField;
            }
            set {
                if ((object.ReferenceEquals(this.SalespersonDivisionNoField, value) != true)) {
                    this.SalespersonDivisionNoField = value;
                    this.RaisePropertyChanged("SalespersonDivisionNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SalespersonNo {
            get {
                return this.SalespersonNoField;
            }
            set {
                if ((object.ReferenceEquals(this.SalespersonNoField, value) != true)) {
                    this.SalespersonNoField = value;
                    this.RaisePropertyChanged("SalespersonNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> ServiceChargeRate {
            get {
                return this.ServiceChargeRateField;
            }
            set {
                if ((this.ServiceChargeRateField.Equals(value) != true)) {
                    this.ServiceChargeRateField = value;
                    this.RaisePropertyChanged("ServiceChargeRate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ShipMethod {
            get {
                return this.ShipMethodField;
            }
            set {
                if ((object.ReferenceEquals(this.ShipMethodField, value) != true)) {
                    this.ShipMethodField = value;
                    this.RaisePropertyChanged("ShipMethod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SortField {
            get {
                return this.SortFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.SortFieldField, value) != true)) {
                    this.SortFieldField = value;
                    this.RaisePropertyChanged("SortField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> SplitCommRate2 {
            get {
                return this.SplitCommRate2Field;
            }
            set {
                if ((this.SplitCommRate2Field.Equals(value) != true)) {
                    this.SplitCommRate2Field = value;
                    this.RaisePropertyChanged("SplitCommRate2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> SplitCommRate3 {
            get {
                return this.SplitCommRate3Field;
            }
            set {
                if ((this.SplitCommRate3Field.Equals(value) != true)) {
                    this.SplitCommRate3Field = value;
                    this.RaisePropertyChanged("SplitCommRate3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> SplitCommRate4 {
            get {
                return this.SplitCommRate4Field;
            }
            set {
                if ((this.SplitCommRate4Field.Equals(value) != true)) {
                    this.SplitCommRate4Field = value;
                    this.RaisePropertyChanged("SplitCommRate4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> SplitCommRate5 {
            get {
                return this.SplitCommRate5Field;
            }
            set {
                if ((this.SplitCommRate5Field.Equals(value) != true)) {
                    this.SplitCommRate5Field = value;
                    this.RaisePropertyChanged("SplitCommRate5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string State {
            get {
                return this.StateField;
            }
            set {
                if ((object.ReferenceEquals(this.StateField, value) != true)) {
                    this.StateField = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string StatementCycle {
            get {
                return this.StatementCycleField;
            }
            set {
                if ((object.ReferenceEquals(this.StatementCycleField, value) != true)) {
                    this.StatementCycleField = value;
                    this.RaisePropertyChanged("StatementCycle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TaxExemptNo {
            get {
                return this.TaxExemptNoField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxExemptNoField, value) != true)) {
                    this.TaxExemptNoField = value;
                    this.RaisePropertyChanged("TaxExemptNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TaxSchedule {
            get {
                return this.TaxScheduleField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxScheduleField, value) != true)) {
                    this.TaxScheduleField = value;
                    this.RaisePropertyChanged("TaxSchedule");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TelephoneExt {
            get {
                return this.TelephoneExtField;
            }
            set {
                if ((object.ReferenceEquals(this.TelephoneExtField, value) != true)) {
                    this.TelephoneExtField = value;
                    this.RaisePropertyChanged("TelephoneExt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TelephoneNo {
            get {
                return this.TelephoneNoField;
            }
            set {
                if ((object.ReferenceEquals(this.TelephoneNoField, value) != true)) {
                    this.TelephoneNoField = value;
                    this.RaisePropertyChanged("TelephoneNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TemporaryCustomer {
            get {
                return this.TemporaryCustomerField;
            }
            set {
                if ((object.ReferenceEquals(this.TemporaryCustomerField, value) != true)) {
                    this.TemporaryCustomerField = value;
                    this.RaisePropertyChanged("TemporaryCustomer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TermsCode {
            get {
                return this.TermsCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.TermsCodeField, value) != true)) {
                    this.TermsCodeField = value;
                    this.RaisePropertyChanged("TermsCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string URLAddress {
            get {
                return this.URLAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.URLAddressField, value) != true)) {
                    this.URLAddressField = value;
                    this.RaisePropertyChanged("URLAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> UnpaidServiceChrg {
            get {
                return this.UnpaidServiceChrgField;
            }
            set {
                if ((this.UnpaidServiceChrgField.Equals(value) != true)) {
                    this.UnpaidServiceChrgField = value;
                    this.RaisePropertyChanged("UnpaidServiceChrg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string UserCreatedKey {
            get {
                return this.UserCreatedKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.UserCreatedKeyField, value) != true)) {
                    this.UserCreatedKeyField = value;
                    this.RaisePropertyChanged("UserCreatedKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string UserUpdatedKey {
            get {
                return this.UserUpdatedKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.UserUpdatedKeyField, value) != true)) {
                    this.UserUpdatedKeyField = value;
                    this.RaisePropertyChanged("UserUpdatedKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ZipCode {
            get {
                return this.ZipCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ZipCodeField, value) != true)) {
                    this.ZipCodeField = value;
                    this.RaisePropertyChanged("ZipCode");
                }
            }
        }
    }
}
