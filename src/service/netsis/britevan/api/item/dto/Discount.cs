namespace service.netsis.britevan.api.item.dto
{
    /// <summary>
    /// Discount of a product; XmlStok sets only its type.
    /// </summary>
    public class Discount
    {
        public int type { get; set; }
    }
}
