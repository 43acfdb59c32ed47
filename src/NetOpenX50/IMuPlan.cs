/*
 * Declares the COM interface, derived from IData, for this record type, reusing DispIds 301, 304,
 * 401 and 402 from the same-named members of ICari.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetOpenX50
{
    [ComImport]
    [Guid("3FBB1D65-EBA9-4E43-A336-AC1C6FC423C9")]
    [TypeIdentifier]
    public interface IMuPlan : IData
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(301)]
        void kayitYeni();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(304)]
        bool kayitOku([In] TOkumaTipi OkumaTipi, [In] [MarshalAs(UnmanagedType.BStr)] string Kisit = "");

        /// <summary>
        /// The runtime wraps the returned COM interface pointer as a MuplanTemelBilgi object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(401)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MuplanTemelBilgi TemelBilgi();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(402)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MuplanEkBilgi EkBilgi();
    }
}
