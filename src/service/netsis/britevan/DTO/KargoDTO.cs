/*
 * Holds an integer MinValue to MaxValue range with a decimal Price.
 */
namespace service.netsis.britevan.DTO
{
    public class KargoDTO
    {
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public decimal Price { get; set; }
    }
}
