/*
 * Extension methods that swap six Latin-1 characters with Turkish letters and back, each character
 * replaced by the one at the same position in the other string; null or empty input is returned
 * unchanged.
 */
namespace service.netsis.britevan
{
    public static class TurkceKarakterClass
    {
        public static string ltntotrk(this string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                string eskiKarakter = "ÐÞÝýðþ";
                string yeniKarakter = "ĞŞİığş";
                for (int i = 0; i < eskiKarakter.Length; i++)
                {
                    str = str.Replace(eskiKarakter[i], yeniKarakter[i]);
                }
            }
            return str;
        }

        /// <summary>
        /// The reverse of ltntotrk: each Turkish letter becomes the matching Latin-1 character.
        /// </summary>
        public static string turktoltn(this string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                string eskiKarakter = "ÐÞÝýðþ";
                string yeniKarakter = "ĞŞİığş";
                for (int i = 0; i < eskiKarakter.Length; i++)
                {
                    str = str.Replace(yeniKarakter[i], eskiKarakter[i]);
                }
            }
            return str;
        }
    }
}
