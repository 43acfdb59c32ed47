namespace service.netsis.britevan.api.order.dto
{
    /// <summary>
    /// Billing address of an outgoing invoice request, filled from the customer card.
    /// </summary>
    public class ReqBillingAddress
    {
        public string address { get; set; }
        public string city { get; set; }
        public string district { get; set; }
        public string fullName { get; set; }
        public string gsm { get; set; }
    }
}
