// Stand-in for the ERP's NetOpenX50 library: a record set over plain SQL on the company database.
using System;
using System.Data;
using System.Globalization;

namespace NetOpenX50
{
    public class NetRS
    {
        private DataTable tablo;
        private int sira;

        /// <summary>
        /// Runs the query and stands on its first row.
        /// </summary>
        public void Ac(string sql)
        {
            tablo = Veritabani.Oku(sql);
            sira = 0;
        }

        public bool EOF
        {
            get { return tablo == null || sira >= tablo.Rows.Count; }
        }

        public Alan FieldByName(string alanAdi)
        {
            return new Alan(tablo.Rows[sira][alanAdi]);
        }

        public void SonrakiK()
        {
            sira++;
        }

        public void Kapat()
        {
            tablo = null;
        }

        /// <summary>
        /// Runs a statement that returns no rows.
        /// </summary>
        public void Calistir(string sql)
        {
            Veritabani.Calistir(sql);
        }
    }

    /// <summary>
    /// One field of the current row; NULL reads as an empty string or 0.
    /// </summary>
    public class Alan
    {
        private readonly object deger;

        internal Alan(object deger)
        {
            this.deger = deger;
        }

        public string AsString
        {
            get { return deger is DBNull ? "" : Convert.ToString(deger, CultureInfo.InvariantCulture); }
        }

        public double AsFloat
        {
            get { return deger is DBNull ? 0 : Convert.ToDouble(deger, CultureInfo.InvariantCulture); }
        }
    }
}
