/*
 * Groups transaction header rows under a consolidation key so that headers sharing a key can be
 * handled together. Each grouping wraps one DataRow and copies the columns it needs in its
 * constructor. It then builds its key lazily, on first read, from those copies. AsnGrouping takes
 * its consolidation mode from the header row, while InvoiceGrouping gets its mode later through
 * SetInvConsolidation, so that call must come before the key is read. Once a key is non-empty it
 * is cached, and an empty key means no consolidation mode applied.
 */
using System.Data;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// Base for a grouping of one header row; each subclass decides how ConsolidationKey is built
    /// from the row's values.
    /// </summary>
    internal abstract class TxnGrouping
    {
        public DataRow HeaderRow { get; }
        public abstract string ConsolidationKey { get; }
        public string OrderNo { get; set; }
        protected TxnGrouping(DataRow header)
        {
            HeaderRow = header;
        }
    }

    internal class AsnGrouping : TxnGrouping
    {
        /// <summary>
        /// Consolidation modes matched against the header's UDF_TC_ASN_CONSOLIDATION value; each
        /// mode picks which fields go into the key.
        /// </summary>
        public const string CONSOLIDATION_DC_BOL = "DC+BOL";
        public const string CONSOLIDATION_DC = "DC";
        public const string CONSOLIDATION_CUST_DC = "CUST+DC";
        public const string CONSOLIDATION_CUST_DC_BOL = "CUST+DC+BOL";

        public const string ASN_ORDERING_SOPI = "Pick and Pack";
        public const string ASN_ORDERING_SOPI2 = "PickPackASN";

        public const string ASN_ORDERING_SOIP = "Standard";

        public const string ASN_ORDERING_SOI = "No Pack";

        public const string ASN_ORDERING_STOI = "Pallet";

        public const string ASN_ORDERING_SOPI_VI = "856SOPI";

        public const string ASN_ORDERING_SOIP_VI = "856SOIP";

        public const string ASN_ORDERING_SOI_VI = "856SOI";

        public const string ASN_NAME_SOPI = "AsnPickAndPack";

        public const string ASN_NAME_SOIP = "AsnStandard";

        public const string ASN_NAME_SOI = "AsnNoPack";

        public const string ASN_NAME_STOI = "AsnPallet";

        public bool   Processed;
        public string ARDivisionNo   = string.Empty;
        public string AsnConsolidation = string.Empty;
        public string AsnType          = string.Empty;
        public string BillOfLading     = string.Empty;
        public string CustomerNo       = string.Empty;
        public string DCCode           = string.Empty;
        private string sConsolidationKey;

        /// <summary>
        /// Every column is read with ToString, so a DBNull value becomes an empty string rather
        /// than null, and a missing column makes the DataRow indexer throw.
        /// </summary>
        public AsnGrouping(DataRow asnHeader) : base(asnHeader)
            {
                AsnType           = asnHeader["UDF_TC_ASN_TYPE"].ToString();
                AsnConsolidation  = asnHeader["UDF_TC_ASN_CONSOLIDATION"].ToString();
                DCCode            = asnHeader["UDF_TC_DC_CODE"].ToString();
                BillOfLading      = asnHeader["UDF_TC_BILL_OF_LADING"].ToString();
                ARDivisionNo      = asnHeader["ARDivisionNo"].ToString();
                CustomerNo        = asnHeader["CustomerNo"].ToString();
                OrderNo           = asnHeader["InvoiceNo"].ToString();
            }

        public override string ConsolidationKey
        {
            get
            {
                // Only a non-empty key is cached, so an empty result is recomputed on each read,
                // while a built key stays fixed even if the public fields change afterwards.
                if (string.IsNullOrEmpty(sConsolidationKey))
                {
                    // Without a DC code no mode applies: clearing AsnConsolidation forces the
                    // default branch and also leaves that public field empty for later readers.
                    if (DCCode == string.Empty)
                    {
                        AsnConsolidation = string.Empty;
                    }

                    // The leading digit keeps keys of different modes apart; for example DC+BOL
                    // with DC code D1 and bill of lading B9 gives 0~D1~B9, while DC alone with D1
                    // gives 1~D1.
                    switch (AsnConsolidation)
                    {
                        case CONSOLIDATION_DC_BOL:
                            sConsolidationKey = string.Format("0~{0}~{1}", DCCode, BillOfLading);
                            break;
                        case CONSOLIDATION_DC:
                            sConsolidationKey = string.Format("1~{0}", DCCode);
                            break;
                        case CONSOLIDATION_CUST_DC:
                            sConsolidationKey = string.Format("2~{0}~{1}~{2}", ARDivisionNo, CustomerNo, DCCode);
                            break;
                        case CONSOLIDATION_CUST_DC_BOL:
                            sConsolidationKey = string.Format("3~{0}~{1}~{2}~{3}", ARDivisionNo, CustomerNo, DCCode, BillOfLading);
                            break;
                        default:
                            sConsolidationKey = "";  // Caller needs to raise appropriate logic issue error
                            break;
                    }
                }

                return sConsolidationKey;
            }
        }
    }

    internal class InvoiceGrouping : TxnGrouping
    {
        public const string CONSOLIDATION_PO_DC = "Purchase Order # and DC Code";
        public const string CONSOLIDATION_DC_ONLY = "DC Only";

        private readonly string _sDCCode = string.Empty;
        private readonly string _sPONumber = string.Empty;
        private string _sConsolidationKey = string.Empty;
        private string _sConsolidationType = string.Empty;
        private string _sInvoiceNo = string.Empty;

        public string ARDivisionNo { get; } = string.Empty;
        public string CustomerNo { get; } = string.Empty;

        public InvoiceGrouping(DataRow rowInvHeader) : base(rowInvHeader)
        {
            _sDCCode           = rowInvHeader["UDF_TC_DC_CODE"].ToString();
            _sPONumber         = rowInvHeader["CustomerPONo"].ToString();
            ARDivisionNo       = rowInvHeader["ARDivisionNo"].ToString();
            CustomerNo         = rowInvHeader["CustomerNo"].ToString();
            OrderNo            = rowInvHeader["InvoiceNo"].ToString();
        }

        public override string ConsolidationKey
        {
            get
            {
                // The consolidation type stays empty until SetInvConsolidation is called, so a
                // read before that call yields an empty key; once a key is built, later type
                // changes don't alter it.
                if (string.IsNullOrEmpty(_sConsolidationKey))
                {
                    if (_sDCCode == "") _sConsolidationType = "";

                    // For example, type "Purchase Order # and DC Code" with PO P7 and DC D2 gives
                    // 0~P7~D2, and "DC Only" with D2 gives 1~D2.
                    switch (_sConsolidationType)
                    {
                        case CONSOLIDATION_PO_DC:
                            _sConsolidationKey = string.Format("0~{0}~{1}", _sPONumber, _sDCCode);
                            break;
                        case CONSOLIDATION_DC_ONLY:
                            _sConsolidationKey = string.Format("1~{0}", _sDCCode);
                            break;
                        default:
                            _sConsolidationKey = "";  // Caller needs to raise appropriate logic issue error
                            break;
                    }
                }

                return _sConsolidationKey;
            }
        }

        public bool Processed { get; set; }
        
        public bool UseConsolidation { get; private set; }
        public bool GotConsolidatedSetting { get; private set; }

        /// <summary>
        /// This will set the internal consolidation type.
        /// </summary>
        /// <param name="sInvConsolidation">The consolidation type to set.</param>
        public void SetInvConsolidation(string sInvConsolidation)
        {
            _sConsolidationType = sInvConsolidation;
            // UseConsolidation becomes true only for the PO-and-DC type with a DC code, and no
            // later call sets it back to false; "DC Only" still yields a key but leaves this flag
            // false.
            if (_sConsolidationType == CONSOLIDATION_PO_DC && _sDCCode != string.Empty) UseConsolidation = true;

            // Records that a type was supplied, even an empty or unrecognised one.
            GotConsolidatedSetting = true;
        }
    }
}
