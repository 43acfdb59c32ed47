/*
 * Saves customer (cari) cards and their ledger (muhasebe) accounts in Netsis through NetOpenX50
 * COM objects that Service1 holds statically, and binds them to the order company or the main
 * company by a Service1 flag. CariKartiKaydet builds a lookup filter and then either creates a
 * card or updates the first matching one. When a code prefix is configured it first draws a code
 * from SiradakiCariKodu. When ledger codes are made per customer it calls SiradakiMuhasebeKodu and
 * then MuhasebeKartiKaydet, which must succeed before the customer is written. CariKartiListesi
 * opens and releases its own kernel and company session instead of the shared ones, and text
 * values put into filters are escaped through SorguDegeri.
 */
using NetOpenX50;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace service.netsis.britevan
{
    public class NetsisCari
    {
        /// <summary>
        /// Creates or updates one customer card from the DTO and reports its code. On success State
        /// is true and both Description and Data carry the code, Data as JSON. On failure State is
        /// false, Code is ServerError, Description holds whatever code the DTO has by then, and
        /// Data is the serialized exception. The DTO is changed in place, because its CariKodu is
        /// overwritten with the drawn or stored code.
        /// </summary>
        public NetsisResult CariKartiKaydet(NetsisConnection netsisConnection, DTO.CariSabitDTO cariSabit)
        {
            NetsisResult result = new NetsisResult();
            try
            {
                Cari cariNetsis = null;
                CariTemelBilgi cariTemelBilgi = null;
                CariEkBilgi cariEkBilgi = null;
                try
                {
                    // The order company is used when orders go to a separate company, otherwise
                    // the main one; MuhasebeKartiKaydet and both code generators choose the same
                    // way, so the customer and its codes stay in one company.
                    cariNetsis = (Service1.netsisSiparislerFarkliSirketMi) ? Service1.kernel.yeniCari(Service1.sirketSiparis) : Service1.kernel.yeniCari(Service1.sirket);
                    cariTemelBilgi = cariNetsis.TemelBilgi();
                    cariEkBilgi = cariNetsis.EkBilgi();

                    // The default lookup is by the incoming code; the branches below may widen or
                    // replace it.
                    string findKey = string.Format("CASABIT.CARI_KOD = '{0}'", SorguDegeri(cariSabit.CariKodu));
                    if (!string.IsNullOrEmpty(Service1.netsisCariKoduOnDegeri))
                    {
                        // With a configured prefix the incoming code is dropped and the next one
                        // drawn, so an existing card can only be found by phone or email; if both
                        // are empty the lookup stays on the drawn code. SiradakiCariKodu returns
                        // "" when it fails, and the lookup and any new card then use that empty
                        // code.
                        cariSabit.CariKodu = SiradakiCariKodu();
                        findKey = string.Format("CASABIT.CARI_KOD = '{0}'", SorguDegeri(cariSabit.CariKodu));

                        // In either branch the final filter is by email when one is given, else by
                        // phone, because in this branch the email test runs after the phone test
                        // and overrides it.
                        if (Service1.cariKontrol == 1)
                        {
                            if (!string.IsNullOrEmpty(cariSabit.CariTelefon))
                            {
                                findKey = string.Format("CASABIT.CARI_TEL = '{0}'", SorguDegeri(cariSabit.CariTelefon));
                            }
                            if (!string.IsNullOrEmpty(cariSabit.Email))
                            {
                                findKey = string.Format("CASABIT.EMAIL = '{0}'", SorguDegeri(cariSabit.Email));
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(cariSabit.Email))
                            {
                                findKey = string.Format("CASABIT.EMAIL = '{0}'", SorguDegeri(cariSabit.Email));
                            }
                            else if (!string.IsNullOrEmpty(cariSabit.CariTelefon))
                            {
                                findKey = string.Format("CASABIT.CARI_TEL = '{0}'", SorguDegeri(cariSabit.CariTelefon));
                            }
                        }
                    }
                    else
                    {
                        // Without a prefix a card with the same tax number, or failing that the
                        // same TC number, also matches, so a customer sent under a new code
                        // updates the stored card and takes over its code. Example: code X2 with
                        // tax number 123 updates the stored card X1 that has tax number 123, and
                        // the method returns X1.
                        if (!string.IsNullOrEmpty(cariSabit.VergiNumarasi))
                        {
                            findKey = string.Format("(CASABIT.CARI_KOD = '{0}' OR CASABIT.VERGI_NUMARASI = '{1}')", SorguDegeri(cariSabit.CariKodu), SorguDegeri(cariSabit.VergiNumarasi));
                        }
                        else if (!string.IsNullOrEmpty(cariSabit.TcKimlikNo))
                        {
                            findKey = string.Format("(CASABIT.CARI_KOD = '{0}' OR CASABITEK.TCKIMLIKNO = '{1}')", SorguDegeri(cariSabit.CariKodu), SorguDegeri(cariSabit.TcKimlikNo));
                        }
                    }

                    // otAc opens the filtered set and returns false when nothing matches, which
                    // selects the create path; true selects the update path.
                    if (!cariNetsis.kayitOku(TOkumaTipi.otAc, findKey))
                    {
                        cariTemelBilgi.CARI_KOD = cariSabit.CariKodu;
                        // CariIsim is uppercased without a null test, so a null name throws and
                        // ends in the catch; the optional text fields below are uppercased only
                        // when non-empty and are otherwise copied as they are.
                        cariTemelBilgi.CARI_ISIM = cariSabit.CariIsim.ToUpper();
                        cariTemelBilgi.CARI_TEL = cariSabit.CariTelefon;
                        cariTemelBilgi.CARI_IL = !string.IsNullOrEmpty(cariSabit.CariIl) ? cariSabit.CariIl.ToUpper() : cariSabit.CariIl;
                        cariTemelBilgi.CARI_ILCE = !string.IsNullOrEmpty(cariSabit.CariIlce) ? cariSabit.CariIlce.ToUpper() : cariSabit.CariIlce;
                        cariTemelBilgi.ULKE_KODU = cariSabit.UlkeKodu;
                        cariTemelBilgi.CARI_TIP = cariSabit.CariTipi;
                        cariTemelBilgi.Grup_Kodu = !string.IsNullOrEmpty(cariSabit.GrupKodu) ? cariSabit.GrupKodu.ToUpper() : cariSabit.GrupKodu;
                        cariTemelBilgi.RAPOR_KODU1 = !string.IsNullOrEmpty(cariSabit.Kod1) ? cariSabit.Kod1.ToUpper() : cariSabit.Kod1;
                        cariTemelBilgi.Rapor_Kodu2 = !string.IsNullOrEmpty(cariSabit.Kod2) ? cariSabit.Kod2.ToUpper() : cariSabit.Kod2;
                        cariTemelBilgi.RAPOR_KODU3 = !string.IsNullOrEmpty(cariSabit.Kod3) ? cariSabit.Kod3.ToUpper() : cariSabit.Kod3;
                        cariTemelBilgi.RAPOR_KODU4 = !string.IsNullOrEmpty(cariSabit.Kod4) ? cariSabit.Kod4.ToUpper() : cariSabit.Kod4;
                        cariTemelBilgi.RAPOR_KODU5 = !string.IsNullOrEmpty(cariSabit.Kod5) ? cariSabit.Kod5.ToUpper() : cariSabit.Kod5;
                        cariTemelBilgi.CARI_ADRES = !string.IsNullOrEmpty(cariSabit.CariAdres) ? cariSabit.CariAdres.ToUpper() : cariSabit.CariAdres;
                        cariTemelBilgi.VERGI_DAIRESI = !string.IsNullOrEmpty(cariSabit.VergiDairesi) ? cariSabit.VergiDairesi.ToUpper() : cariSabit.VergiDairesi;
                        cariTemelBilgi.VERGI_NUMARASI = cariSabit.VergiNumarasi;
                        cariEkBilgi.TcKimlikNo = cariSabit.TcKimlikNo;
                        cariTemelBilgi.FAX = cariSabit.Faks;
                        cariTemelBilgi.ACIK1 = !string.IsNullOrEmpty(cariSabit.Acik1) ? cariSabit.Acik1.ToUpper() : cariSabit.Acik1;
                        cariTemelBilgi.ACIK2 = !string.IsNullOrEmpty(cariSabit.Acik2) ? cariSabit.Acik2.ToUpper() : cariSabit.Acik2;
                        cariTemelBilgi.ACIK3 = !string.IsNullOrEmpty(cariSabit.Acik3) ? cariSabit.Acik3.ToUpper() : cariSabit.Acik3;
                        cariTemelBilgi.WEB = cariSabit.Web;
                        cariTemelBilgi.EMAIL = cariSabit.Email;
                        cariEkBilgi.CARI_KOD = cariSabit.CariKodu;
                        // C_Yedek1 is always "A", and each consent flag is written as EVET only
                        // when it equals true, otherwise HAYIR.
                        cariTemelBilgi.C_Yedek1 = "A";
                        cariEkBilgi.Kull1S = cariSabit.KVKK == true ? "EVET" : "HAYIR";
                        cariEkBilgi.Kull2S = cariSabit.ETKK == true ? "EVET" : "HAYIR";
                        // An empty PlasiyerKodu leaves the card's value as it is instead of
                        // clearing it.
                        if (!string.IsNullOrEmpty(cariSabit.PlasiyerKodu))
                        {
                            cariTemelBilgi.Plasiyer_Kodu = cariSabit.PlasiyerKodu;
                        }
                        //Muhasebe
                        if (Service1.netsisGenelMuhasebeVarMi)
                        {
                            // In single-code mode the setting is a ';'-separated list of
                            // 'group:code' pairs. The first pair whose group equals the DTO's
                            // GrupKodu as sent (case-sensitive, before uppercasing) wins;
                            // otherwise the DIGER pair is used, and otherwise M_KOD is left unset.
                            // Example: "A:120-01;DIGER:120-99" gives 120-01 for group A and 120-99
                            // for group B.
                            if (Service1.netsisGenelMuhasebeTekKodMu)
                            {
                                bool muhasebeKoduBulundu = false;
                                var muhasebeKodlari = Service1.netsisGenelMuhasebeKodlari.Split(';');
                                foreach (var kod in muhasebeKodlari)
                                {
                                    var parts = kod.Split(':');
                                    if (cariSabit.GrupKodu == parts[0])
                                    {
                                        cariTemelBilgi.M_KOD = parts[1];
                                        muhasebeKoduBulundu = true;
                                        break;
                                    }
                                }
                                if (!muhasebeKoduBulundu)
                                {
                                    foreach (var kod in muhasebeKodlari)
                                    {
                                        var parts = kod.Split(':');
                                        if (parts[0] == "DIGER")
                                        {
                                            cariTemelBilgi.M_KOD = parts[1];
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise each new customer draws a new 120 ledger code and opens
                                // its card first, so the account exists before the customer
                                // references it. If the account cannot be opened, the customer is
                                // not saved and the save fails.
                                cariTemelBilgi.M_KOD = SiradakiMuhasebeKodu();
                                NetsisResult muhasebe = MuhasebeKartiKaydet(netsisConnection, cariTemelBilgi.M_KOD, cariSabit.CariIsim);
                                if (!muhasebe.State)
                                    throw new Exception(string.Format("'{0}' muhasebe hesabı açılamadı.", muhasebe.Description));
                            }
                        }
                        // kayitYeni stores the filled buffers as a new card.
                        cariNetsis.kayitYeni();
                    }
                    else
                    {
                        // otIlk moves to the first record of the opened set and loads its values
                        // into the buffers; when several cards match, only this first one is
                        // updated.
                        cariNetsis.kayitOku(TOkumaTipi.otIlk, "");
                        // The stored code is kept and reported back, replacing any code drawn
                        // above.
                        cariSabit.CariKodu = cariTemelBilgi.CARI_KOD;

                        // The update path writes the same fields as the create path except phone,
                        // card type and email, which keep their stored values.
                        cariTemelBilgi.CARI_ISIM = cariSabit.CariIsim.ToUpper();
                        cariTemelBilgi.CARI_IL = !string.IsNullOrEmpty(cariSabit.CariIl) ? cariSabit.CariIl.ToUpper() : cariSabit.CariIl;
                        cariTemelBilgi.CARI_ILCE = !string.IsNullOrEmpty(cariSabit.CariIlce) ? cariSabit.CariIlce.ToUpper() : cariSabit.CariIlce;
                        cariTemelBilgi.ULKE_KODU = cariSabit.UlkeKodu;
                        cariTemelBilgi.Grup_Kodu = !string.IsNullOrEmpty(cariSabit.GrupKodu) ? cariSabit.GrupKodu.ToUpper() : cariSabit.GrupKodu;
                        cariTemelBilgi.RAPOR_KODU1 = !string.IsNullOrEmpty(cariSabit.Kod1) ? cariSabit.Kod1.ToUpper() : cariSabit.Kod1;
                        cariTemelBilgi.Rapor_Kodu2 = !string.IsNullOrEmpty(cariSabit.Kod2) ? cariSabit.Kod2.ToUpper() : cariSabit.Kod2;
                        cariTemelBilgi.RAPOR_KODU3 = !string.IsNullOrEmpty(cariSabit.Kod3) ? cariSabit.Kod3.ToUpper() : cariSabit.Kod3;
                        cariTemelBilgi.RAPOR_KODU4 = !string.IsNullOrEmpty(cariSabit.Kod4) ? cariSabit.Kod4.ToUpper() : cariSabit.Kod4;
                        cariTemelBilgi.RAPOR_KODU5 = !string.IsNullOrEmpty(cariSabit.Kod5) ? cariSabit.Kod5.ToUpper() : cariSabit.Kod5;
                        cariTemelBilgi.CARI_ADRES = !string.IsNullOrEmpty(cariSabit.CariAdres) ? cariSabit.CariAdres.ToUpper() : cariSabit.CariAdres;
                        cariTemelBilgi.VERGI_DAIRESI = !string.IsNullOrEmpty(cariSabit.VergiDairesi) ? cariSabit.VergiDairesi.ToUpper() : cariSabit.VergiDairesi;
                        cariTemelBilgi.VERGI_NUMARASI = cariSabit.VergiNumarasi;
                        cariEkBilgi.TcKimlikNo = cariSabit.TcKimlikNo;
                        cariTemelBilgi.FAX = cariSabit.Faks;
                        cariTemelBilgi.ACIK1 = !string.IsNullOrEmpty(cariSabit.Acik1) ? cariSabit.Acik1.ToUpper() : cariSabit.Acik1;
                        cariTemelBilgi.ACIK2 = !string.IsNullOrEmpty(cariSabit.Acik2) ? cariSabit.Acik2.ToUpper() : cariSabit.Acik2;
                        cariTemelBilgi.ACIK3 = !string.IsNullOrEmpty(cariSabit.Acik3) ? cariSabit.Acik3.ToUpper() : cariSabit.Acik3;
                        cariTemelBilgi.WEB = cariSabit.Web;
                        cariEkBilgi.CARI_KOD = cariSabit.CariKodu;
                        cariTemelBilgi.C_Yedek1 = "A";
                        cariEkBilgi.Kull1S = cariSabit.KVKK == true ? "EVET" : "HAYIR";
                        cariEkBilgi.Kull2S = cariSabit.ETKK == true ? "EVET" : "HAYIR";
                        if (!string.IsNullOrEmpty(cariSabit.PlasiyerKodu))
                        {
                            cariTemelBilgi.Plasiyer_Kodu = cariSabit.PlasiyerKodu;
                        }
                        //Muhasebe
                        if (Service1.netsisGenelMuhasebeVarMi)
                        {
                            // Unlike the per-customer mode, single-code mode sets M_KOD again on
                            // every update from the current group, using the same pair rules as on
                            // create.
                            if (Service1.netsisGenelMuhasebeTekKodMu)
                            {
                                bool muhasebeKoduBulundu = false;
                                var muhasebeKodlari = Service1.netsisGenelMuhasebeKodlari.Split(';');
                                foreach (var kod in muhasebeKodlari)
                                {
                                    var parts = kod.Split(':');
                                    if (cariSabit.GrupKodu == parts[0])
                                    {
                                        cariTemelBilgi.M_KOD = parts[1];
                                        muhasebeKoduBulundu = true;
                                        break;
                                    }
                                }
                                if (!muhasebeKoduBulundu)
                                {
                                    foreach (var kod in muhasebeKodlari)
                                    {
                                        var parts = kod.Split(':');
                                        if (parts[0] == "DIGER")
                                        {
                                            cariTemelBilgi.M_KOD = parts[1];
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // On update the customer keeps its ledger account; one is drawn
                                // only for a card that has none.
                                if (string.IsNullOrEmpty(cariTemelBilgi.M_KOD))
                                {
                                    cariTemelBilgi.M_KOD = SiradakiMuhasebeKodu();
                                    NetsisResult muhasebe = MuhasebeKartiKaydet(netsisConnection, cariTemelBilgi.M_KOD, cariSabit.CariIsim);
                                    if (!muhasebe.State)
                                        throw new Exception(string.Format("'{0}' muhasebe hesabı açılamadı.", muhasebe.Description));
                                }
                            }
                        }
                        // kayitDuzelt saves the edited buffers back onto the card that otIlk
                        // loaded.
                        cariNetsis.kayitDuzelt();
                    }
                    result.State = true;
                    result.Code = StateCode.Success;
                    // Data holds the code as a JSON string, for example "WEB-00042" with its
                    // quotes.
                    result.Description = cariSabit.CariKodu;
                    result.Data = JsonConvert.SerializeObject(cariSabit.CariKodu);
                }
                catch (Exception ex)
                {
                    result.State = false;
                    result.Code = StateCode.ServerError;
                    result.Description = cariSabit.CariKodu;
                    result.Data = JsonConvert.SerializeObject(ex);
                    // Logged under event id 600, the same id MuhasebeKartiKaydet uses.
                    Log.LogKaydet(ex.Message, 600, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                // Reached only if the inner catch throws itself, for instance on a null DTO whose
                // code it cannot read; the result is then returned with whatever fields were set
                // before that.
                Log.LogKaydet(ex.Message, 601, System.Diagnostics.EventLogEntryType.Error);
            }
            return result;
        }

        /// <summary>
        /// Opens its own kernel and company session from the connection data instead of Service1's
        /// shared ones and returns cariNetsisListe serialized as JSON. State starts false with code
        /// Informational and becomes true only if the read finishes without an exception.
        /// </summary>
        public NetsisResult CariKartiListesi(NetsisConnection netsisConnection)
        {
            NetsisResult result = new NetsisResult { State = false, Code = StateCode.Informational };
            try
            {
                NetOpenX50.Kernel kernel = new NetOpenX50.Kernel();
                NetOpenX50.Sirket sirketMaster = null;
                NetOpenX50.Cari cariNetsis = null;
                NetOpenX50.CariTemelBilgi cariTemelBilgi = null;
                NetOpenX50.CariEkBilgi cariEkBilgi = null;
                try
                {
                    // The session is opened on MSSQL with the connection's company, user, password
                    // and branch. It is assigned before any further call, so the finally block can
                    // tell whether it was opened.
                    sirketMaster = kernel.yeniSirket(TVTTipi.vtMSSQL, netsisConnection.Sirket, "TEMELSET", "", netsisConnection.KullaniciAdi, netsisConnection.Sifre, netsisConnection.SubeKodu);

                    List<DTO.CariSabitDTO> cariNetsisListe = new List<DTO.CariSabitDTO>();
                    cariNetsis = kernel.yeniCari(sirketMaster);
                    cariTemelBilgi = cariNetsis.TemelBilgi();
                    cariEkBilgi = cariNetsis.EkBilgi();

                    DateTime? syncZaman = null;
                    // A non-empty SyncZaman setting must parse as a date; otherwise Convert throws
                    // and the method reports ServerError.
                    string idSyncZamani = Properties.Settings.Default.SyncZaman;
                    if (!string.IsNullOrEmpty(idSyncZamani))
                        syncZaman = Convert.ToDateTime(idSyncZamani);

                    // The branch code is concatenated as a number, and records with branch -1 are
                    // accepted alongside the connection's own branch.
                    if (cariNetsis.kayitOku(TOkumaTipi.otAc, "STSABIT.S_YEDEK2 IS NULL AND (STSABIT.SUBE_KODU = " + netsisConnection.SubeKodu + " OR STSABIT.SUBE_KODU = -1)"))
                    {

                    }

                    result.State = true;
                    result.Code = StateCode.Success;
                    result.Description = "Cari listesi getirildi.";
                    result.Data = JsonConvert.SerializeObject(cariNetsisListe);
                }
                catch (Exception ex)
                {
                    result.State = false;
                    result.Code = StateCode.ServerError;
                    result.Description = ex.Message;
                    result.Data = JsonConvert.SerializeObject(ex);
                    Log.LogKaydet(ex.Message, 300, System.Diagnostics.EventLogEntryType.Error);
                }
                finally
                {
                    // Runs on success and on failure. The company is logged off and released only
                    // if it was opened, and this happens before the library is freed and the
                    // kernel released.
                    if (sirketMaster != null)
                    {
                        sirketMaster.LogOff();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(sirketMaster);
                    }
                    kernel.FreeNetsisLibrary();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(kernel);
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner try, such as creating the kernel or the
                // cleanup calls; the result keeps the values it had before.
                Log.LogKaydet(ex.Message, 101, System.Diagnostics.EventLogEntryType.Error);
            }
            return result;
        }

        /// <summary>
        /// Makes sure a ledger account and its parent exist. For "120-01-005", the parent "120-01"
        /// is created first if it is missing, named after its own code, and then the account itself
        /// is created with the uppercased hesapAdi. Records that already exist are left unchanged
        /// and still count as success, with the code in Description and, as JSON, in Data.
        /// </summary>
        public NetsisResult MuhasebeKartiKaydet(NetsisConnection netsisConnection, string muhasebeKodu, string hesapAdi)
        {
            NetsisResult result = new NetsisResult();
            try
            {

                MuPlan muhasebeNetsis = null;
                MuplanTemelBilgi muhasebeTemelBilgi = null;
                MuplanEkBilgi muhasebeEkBilgi = null;
                try
                {
                    muhasebeNetsis = (Service1.netsisSiparislerFarkliSirketMi) ? Service1.kernel.YeniMuPlan(Service1.sirketSiparis) : Service1.kernel.YeniMuPlan(Service1.sirket);
                    muhasebeTemelBilgi = muhasebeNetsis.TemelBilgi();
                    muhasebeEkBilgi = muhasebeNetsis.EkBilgi();

                    var muhasebeKodParcalari = muhasebeKodu.Split('-');
                    // The parent code is built from the first two '-' parts, so a code with fewer
                    // parts throws here and ends in failure; this includes the "" that a failed
                    // SiradakiMuhasebeKodu returns.
                    var anaHesapKodu = String.Format("{0}-{1}", muhasebeKodParcalari[0], muhasebeKodParcalari[1]);

                    if (!muhasebeNetsis.kayitOku(TOkumaTipi.otAc, string.Format("MUPLAN.HESAP_KODU = '{0}'", SorguDegeri(anaHesapKodu))))
                    {
                        muhasebeTemelBilgi.Hesap_Kodu = anaHesapKodu;
                        muhasebeTemelBilgi.Hs_Adi = anaHesapKodu;
                        // The parent gets Agm "G" and the account below gets "M"; both get Hs_Blkz
                        // "A".
                        muhasebeTemelBilgi.Agm = "G";
                        muhasebeTemelBilgi.Hs_Blkz = "A";
                        muhasebeEkBilgi.Kod = anaHesapKodu;
                        muhasebeNetsis.kayitYeni();
                    }

                    // Checked only after the parent has been stored, reusing the same MuPlan
                    // buffers; an account that already exists keeps its stored name.
                    if (!muhasebeNetsis.kayitOku(TOkumaTipi.otAc, string.Format("MUPLAN.HESAP_KODU = '{0}'", SorguDegeri(muhasebeKodu))))
                    {
                        muhasebeTemelBilgi.Hesap_Kodu = muhasebeKodu;
                        muhasebeTemelBilgi.Hs_Adi = !string.IsNullOrEmpty(hesapAdi) ? hesapAdi.ToUpper() : hesapAdi;
                        muhasebeTemelBilgi.Agm = "M";
                        muhasebeTemelBilgi.Hs_Blkz = "A";
                        muhasebeEkBilgi.Kod = muhasebeKodu;
                        muhasebeNetsis.kayitYeni();
                    }

                    result.State = true;
                    result.Code = StateCode.Success;
                    result.Description = muhasebeKodu;
                    result.Data = JsonConvert.SerializeObject(muhasebeKodu);
                }
                catch (Exception ex)
                {
                    result.State = false;
                    result.Code = StateCode.ServerError;
                    result.Description = muhasebeKodu;
                    result.Data = JsonConvert.SerializeObject(ex);
                    Log.LogKaydet(ex.Message, 600, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 601, System.Diagnostics.EventLogEntryType.Error);
            }
            return result;
        }

        /// <summary>
        /// Draws the next customer code for the configured prefix as "prefix-number". It reads the
        /// last record among the codes that start with the prefix, adds one to the part after the
        /// first '-', and left-pads the result with zeros to cariKoduUzunlugu. Nothing is written,
        /// so two calls made before a save return the same code.
        /// </summary>
        public string SiradakiCariKodu()
        {
            string cariKodu = "";
            try
            {
                NetOpenX50.Cari cariNetsis = (Service1.netsisSiparislerFarkliSirketMi) ? Service1.kernel.yeniCari(Service1.sirketSiparis) : Service1.kernel.yeniCari(Service1.sirket);
                
                if (cariNetsis.kayitOku(TOkumaTipi.otAc, string.Format("CASABIT.CARI_KOD LIKE '{0}%'", SorguDegeri(Service1.netsisCariKoduOnDegeri))))
                {
                    cariNetsis.kayitOku(TOkumaTipi.otSon, "");
                    var sonKodParcalari = cariNetsis.TemelBilgi().CARI_KOD.Split('-');
                    // Example: prefix WEB, length 5 and last code WEB-00041 give WEB-00042;
                    // padding only widens, so WEB-99999 gives WEB-100000.
                    cariKodu = string.Format("{0}-{1}", Service1.netsisCariKoduOnDegeri, (Convert.ToInt32(sonKodParcalari[1]) + 1).ToString().PadLeft(Service1.cariKoduUzunlugu, '0'));

                    // A result longer than 15 characters is rebuilt with the number padded to 14
                    // minus the prefix length, which fits prefix, dash and number into 15. With
                    // prefix WEB and length 12, WEB-000000000042 (16) becomes WEB-00000000042
                    // (15).
                    if (cariKodu.Length > 15)
                        cariKodu = string.Format("{0}-{1}", Service1.netsisCariKoduOnDegeri, (Convert.ToInt32(sonKodParcalari[1]) + 1).ToString().PadLeft(14 - Service1.netsisCariKoduOnDegeri.Length, '0'));
                }
                else
                {
                    // When no code under the prefix exists yet, numbering starts at 1, for example
                    // WEB-00001.
                    cariKodu = string.Format("{0}-{1}", Service1.netsisCariKoduOnDegeri, "1".PadLeft(Service1.cariKoduUzunlugu, '0'));

                    if (cariKodu.Length > 15)
                        cariKodu = string.Format("{0}-{1}", Service1.netsisCariKoduOnDegeri, "1".PadLeft(14 - Service1.netsisCariKoduOnDegeri.Length, '0'));
                }
            }
            catch (Exception ex)
            {
                // A last code without a '-' or with a non-numeric second part ends here, and the
                // method returns "".
                Log.LogKaydet(ex.Message, 0, System.Diagnostics.EventLogEntryType.Error);
            }
            return cariKodu;
        }

        /// <summary>
        /// Returns the next "120-BB-CCC" code after the last existing one, "120-01-001" if none
        /// exists yet, or "" if parsing fails.
        /// </summary>
        public string SiradakiMuhasebeKodu()
        {
            String muhasebeKodu = "";
            try
            {
                MuPlan muhasebeNetsis = (Service1.netsisSiparislerFarkliSirketMi) ? Service1.kernel.YeniMuPlan(Service1.sirketSiparis) : Service1.kernel.YeniMuPlan(Service1.sirket);
                // Only 120 accounts are scanned, and otSon takes the last of them as the base for
                // the next code.
                if (muhasebeNetsis.kayitOku(TOkumaTipi.otAc, "MUPLAN.HESAP_KODU LIKE '120-%'"))
                {
                    muhasebeNetsis.kayitOku(TOkumaTipi.otSon, "");
                    var muhasebeArr = muhasebeNetsis.TemelBilgi().Hesap_Kodu.Split('-');

                    // A last code with fewer than three '-' parts, or with non-numeric parts,
                    // throws here and the method returns "".
                    int muhasebeKodu2 = Convert.ToInt32(muhasebeArr[1]);
                    int muhasebeKodu3 = Convert.ToInt32(muhasebeArr[2]) + 1;

                    // The third part runs from 001 to 999; past 999 the second part goes up and
                    // the third restarts, so 120-01-999 is followed by 120-02-001, while
                    // 120-03-041 gives 120-03-042.
                    if (muhasebeKodu3 == 1000)
                    {
                        muhasebeKodu2 = Convert.ToInt32(muhasebeArr[1]) + 1;
                        muhasebeKodu3 = 1;
                    }

                    muhasebeKodu = String.Format("{0}-{1}-{2}", muhasebeArr[0], muhasebeKodu2.ToString().PadLeft(2, '0'), muhasebeKodu3.ToString().PadLeft(3, '0'));
                }
                else
                {
                    muhasebeKodu = "120-01-001";
                }
            }
            catch (Exception ex)
            {
                Log.LogKaydet(ex.Message, 0, System.Diagnostics.EventLogEntryType.Error);
            }
            return muhasebeKodu;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside '...' in a filter, for example O'NEIL
        /// becomes O''NEIL; null stays null, which string.Format writes as an empty value.
        /// </summary>
        private static string SorguDegeri(string deger)
        {
            if (deger == null)
                return null;
            return deger.Replace("'", "''");
        }
    }
}
