// Stand-in for the ERP's NetOpenX50 library (the real one is a Windows COM library that cannot
// run here). Only the members the service calls are present; records live in the company
// database reached through the "SqlConn" connection string.
namespace NetOpenX50
{
    /// <summary>
    /// Common base of the record interfaces (IStok, ICari, IMuPlan).
    /// </summary>
    public interface IData
    {
    }
}
