// Stand-in for the ERP's NetOpenX50 library: its access to the company database.
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace NetOpenX50
{
    /// <summary>
    /// Runs the library's SQL on the company database named by the "SqlConn" connection string.
    /// Values always travel as parameters (@p0, @p1, ...).
    /// </summary>
    internal static class Veritabani
    {
        internal static SqlConnection Baglanti()
        {
            return new SqlConnection(ConfigurationManager.ConnectionStrings["SqlConn"].ConnectionString);
        }

        internal static SqlCommand Komut(SqlConnection cnn, SqlTransaction tr, string sql, IList<object> degerler)
        {
            SqlCommand cmd = new SqlCommand(sql, cnn, tr);
            for (int i = 0; degerler != null && i < degerler.Count; i++)
                cmd.Parameters.AddWithValue("@p" + i, degerler[i] ?? System.DBNull.Value);
            return cmd;
        }

        internal static DataTable Oku(string sql, params object[] degerler)
        {
            DataTable dt = new DataTable();
            using (SqlConnection cnn = Baglanti())
            {
                cnn.Open();
                using (SqlDataReader reader = Komut(cnn, null, sql, degerler).ExecuteReader())
                    dt.Load(reader);
            }
            return dt;
        }

        internal static int Calistir(string sql, params object[] degerler)
        {
            using (SqlConnection cnn = Baglanti())
            {
                cnn.Open();
                return Komut(cnn, null, sql, degerler).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// INSERT of the given columns; null values are left out.
        /// </summary>
        internal static void Ekle(SqlConnection cnn, SqlTransaction tr, string tablo, IDictionary<string, object> alanlar)
        {
            List<string> kolonlar = new List<string>();
            List<object> degerler = new List<object>();
            foreach (var alan in alanlar)
            {
                if (alan.Value == null || alan.Value is System.DBNull)
                    continue;
                kolonlar.Add(alan.Key);
                degerler.Add(alan.Value);
            }
            List<string> isimler = new List<string>();
            for (int i = 0; i < degerler.Count; i++)
                isimler.Add("@p" + i);
            string sql = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", tablo, string.Join(", ", kolonlar), string.Join(", ", isimler));
            Komut(cnn, tr, sql, degerler).ExecuteNonQuery();
        }

        internal static void Ekle(string tablo, IDictionary<string, object> alanlar)
        {
            using (SqlConnection cnn = Baglanti())
            {
                cnn.Open();
                Ekle(cnn, null, tablo, alanlar);
            }
        }
    }
}
