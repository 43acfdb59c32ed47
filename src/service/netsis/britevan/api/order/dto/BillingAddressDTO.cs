/*
 * Billing address of one order, linked by orderId: address text, city, district, full name, gsm
 * and postal code, all strings.
 */
namespace service.netsis.britevan.api.order.dto
{
    public class BillingAddressDTO
    {
        public int id { get; set; }
        public int orderId { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string district { get; set; }
        public string fullName { get; set; }
        public string gsm { get; set; }
        public string postalCode { get; set; }
    }
}
