// Stand-in for the ERP's NetOpenX50 library: the record navigation shared by Stok, Cari and MuPlan.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace NetOpenX50
{
    /// <summary>
    /// One main table (read under its alias, so a filter such as "CASABIT.CARI_KOD = 'X'" fits)
    /// and its extra-info table, joined on the key column. The current record is held as column
    /// values; TemelBilgi and EkBilgi are live views of it. Text is stored in the database's
    /// Latin form (turktoltn) and read back in Turkish (ltntotrk), as the ERP does.
    /// </summary>
    public abstract class Kayit
    {
        private readonly string tablo, takma, ekTablo, ekTakma, anahtar;
        private DataTable kume;
        private int sira = -1;
        private object eskiAnahtar;
        internal readonly Dictionary<string, object> temel = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal readonly Dictionary<string, object> ek = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        protected Kayit(string tablo, string takma, string ekTablo, string ekTakma, string anahtar)
        {
            this.tablo = tablo;
            this.takma = takma;
            this.ekTablo = ekTablo;
            this.ekTakma = ekTakma;
            this.anahtar = anahtar;
        }

        /// <summary>
        /// otAc opens the records matching Kisit (ordered by key) and stands on the first; the
        /// other types move within that set. False when there is no record to stand on; a failed
        /// otAc also empties the current record, ready for kayitYeni.
        /// </summary>
        public bool kayitOku(TOkumaTipi OkumaTipi, string Kisit = "")
        {
            if (OkumaTipi == TOkumaTipi.otAc)
            {
                string sql = string.Format("SELECT {1}.* FROM {0} {1} LEFT JOIN {2} {3} ON {3}.{4} = {1}.{4}", tablo, takma, ekTablo, ekTakma, anahtar);
                if (!string.IsNullOrEmpty(Kisit))
                    sql += " WHERE " + global::TurkceKarakterClass.turktoltn(Kisit);
                kume = Veritabani.Oku(sql + string.Format(" ORDER BY {0}.{1}", takma, anahtar));
                sira = 0;
            }
            else if (kume != null)
            {
                switch (OkumaTipi)
                {
                    case TOkumaTipi.otIlk: sira = 0; break;
                    case TOkumaTipi.otSon: sira = kume.Rows.Count - 1; break;
                    case TOkumaTipi.otSonraki: sira = Math.Min(sira + 1, kume.Rows.Count); break;
                    case TOkumaTipi.otOnceki: sira = Math.Max(sira - 1, -1); break;
                }
            }

            if (kume == null || sira < 0 || sira >= kume.Rows.Count)
            {
                if (OkumaTipi == TOkumaTipi.otAc)
                    Bosalt();
                return false;
            }

            Bosalt();
            foreach (DataColumn kolon in kume.Columns)
                temel[kolon.ColumnName] = kume.Rows[sira][kolon];
            eskiAnahtar = temel[anahtar];
            DataTable ekSatir = Veritabani.Oku(string.Format("SELECT * FROM {0} WHERE {1} = @p0", ekTablo, anahtar), eskiAnahtar);
            if (ekSatir.Rows.Count > 0)
                foreach (DataColumn kolon in ekSatir.Columns)
                    ek[kolon.ColumnName] = ekSatir.Rows[0][kolon];
            return true;
        }

        /// <summary>
        /// Inserts the current record and its extra-info row.
        /// </summary>
        public void kayitYeni()
        {
            Veritabani.Ekle(tablo, temel);
            ek[anahtar] = temel[anahtar];
            Veritabani.Ekle(ekTablo, ek);
            eskiAnahtar = temel[anahtar];
        }

        /// <summary>
        /// Writes the current record back over the one it was read from.
        /// </summary>
        public void kayitDuzelt()
        {
            if (eskiAnahtar == null)
                throw new InvalidOperationException("Düzeltilecek kayıt okunmadı.");
            Guncelle(tablo, temel);
            ek[anahtar] = temel[anahtar];
            if (Guncelle(ekTablo, ek) == 0)
                Veritabani.Ekle(ekTablo, ek);
            eskiAnahtar = temel[anahtar];
        }

        private int Guncelle(string hedef, Dictionary<string, object> alanlar)
        {
            List<string> atamalar = new List<string>();
            List<object> degerler = new List<object> { eskiAnahtar };
            foreach (var alan in alanlar)
            {
                degerler.Add(alan.Value);
                atamalar.Add(string.Format("{0} = @p{1}", alan.Key, degerler.Count - 1));
            }
            string sql = string.Format("UPDATE {0} SET {1} WHERE {2} = @p0", hedef, string.Join(", ", atamalar), anahtar);
            return Veritabani.Calistir(sql, degerler.ToArray());
        }

        private void Bosalt()
        {
            temel.Clear();
            ek.Clear();
            eskiAnahtar = null;
        }
    }

    /// <summary>
    /// Base of the TemelBilgi and EkBilgi views: each property reads and writes the column of the
    /// same name, upper-cased.
    /// </summary>
    public abstract class Bilgi
    {
        private readonly Dictionary<string, object> alanlar;

        internal Bilgi(Dictionary<string, object> alanlar)
        {
            this.alanlar = alanlar;
        }

        protected T Al<T>([CallerMemberName] string ad = null)
        {
            object deger;
            if (!alanlar.TryGetValue(ad.ToUpperInvariant(), out deger) || deger == null || deger is DBNull)
                return default(T);
            if (deger is string)
                deger = global::TurkceKarakterClass.ltntotrk((string)deger);
            return (T)Convert.ChangeType(deger, typeof(T), CultureInfo.InvariantCulture);
        }

        protected void Ver(object deger, [CallerMemberName] string ad = null)
        {
            alanlar[ad.ToUpperInvariant()] = deger is string ? global::TurkceKarakterClass.turktoltn((string)deger) : deger;
        }
    }
}
