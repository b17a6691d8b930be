// Missing from the first commit: the MedOrgService web service of the mobile applications, written from its caller (SchemaServerStarter).
namespace DORVEZO.Server.Services.Mobile
{
    /// <summary>
    /// Веб-сервис MedOrg мобильных приложений. Nothing in the first commit says what it
    /// serves (the starter only registers it), so it has no operation.
    /// </summary>
    public class MedOrgService
    {
    }
}
