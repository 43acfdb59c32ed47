/*
 * Holds a report code with its description, keyed by a firm's Guid.
 */
using System;

namespace service.netsis.britevan.api.item.dto
{
    public class ProductRaporKodDTO
    {
        public Guid FirmaGuid { get; set; }
        public String RaporKodu { get; set; }
        public String RaporAciklama { get; set; } 
    }
}
