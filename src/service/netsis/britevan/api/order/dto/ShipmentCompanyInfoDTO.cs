namespace service.netsis.britevan.api.order.dto
{
    /// <summary>
    /// Shipment company of an order as the platform sends it; the service does not read it.
    /// </summary>
    public class ShipmentCompanyInfoDTO
    {
    }
}
