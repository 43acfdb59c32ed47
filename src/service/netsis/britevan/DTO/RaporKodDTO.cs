/*
 * Pairs a GrupKodu string with its GrupAciklama text, nothing more.
 */
namespace service.netsis.britevan.DTO
{
    public class RaporKodDTO
    {
        public string GrupKodu { get; set; }
        public string GrupAciklama { get; set; }
    }
}
