// Stand-in for the framework's settings of the running server (GEst.Common.LocalConfiguration): read from the
// appSettings of the host's plain settings file; the server's local time and the current user; and the base
// settings (BaseConfiguration: the file storage folder).
using System.Configuration;
using VCLib.Entities;

namespace GEst.Common
{
	public static class LocalConfiguration
	{
		[ThreadStatic] static BASE_USERS currentUser;

		/// <summary>The user on whose behalf this thread works (the schema's users entity); none on the server's own threads.</summary>
		public static dynamic CurrentUser { get { return currentUser; } }

		/// <summary>
		/// Stand-in of the server's sign-in: what this thread runs until the returned section is disposed (a caller's
		/// processes, their handlers) runs on behalf of the user. No check is made.
		/// </summary>
		public static IDisposable SignIn(BASE_USERS user) { return new SignedIn(user); }

		sealed class SignedIn : IDisposable
		{
			readonly BASE_USERS before = currentUser;
			public SignedIn(BASE_USERS user) { currentUser = user; }
			public void Dispose() { currentUser = before; }
		}

		/// <summary>The portal's support login (setting StpUserID), to which the support dialogs are addressed.</summary>
		public static BaseObject StpUser
		{
			get
			{
				var id = ConfigurationManager.AppSettings["StpUserID"];
				return string.IsNullOrEmpty(id) ? null : BaseObject.GetInstance("DORVEZO.LOGIN_INFO", Guid.Parse(id));
			}
		}

		public static string SmsGateUrl { get { return ConfigurationManager.AppSettings["SmsGateUrl"]; } }
		public static string SmsClientID { get { return ConfigurationManager.AppSettings["SmsClientID"]; } }
		public static string SmsSenderTitle { get { return ConfigurationManager.AppSettings["SmsSenderTitle"]; } }
		public static bool SendSMSOnRecord { get { return ConfigurationManager.AppSettings["SendSMSOnRecord"] == "true"; } }

		public static DateTime GetDateTime(DateTimeKind kind)
		{
			return kind == DateTimeKind.Utc ? DateTime.UtcNow : DateTime.Now;
		}
	}
}

namespace GEst.Common
{
	/// <summary>The base settings of the server: where stored files are kept.</summary>
	public static class BaseConfiguration
	{
		public static string FileStorageFolder { get { return ConfigurationManager.AppSettings["FileStorageFolder"]; } }
	}
}
