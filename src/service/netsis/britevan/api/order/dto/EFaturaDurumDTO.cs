/*
 * Pairs a KayitYapilamadi flag with the ErpMesaj text.
 */
namespace service.netsis.britevan.api.order.dto
{
    public class EFaturaDurumDTO
    {
        public bool KayitYapilamadi { get; set; }
        public string ErpMesaj { get; set; }
    }
}
