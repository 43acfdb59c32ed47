/*
 * Lists COM enum values, matched across assemblies by the TypeIdentifier scope and name. Each
 * carries an explicit number from 0 to 18 without gaps, and those numbers are what crosses the COM
 * boundary.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetOpenX50
{
    [Guid("2AD34B59-1D15-4CF6-B71C-98519E58B6F5")]
    [TypeIdentifier("184b0a14-1416-44d7-978c-decc4fc09693", "NetOpenX50.TFaturaTip")]
    public enum TFaturaTip
    {
        ftSFat = 0,
        ftAFat = 1,
        ftSIrs = 2,
        ftAIrs = 3,
        ftDepo = 4,
        ftLokalDepo = 5,
        ftASip = 6,
        ftSSip = 7,
        ftAmbarG = 8,
        ftAmbarC = 9,
        ftSSIrs = 10,
        ftSAIrs = 11,
        ftAlTalep = 12,
        ftAlTeklif = 13,
        ftSatTalep = 14,
        ftSatTeklif = 15,
        ftSPSIrs = 16,
        ftSPAIrs = 17,
        ftSProforma = 18
    }
}
