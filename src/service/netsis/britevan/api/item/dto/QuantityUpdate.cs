/*
 * Pairs an ErpKod string with an integer quantity, which defaults to 0.
 */
namespace service.netsis.britevan.api.item.dto
{
    public class QuantityUpdate
    {
        public string ErpKod { get; set; }
        public int quantity { get; set; }
    }
}
