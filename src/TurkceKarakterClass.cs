/*
 * Two extension methods swap six characters in opposite directions, pairing the two fixed strings
 * by index. Null or empty input is returned unchanged.
 */
using System;

public static class TurkceKarakterClass
{
    public static string ltntotrk(this string str) 
    {
        if(!string.IsNullOrEmpty(str))
        {
            string turkce = "ĞŞİığş";
            string latin = "ÐÞÝýðþ";

            // Characters pair by position, so both strings must keep equal length and matching
            // order.
            for (int i = 0; i < latin.Length; i++)
            {
                str = str.Replace(latin[i], turkce[i]);
            }
        }
        return str;
    }

    public static string turktoltn(this string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            string turkce = "ĞŞİığş";
            string latin = "ÐÞÝýðþ";

            for (int i = 0; i < latin.Length; i++)
            {
                str = str.Replace(turkce[i], latin[i]);
            }
        }
        return str;
    }
}
