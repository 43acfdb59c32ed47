namespace service.netsis.britevan.api.order.dto
{
    /// <summary>
    /// Shipping address of an order as the platform sends it; the service does not read it.
    /// </summary>
    public class ShippingAddressDTO
    {
    }
}
