/*
 * Reads invoice headers with FTIRSIP = 1 from TBLFATUIRS, joined to customer and extra-description
 * tables, and returns them with their line items as a JSON string; a second method marks one
 * invoice by setting S_YEDEK2. SatisFaturaListesi runs one header query, maps each row to a
 * FaturaDTO, then runs one line query per invoice to fill FaturaKalemList. FaturaGonderildi writes
 * "A" into S_YEDEK2, and since the header query keeps only rows where S_YEDEK2 IS NULL, a marked
 * invoice drops out of later lists. Both methods report through a NetsisResult and turn any
 * exception into a logged ServerError result.
 */
using service.netsis.britevan.DTO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace service.netsis.britevan
{
    public class NetsisFatura
    {
        /// <summary>
        /// Builds the invoice list in two stages, headers first and then the lines of each header,
        /// and returns it serialized in result.Data; on success State is true even when the list is
        /// empty.
        /// </summary>
        public NetsisResult SatisFaturaListesi(NetsisConnection netsisConnection)
        {
            // Starts as a failed Informational result; both the success path and the catch
            // overwrite State, Code and Description, so this value is only what an object
            // reference would show before either runs.
            var result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                // Starts empty so that when the header query returns no rows the method still
                // succeeds and Data is the JSON of an empty list, "[]".
                List<FaturaDTO> faturalar = new List<FaturaDTO>();
                // The same instance serves the header query and every per-invoice line query
                // below.
                MsSQLDatabase mSSQLDatabase = new MsSQLDatabase();


                // Keeps headers with FTIRSIP = 1, no S_YEDEK2 mark, no UPDATE_KODU, at least one
                // line, and KOD2 equal to Service1.efaturaKodu. Single quotes in that code are
                // doubled so the value stays inside the SQL string literal, for example O'K
                // becomes O''K; a null code interpolates as nothing, so the test becomes KOD2 =
                // ''. The left joins keep a header even when it has no customer, customer-extra or
                // TBLFATUEK row, in which case those columns come back as DBNull.
                DataTable dataTable = mSSQLDatabase.GetDataTable(
                                        $@"SELECT 
                                        	TBLFATUIRS.*,
                                        	TBLFATUEK.ACIK1,
                                        	TBLFATUEK.ACIK2,
                                        	TBLFATUEK.ACIK3,
                                        	TBLFATUEK.ACIK4,
                                        	TBLFATUEK.ACIK5,
                                        	TBLFATUEK.ACIK6,
                                        	TBLFATUEK.ACIK7,
                                        	TBLFATUEK.ACIK8,
                                        	TBLFATUEK.ACIK9,
                                        	TBLFATUEK.ACIK10,
                                        	TBLFATUEK.ACIK11,
                                        	TBLFATUEK.ACIK12,
                                        	TBLFATUEK.ACIK13,
                                        	TBLFATUEK.ACIK14,
                                            TBLFATUEK.ACIK15,
                                            TBLFATUEK.ACIK16,
                                        	TBLCASABIT.CARI_TEL,
                                        	TBLCASABIT.CARI_IL,
                                        	TBLCASABIT.ULKE_KODU,
                                        	TBLCASABIT.CARI_ISIM,
                                        	TBLCASABIT.GRUP_KODU,
                                        	TBLCASABIT.CARI_ILCE,
                                        	TBLCASABIT.VERGI_DAIRESI,
                                        	TBLCASABIT.VERGI_NUMARASI,
                                        	TBLCASABIT.FAX,
                                        	TBLCASABIT.POSTAKODU,
                                        	TBLCASABIT.EMAIL,
                                        	TBLCASABIT.WEB,
                                            TBLCASABIT.CARI_ADRES,
                                            TBLCASABITEK.TCKIMLIKNO
                                        FROM TBLFATUIRS with(nolock)
                                        left join TBLCASABIT with(nolock) on TBLFATUIRS.CARI_KODU = TBLCASABIT.CARI_KOD
                                        left join TBLCASABITEK with(nolock) on TBLCASABITEK.CARI_KOD = TBLCASABIT.CARI_KOD
                                        left join TBLFATUEK with(nolock) 
                                        ON TBLFATUIRS.SUBE_KODU = TBLFATUEK.SUBE_KODU
                                        AND TBLFATUIRS.FTIRSIP = TBLFATUEK.FKOD
                                        AND TBLFATUIRS.FATIRS_NO = TBLFATUEK.FATIRSNO
                                        AND TBLFATUIRS.CARI_KODU = TBLFATUEK.CKOD
                                        WHERE TBLFATUIRS.FTIRSIP = 1
                                        AND TBLFATUIRS.S_YEDEK2 IS NULL
                                        AND TBLFATUIRS.UPDATE_KODU IS NULL
                                        AND TBLFATUIRS.FATKALEM_ADEDI > 0
                                        AND TBLFATUIRS.KOD2 = '{Service1.efaturaKodu?.Replace("'", "''")}'"
                                    );


                // Guards the mapping and the line queries; with zero rows faturalar stays the
                // empty list.
                if (dataTable.Rows.Count > 0)
                {
                    faturalar = dataTable.AsEnumerable().Select(f =>
                         new FaturaDTO
                         {
                             FaturaNo = TurkceKarakterClass.ltntotrk(Convert.ToString(f["FATIRS_NO"])),
                             CariKodu = TurkceKarakterClass.ltntotrk(Convert.ToString(f["CARI_KODU"])),
                             Tarih = String.Format("{0:dd.MM.yyyy HH:mm:ss}", f["TARIH"]),
                             EntegreTarihi = String.Format("{0:dd.MM.yyyy HH:mm:ss}", f["TARIH"]),
                             FiiliTarih = String.Format("{0:dd.MM.yyyy HH:mm:ss}", f["TARIH"]),
                             FaturaTipi = Convert.ToString(f["TIPI"]),
                             PlasiyerKodu = TurkceKarakterClass.ltntotrk(f.Field<string>("PLA_KODU")),
                             ProjeKodu = TurkceKarakterClass.ltntotrk(f.Field<string>("PROJE_KODU")),
                             KdvDahilMi = f.Field<string>("KDV_DAHILMI") == "E",
                             GenelToplam = Convert.ToDouble(f["GENELTOPLAM"]),
                             Aciklama = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIKLAMA")),
                             EkAciklama1 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK1")),
                             EkAciklama2 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK2")),
                             EkAciklama3 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK3")),
                             EkAciklama4 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK4")),
                             EkAciklama5 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK5")),
                             EkAciklama6 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK6")),
                             EkAciklama7 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK7")),
                             EkAciklama8 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK8")),
                             EkAciklama9 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK9")),
                             EkAciklama10 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK10")),
                             EkAciklama11 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK11")),
                             EkAciklama12 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK12")),
                             EkAciklama13 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK13")),
                             EkAciklama14 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK14")),
                             EkAciklama15 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK15")),
                             EkAciklama16 = TurkceKarakterClass.ltntotrk(f.Field<string>("ACIK16")),

                             FiyatTarihi = String.Format("{0:dd.MM.yyyy HH:mm:ss}", f["TARIH"]),
                             KasaKodu = TurkceKarakterClass.ltntotrk(f.Field<string>("KS_KODU")),
                             VadeTarihi = String.Format("{0:dd.MM.yyyy HH:mm:ss}", f["ODEMETARIHI"]),
                             CariSabitDTO = new CariSabitDTO
                             {
                                 CariKodu = TurkceKarakterClass.ltntotrk(f.Field<string>("CARI_KODU")),
                                 CariIsim = TurkceKarakterClass.ltntotrk(f.Field<string>("CARI_ISIM")),
                                 CariTelefon = TurkceKarakterClass.ltntotrk(f.Field<string>("CARI_TEL")),
                                 CariIl = TurkceKarakterClass.ltntotrk(f.Field<string>("CARI_IL")),
                                 CariIlce = TurkceKarakterClass.ltntotrk(f.Field<string>("CARI_ILCE")),
                                 UlkeKodu = TurkceKarakterClass.ltntotrk(f.Field<string>("ULKE_KODU")),
                                 GrupKodu = TurkceKarakterClass.ltntotrk(f.Field<string>("GRUP_KODU")),
                                 CariAdres = TurkceKarakterClass.ltntotrk(f.Field<string>("CARI_ADRES")),
                                 VergiDairesi = TurkceKarakterClass.ltntotrk(f.Field<string>("VERGI_DAIRESI")),
                                 VergiNumarasi = f.Field<string>("VERGI_NUMARASI"),
                                 TcKimlikNo = f.Field<string>("TCKIMLIKNO"),

                                 Faks = TurkceKarakterClass.ltntotrk(f.Field<string>("FAX")),
                                 Web = TurkceKarakterClass.ltntotrk(f.Field<string>("WEB")),
                                 Email = TurkceKarakterClass.ltntotrk(f.Field<string>("EMAIL"))
                             },
                             FaturaKalemList = new FaturaKalemDTO[Convert.ToInt32(f["FATKALEM_ADEDI"])],

                             GenelIskonto1Oran = Convert.ToDouble(f["GEN_ISK1O"]),
                             GenelIskonto2Oran = Convert.ToDouble(f["GEN_ISK2O"]),
                             GenelIskonto3Oran = Convert.ToDouble(f["GEN_ISK3O"]),
                             GenelIskonto1Tutar = Convert.ToDouble(f["GEN_ISK1T"]),
                             GenelIskonto2Tutar = Convert.ToDouble(f["GEN_ISK2T"]),
                             GenelIskonto3Tutar = Convert.ToDouble(f["GEN_ISK3T"])
                         }).ToList();

                    // Runs one line query per invoice, keyed on that invoice's number and customer
                    // code.
                    faturalar.ForEach(f =>
                    {
                        // FaturaNo and CariKodu were passed through ltntotrk when read and go
                        // through turktoltn here before being placed, with quotes doubled, in the
                        // WHERE clause. The CASE picks OLCU_BR2 when OLCUBR is 2, OLCU_BR3 when it
                        // is 3 and OLCU_BR1 otherwise, and keeps the alias OLCU_BR1 so the mapping
                        // reads one column. MENSEI and ULKEADI take KULL3S and KULL2S when these
                        // are non-empty, else the detail-row origin code and the ULKESABIT name.
                        // The inner joins drop any line whose stock code has no TBLSTSABIT or
                        // TBLSTSABITEK row.
                        string sql = $@"SELECT 
                                                	 TBLSTHAR.STOK_KODU,
                                                	 TBLSTSABIT.STOK_ADI,
                                                     CASE WHEN TBLSTHAR.OLCUBR = 2 THEN TBLSTSABIT.OLCU_BR2 WHEN TBLSTHAR.OLCUBR = 3 THEN TBLSTSABIT.OLCU_BR3 ELSE TBLSTSABIT.OLCU_BR1 END OLCU_BR1,
                                                	 TBLSTHAR.STHAR_GCMIK,
                                                	 TBLSTHAR.STHAR_KDV,
                                                	 TBLSTHAR.STHAR_NF,
                                                	 TBLSTHAR.STHAR_BF,
                                                	 TBLSTHAR.STHAR_SATISK,
                                                	 TBLSTHAR.STHAR_SATISK2,
                                                	 TBLSTHAR.STRA_SATISK3,
                                                	 TBLSTHAR.STRA_SATISK4,
                                                	 TBLSTHAR.STRA_SATISK5,
                                                	 TBLSTHAR.STRA_SATISK6,
                                                     TBLSTHAR.INCKEYNO,
                                                     TBLSTHAR.EKALAN,
                                                     TBLSTHAR.IRSALIYE_NO,
                                                     TBLSTHAR.IRSALIYE_TARIH,
                                                     TBLKALEMDETAY.I_YEDEK1 AS ISTISNAKOD,
                                                     CASE WHEN TBLSTSABITEK.KULL3S IS NULL OR TBLSTSABITEK.KULL3S = '' THEN TBLKALEMDETAY.MENSEI ELSE TBLSTSABITEK.KULL3S END AS MENSEI,
                                                     CASE WHEN TBLSTSABITEK.KULL2S IS NULL OR TBLSTSABITEK.KULL2S = '' THEN ULKE.ULKEADI ELSE TBLSTSABITEK.KULL2S END ULKEADI,
                                                     TBLSTSABIT.GUMRUKTARIFEKODU
                                                FROM TBLSTHAR with(nolock)
                                                inner join TBLSTSABIT with(nolock) on TBLSTHAR.STOK_KODU = TBLSTSABIT.STOK_KODU
                                                inner join TBLSTSABITEK with(nolock) on TBLSTSABITEK.STOK_KODU = TBLSTSABIT.STOK_KODU
                                                left join TBLKALEMDETAY with(nolock) ON TBLKALEMDETAY.REFINCKEYNO = TBLSTHAR.INCKEYNO
                                                left join NETSIS..ULKESABIT ULKE with(nolock) ON TBLKALEMDETAY.MENSEI = ULKE.ULKEKODU
                                                WHERE TBLSTHAR.FISNO = '{TurkceKarakterClass.turktoltn(f.FaturaNo)?.Replace("'", "''")}' AND TBLSTHAR.STHAR_FTIRSIP = 1 AND STHAR_CARIKOD = '{TurkceKarakterClass.turktoltn(f.CariKodu)?.Replace("'", "''")}' ";

                        // Runs synchronously inside ForEach, so the invoices are filled one after
                        // another.
                        DataTable kalemTablosu = mSSQLDatabase.GetDataTable(sql);

                        // FaturaKalemList is replaced only when lines come back; with none it
                        // keeps the array of nulls sized from FATKALEM_ADEDI. Each discount column
                        // is multiplied by 100000, so a stored 0.00002 becomes 2. Sira carries
                        // INCKEYNO. IrsaliyeTarihi is null when IRSALIYE_NO is NULL or empty and
                        // otherwise is IRSALIYE_TARIH converted to DateTime. A NULL in any
                        // converted numeric column throws and fails the whole list.
                        if (kalemTablosu.Rows.Count > 0)
                            f.FaturaKalemList = kalemTablosu.AsEnumerable()
                                .Select(k => new FaturaKalemDTO
                                {
                                    StokKodu = TurkceKarakterClass.ltntotrk(k.Field<string>("STOK_KODU")),
                                    StokAdi = TurkceKarakterClass.ltntotrk(k.Field<string>("STOK_ADI")),
                                    Miktar = Convert.ToDouble(k["STHAR_GCMIK"]),
                                    SatirKdv = Convert.ToDouble(k["STHAR_KDV"]),
                                    NetFiyat = Convert.ToDouble(k["STHAR_NF"]),
                                    BrutFiyat = Convert.ToDouble(k["STHAR_BF"]),
                                    SatirIskonto1Oran = Convert.ToDouble(k["STHAR_SATISK"]) * 100000,
                                    SatirIskonto2Oran = Convert.ToDouble(k["STHAR_SATISK2"]) * 100000,
                                    SatirIskonto3Oran = Convert.ToDouble(k["STRA_SATISK3"]) * 100000,
                                    SatirIskonto4Oran = Convert.ToDouble(k["STRA_SATISK4"]) * 100000,
                                    SatirIskonto5Oran = Convert.ToDouble(k["STRA_SATISK5"]) * 100000,
                                    SatirIskonto6Oran = Convert.ToDouble(k["STRA_SATISK6"]) * 100000,
                                    OlcuBr1 = Convert.ToString(k["OLCU_BR1"]),
                                    Sira = Convert.ToInt32(k["INCKEYNO"]),
                                    EkAlan = Convert.ToString(k["EKALAN"]),
                                    IrsaliyeNo = Convert.ToString(k["IRSALIYE_NO"]),
                                    IrsaliyeTarihi = string.IsNullOrEmpty(Convert.ToString(k["IRSALIYE_NO"])) ? (DateTime?)null : Convert.ToDateTime(k["IRSALIYE_TARIH"]),
                                    GTIP = Convert.ToString(k["GUMRUKTARIFEKODU"]),
                                    IstisnaCode = Convert.ToString(k["ISTISNAKOD"]),
                                    MenseiCode = Convert.ToString(k["MENSEI"]),
                                    MenseiAciklama = Convert.ToString(k["ULKEADI"])

                                }).ToArray();
                    });

                }
                // Reached after all line queries finish, whether or not any header was found.
                result.State = true;
                result.Code = StateCode.Success;
                result.Description = "Fatura listesi getirildi.";
                // Data holds a JSON string of the list, not the list object, so callers must
                // deserialize it.
                result.Data = Newtonsoft.Json.JsonConvert.SerializeObject(faturalar);

            }

            catch (Exception ex)
            {
                // Any failure in either query or in the mapping ends here, and no partial list is
                // returned.
                result.State = false;
                result.Code = StateCode.ServerError;
                result.Description = ex.Message;
                // The whole exception, not just its message, is serialized into Data for the
                // caller.
                result.Data = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
                // Writes the message to the log as an error entry, with 500 passed as the second
                // argument.
                Log.LogKaydet(ex.Message, 500, System.Diagnostics.EventLogEntryType.Error);
            }
            return result;
        }

        /// <summary>
        /// Marks one invoice so that SatisFaturaListesi no longer returns it; call it after the
        /// invoice from the list has been handled. Success depends on mSSQLDatabase.Update
        /// returning a count above zero.
        /// </summary>
        public NetsisResult FaturaGonderildi(NetsisConnection netsisConnection, string faturaNo, string cariKodu)
        {
            var result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                MsSQLDatabase mSSQLDatabase = new MsSQLDatabase();
                // setData holds the column value to write and hsIlgiliData the values to match;
                // keys carry an @ prefix and use the TBLFATUIRS column names.
                Hashtable setData = new Hashtable();
                Hashtable hsIlgiliData = new Hashtable();
                // Goes through turktoltn, the same conversion SatisFaturaListesi applies to the
                // number before its line query, so the value handed back from the list matches the
                // stored form.
                hsIlgiliData["@FATIRS_NO"] = TurkceKarakterClass.turktoltn(faturaNo);
                hsIlgiliData["@CARI_KODU"] = TurkceKarakterClass.turktoltn(cariKodu);
                // Matches only the FTIRSIP = 1 rows that the list query returns.
                hsIlgiliData["@FTIRSIP"] = "1";
                // The list query requires S_YEDEK2 IS NULL, so this "A" is what takes the invoice
                // out of later lists.
                setData["@S_YEDEK2"] = "A";

                // Returns a count that the check below treats as the number of rows changed.
                var faturaResult = mSSQLDatabase.Update("TBLFATUIRS", setData, hsIlgiliData);

                // Zero means no header matched the number, customer and type, and is reported as a
                // failure without throwing.
                if (faturaResult > 0)
                {
                    result.State = true;
                    result.Code = StateCode.Success;
                    result.Description = "Güncelleme yapıldı...";
                    // Echoes faturaNo exactly as passed in, before the turktoltn conversion.
                    result.Data = Newtonsoft.Json.JsonConvert.SerializeObject(faturaNo);
                }
                else
                {
                    // Reports a nonmatch with the same ServerError code as an exception, so only
                    // Description and Data tell the two apart.
                    result.State = false;
                    result.Code = StateCode.ServerError;
                    result.Description = "Kayıt yapılamadı.";
                    result.Data = Newtonsoft.Json.JsonConvert.SerializeObject("Kayıt yapılamadı.");
                }

            }
            catch (Exception ex)
            {
                result.State = false;
                result.Code = StateCode.ServerError;
                result.Description = ex.Message;
                result.Data = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
                // Same logging path as the list method, but with 300 as the second argument.
                Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
            }
            return result;
        }
    }
}
