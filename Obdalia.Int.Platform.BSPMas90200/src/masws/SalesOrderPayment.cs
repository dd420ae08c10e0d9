namespace Obdalia.Int.Platform.BSPMas90200.masws {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesOrderPayment", Namespace="http://mas90.sage.com/ws")]
    public class SalesOrderPayment : MasDataContract {
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AVSAddressLine1Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AVSAddressLine2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AVSCityField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AVSCountryCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AVSStateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AVSZipCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> AuthorizationDateTimeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankAccountTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardholderNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CorporateCustIDPurchOrderField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CorporateSalesTaxField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CorporateTaxOverrdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditCardAuthorizationNoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditCardCommentField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditCardEmailAddressField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditCardGUIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditCardIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditCardTrackingIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditCardTransactionIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateTimeCreatedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateTimeUpdatedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExpirationDateMonthField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExpirationDateYearField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Last4BankAccountNosField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Last4BankRoutingNosField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Last4UnencryptedCreditCardNosField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PaymentSeqNoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PaymentTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PaymentTypeCategoryField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesOrderNoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SaveCreditCardField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> TransactionAmtField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserCreatedKeyField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserUpdatedKeyField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AVSAddressLine1 {
            get {
                return this.AVSAddressLine1Field;
            }
            set {
                if ((object.ReferenceEquals(this.AVSAddressLine1Field, value) != true)) {
                    this.AVSAddressLine1Field = value;
                    this.RaisePropertyChanged("AVSAddressLine1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AVSAddressLine2 {
            get {
                return this.AVSAddressLine2Field;
            }
            set {
                if ((object.ReferenceEquals(this.AVSAddressLine2Field, value) != true)) {
                    this.AVSAddressLine2Field = value;
                    this.RaisePropertyChanged("AVSAddressLine2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AVSCity {
            get {
                return this.AVSCityField;
            }
            set {
                if ((object.ReferenceEquals(this.AVSCityField, value) != true)) {
                    this.AVSCityField = value;
                    this.RaisePropertyChanged("AVSCity");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AVSCountryCode {
            get {
                return this.AVSCountryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.AVSCountryCodeField, value) != true)) {
                    this.AVSCountryCodeField = value;
                    this.RaisePropertyChanged("AVSCountryCode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AVSState {
            get {
                return this.AVSStateField;
            }
            set {
                if ((object.ReferenceEquals(this.AVSStateField, value) != true)) {
                    this.AVSStateField = value;
                    this.RaisePropertyChanged("AVSState");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AVSZipCode {
            get {
                return this.AVSZipCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.AVSZipCodeField, value) != true)) {
                    this.AVSZipCodeField = value;
                    this.RaisePropertyChanged("AVSZipCode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> AuthorizationDateTime {
            get {
                return this.AuthorizationDateTimeField;
            }
            set {
                if ((this.AuthorizationDateTimeField.Equals(value) != true)) {
                    this.AuthorizationDateTimeField = value;
                    this.RaisePropertyChanged("AuthorizationDateTime");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BankAccountType {
            get {
                return this.BankAccountTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.BankAccountTypeField, value) != true)) {
                    this.BankAccountTypeField = value;
                    this.RaisePropertyChanged("BankAccountType");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BankName {
            get {
                return this.BankNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BankNameField, value) != true)) {
                    this.BankNameField = value;
                    this.RaisePropertyChanged("BankName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CardType {
            get {
                return this.CardTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.CardTypeField, value) != true)) {
                    this.CardTypeField = value;
                    this.RaisePropertyChanged("CardType");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CardholderName {
            get {
                return this.CardholderNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CardholderNameField, value) != true)) {
                    this.CardholderNameField = value;
                    this.RaisePropertyChanged("CardholderName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CorporateCustIDPurchOrder {
            get {
                return this.CorporateCustIDPurchOrderField;
            }
            set {
                if ((object.ReferenceEquals(this.CorporateCustIDPurchOrderField, value) != true)) {
                    this.CorporateCustIDPurchOrderField = value;
                    this.RaisePropertyChanged("CorporateCustIDPurchOrder");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CorporateSalesTax {
            get {
                return this.CorporateSalesTaxField;
            }
            set {
                if ((this.CorporateSalesTaxField.Equals(value) != true)) {
                    this.CorporateSalesTaxField = value;
                    this.RaisePropertyChanged("CorporateSalesTax");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CorporateTaxOverrd {
            get {
                return this.CorporateTaxOverrdField;
            }
            set {
                if ((object.ReferenceEquals(this.CorporateTaxOverrdField, value) != true)) {
                    this.CorporateTaxOverrdField = value;
                    this.RaisePropertyChanged("CorporateTaxOverrd");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CreditCardAuthorizationNo {
            get {
                return this.CreditCardAuthorizationNoField;
            }
            set {
                if ((object.ReferenceEquals(this.CreditCardAuthorizationNoField, value) != true)) {
                    this.CreditCardAuthorizationNoField = value;
                    this.RaisePropertyChanged("CreditCardAuthorizationNo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CreditCardComment {
            get {
                return this.CreditCardCommentField;
            }
            set {
                if ((object.ReferenceEquals(this.CreditCardCommentField, value) != true)) {
                    this.CreditCardCommentField = value;
                    this.RaisePropertyChanged("CreditCardComment");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CreditCardEmailAddress {
            get {
                return this.CreditCardEmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.CreditCardEmailAddressField, value) != true)) {
                    this.CreditCardEmailAddressField = value;
                    this.RaisePropertyChanged("CreditCardEmailAddress");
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
        public string CreditCardID {
            get {
                return this.CreditCardIDField;
            }
            set {
                if ((object.ReferenceEquals(this.CreditCardIDField, value) != true)) {
                    this.CreditCardIDField = value;
                    this.RaisePropertyChanged("CreditCardID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CreditCardTrackingID {
            get {
                return this.CreditCardTrackingIDField;
            }
            set {
                if ((object.ReferenceEquals(this.CreditCardTrackingIDField, value) != true)) {
                    this.CreditCardTrackingIDField = value;
                    this.RaisePropertyChanged("CreditCardTrackingID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CreditCardTransactionID {
            get {
                return this.CreditCardTransactionIDField;
            }
            set {
                if ((object.ReferenceEquals(this.CreditCardTransactionIDField, value) != true)) {
                    this.CreditCardTransactionIDField = value;
                    this.RaisePropertyChanged("CreditCardTransactionID");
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
        public string ExpirationDateMonth {
            get {
                return this.ExpirationDateMonthField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpirationDateMonthField, value) != true)) {
                    this.ExpirationDateMonthField = value;
                    this.RaisePropertyChanged("ExpirationDateMonth");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ExpirationDateYear {
            get {
                return this.ExpirationDateYearField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpirationDateYearField, value) != true)) {
                    this.ExpirationDateYearField = value;
                    this.RaisePropertyChanged("ExpirationDateYear");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Last4BankAccountNos {
            get {
                return this.Last4BankAccountNosField;
            }
            set {
                if ((object.ReferenceEquals(this.Last4BankAccountNosField, value) != true)) {
                    this.Last4BankAccountNosField = value;
                    this.RaisePropertyChanged("Last4BankAccountNos");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Last4BankRoutingNos {
            get {
                return this.Last4BankRoutingNosField;
            }
            set {
                if ((object.ReferenceEquals(this.Last4BankRoutingNosField, value) != true)) {
                    this.Last4BankRoutingNosField = value;
                    this.RaisePropertyChanged("Last4BankRoutingNos");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Last4UnencryptedCreditCardNos {
            get {
                return this.Last4UnencryptedCreditCardNosField;
            }
            set {
                if ((object.ReferenceEquals(this.Last4UnencryptedCreditCardNosField, value) != true)) {
                    this.Last4UnencryptedCreditCardNosField = value;
                    this.RaisePropertyChanged("Last4UnencryptedCreditCardNos");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PaymentSeqNo {
            get {
                return this.PaymentSeqNoField;
            }
            set {
                if ((object.ReferenceEquals(this.PaymentSeqNoField, value) != true)) {
                    this.PaymentSeqNoField = value;
                    this.RaisePropertyChanged("PaymentSeqNo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PaymentType {
            get {
                return this.PaymentTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.PaymentTypeField, value) != true)) {
                    this.PaymentTypeField = value;
                    this.RaisePropertyChanged("PaymentType");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PaymentTypeCategory {
            get {
                return this.PaymentTypeCategoryField;
            }
            set {
                if ((object.ReferenceEquals(this.PaymentTypeCategoryField, value) != true)) {
                    this.PaymentTypeCategoryField = value;
                    this.RaisePropertyChanged("PaymentTypeCategory");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SalesOrderNo {
            get {
                return this.SalesOrderNoField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesOrderNoField, value) != true)) {
                    this.SalesOrderNoField = value;
                    this.RaisePropertyChanged("SalesOrderNo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SaveCreditCard {
            get {
                return this.SaveCreditCardField;
            }
            set {
                if ((object.ReferenceEquals(this.SaveCreditCardField, value) != true)) {
                    this.SaveCreditCardField = value;
                    this.RaisePropertyChanged("SaveCreditCard");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> TransactionAmt {
            get {
                return this.TransactionAmtField;
            }
            set {
                if ((this.TransactionAmtField.Equals(value) != true)) {
                    this.TransactionAmtField = value;
                    this.RaisePropertyChanged("TransactionAmt");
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
    }
}
