/*
 * Values are implicit, 0 to 4 in declaration order, so reordering members changes the numbers sent
 * to kayitOku.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetOpenX50
{
	[Guid("D812DBDB-109B-46FF-8318-2F68AE08FB63")]
	[TypeIdentifier("184b0a14-1416-44d7-978c-decc4fc09693", "NetOpenX50.TOkumaTipi")]
	public enum TOkumaTipi
	{
		otIlk,
		otSonraki,
		otOnceki,
		otSon,
		otAc
	}
}
