/*
 * Declares a COM interface, derived from IData, whose InternalCall members the runtime forwards to
 * the COM object by their DispId. [ComImport] with a bare [TypeIdentifier] makes it match, by
 * Guid, the same embedded interop type in other assemblies.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetOpenX50
{
    [ComImport]
    [Guid("8E6281F5-3312-4770-80EA-7F149A328389")]
    [TypeIdentifier]
    public interface ICari : IData
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(301)]
        void kayitYeni();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(302)]
        void kayitDuzelt();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(304)]
        bool kayitOku([In] TOkumaTipi OkumaTipi, [In] [MarshalAs(UnmanagedType.BStr)] string Kisit = "");

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(401)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CariTemelBilgi TemelBilgi();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(402)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CariEkBilgi EkBilgi();
    }

}
