namespace Obdalia.Int.Platform.BSPMas90200.masws {
    using System.Runtime.Serialization;

    // The data contracts IMasService names. Only the type names are used by the client, so each
    // carries no members of its own.

    [System.SerializableAttribute()]
    [DataContractAttribute(Name="Logon", Namespace="http://mas90.sage.com/ws")]
    public partial class Logon : MasDataContract {
    }

    [System.SerializableAttribute()]
    [DataContractAttribute(Name="MasFault", Namespace="http://mas90.sage.com/ws")]
    public partial class MasFault : MasDataContract {
    }

    [System.SerializableAttribute()]
    [DataContractAttribute(Name="SalesOrder", Namespace="http://mas90.sage.com/ws")]
    public partial class SalesOrder : MasDataContract {
    }

    [System.SerializableAttribute()]
    [DataContractAttribute(Name="CustomerContact", Namespace="http://mas90.sage.com/ws")]
    public partial class CustomerContact : MasDataContract {
    }

    [System.SerializableAttribute()]
    [DataContractAttribute(Name="ContractInformation", Namespace="http://mas90.sage.com/ws")]
    public partial class ContractInformation : MasDataContract {
    }

    [System.SerializableAttribute()]
    [DataContractAttribute(Name="DiagnosticInformation", Namespace="http://mas90.sage.com/ws")]
    public partial class DiagnosticInformation : MasDataContract {
    }

    [System.SerializableAttribute()]
    [DataContractAttribute(Name="PreAuthorizationData", Namespace="http://mas90.sage.com/ws")]
    public partial class PreAuthorizationData : MasDataContract {
    }

    [System.SerializableAttribute()]
    [DataContractAttribute(Name="PreAuthorizationResult", Namespace="http://mas90.sage.com/ws")]
    public partial class PreAuthorizationResult : MasDataContract {
    }
}
