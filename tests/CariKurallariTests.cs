/*
 * Exercises NetsisCari.CariKartiKaydet against a company database that each test starts empty. The
 * tests cover which code a new card gets, how an existing card is found and updated, and how a
 * general ledger account is chosen or opened. Each test sets the Service1 static settings it needs
 * after the base constructor has reloaded them. Results are read back with Deger and through
 * NetsisResult, whose Description holds the card code that was written or found.
 */
using Mono.Data.Sqlite;
using service.netsis.britevan.DTO;
using Xunit;

namespace service.netsis.britevan.tests
{
    public class CariKurallariTests : TestTabani
    {
        public CariKurallariTests(Ortam ortam) : base(ortam)
        {
        }

        /// <summary>
        /// Saves through a new NetsisCari on the fixture's shared connection, so each call sees the
        /// rows that earlier calls wrote.
        /// </summary>
        private static NetsisResult Kaydet(CariSabitDTO cari)
        {
            return new NetsisCari().CariKartiKaydet(Baglanti, cari);
        }

        [Fact]
        public void CariKartiKaydet_YeniCariVeVergiNumarasiylaBulunanCari()
        {
            // A null prefix makes the card keep the incoming code C1 instead of a generated one.
            Service1.netsisCariKoduOnDegeri = null;
            NetsisResult yeni = Kaydet(new CariSabitDTO { CariKodu = "C1", CariIsim = "ali veli", VergiNumarasi = "1234567890", Email = "ali@ornek.com", KVKK = true });
            Assert.True(yeni.State);

            // Read back straight from the SQLite file of the SQL Server stand-in.
            using (SqliteConnection dosya = new SqliteConnection("Data Source=" + Ortam.Veritabani + ";Version=3;Journal Mode=WAL;"))
            {
                dosya.Open();
                SqliteCommand komut = new SqliteCommand("SELECT CASABIT.CARI_ISIM, CASABIT.C_YEDEK1, EK.KULL1S, EK.KULL2S FROM TBLCASABIT CASABIT JOIN TBLCASABITEK EK ON EK.CARI_KOD = CASABIT.CARI_KOD WHERE CASABIT.CARI_KOD = 'C1'", dosya);
                using (SqliteDataReader satir = komut.ExecuteReader())
                {
                    Assert.True(satir.Read());
                    // The name is stored upper-cased. With KVKK true, C_YEDEK1 is A, and the
                    // extension row holds EVET in KULL1S and HAYIR in KULL2S.
                    Assert.Equal("ALI VELI", satir.GetString(0));
                    Assert.Equal("A", satir.GetString(1));
                    Assert.Equal("EVET", satir.GetString(2));
                    Assert.Equal("HAYIR", satir.GetString(3));
                }
            }

            // This has the same tax number as C1, so the card is found rather than created. The
            // result names C1 and C2 is never written. The name is overwritten, while the e-mail,
            // absent from this call, stays as stored.
            NetsisResult mevcut = Kaydet(new CariSabitDTO { CariKodu = "C2", CariIsim = "yeni ad", VergiNumarasi = "1234567890" });
            Assert.True(mevcut.State);
            Assert.Equal("C1", mevcut.Description);
            Assert.Equal("1", Deger("SELECT COUNT(*) FROM TBLCASABIT"));
            Assert.Equal("YENI AD", Deger("SELECT CARI_ISIM FROM TBLCASABIT WHERE CARI_KOD = 'C1'"));
            Assert.Equal("ali@ornek.com", Deger("SELECT EMAIL FROM TBLCASABIT WHERE CARI_KOD = 'C1'"));
        }

        [Fact]
        public void CariKartiKaydet_OnEkKipindeSiradakiKoduAlirEpostaylaBulur()
        {
            // In prefix mode the next code is one past the highest existing number, so M-000041
            // here gives M-000042. The incoming code YOKSAYILIR is ignored.
            Sql("INSERT INTO TBLCASABIT (CARI_KOD, CARI_ISIM) VALUES ('M-000041', 'ESKI')");

            NetsisResult yeni = Kaydet(new CariSabitDTO { CariKodu = "YOKSAYILIR", CariIsim = "ayse", Email = "ayse@ornek.com" });
            Assert.Equal("M-000042", yeni.Description);

            // Matching on the e-mail finds M-000042 and updates its name instead of adding another
            // card.
            NetsisResult mevcut = Kaydet(new CariSabitDTO { CariIsim = "ayse kaya", Email = "ayse@ornek.com" });
            Assert.Equal("M-000042", mevcut.Description);
            Assert.Equal("2", Deger("SELECT COUNT(*) FROM TBLCASABIT"));
            Assert.Equal("AYSE KAYA", Deger("SELECT CARI_ISIM FROM TBLCASABIT WHERE CARI_KOD = 'M-000042'"));

            // With neither e-mail nor phone, an incoming code that another card has does not pick it.
            Assert.Equal("M-000043", Kaydet(new CariSabitDTO { CariKodu = "M-000041", CariIsim = "baska" }).Description);
            Assert.Equal("ESKI", Deger("SELECT CARI_ISIM FROM TBLCASABIT WHERE CARI_KOD = 'M-000041'"));
        }

        [Fact]
        public void CariKartiKaydet_MuhasebeKoduGrupListesindenYoksaDigerden()
        {
            // In single-code mode the account comes from the list of group:account pairs. A group
            // not in the list, TOPTAN here, takes the DIGER entry.
            Service1.netsisGenelMuhasebeVarMi = true;
            Service1.netsisGenelMuhasebeTekKodMu = true;
            Service1.netsisGenelMuhasebeKodlari = "PERAKENDE:120-01-001;DIGER:120-09-999";

            Assert.Equal("M-000001", Kaydet(new CariSabitDTO { CariIsim = "bir", Email = "bir@ornek.com", GrupKodu = "PERAKENDE" }).Description);
            Assert.Equal("M-000002", Kaydet(new CariSabitDTO { CariIsim = "iki", Email = "iki@ornek.com", GrupKodu = "TOPTAN" }).Description);

            Assert.Equal("120-01-001", Deger("SELECT M_KOD FROM TBLCASABIT WHERE CARI_KOD = 'M-000001'"));
            Assert.Equal("120-09-999", Deger("SELECT M_KOD FROM TBLCASABIT WHERE CARI_KOD = 'M-000002'"));
        }

        [Fact]
        public void CariKartiKaydet_YeniMuhasebeHesabi999danSonrakiGrubaGecer()
        {
            Service1.netsisGenelMuhasebeVarMi = true;
            Service1.netsisGenelMuhasebeTekKodMu = false;
            // With 120-04-999 as the highest account, the next one rolls over to 120-05-001, and a
            // 120-05 row with AGM G is also created.
            Sql("INSERT INTO TBLMUPLAN (HESAP_KODU, HS_ADI, AGM) VALUES ('120-04-999', 'SON', 'M')");

            Assert.True(Kaydet(new CariSabitDTO { CariIsim = "yeni musteri", Email = "yeni@ornek.com" }).State);

            Assert.Equal("120-05-001", Deger("SELECT M_KOD FROM TBLCASABIT WHERE CARI_KOD = 'M-000001'"));
            Assert.Equal("G", Deger("SELECT AGM FROM TBLMUPLAN WHERE HESAP_KODU = '120-05'"));
            Assert.Equal("YENI MUSTERI", Deger("SELECT HS_ADI FROM TBLMUPLAN WHERE HESAP_KODU = '120-05-001' AND AGM = 'M'"));

            // The customer keeps its account when it is saved again.
            Assert.True(Kaydet(new CariSabitDTO { CariIsim = "yeni musteri", Email = "yeni@ornek.com" }).State);
            Assert.Equal("120-05-001", Deger("SELECT M_KOD FROM TBLCASABIT WHERE CARI_KOD = 'M-000001'"));
            // There are two accounts with AGM M, the seeded 120-04-999 and 120-05-001, so the
            // second save opened none.
            Assert.Equal("2", Deger("SELECT COUNT(*) FROM TBLMUPLAN WHERE AGM = 'M'"));
        }

        [Fact]
        public void CariKartiKaydet_MuhasebeHesabiAcilamazsaCariKaydedilmez()
        {
            Service1.netsisGenelMuhasebeVarMi = true;
            Service1.netsisGenelMuhasebeTekKodMu = false;
            // With only this 120-01 group row present, the save returns State false and no card is
            // left in TBLCASABIT, so a card is not kept without its account.
            Sql("INSERT INTO TBLMUPLAN (HESAP_KODU, HS_ADI, AGM) VALUES ('120-01', '120-01', 'G')");

            Assert.False(Kaydet(new CariSabitDTO { CariIsim = "yeni musteri", Email = "yeni@ornek.com" }).State);
            Assert.Equal("0", Deger("SELECT COUNT(*) FROM TBLCASABIT"));
        }
    }
}
