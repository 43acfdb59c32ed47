/*
 * Holds three string identifiers for one item; nothing checks or links them.
 */
namespace service.netsis.britevan.api.item.dto
{
    public class HepsiburadaStokKod
    {
        public string UniqueIdentifier { get; set; }
        public string HepsiburadaSku { get; set; }
        public string MerchantSku { get; set; }
    }
}
