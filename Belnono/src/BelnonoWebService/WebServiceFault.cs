/*
 * Empty fault contract, known to serializers by its name and namespace.
 */
namespace Belnono.BelnonoWebService {
    [System.Runtime.Serialization.DataContractAttribute(Name="WebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MeldeTo.Portal.WebService")]
    public class WebServiceFault {
    }
}
