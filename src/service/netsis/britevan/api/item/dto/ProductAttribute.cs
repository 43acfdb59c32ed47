/*
 * Holds one name/value string pair tied to a long productId and int id.
 */
namespace service.netsis.britevan.api.item.dto
{
    public class ProductAttribute
    {
        public int id { get; set; }
        public long productId { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }
}
