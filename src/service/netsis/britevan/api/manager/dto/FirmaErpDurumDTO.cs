/*
 * Holds one record of four non-nullable values: long and Guid ids, a name string and a DateTime.
 */
using System;

namespace service.netsis.britevan.api.manager.dto
{
    public class FirmaErpDurumDTO
    {
        public long id { get; set; }
        public Guid firmaGuid { get; set; }
        public string erpName { get; set; }
        public DateTime sonBaglantiZaman { get; set; }
    }
}
