/*
 * Holds one row of integration activity log data as a data-contract object. Each serialized
 * property reads a private backing field and writes through the base class's UpdateField, passing
 * the field by reference along with the property's name. ToXml writes those backing fields to an
 * XmlWriter in its own fixed order and passes the WriteAsAttributes flag through to the base
 * overloads.
 */
#region References

using System.Xml;

#endregion

namespace Obdalia.Int.Pub.Common.DataObjects.dsoSystemActivity
{
  [System.Runtime.Serialization.DataContractAttribute()]
  public class droSysActIntegrationActGet : droBaseDataRow
  {
    #region PROPERTIES

    [System.Runtime.Serialization.DataMemberAttribute()]
    public int LogId { get { return _LogId; } set { UpdateField(ref _LogId, value, "LogId"); } }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public int LogType { get { return _LogType; } set { UpdateField(ref _LogType, value, "LogType"); } }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string TxnType { get { return _TxnType; } set { UpdateField(ref _TxnType, value, "TxnType"); } }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string EDIPartnerName { get { return _EDIPartnerName; } set { UpdateField(ref _EDIPartnerName, value, "EDIPartnerName"); } }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string AccountID { get { return _AccountID; } set { UpdateField(ref _AccountID, value, "AccountID"); } }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string AltDocID { get { return _AltDocID; } set { UpdateField(ref _AltDocID, value, "AltDocID"); } }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public System.DateTime DateProcessed { get { return _DateProcessed; } set { UpdateField(ref _DateProcessed, value, "DateProcessed"); } }

    /// <summary>
    /// Read-only view of DateProcessed, formatted with the current culture's short date pattern;
    /// for the default date under en-US this yields "1/1/0001". The setter discards its value.
    /// Without a DataMember attribute it stays out of the data contract, and ToXml does not write
    /// it either.
    /// </summary>
    public string DocumentDate { get { return _DateProcessed.ToShortDateString(); } set { } }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public System.DateTime LogTime { get { return _LogTime; } set { UpdateField(ref _LogTime, value, "LogTime"); } }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string StoreNum { get { return _StoreNum; } set { UpdateField(ref _StoreNum, value, "StoreNum"); } }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string Description { get { return _Description; } set { UpdateField(ref _Description, value, "Description"); } }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public decimal Amount { get { return _Amount; } set { UpdateField(ref _Amount, value, "Amount"); } }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public string UserName { get { return _UserName; } set { UpdateField(ref _UserName, value, "UserName"); } }
    
    #endregion



    #region CTOR
    // Default constructor
    public droSysActIntegrationActGet() { }
    #endregion

 

    #region Private Members

    private int _LogId = 0;
    private int _LogType = 0;
    /// <summary>
    /// String fields start as empty strings rather than null, so the getters and ToXml see an empty
    /// value until a setter runs.
    /// </summary>
    private string _TxnType = string.Empty;
    private string _EDIPartnerName = string.Empty;
    private string _AccountID = string.Empty;
    private string _AltDocID = string.Empty;
    /// <summary>
    /// Defaults to DateTime.MinValue with Kind set to Utc rather than Unspecified, so an unset date
    /// still carries a UTC kind; _LogTime uses the same default.
    /// </summary>
    private System.DateTime _DateProcessed = System.DateTime.SpecifyKind(System.DateTime.MinValue, System.DateTimeKind.Utc);
    private System.DateTime _LogTime = System.DateTime.SpecifyKind(System.DateTime.MinValue, System.DateTimeKind.Utc);
    private string _StoreNum = string.Empty;
    private string _Description = string.Empty;
    private decimal _Amount = 0M;
    private string _UserName = string.Empty;
      #endregion
    #region Serialization

    /*-------- Serialization --------*/
   
    public override void ToXml(XmlWriter output, bool WriteAsAttributes)
    {
      // This sequence differs from the property declaration order: LogTime and DateProcessed
      // follow TxnType, and Description comes last. Reordering these calls changes the layout of
      // the XML produced.
      ToXml(output, WriteAsAttributes, _LogId, "LogId");
      ToXml(output, WriteAsAttributes, _LogType, "LogType");
      ToXml(output, WriteAsAttributes, _TxnType, "TxnType");
      ToXml(output, WriteAsAttributes, _LogTime, "LogTime");
      ToXml(output, WriteAsAttributes, _DateProcessed, "DateProcessed");
      ToXml(output, WriteAsAttributes, _AccountID, "AccountID");
      ToXml(output, WriteAsAttributes, _AltDocID, "AltDocID");
      ToXml(output, WriteAsAttributes, _EDIPartnerName, "EDIPartnerName");
      ToXml(output, WriteAsAttributes, _StoreNum, "StoreNum");
      ToXml(output, WriteAsAttributes, _Amount, "Amount");
      ToXml(output, WriteAsAttributes, _UserName, "UserName");
      // Only backing fields are written, so the derived DocumentDate never appears in the output.
      ToXml(output, WriteAsAttributes, _Description, "Description");
    
    }

    #endregion

  }

}
