// Missing from the first commit: the D16ApiService web service, written from its caller (SchemaServerStarter).
namespace DORVEZO.Server.Services.D16Api
{
    /// <summary>
    /// Веб-сервис D16 API. Nothing in the first commit says what it serves (the starter only
    /// registers it), so it has no operation.
    /// </summary>
    public class D16ApiService
    {
    }
}
