/*
 * Carries one ERP code string, with no other data or behavior.
 */
namespace service.netsis.britevan.api.item.dto
{
    public class ErpStokKodDTO
    {
        public string ErpKod { get; set; }
    }
}
