/*
 * Holds one call's outcome: success flag, StateCode, message and payload.
 */
namespace service.netsis.britevan
{
    public class NetsisResult
    {
        public bool State { get; set; }
        public string Description { get; set; }
        public StateCode Code { get; set; }
        public object Data { get; set; }
    }
}
