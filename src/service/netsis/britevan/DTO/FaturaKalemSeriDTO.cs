/*
 * One serial entry of an invoice line: two serial numbers, two notes and a double quantity.
 */
namespace service.netsis.britevan.DTO
{
    public class FaturaKalemSeriDTO
    {
        public string SeriNo { get; set; }
        public string SeriNo2 { get; set; }
        public string Aciklama1 { get; set; }
        public string Aciklama2 { get; set; }
        public double Miktar { get; set; }
    }
}
