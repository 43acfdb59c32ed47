/*
 * Lists COM enum values with explicit numbers 0 to 8, matched to other assemblies by the
 * TypeIdentifier scope and name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetOpenX50
{
    [Guid("FC118E99-5D3B-4CAD-BC38-48D73209996D")]
    [TypeIdentifier("184b0a14-1416-44d7-978c-decc4fc09693", "NetOpenX50.TFaturaTipi")]
    public enum TFaturaTipi
    {
        ft_Bos = 0,
        ft_Kapali = 1,
        ft_Acik = 2,
        ft_Muhtelif = 3,
        ft_Iade = 4,
        ft_ZIade = 5,
        ft_Ihracat = 6,
        ft_YurtIci = 7,
        ft_YurtDisi = 8
    }
}
