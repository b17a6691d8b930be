// Missing from the first commit: the CyrizoWebPortalService web service, written from its caller (SchemaServerStarter).
namespace DORVEZO.Server.Services
{
    /// <summary>
    /// Веб-сервис портала Cyrizo. Nothing in the first commit says what it serves (the starter
    /// only registers it), so it has no operation.
    /// </summary>
    public class CyrizoWebPortalService
    {
    }
}
