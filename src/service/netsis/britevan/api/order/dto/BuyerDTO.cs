/*
 * Buyer of one order with email, name and tax or identity fields; KVKK and ETKK are nullable with
 * no default, so they read null when absent.
 */
namespace service.netsis.britevan.api.order.dto
{
    public class BuyerDTO
    {
        public int id { get; set; }
        public int orderId { get; set; }
        public string email { get; set; }
        public string fullName { get; set; }
        public string taxId { get; set; }
        public string taxOffice { get; set; }
        public string tcId { get; set; }
        public bool? KVKK { get; set; }
        public bool? ETKK { get; set; }
    }
}
