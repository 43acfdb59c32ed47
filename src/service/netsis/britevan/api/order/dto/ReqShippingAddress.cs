namespace service.netsis.britevan.api.order.dto
{
    /// <summary>
    /// Shipping address of an outgoing request; left null by the service.
    /// </summary>
    public class ReqShippingAddress
    {
    }
}
