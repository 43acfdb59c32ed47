namespace service.netsis.britevan.api.item.dto
{
    /// <summary>
    /// Category of a product, by short and full name.
    /// </summary>
    public class Category
    {
        public string name { get; set; }
        public string fullName { get; set; }
    }
}
