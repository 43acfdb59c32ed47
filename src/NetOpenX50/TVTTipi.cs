/*
 * Lists COM enum values with explicit numbers 0 to 3, matched across assemblies by the
 * TypeIdentifier scope and name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetOpenX50
{
    [Guid("FAFD95A7-4246-4D15-B94B-28CB22D89895")]
    [TypeIdentifier("184b0a14-1416-44d7-978c-decc4fc09693", "NetOpenX50.TVTTipi")]
    public enum TVTTipi
    {
        vtMSSQL = 0,
        vtReserved = 1,
        vtOracle = 2,
        vtAS400 = 3
    }
}
