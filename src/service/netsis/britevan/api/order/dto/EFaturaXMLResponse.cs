/*
 * Pairs a bool result with an EFaturaXML.Invoice object.
 */
namespace service.netsis.britevan.api.order.dto
{
    public class EFaturaXMLResponse
    {
        public bool result { get; set; }        
        public EFaturaXML.Invoice invoice { get; set; }
    }
}
