/*
 * Plain record for one Cari entry: code, name, contact and address text, tax identifiers, five Kod
 * fields, a discount rate, payment-term days and two consent flags, all as settable
 * auto-properties with no behaviour of their own.
 */
namespace service.netsis.britevan.DTO
{
    public class CariSabitDTO
    {
        public string CariKodu { get; set; }
        public string CariIsim { get; set; }
        public string CariTelefon { get; set; }
        public string CariIl { get; set; }
        public string CariIlce { get; set; }
        public string UlkeKodu { get; set; }
        public string CariTipi { get; set; }
        public string GrupKodu { get; set; }
        public string Kod1 { get; set; }
        public string Kod2 { get; set; }
        public string Kod3 { get; set; }
        public string Kod4 { get; set; }
        public string Kod5 { get; set; }

        public string CariAdres { get; set; }
        public string VergiDairesi { get; set; }
        public string VergiNumarasi { get; set; }
        public string TcKimlikNo { get; set; }
        public string Faks { get; set; }
        /// <summary>
        /// IskontoOrani is a non-nullable decimal, so an unset rate reads 0.
        /// </summary>
        public decimal IskontoOrani { get; set; }
        public int? VadeGunu { get; set; }
        public string Acik1 { get; set; }
        public string Acik2 { get; set; }
        public string Acik3 { get; set; }
        public string Web { get; set; }
        public string Email { get; set; }
        public string PlasiyerKodu { get; set; }
        /// <summary>
        /// KVKK and ETKK start as false, not null, and become null only if null is assigned.
        /// </summary>
        public bool? KVKK { get; set; } = false;
        public bool? ETKK { get; set; } = false;
    }
}
