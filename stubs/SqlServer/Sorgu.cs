// Stand-in for SQL Server: runs the T-SQL the project sends on a SQLite file, after rewriting the
// forms SQLite does not know. Column types follow the declared types of the schema.
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStub
{
    public enum KolonTipi { Metin, Tamsayi8, Tamsayi16, Tamsayi32, Tamsayi64, Bit, Kayan, Ondalik, Tarih }

    public class Kolon
    {
        public string Ad;
        public KolonTipi Tip;
        public byte Olcek;
    }

    /// <summary>
    /// The outcome of one statement: rows with their columns for a query, else the affected count.
    /// </summary>
    public class Sonuc
    {
        public List<Kolon> Kolonlar = new List<Kolon>();
        public List<object[]> Satirlar = new List<object[]>();
        public int Etkilenen;
        public bool SorguMu { get { return Kolonlar.Count > 0; } }
    }

    /// <summary>
    /// dbo.TRK: the database's Latin-to-Turkish letter function.
    /// </summary>
    [SqliteFunction(Name = "TRK", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class TrkFonksiyonu : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            string s = args[0] as string;
            if (s == null)
                return args[0];
            const string latin = "ÐÞÝýðþ", turkce = "ĞŞİığş";
            for (int i = 0; i < latin.Length; i++)
                s = s.Replace(latin[i], turkce[i]);
            return s;
        }
    }

    public static class Sorgu
    {
        /// <summary>
        /// A name followed by two dots is dropped as a database prefix, so db..table reads this one
        /// SQLite file whatever database it names, where SQL Server looks in that database.
        /// </summary>
        private static readonly Regex[] kaldirilacaklar =
        {
            new Regex(@"with\s*\(\s*nolock\s*\)", RegexOptions.IgnoreCase),
            new Regex(@"\[dbo\]\.", RegexOptions.IgnoreCase),
            new Regex(@"\bdbo\.", RegexOptions.IgnoreCase),
            new Regex(@"\b\w+\.\.", RegexOptions.IgnoreCase),
        };
        private static readonly Regex isnull = new Regex(@"\bISNULL\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex scopeIdentity = new Regex(@"\bSCOPE_IDENTITY\s*\(\s*\)", RegexOptions.IgnoreCase);
        /// <summary>
        /// Only a TOP that opens the statement becomes LIMIT; a TOP in a subquery, an UPDATE or a
        /// DELETE reaches SQLite unchanged, where SQL Server accepts it.
        /// </summary>
        private static readonly Regex top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
        private static readonly Regex olcek = new Regex(@"\(\s*\d+\s*,\s*(\d+)\s*\)");
        private static readonly Regex tablolar = new Regex(@"\bINFORMATION_SCHEMA\.TABLES\b", RegexOptions.IgnoreCase);
        private static readonly Regex sqliteKatalogu = new Regex(@"\bsqlite_\w+", RegexOptions.IgnoreCase);

        /// <summary>
        /// T-SQL forms to SQLite: with(nolock), dbo. and database prefixes go, ISNULL becomes
        /// IFNULL, SCOPE_IDENTITY() last_insert_rowid(), SELECT TOP n a LIMIT, and
        /// INFORMATION_SCHEMA.TABLES the user tables of the file. SQLite's own catalog is not
        /// there, as on SQL Server.
        /// </summary>
        public static string Cevir(string sql)
        {
            Match katalog = sqliteKatalogu.Match(sql);
            if (katalog.Success)
                throw new Exception(string.Format("Invalid object name '{0}'.", katalog.Value));
            foreach (Regex r in kaldirilacaklar)
                sql = r.Replace(sql, "");
            // Only tables are listed, with just TABLE_NAME and TABLE_TYPE; SQL Server's view also
            // lists views and has TABLE_CATALOG and TABLE_SCHEMA.
            sql = tablolar.Replace(sql, "(SELECT name AS TABLE_NAME, 'BASE TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%')");
            sql = isnull.Replace(sql, "IFNULL(");
            // last_insert_rowid() gives the connection's last insert even from an earlier batch,
            // or 0 if none, where SCOPE_IDENTITY() gives NULL.
            sql = scopeIdentity.Replace(sql, "last_insert_rowid()");
            Match m = top.Match(sql);
            if (m.Success)
                sql = m.Groups[1].Value + sql.Substring(m.Length) + " LIMIT " + m.Groups[2].Value;
            return sql;
        }

        /// <summary>
        /// Splits a batch on the semicolons that are outside quotes and brackets.
        /// </summary>
        public static List<string> Bol(string batch)
        {
            List<string> ifadeler = new List<string>();
            StringBuilder sb = new StringBuilder();
            char tirnak = '\0';
            foreach (char c in batch)
            {
                if (tirnak != '\0')
                {
                    if (c == tirnak)
                        tirnak = '\0';
                }
                else if (c == '\'' || c == '"')
                    tirnak = c;
                else if (c == '[')
                    tirnak = ']';
                else if (c == ';')
                {
                    if (sb.ToString().Trim().Length > 0)
                        ifadeler.Add(sb.ToString());
                    sb.Clear();
                    continue;
                }
                sb.Append(c);
            }
            if (sb.ToString().Trim().Length > 0)
                ifadeler.Add(sb.ToString());
            return ifadeler;
        }

        public static Sonuc Calistir(SqliteConnection baglanti, string ifade, IDictionary<string, object> parametreler)
        {
            Sonuc sonuc = new Sonuc();
            using (SqliteCommand komut = new SqliteCommand(Cevir(ifade), baglanti))
            {
                if (parametreler != null)
                    foreach (var p in parametreler)
                        komut.Parameters.AddWithValue(p.Key, SqliteDegeri(p.Value));
                using (SqliteDataReader okuyucu = komut.ExecuteReader())
                {
                    if (okuyucu.FieldCount > 0)
                    {
                        string[] tipler = new string[okuyucu.FieldCount];
                        for (int i = 0; i < okuyucu.FieldCount; i++)
                            tipler[i] = okuyucu.GetDataTypeName(i);
                        while (okuyucu.Read())
                        {
                            object[] satir = new object[okuyucu.FieldCount];
                            for (int i = 0; i < satir.Length; i++)
                                satir[i] = okuyucu.IsDBNull(i) ? null : okuyucu.GetValue(i);
                            sonuc.Satirlar.Add(satir);
                        }
                        for (int i = 0; i < okuyucu.FieldCount; i++)
                            sonuc.Kolonlar.Add(KolonBul(okuyucu.GetName(i), tipler[i], sonuc.Satirlar, i));
                        foreach (object[] satir in sonuc.Satirlar)
                            for (int i = 0; i < satir.Length; i++)
                                satir[i] = Donustur(satir[i], sonuc.Kolonlar[i]);
                    }
                    sonuc.Etkilenen = Math.Max(okuyucu.RecordsAffected, 0);
                }
            }
            return sonuc;
        }

        private static object SqliteDegeri(object deger)
        {
            if (deger == null)
                return DBNull.Value;
            if (deger is DateTime)
                return ((DateTime)deger).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (deger is decimal)
                return (double)(decimal)deger;
            if (deger is bool)
                return (bool)deger ? 1 : 0;
            if (deger is Guid)
                return deger.ToString();
            return deger;
        }

        /// <summary>
        /// The column's type from its declared type; an expression has none, so its values decide.
        /// </summary>
        private static Kolon KolonBul(string ad, string beyan, List<object[]> satirlar, int i)
        {
            string t = (beyan ?? "").ToUpperInvariant();
            Kolon k = new Kolon { Ad = ad };
            if (t.Contains("CHAR") || t.Contains("TEXT") || t.Contains("CLOB")) k.Tip = KolonTipi.Metin;
            else if (t.Contains("TINYINT")) k.Tip = KolonTipi.Tamsayi8;
            else if (t.Contains("SMALLINT")) k.Tip = KolonTipi.Tamsayi16;
            else if (t.Contains("BIGINT")) k.Tip = KolonTipi.Tamsayi64;
            else if (t.Contains("INT")) k.Tip = KolonTipi.Tamsayi32;
            else if (t.Contains("BIT") || t.Contains("BOOL")) k.Tip = KolonTipi.Bit;
            else if (t.Contains("DEC") || t.Contains("NUMERIC") || t.Contains("MONEY"))
            {
                k.Tip = KolonTipi.Ondalik;
                Match m = olcek.Match(t);
                // DECIMAL or NUMERIC with no scale given, and MONEY, get scale 8 here; SQL Server
                // uses 0 and 4.
                k.Olcek = m.Success ? byte.Parse(m.Groups[1].Value) : (byte)8;
            }
            else if (t.Contains("FLOAT") || t.Contains("REAL") || t.Contains("DOUBLE")) k.Tip = KolonTipi.Kayan;
            else if (t.Contains("DATE") || t.Contains("TIME")) k.Tip = KolonTipi.Tarih;
            else
            {
                // An expression whose rows are all NULL, or one in a query with no rows, goes out
                // as text; SQL Server types an expression whatever the rows hold.
                k.Tip = KolonTipi.Metin;
                bool sayi = false, kesirli = false, buyuk = false;
                foreach (object[] satir in satirlar)
                {
                    object d = satir[i];
                    if (d == null) continue;
                    if (d is string || d is byte[]) return k;
                    sayi = true;
                    if (d is double || d is float || d is decimal) kesirli = true;
                    else if (Convert.ToInt64(d) > int.MaxValue || Convert.ToInt64(d) < int.MinValue) buyuk = true;
                }
                if (sayi)
                    k.Tip = kesirli ? KolonTipi.Kayan : buyuk ? KolonTipi.Tamsayi64 : KolonTipi.Tamsayi32;
            }
            return k;
        }

        private static object Donustur(object d, Kolon k)
        {
            if (d == null)
                return null;
            CultureInfo c = CultureInfo.InvariantCulture;
            switch (k.Tip)
            {
                case KolonTipi.Metin: return d is DateTime ? ((DateTime)d).ToString("yyyy-MM-dd HH:mm:ss.fff", c) : Convert.ToString(d, c);
                case KolonTipi.Tamsayi8: return Convert.ToByte(d, c);
                case KolonTipi.Tamsayi16: return Convert.ToInt16(d, c);
                case KolonTipi.Tamsayi32: return Convert.ToInt32(d, c);
                case KolonTipi.Tamsayi64: return Convert.ToInt64(d, c);
                case KolonTipi.Bit: return Convert.ToBoolean(d is string ? (object)((string)d == "1" || ((string)d).ToLowerInvariant() == "true") : d, c);
                case KolonTipi.Kayan: return Convert.ToDouble(d, c);
                case KolonTipi.Ondalik: return Convert.ToDecimal(d, c);
                default: return d is DateTime ? d : DateTime.Parse(Convert.ToString(d, c), c);
            }
        }
    }
}
