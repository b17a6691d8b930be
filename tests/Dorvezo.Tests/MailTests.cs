using System.Configuration;
using System.IO;
using System.Text;
using SmtpSink;
using Path = System.IO.Path;

namespace Dorvezo.Tests;

/// <summary>The mails the program sends, as the portal's mail server (the sink on 127.0.0.1) takes them.</summary>
public class MailTests
{
	[Fact]
	public void ANewDialogMessageIsMailedToTheRecipientsActivatedAddress()
	{
		ServerStart.Host.ToString();
		var author = NewLogin("Петров", null);
		var to = NewLogin("Сидоров", Guid.NewGuid().ToString("N") + "@mail.test");
		var site = new SITE();
		site.DomainName.Value = "portal.test";
		var dialog = new USER_DIALOG { FromLogin = author, ToLogin = to, Site = site };
		dialog.Save();
		var message = new USER_MESSAGE { UserDialog = dialog, Author = author, Site = site };
		message.MessageText.Value = "Добрый день";

		using (var sink = new MailSink(int.Parse(ConfigurationManager.AppSettings["SmtpPort"]), Path.Combine(Path.GetTempPath(), "dorvezo-mail-" + Guid.NewGuid().ToString("N"))))
		{
			message.Save();

			Assert.True(message.MailSent.Value);
			string mail = Assert.Single(sink.Mails.Select(f => File.ReadAllText(f, Encoding.Latin1)), m => m.Contains(to.Email.Value));
			Assert.Contains("Здравствуйте, Сидоров Иван! Вам пришло сообщение от пользователя 'Петров Иван'.", Body(mail));
		}
	}

	static LOGIN_INFO NewLogin(string lastName, string email)
	{
		var login = new LOGIN_INFO();
		login.LastName.Value = lastName;
		login.FirstName.Value = "Иван";
		login.Email.Value = email;
		login.IsEmailActivated.Value = email != null;
		login.Save();
		return login;
	}

	/// <summary>The text of a mail as the sink keeps it: the part after the headers, decoded from base64 when sent so.</summary>
	internal static string Body(string mail)
	{
		int split = mail.IndexOf("\r\n\r\n");
		string body = mail.Substring(split + 4);
		return mail.Substring(0, split).Contains("Content-Transfer-Encoding: base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(body)) : body;
	}
}
