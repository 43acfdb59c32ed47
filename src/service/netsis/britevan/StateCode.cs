/*
 * Status categories as numbers; AuthenticationError sits at 501, right beside ServerError.
 */
namespace service.netsis.britevan
{
    public enum StateCode
    {
        Informational = 100,
        Success = 200,
        Redirection = 300,
        ClientError = 400,
        ServerError = 500,
        AuthenticationError = 501
    };

}
