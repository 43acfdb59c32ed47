/*
 * Declares a COM interface, derived from IData, whose calls go to the COM object by DispId. The
 * numbers 302, 304, 401 and 402 match ICari's for the same member names.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetOpenX50
{
    [ComImport]
    [TypeIdentifier]
    [Guid("A39766CF-3234-4196-ACA3-5EEB4CC2862F")]
    public interface IStok : IData
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(302)]
        void kayitDuzelt();

        /// <summary>
        /// Returns the COM call's bool; Kisit defaults to an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(304)]
        bool kayitOku([In] TOkumaTipi OkumaTipi, [In] [MarshalAs(UnmanagedType.BStr)] string Kisit = "");

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(401)]
        [return: MarshalAs(UnmanagedType.Interface)]
        StokTemelBilgi TemelBilgi();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(402)]
        [return: MarshalAs(UnmanagedType.Interface)]
        StokEkBilgi EkBilgi();
    }
}
