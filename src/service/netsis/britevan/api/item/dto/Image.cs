/*
 * Holds an image URL with integer id, productId and order values; no behavior.
 */
namespace service.netsis.britevan.api.item.dto
{
    public class Image
    {
        public int id { get; set; }
        public int productId { get; set; }
        public int order { get; set; }
        public string url { get; set; }
    }
}
