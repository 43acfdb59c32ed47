namespace service.netsis.britevan.api.order.dto
{
    /// <summary>
    /// Status of an order or invoice list response. A struct, so a missing object in the JSON
    /// leaves default values rather than null.
    /// </summary>
    public struct Result
    {
        public string status { get; set; }
    }
}
