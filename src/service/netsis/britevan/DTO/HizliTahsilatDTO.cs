/*
 * One payment row of an invoice: note, contract code, double amount, instalment count, plus
 * PlasiyerKodu, KartNo and ProjeKodu text.
 */
namespace service.netsis.britevan.DTO
{
    public class HizliTahsilatDTO
    {
        public string Aciklama { get; set; }
        public string SozlesmeKodu { get; set; }
        public double Tutar { get; set; }
        public int TaksitSayisi { get; set; }
        public string PlasiyerKodu { get; set; }
        public string KartNo { get; set; }
        public string ProjeKodu { get; set; }
    }
}
