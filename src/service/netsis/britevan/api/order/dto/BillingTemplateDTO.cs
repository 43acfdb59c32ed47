/*
 * Billing amounts of one order, linked by orderId; every amount is a decimal except
 * installmentChargeWithVat, which is a string and so arrives unparsed.
 */
namespace service.netsis.britevan.api.order.dto
{
    public class BillingTemplateDTO
    {
        public int id { get; set; }
        public int orderId { get; set; }
        public decimal dueAmount { get; set; }
        public string installmentChargeWithVat { get; set; }
        public decimal originalPrice { get; set; }
        public decimal sellerInvoiceAmount { get; set; }
        public decimal totalMallDiscountPrice { get; set; }
        public decimal totalSellerDiscount { get; set; }
        public decimal totalServiceItemOriginalPrice { get; set; }
    }
}
