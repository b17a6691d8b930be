// Missing from the first commit: the DiagnosticsService web service of the mobile applications, written from its caller (SchemaServerStarter).
namespace DORVEZO.Server.Services.Mobile
{
    /// <summary>
    /// Веб-сервис Diagnostics мобильных приложений. Nothing in the first commit says what it
    /// serves (the starter only registers it), so it has no operation.
    /// </summary>
    public class DiagnosticsService
    {
    }
}
