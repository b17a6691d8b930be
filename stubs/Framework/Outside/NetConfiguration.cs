// Stand-in for System.Net.Configuration (NetSectionGroup, MailSettingsSectionGroup, SmtpSection,
// SmtpNetworkElement: the <system.net><mailSettings><smtp> configuration of .NET Framework): not served by any
// registry (.NET has no such types). The SMTP settings are read from appSettings: SmtpHost (without it there is no
// network element, as with no <network> in the configuration), SmtpPort (default 25), SmtpUserName, SmtpPassword;
// first from the Configuration given to GetSectionGroup, then from ConfigurationManager.AppSettings.
using System.Configuration;

namespace System.Net.Configuration
{
	public sealed class NetSectionGroup
	{
		NetSectionGroup(MailSettingsSectionGroup mailSettings) { MailSettings = mailSettings; }

		public MailSettingsSectionGroup MailSettings { get; }

		public static NetSectionGroup GetSectionGroup(System.Configuration.Configuration config)
		{
			Func<string, string> setting = key =>
			{
				string value = config?.AppSettings?.Settings[key]?.Value;
				if (string.IsNullOrWhiteSpace(value)) value = ConfigurationManager.AppSettings[key];
				return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
			};

			SmtpNetworkElement network = null;
			string host = setting("SmtpHost");
			if (host != null)
			{
				string port = setting("SmtpPort");
				network = new SmtpNetworkElement
				{
					Host = host,
					Port = port != null ? int.Parse(port, Globalization.CultureInfo.InvariantCulture) : 25,
					UserName = setting("SmtpUserName"),
					Password = setting("SmtpPassword")
				};
			}
			return new NetSectionGroup(new MailSettingsSectionGroup(new SmtpSection(network)));
		}
	}

	public sealed class MailSettingsSectionGroup
	{
		internal MailSettingsSectionGroup(SmtpSection smtp) { Smtp = smtp; }

		public SmtpSection Smtp { get; }
	}

	public sealed class SmtpSection
	{
		internal SmtpSection(SmtpNetworkElement network) { Network = network; }

		/// <summary>Null when no SMTP host is configured.</summary>
		public SmtpNetworkElement Network { get; }
	}

	public sealed class SmtpNetworkElement
	{
		public string Host { get; set; }
		public int Port { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
	}
}
