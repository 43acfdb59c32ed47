/*
 * Holds the sales VAT rate and four sales and four purchase prices of one stock code as
 * non-nullable doubles, so an absent price reads 0; StokSabitDTO keeps the same prices as
 * decimal?.
 */
namespace service.netsis.britevan.DTO
{
    public class StokFiyatDTO
    {
        public string StokKodu { get; set; }
        public double SatisKdvOrani { get; set; }
        public double SatisFiyat1 { get; set; }
        public double SatisFiyat2 { get; set; }
        public double SatisFiyat3 { get; set; }
        public double SatisFiyat4 { get; set; }
        public double AlisFiyat1 { get; set; }
        public double AlisFiyat2 { get; set; }
        public double AlisFiyat3 { get; set; }
        public double AlisFiyat4 { get; set; }
    }
}
