namespace service.netsis.britevan.api.order.dto
{
    /// <summary>
    /// Order description of an outgoing request; left null by the service.
    /// </summary>
    public class OrderDesc
    {
    }
}
