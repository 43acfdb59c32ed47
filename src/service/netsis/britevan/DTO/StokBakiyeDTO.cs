/*
 * Pairs a StokKodu with an int Bakiye, which cannot hold fractions.
 */
namespace service.netsis.britevan.DTO
{
    public class StokBakiyeDTO
    {
        public string StokKodu { get; set; }
        public int Bakiye { get; set; }
    }
}
