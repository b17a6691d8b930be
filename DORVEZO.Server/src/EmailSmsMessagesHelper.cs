/*
 * Builds the plain-text emails, SMS texts and in-site notifications that the server sends to
 * users: account codes, support dialogs, appointments, complaints, answers and visit feedback.
 * Each message goes out through one of three channels. SendMail sends email using SMTP settings
 * read from the executable's configuration. SendSms filters and normalises the number, then queues
 * the text on SendingSmsHolder.CurrentHolder. CreateUserNotification stores a child record under
 * the LOGIN_INFO. Most builders first call GetReadableTitleName, and the email builders
 * GetFromMailAddress, so wording and sender follow either the fixed mobile-app form or the site
 * group matched by host. All members are static and keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Text;
using GEst.Common;
using System.Configuration;
using System.Globalization;
using System.Net;
using System.Net.Configuration;
using System.Security.Cryptography;
using DORVEZO.Server.Services;
using RaldaVia.Entities;
using System.Runtime.CompilerServices;
using DORVEZO.Entities;
using System.Text.RegularExpressions;

namespace DORVEZO.Server
{
    public class EmailSmsMessagesHelper
    {
        /// <summary>
        /// Host names that mark a request as coming from a mobile app. GetFromMailAddress and
        /// GetReadableTitleName compare uri.Host with both, ignoring case. On a match they skip the
        /// site-group lookup and use the fixed system wording.
        /// </summary>
        private const string _androidName = "Android";
        private const string _iosName = "iOSApp";


        /// <summary>
        /// Queues one SMS and reports whether it was accepted. A null or empty number, or one
        /// shorter than 10 or longer than 12 characters, returns false before anything is queued.
        /// Other numbers are normalised by GetFormattedTelephoneNumber. The result is whatever
        /// PushNewSms returns, so true means handed to the queue, not delivered. messageType is
        /// passed through unchanged.
        /// </summary>
        internal static bool SendSms(string smsText, string telephone, LOGIN_INFO loginInfo, int messageType)
        {
            string phone = telephone;
            // Only the length is checked here, not whether the characters are digits. The 10 to 12
            // range covers ten bare digits, eleven digits with a leading trunk digit, and a plus
            // followed by eleven digits.
            if (string.IsNullOrEmpty(phone) || phone.Length < 10 || phone.Length > 12)
            {
                return false;
            }

            phone = GetFormattedTelephoneNumber(phone);

            return SendingSmsHolder.CurrentHolder.PushNewSms(smsText, phone, loginInfo, messageType);
        }
        /// <summary>
        /// Normalises a number to an international form that starts with 7 and has no plus. A
        /// leading '+' is dropped first, so "+7" and ten digits becomes 7 and those ten digits. Ten
        /// bare digits get "7" prefixed. An eleven-digit number beginning with 8 has the 8 replaced
        /// by 7. A number already starting with 7 is returned unchanged. The string must be
        /// non-empty, because telephone[0] is read before any length check; SendSms guarantees
        /// this.
        /// </summary>
        public static string GetFormattedTelephoneNumber(string telephone)
        {
            if(telephone[0] == '+')
            {
                telephone = telephone.Substring(1);
            }
            // The length is tested after the plus is removed. So a plus followed by ten digits,
            // eleven characters in all, also lands here and gets a 7 in front.
            if (telephone.Length == 10)
            {
                telephone = telephone.Insert(0, "7");
            }
            else if (telephone[0] != '7')
            {
                telephone = "7" + telephone.Substring(1);
            }
            return telephone;
        }

        /// <summary>
        /// Sends synchronously and turns any exception into a false result, so callers only ever
        /// see success or failure. A new SmtpClient is created on each call. If the configuration
        /// has an smtp network element, its host and port are applied, and credentials are set only
        /// when a user name is present. Without that element, the SmtpClient keeps the defaults it
        /// resolves on its own.
        /// </summary>
        internal static bool SendMail(MailMessage mail, bool writeErrorToLog = true)
        {
            try
            {
                SmtpClient sc = new SmtpClient();
                // The configuration is opened on every send; nothing is cached between calls.
                System.Configuration.Configuration cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // The null-conditional chain lets a missing section group or mailSettings element
                // fall through to the null check below instead of throwing.
                SmtpSection smtpSection = NetSectionGroup.GetSectionGroup(cfg)?.MailSettings?.Smtp;
                if (smtpSection != null && smtpSection.Network != null)
                {
                    sc.Host = smtpSection.Network.Host;
                    sc.Port = smtpSection.Network.Port;
                    if (smtpSection.Network.UserName != null)
                    {
                        sc.Credentials = new NetworkCredential(smtpSection.Network.UserName, smtpSection.Network.Password);
                    }
                }

                // SmtpClient.Send blocks until the server accepts or rejects the message. Any
                // failure lands in the catch below.
                sc.Send(mail);
            }
            catch (Exception ex)
            {
                // Logging is optional because SendRecordInfoMail passes false and treats a failed
                // send as a quiet false. The log line holds the error message, the sender, all
                // recipients joined with ';', and the subject.
                if(writeErrorToLog)
                {
                    List<string> mailTo = mail.To.Select(m => m.Address).ToList();
                    TraceWrapper.WriteLine(string.Format("{0} MailFrom:\"{1}\" MailTo:\"{2}\" Theme:\"{3}\"", ex.Message, mail.From.Address, string.Join(";", mailTo), mail.Subject));
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Chooses the sender for outgoing mail; the address is always "noreply@" plus a domain.
        /// Mobile-app hosts get the default domain and the fixed system display name. Other hosts
        /// look up their SITE_GROUP by host name. When one is found, its DomainName and Title
        /// replace the default domain and display name set at the top; otherwise the defaults stay.
        /// </summary>
        internal static MailAddress GetFromMailAddress(Uri uri)
        {
            string from = "portal.example";

            if (string.Compare(uri.Host, _androidName, true) == 0 || string.Compare(uri.Host, _iosName, true) == 0)
            {
                return new MailAddress("noreply@" + from, "Система ЗдравСеть");
            }

            string name = "Медпортал";

            SITE_GROUP sg = SiteHolder.CurrentHolder.GetSiteGroupByHostName(uri.Host);
            if(sg != null)
            {
                from = sg.DomainName.Value;
                name = sg.Title.Value;
            }
            IdnMapping myMap = new IdnMapping();

            string converted = myMap.GetUnicode(uri.Host);
            if (converted != uri.Host)
            {
                uri = new Uri("https://" + converted);
            }
            return new MailAddress("noreply@" + from, name);
        }

        /// <summary>
        /// Returns the human-readable name used inside message texts, and sets isMobile when the
        /// host is one of the two app names. App hosts get the fixed system title. Other hosts use
        /// the matching SITE_GROUP title. With no match, the host itself is returned, passed
        /// through IdnMapping.GetUnicode so an internationalised domain reads in its native script.
        /// Callers use isMobile to choose between the system phrasing and "portal &lt;name&gt;"
        /// phrasing around this value.
        /// </summary>
        public static string GetReadableTitleName(Uri uri, out bool isMobile)
        {
            if (string.Compare(uri.Host, _androidName, true) == 0 || string.Compare(uri.Host, _iosName, true) == 0)
            {
                isMobile = true;
                return "Система ЗдравСеть";
            }

            isMobile = false;
            string name = string.Empty;

            SITE_GROUP sg = SiteHolder.CurrentHolder.GetSiteGroupByHostName(uri.Host);
            if (sg != null)
            {
                name = sg.Title.Value;
            }
            else
            {
                IdnMapping myMap = new IdnMapping();
                name = myMap.GetUnicode(uri.Host);
            }
            return name;
        }

        /// <summary>
        /// Every code SMS follows one pattern: the action, then either the system phrase or "on the
        /// portal &lt;name&gt;", then the code. The number comes from loginInfo.TelNumber, so
        /// loginInfo must be non-null. SendSms returns false if the number's length is out of
        /// range.
        /// </summary>
        internal static bool SendRegistrationActivationSMSMessage(Uri uri, string code, LOGIN_INFO loginInfo, int messageType) 
        {
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);
            string text = string.Format("Код активации регистрации {0}: {1}.",
                            isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name), code);
            return SendSms(text, loginInfo.TelNumber.Value, loginInfo, messageType);
           
        }
        internal static bool SendRegistrationActivationMailMessage(Uri uri, string email, string code) 
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Подтверждение регистрации";
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            // Here {0} is the location phrase and {1} the code. The next AppendFormat numbers its
            // placeholders on its own, so {1} there is the base URI.
            sb.AppendFormat("Здравствуйте!\r\n\r\nБлагодарим Вас за регистрацию {0}.\r\n\r\nВаш код подтверждения на портале:\r\n{1}\r\n",
                    isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name), code);
            // The 12-hour validity is text only; nothing in this method enforces it.
            sb.Append("\r\nДанный код действителен в течение 12 часов.");
            sb.AppendFormat("\r\n\r\nЕсли Вы считаете, что данное сообщение послано вам ошибочно, просто проигнорируйте его.\r\n\r\nНе следует отвечать на это сообщение, т.к. оно было сформировано автоматически и отправлено с несуществующего адреса электронной почты.\r\n\r\nЕсли у Вас возникают трудности с доступом или если Вы хотите сообщить о других проблемах, напишите в службу поддержки портала по адресу: {1}support/.\r\n\r\n--\r\nС уважением, \r\nслужба поддержки {0}.",
                isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name), uri.AbsoluteUri);

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        /// <summary>
        /// Works like the registration SMS, but sends to the telnumber argument rather than the
        /// number stored on loginInfo. loginInfo is only passed on to SendSms.
        /// </summary>
        internal static bool SendTelephoneActivationSMSMessage(Uri uri, string code, LOGIN_INFO loginInfo, int messageType, string telnumber)
        {
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);
            string text = string.Format("Код активации телефона {0}: {1}.",
                            isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name), code);
            return SendSms(text, telnumber, loginInfo, messageType);
        }
        /// <summary>
        /// Same layout as the registration email, without a validity note. In the second format
        /// string, {0} is the signature phrase, {1} the code and {2} the base URI.
        /// </summary>
        internal static bool SendEmailActivationMailMessage(Uri uri, string email, string code)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Код активации электронной почты";
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("Здравствуйте!\r\n\r\nВы запросили активацию электронной почты {0}.\r\n",
                    isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name));
            sb.AppendFormat("\r\nВаш код для подтверждения:\r\n\r\n{1}\r\n\r\nЕсли Вы считаете, что данное сообщение послано вам ошибочно, просто проигнорируйте его.\r\n\r\nНе следует отвечать на это сообщение, т.к. оно было сформировано автоматически и отправлено с несуществующего адреса электронной почты.\r\n\r\nЕсли у Вас возникают трудности с доступом или если Вы хотите сообщить о других проблемах, напишите в службу поддержки портала по адресу: {2}support/.\r\n\r\n--\r\nС уважением, \r\nслужба поддержки {0}.",
                isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name), code, uri.AbsoluteUri);

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        /// <summary>
        /// Sends to the number stored on loginInfo; the text ends straight after the code.
        /// </summary>
        internal static bool SendRestorePasswordSMSMessage(Uri uri, string code, LOGIN_INFO loginInfo, int messageType)
        {
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);
            string text = string.Format("Ваш код восстановление пароля {0}: {1}",
                            isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name), code);
            return SendSms(text, loginInfo.TelNumber.Value, loginInfo, messageType);
        }

        /// <summary>
        /// Password-restore code by email. The placeholders match SendEmailActivationMailMessage:
        /// {1} is the code and {2} the base URI for the support link.
        /// </summary>
        internal static bool SendRestorePasswordMailMessage(Uri uri, string email, string code) 
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Код восстановления пароля";
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);            
            sb.AppendFormat("Здравствуйте!\r\n\r\nВы запросили восстановление пароля {0}.\r\n",
                    isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name));
            sb.AppendFormat( "\r\nВаш код для подтверждения:\r\n\r\n{1}\r\n\r\nЕсли Вы считаете, что данное сообщение послано вам ошибочно, просто проигнорируйте его.\r\n\r\nНе следует отвечать на это сообщение, т.к. оно было сформировано автоматически и отправлено с несуществующего адреса электронной почты.\r\n\r\nЕсли у Вас возникают трудности с доступом или если Вы хотите сообщить о других проблемах, напишите в службу поддержки портала по адресу: {2}support/.\r\n\r\n--\r\nС уважением, \r\nслужба поддержки {0}.",
                    isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name), code, uri.AbsoluteUri);

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        /// <summary>
        /// Sends a link instead of a code. The ticket comes from Helper.Encrypt over the date, the
        /// Guid and the email. It is inserted without URL encoding as the ticket query value of
        /// uri.AbsoluteUri + "account/ConfirmEmailTicket/".
        /// </summary>
        internal static bool SendEmailTicketActivationMailMessage(Uri uri, DateTime d, Guid g, string email)
        {
            string ticket = Helper.Encrypt(97, d, g, email);
            MailMessage mail = new MailMessage();
            mail.Subject = "Активация e-mail";
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);
          
            StringBuilder sb = new StringBuilder(1024);
            
            sb.AppendFormat("Здравствуйте!\r\n\r\nБлагодарим Вас за регистрацию {0}.\r\n",
                isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name));
            sb.AppendFormat("\r\nДля активации Вашего e-mail пройдите по ссылке: {0}account/ConfirmEmailTicket/?ticket={1}",
                uri.AbsoluteUri, ticket);
            // The 24-hour validity is message text only; this method does not enforce it.
            sb.Append("\r\nДанная ссылка действительна в течение 24 часов.");
            sb.AppendFormat("\r\n\r\nЕсли указанная выше ссылка не открывается, скопируйте её в адресную строку браузера и нажмите \"Enter\".\r\n\r\nЕсли Вы считаете, что данное сообщение послано вам ошибочно, просто проигнорируйте его.\r\n\r\nНе следует отвечать на это сообщение, т.к. оно было сформировано автоматически и отправлено с несуществующего адреса электронной почты.\r\n\r\nЕсли у Вас возникают трудности с доступом или если Вы хотите сообщить о других проблемах, напишите в службу поддержки портала по адресу: {1}support/.\r\n\r\n--\r\nС уважением, \r\nслужба поддержки {0}.",
                isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name), uri.AbsoluteUri);

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        /// <summary>
        /// Public, unlike the other SMS builders. The number comes from loginInfo.TelNumber.
        /// </summary>
        public static bool SendPasswordChangeSMSMessage(Uri uri, string code, LOGIN_INFO loginInfo, int messageType)
        {
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);
            string text = string.Format("Код подтверждения смены пароля {0}: {1}.",
                isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name), code);
            return SendSms(text, loginInfo.TelNumber.Value, loginInfo, messageType);
        }

        /// <summary>
        /// The ticket argument is shown to the user as a confirmation code, stated as valid for 12
        /// hours. As elsewhere, only the text states this validity.
        /// </summary>
        internal static bool SendPasswordChangeMailMessage(Uri uri, string email, string ticket)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Запрос на смену пароля";
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);
           
            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("Здравствуйте!\r\n\r\nВы воспользовались формой изменения пароля {0}.\r\n",
                isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name)
            );
            sb.AppendFormat(
                "\r\nВаш код подтверждения: {1}.\r\n\r\nКод действителен в течение 12 часов.\r\n\r\nЕсли Вы считаете, что данное сообщение послано вам ошибочно, просто проигнорируйте его.\r\n\r\nНе следует отвечать на это сообщение, т.к. оно было сформировано автоматически и отправлено с несуществующего адреса электронной почты.\r\n\r\nЕсли у Вас возникают трудности с доступом или если Вы хотите сообщить о других проблемах, напишите в службу поддержки портала по адресу: {2}support/.\r\n\r\n--\r\nС уважением, \r\nслужба поддержки {0}.",
                isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name), ticket, uri.AbsoluteUri);

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        /// <summary>
        /// Unlike the other code emails, the greeting sentence uses the same "of the system / of
        /// the portal" phrase as the signature.
        /// </summary>
        internal static bool SendChangeEmailMailMessage(Uri uri, string email, string ticketCode)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Код для изменения электронной почты";
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);
            
            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("Здравствуйте!\r\n\r\nВы запросили изменение электронной почты {0}.\r\n",
                isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name));
            sb.AppendFormat(
                "\r\nВаш код для подтверждения:\r\n\r\n{1}\r\n\r\nЕсли Вы считаете, что данное сообщение послано вам ошибочно, просто проигнорируйте его.\r\n\r\nНе следует отвечать на это сообщение, т.к. оно было сформировано автоматически и отправлено с несуществующего адреса электронной почты.\r\n\r\nЕсли у Вас возникают трудности с доступом или если Вы хотите сообщить о других проблемах, напишите в службу поддержки портала по адресу: {2}support/.\r\n\r\n--\r\nС уважением, \r\nслужба поддержки {0}.",
                isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name), ticketCode, uri.AbsoluteUri);

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }
        
        /// <summary>
        /// Sends the caller's body text as it is, under the given subject, which defaults to an
        /// appointment reminder. There is no title lookup. IsBodyHtml is left at MailMessage's
        /// default of false, so the body goes as plain text.
        /// </summary>
        internal static bool EmailingAboutPost(Uri uri, string email, string constant, string subject = "Напоминание о предстоящем визите в поликлинику")
        {
            MailMessage mail = new MailMessage();
            mail.Subject = subject;
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;
            mail.To.Add(new MailAddress(email));
            mail.Body = constant;
            return SendMail(mail);
        }
        /// <summary>
        /// Notifications are stored as HTML fragments, unlike the plain-text emails. The portal
        /// root and the cabinet messages link are each wrapped in anchors. Returns
        /// CreateUserNotification's success flag.
        /// </summary>
        internal static bool SendSupportAppealUserNotification(Uri uri, LOGIN_INFO loginInfo)
        {
            string notificationUrl = string.Format("{0}cabinet#messages", uri.AbsoluteUri);
            string notificationText = string.Format("Ваше обращение в службу поддержки портала <a href='{0}'>{0}</a> зарегистрировано. Вся переписка доступна по ссылке <a href='{1}'>{1}</a>.", uri.AbsoluteUri, notificationUrl);
            return CreateUserNotification(loginInfo, notificationText);
        }

        /// <summary>
        /// Sends the ready documents as attachments, one per REMOTE_SERVER_REQUEST_FILE. Each
        /// attachment wraps the file's byte content in a MemoryStream and takes the file's Name. An
        /// empty list still sends the mail, just with no attachments.
        /// </summary>
        internal static bool SendLpuRequestFilesMainMessage(Uri uri, string email, List<REMOTE_SERVER_REQUEST_FILE> files)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Заказанные справки";
            mail.From = GetFromMailAddress(uri);
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("Уважаемый пользователь! Заказанные Вами справки {0} готовы. Вы можете скачать их в прикреплениях к письму.",
                    isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name));

            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            // Makes sure the signed-document sentence is appended only once, however many files
            // carry signatures. The sentence lands before the closing, which is appended after the
            // loop.
            bool IsSigned = false;
            foreach (REMOTE_SERVER_REQUEST_FILE file in files)
            {
                mail.Attachments.Add(new Attachment(new System.IO.MemoryStream((byte[])file.Content.Value), file.Name.Value));
                if (file.CardNoteSignatures.Count > 0 && !IsSigned)
                {
                    sb.AppendFormat(" Справка подписана. Скачать подписанную справку возможно на портале в личном кабинете в разделе Справка.");
                    IsSigned = true;
                }
            }           

            sb.AppendFormat("\r\n        ---\r\n        С уважением, {0}.",
                    isMobile ? "система ЗдравСеть" : string.Format("портал {0}", name));
            mail.Body = sb.ToString();
            return SendMail(mail);
        }

        /// <summary>
        /// Confirms a registered support appeal. The dialog id in the links is the ticket with "0"
        /// prefixed for unregistered users and "1" for registered ones. For example, ticket "15"
        /// gives "support/dialogs/015" or "support/dialogs/115". When scheme is given, an app link
        /// "&lt;scheme&gt;:///support/dialogs/&lt;id&gt;" is added with the same id. Registered
        /// users also get the cabinet messages link, which works after sign-in.
        /// </summary>
        internal static bool SendSupportAppealMailMessage(Uri uri, string email, string ticket, bool registeredUser, string senderName, string scheme = null)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Служба поддержки";
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;

            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("Здравствуйте, {1}! Ваше обращение в службу поддержки {0} зарегистрировано.\r\n", isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name), senderName);
            
            if (!registeredUser)
            {
                sb.AppendFormat("Вся переписка доступна по ссылке {0}support/dialogs/{1}.\r\n", uri.AbsoluteUri, "0" + ticket);
                if (!string.IsNullOrEmpty(scheme))
                {
                    sb.AppendFormat("\r\nЧтобы открыть переписку в мобильном приложении, перейдите по ссылке {0}:///support/dialogs/{1}.\r\n", scheme, "0" + ticket);
                }
            }
            else
            {
                sb.AppendFormat("Вся переписка доступна по ссылке {0}support/dialogs/{1}. или {0}cabinet#messages после авторизации.\r\n", uri.AbsoluteUri, "1" + ticket);
                if (!string.IsNullOrEmpty(scheme))
                {
                    sb.AppendFormat("\r\nЧтобы открыть переписку в мобильном приложении, перейдите по ссылке {0}:///support/dialogs/{1}.\r\n", scheme, "1" + ticket);
                }
            }

            sb.AppendFormat("\r\n--\r\nС уважением, \r\nслужба поддержки {0}.", isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name));
            
            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        /// <summary>
        /// Notification form of SendSupportInfoMail, with anchors to the portal root and the
        /// cabinet messages section.
        /// </summary>
        internal static bool SendSupportInfoUserNotification(Uri uri, LOGIN_INFO loginInfo)
        {
            string notificationUrl = string.Format("{0}cabinet#messages", uri.AbsoluteUri);
            string notificationText = string.Format("Вам пришло сообщение от службы поддержки портала <a href='{0}'>{0}</a>. Переписка доступна по адресу <a href='{1}'>{1}</a>", uri.AbsoluteUri, notificationUrl);
            return CreateUserNotification(loginInfo, notificationText);
        }

        /// <summary>
        /// Uses the same dialog-id rule as SendSupportAppealMailMessage, with "0" or "1" prefixed
        /// to the ticket. Here the greeting names the recipient, and the app link sits on its own
        /// line.
        /// </summary>
        internal static bool SendSupportInfoMail(Uri uri, string email, string ticket, string reciverName, bool registeredUser, string scheme = null)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Служба поддержки";
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;

            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("Здравствуйте, {0}! Вам пришло сообщение от службы поддержки {1}.\r\n", reciverName, isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name));
           
            if (!registeredUser)
            {
                sb.AppendFormat("Вся переписка доступна по ссылке {0}support/dialogs/{1}.\r\n", uri.AbsoluteUri, "0" + ticket);
                if (!string.IsNullOrEmpty(scheme))
                {
                    sb.AppendFormat("\r\nЧтобы открыть переписку в мобильном приложении, перейдите по ссылке\r\n{0}:///support/dialogs/{1}\r\n\r\n", scheme, "0" + ticket);
                }
            }
            else
            {
                sb.AppendFormat("Вся переписка доступна по ссылке {0}support/dialogs/{1} или {0}cabinet#messages после авторизации.\r\n", uri.AbsoluteUri, "1" + ticket);
                if (!string.IsNullOrEmpty(scheme))
                {
                    sb.AppendFormat("\r\nЧтобы открыть переписку в мобильном приложении, перейдите по ссылке\r\n{0}:///support/dialogs/{1}\r\n\r\n", scheme, "1" + ticket);
                }
            }
            sb.AppendFormat("\r\n--\r\nС уважением, \r\nслужба поддержки {0}.", isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name));

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        /// <summary>
        /// senderName is HTML-encoded because the notification text is stored as HTML. Without
        /// encoding, markup in a user's name would be rendered inside the notification.
        /// </summary>
        internal static bool CreateMessageDeliveryUserNotification(Uri uri, string senderName, LOGIN_INFO loginInfo)
        {
            string notificationUrl = string.Format("{0}cabinet#messages", uri.AbsoluteUri);
            string notificationText = string.Format("Вам пришло сообщение от пользователя '{0}'. Чтобы просмотреть это сообщение и ответить, перейдите по ссылке <a href='{1}'>{1}</a>.", WebUtility.HtmlEncode(senderName), notificationUrl);
            return CreateUserNotification(loginInfo, notificationText);
        }

        /// <summary>
        /// Placeholder {4} is Environment.NewLine and supplies every line break. {0} is the
        /// location phrase, {1} the cabinet/manage link, {2} the base URI for the support link, and
        /// {3} the signature phrase.
        /// </summary>
        internal static bool SendTelephoneActivationNotifyMailMessage(Uri uri, string email)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Активируйте Ваш телефон";
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);
            string cabinetUrl = string.Format("{0}cabinet/manage", uri.AbsoluteUri);
            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat(@"Здравствуйте!{4}Ваш телефон {0} не активирован. Для активации перейдите по ссылке {1} и нажмите кнопку 'Активировать' рядом с номером телефона.{4}Если Вы считаете, что данное сообщение послано вам ошибочно, просто проигнорируйте его.{4}Не следует отвечать на это сообщение, т.к. оно было сформировано автоматически и отправлено с несуществующего адреса электронной почты.{4}Если у Вас возникают трудности с доступом или если Вы хотите сообщить о других проблемах, напишите в службу поддержки портала по адресу: {2}support/.{4}{4}--{4}С уважением, {4}служба поддержки {3}.",
                    isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name),
                    cabinetUrl,
                    uri.AbsoluteUri,
                    isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name),
                    Environment.NewLine
                );

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        /// <summary>
        /// string.Format with no arguments returns the text unchanged. Any braces added to it would
        /// need doubling.
        /// </summary>
        internal static bool CreateTelephoneActivationNotifyUserNotification(LOGIN_INFO loginInfo)
        {
            string notificationText = string.Format("Ваш телефон не активирован! Для активации зайдите в личный кабинет и нажмите кнопку 'Активировать' рядом с телефоном.");
            return CreateUserNotification(loginInfo, notificationText);
        }

        internal static bool CreateEmailActivationNotifyUserNotification(LOGIN_INFO loginInfo)
        {
            string notificationText = string.Format("Ваш e-mail не активирован! Для активации зайдите в личный кабинет и нажмите кнопку 'Активировать' рядом с e-mail.");
            return CreateUserNotification(loginInfo, notificationText);
        }

        /// <summary>
        /// Adds a USER_NOTIFICATION as a new child of loginInfo.UserNotifications, sets its text
        /// and saves it at once. Any exception, including the one a null loginInfo causes, is
        /// logged in full and turned into false. So callers only get true or false from this
        /// method.
        /// </summary>
        internal static bool CreateUserNotification(LOGIN_INFO loginInfo, string notificationText)
        {
            try
            {
                USER_NOTIFICATION notification = (USER_NOTIFICATION)loginInfo.UserNotifications.AddNewChild();
                notification.NotificationText.Value = notificationText;
                notification.Save();
                return true;
            }
            catch (Exception ex)
            {
                TraceWrapper.WriteLine(string.Format("Ошибка при создании уведомления пользователя. Текст ошибки: " + ex.ToString()));
                return false;
            }
        }

        /// <summary>
        /// The web link uses messages/dialogs/&lt;ticket&gt; with no prefix. The app link uses
        /// support/dialogs with "1" prefixed, the registered-user form from the support mails. Both
        /// names are inserted as given, since the body is plain text.
        /// </summary>
        internal static bool SendMessageDeliveryMail(Uri uri, string email, string ticket, string senderName, string reciverName, string scheme = null)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Новое сообщение";
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;

            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("Здравствуйте, {0}! Вам пришло сообщение от пользователя '{1}'.\r\n", reciverName, senderName);
            sb.AppendFormat("Чтобы просмотреть это сообщение и ответить, пожалуйста, перейдите по ссылке {0}messages/dialogs/{1} или {0}cabinet#messages после авторизации.\r\n", uri.AbsoluteUri, ticket);
            if (!string.IsNullOrEmpty(scheme))
            {
                sb.AppendFormat("\r\nЧтобы открыть переписку в мобильном приложении, перейдите по ссылке {0}:///support/dialogs/{1}.\r\n", scheme, "1" + ticket);
            }
            sb.AppendFormat("\r\n--\r\nС уважением, {0}.", isMobile ? "система ЗдравСеть" : string.Format("портал {0}", name));

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        /// <summary>
        /// Sends the account-deletion confirmation code by email, stated as valid for 12 hours. In
        /// the last block, {0} is the signature phrase and {1} the base URI.
        /// </summary>
        internal static bool SendReleaseRegistrationMailMessage(Uri uri, string email, string code)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Запрос на удаление пользователя";
            mail.From = GetFromMailAddress(uri);
            if (mail.From == null)
                return false;
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("Здравствуйте!\r\n\r\nВы воспользовались формой удаления пользователя {0}.\r\n\r\nВаш код подтверждения удаления аккаунта: {1}",
                    isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name), code);
            sb.Append("\r\n\r\nКод действителен в течение 12 часов.");
            sb.AppendFormat("\r\n\r\nЕсли указанная выше ссылка не открывается, скопируйте её в адресную строку браузера и нажмите \"Enter\".\r\n\r\nЕсли Вы считаете, что данное сообщение послано вам ошибочно, просто проигнорируйте его.\r\n\r\nНе следует отвечать на это сообщение, т.к. оно было сформировано автоматически и отправлено с несуществующего адреса электронной почты.\r\n\r\nЕсли у Вас возникают трудности с доступом или если Вы хотите сообщить о других проблемах, напишите в службу поддержки портала по адресу: {1}support/.\r\n\r\n--\r\nС уважением, \r\nслужба поддержки {0}.",
                isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name), uri.AbsoluteUri);

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        internal static bool SendReleaseRegistrationSMSMessage(Uri uri, string code, LOGIN_INFO loginInfo, int messageType)
        {
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);
            string text = string.Format("Код подтверждения удаления аккаунта {0}: {1}.",
                            isMobile ? "в системе ЗдравСеть" : string.Format("на портале {0}", name), code);
            return SendSms(text, loginInfo.TelNumber.Value, loginInfo, messageType);
        }

        /// <summary>
        /// Sends to complaint.Email. The institution label is the RemoteLpu short name, followed by
        /// " - " and the RemoteBranch short name when a branch is set. complaint.RemoteLpu must be
        /// non-null.
        /// </summary>
        internal static bool SendComplaintInfoMailMessage(Uri uri, COMPLAINT complaint)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Обращение к администрации лечебного учреждения.";
            mail.From = GetFromMailAddress(uri);

            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("Здравствуйте! Ваше обращение к администрации лечебного учреждения \"{0}\" зарегистрировано. Ответ придет на данный электронный адрес.", 
                complaint.RemoteLpu.ShortName.Value + ((complaint.RemoteBranch == null) ? string.Empty : (" - " + complaint.RemoteBranch.ShortName.Value)));
            sb.AppendFormat("\r\n--\r\nС уважением, \r\nслужба поддержки {0}.", isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name));

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(complaint.Email.Value));
            return SendMail(mail);
        }

        /// <summary>
        /// Returns false without storing anything when the complaint has no LoginInfo. Otherwise it
        /// uses the same institution label as the complaint email.
        /// </summary>
        internal static bool SendComplaintInfoUserNotification(Uri uri, COMPLAINT complaint)
        {
            if (complaint.LoginInfo == null)
                return false;

            string lpuName = complaint.RemoteLpu.ShortName.Value + ((complaint.RemoteBranch == null) ? string.Empty : (" - " + complaint.RemoteBranch.ShortName.Value));
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Ваше обращение к администрации лечебного учреждения \"{0}\" зарегистрировано.", lpuName);

            return CreateUserNotification(complaint.LoginInfo, sb.ToString());
        }

        /// <summary>
        /// The answer link is uri.AbsoluteUri + "questions/question/&lt;id&gt;/", with questionId
        /// inserted as given.
        /// </summary>
        internal static bool SendAnswerInfoMail(Uri uri, string questionId, string email)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Опубликован ответ на Ваш вопрос.";
            mail.From = GetFromMailAddress(uri);

            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("Здравствуйте! На Ваш вопрос опубликован ответ. Он доступен по ссылке {0}questions/question/{1}/.", uri.AbsoluteUri, questionId);
            sb.AppendFormat("\r\n--\r\nС уважением, \r\nслужба поддержки {0}.", isMobile ? "системы ЗдравСеть" : string.Format("портала {0}", name));

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        internal static bool SendAnswerInfoUserNotification(Uri uri, string questionId, LOGIN_INFO loginInfo)
        {
            StringBuilder sb = new StringBuilder();
            string answerUrl = string.Format("{0}questions/question/{1}/", uri.AbsoluteUri, questionId);
            sb.AppendFormat("На Ваш вопрос опубликован ответ. Он доступен по ссылке <a href='{0}'>{0}</a>.", answerUrl);

            return CreateUserNotification(loginInfo, sb.ToString());
        }

        /// <summary>
        /// One-line form of the appointment details. When medServiceName is null or empty, the
        /// service part is empty and a trailing space follows the time.
        /// </summary>
        internal static bool SendRecordInfoUserNotification(LOGIN_INFO loginInfo, string who, string lpuName, string branchAddress, string doctor, string cabinet, string qnumber, string date, string time, string medServiceName)
        {
            string medServiceNameStr = string.Empty;
            if(!string.IsNullOrEmpty(medServiceName))
            {
                medServiceNameStr = string.Format("Услуга: {0}", medServiceName);
            }

            string notificationText = string.Format("Вы записаны на прием. Кто: {0} Куда: {1} ({2}) К кому: {3} Кабинет: {4} Номер очереди: {5} Дата: {6} Время: {7} {8}", who, lpuName, branchAddress, doctor, cabinet, qnumber, date, time, medServiceNameStr);
            return CreateUserNotification(loginInfo, notificationText);
        }

        /// <summary>
        /// Plain-text appointment confirmation with one field per line. The subject switches to the
        /// telemedicine wording when isTeleconsultetion is true. A missing or malformed recipient
        /// returns false instead of throwing. SendMail runs with logging off, so a failed send here
        /// leaves no log entry.
        /// </summary>
        internal static bool SendRecordInfoMail(Uri uri, string email, string who, string lpuName, string branchAddress, string doctor, string cabinet, string qnumber, string date, string time, string medServiceName, string mailUrl, bool isTeleconsultetion)
        {
            string medServiceNameStr = string.Empty;
            if (!string.IsNullOrEmpty(medServiceName))
            {
                medServiceNameStr = string.Format("Услуга: {0}", medServiceName);
            }

            MailMessage mail = new MailMessage();
            mail.Subject = isTeleconsultetion ? "Запись на телемедицину" : "Запись на прием";
            mail.From = GetFromMailAddress(uri);
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.Append("Здравствуйте! Вы записаны на прием.\r\n\r\n");
            sb.AppendFormat("Кто: {0}", who);
            sb.AppendFormat("\r\nКуда: {0} ({1})", lpuName, branchAddress);
            sb.AppendFormat("\r\nК кому: {0}", doctor);
            sb.AppendFormat("\r\nКабинет: {0}", cabinet);
            sb.AppendFormat("\r\nНомер очереди: {0}", qnumber);
            sb.AppendFormat("\r\nДата: {0}", date);
            sb.AppendFormat("\r\nВремя: {0}", time);
            // Adds a line break and the service label, or just an empty line when there is no
            // service.
            sb.AppendFormat("\r\n{0}", medServiceNameStr);
            sb.Append("\r\n\r\nПримечание. Запись на повторный прием осуществляется через принимающего врача или регистратуру.");
            // The info-link line appears only for a non-empty mailUrl. AppendLine adds
            // Environment.NewLine, not the literal CRLF used in the rest of the body.
            if (!string.IsNullOrEmpty(mailUrl))
            {
                sb.AppendLine();
                sb.AppendFormat("Информация доступна по ссылке → {0}.", mailUrl);
            }
            sb.AppendFormat("\r\n---\r\nС уважением, {0}.", isMobile ? "система ЗдравСеть" : string.Format("портал {0}", name));

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            try
            {
                mail.To.Add(new MailAddress(email));
            }
            catch(Exception)
            {
                return false;
            }
            return SendMail(mail, false);
        }

        /// <summary>
        /// SMS form of the confirmation, with the same text as SendRecordInfoUserNotification, sent
        /// to loginInfo.TelNumber. Long field values make a long SMS; nothing here shortens them.
        /// </summary>
        internal static bool SendRecordInfoSMSMessage(LOGIN_INFO loginInfo, string who, string lpuName, string branchAddress, string doctor, string cabinet, string qnumber, string date, string time, string medServiceName, int messageType)
        {
            string medServiceNameStr = string.Empty;
            if (!string.IsNullOrEmpty(medServiceName))
            {
                medServiceNameStr = string.Format("Услуга: {0}", medServiceName);
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Вы записаны на прием. Кто: {0} Куда: {1} ({2}) К кому: {3} Кабинет: {4} Номер очереди: {5} Дата: {6} Время: {7} {8}", who, lpuName, branchAddress, doctor, cabinet, qnumber, date, time, medServiceNameStr);

            return SendSms(sb.ToString(), loginInfo.TelNumber.Value, loginInfo, messageType);
        }

        /// <summary>
        /// Null-safe: false for a null loginInfo, an Email whose IsNull is set, or an empty Email
        /// value.
        /// </summary>
        internal static bool IsUserHasEmail(LOGIN_INFO loginInfo)
        {
            return loginInfo != null && !loginInfo.Email.IsNull && !string.IsNullOrEmpty(loginInfo.Email.Value);
        }

        /// <summary>
        /// Same rule as IsUserHasEmail, applied to TelNumber. It does not check the number's
        /// format; IsTelephone does that.
        /// </summary>
        internal static bool IsUserHasTelephone(LOGIN_INFO loginInfo)
        {
            return loginInfo != null && !loginInfo.TelNumber.IsNull && !string.IsNullOrEmpty(loginInfo.TelNumber.Value);
        }

        /// <summary>
        /// Builds and returns the body of a deleted-appointment message; it sends nothing itself.
        /// The caller receives the text to deliver.
        /// </summary>
        internal static string SendDeleteRecordInfoMail(Uri uri, string email, string who, string lpuName, string branchAddress, string doctor, string cabinet, string qnumber, string date, string time)
        {
            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.Append("Здравствуйте! Ваша запись на прием удалена.\r\n\r\n");
            sb.AppendFormat("Кто: {0}", who);
            sb.AppendFormat("\r\nКуда: {0} ({1})", lpuName, branchAddress);
            sb.AppendFormat("\r\nК кому: {0}", doctor);
            sb.AppendFormat("\r\nКабинет: {0}", cabinet);
            sb.AppendFormat("\r\nНомер очереди: {0}", qnumber);
            sb.AppendFormat("\r\nДата: {0}", date);
            sb.AppendFormat("\r\nВремя: {0}", time);
            sb.AppendFormat("\r\n---\r\nС уважением, {0}.", isMobile ? "система ЗдравСеть" : string.Format("портал {0}", name));

            return sb.ToString();
        }

        /// <summary>
        /// Reports whether a remote server is available to a single contact. When isEmail is true
        /// the contact is an email address; otherwise it is a phone number and an SMS is sent. The
        /// time is the current UTC moment in the current culture's short date and time. The send
        /// result is discarded. The SMS message type depends on isAvailable.
        /// </summary>
        internal static void SendAdminDORVEZOMail(string remoteServerIP, string contact, bool isEmail, bool isAvailable, LOGIN_INFO loginInfo)
        {
            DateTime now = DateTime.UtcNow;
            string workMes = isAvailable ? "Доступен" : "Недоступен"; 
            if (isEmail)
            {
                MailMessage mail = new MailMessage();
                mail.Subject = workMes + " сервер PELVETEC: " + remoteServerIP;
                // No request URI is passed in, so the sender is fixed instead of coming from
                // GetFromMailAddress.
                mail.From = new MailAddress("noreply@portal.example");

                StringBuilder sb = new StringBuilder(1024);
                sb.AppendFormat("PELVETEC.Server {2} с {0} {1} UTC", now.ToShortDateString(), now.ToShortTimeString(), isAvailable ? "доступен" : "недоступен");
                sb.Append(Environment.NewLine + "С уважением, робот Cyrizo.");

                mail.Body = sb.ToString();
                mail.IsBodyHtml = false;
                mail.To.Add(new MailAddress(contact));
                SendMail(mail);
            }
            else
            {
                SendSms(string.Format("{0} сервер PELVETEC:{1}. {0} с {2} {3} UTC", workMes, remoteServerIP, now.ToShortDateString(), now.ToShortTimeString()), contact, loginInfo, isAvailable ? 7 : 6);
            }
        }

        /// <summary>
        /// The weekday comes from hospitalDate.Date formatted with "dddd". Both it and the short
        /// date follow the current culture.
        /// </summary>
        internal static bool SendHospitalRegistrationMailMessage(Uri uri, string email, string branchName, string patientName, DateTime hospitalDate)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Назначение дня госпитализации.";
            mail.From = GetFromMailAddress(uri);

            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.Append("Здравствуйте! Назначен день госпитализации.");
            sb.AppendFormat("\r\n---\r\nПациент: {0}", patientName);
            sb.AppendFormat("\r\nЛечебное учреждение: {0}", branchName);
            sb.AppendFormat("\r\nДень госпитализации: {0} ({1})", hospitalDate.ToShortDateString(), hospitalDate.Date.ToString("dddd"));
            sb.AppendFormat("\r\n\r\n--\r\nС уважением, {0}.", isMobile ? "система ЗдравСеть" : string.Format("портал {0}", name));

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        internal static bool SendHospitalRegistrationUserNotification(LOGIN_INFO loginInfo, string branchName, string patientName, DateTime hospitalDate)
        {
            string notificationText = string.Format("Назначен день госпитализации. Пациент: {0}, Лечебное учреждение: {1}, День госпитализации: {2} ({3})", patientName, branchName, hospitalDate.ToShortDateString(), hospitalDate.Date.ToString("dddd"));
            return CreateUserNotification(loginInfo, notificationText);
        }

        /// <summary>
        /// The feedback link depends on cardfileid. With Guid.Empty and visit_id "42", it is
        /// uri.AbsoluteUri + "visit?id=42". Otherwise it is
        /// "visit?VisitID=42&amp;cardfile=&lt;guid&gt;". doctor_spec fills the doctor line.
        /// </summary>
        internal static bool SendDoctorVisitMailMessage(Uri uri, string email, string branchName, string patientName, string doctor_spec, DateTime visitDate, string visit_id, Guid cardfileid)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Посещение врача";
            mail.From = GetFromMailAddress(uri);

            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.Append("Здравствуйте, уважаемый пациент!\r\nСпасибо за посещение врача!");
            sb.AppendFormat("\r\n---\r\n\r\nПациент: {0}", patientName);
            sb.AppendFormat("\r\nЛечебное учреждение: {0}", branchName);
            sb.AppendFormat("\r\nВрач: {0}", doctor_spec);
            sb.AppendFormat("\r\nДата посещения: {0} ({1})", visitDate.ToShortDateString(), visitDate.Date.ToString("dddd"));
            sb.AppendFormat("\r\n\r\n---\r\nДля улучшения качества обслуживания пациентов просим Вас оценить посещение и оставить отзыв, перейдя по ссылке \r\n{0}.\r\n\r\nСсылка действительна в течение недели с даты получения письма.\r\n", uri.AbsoluteUri + ((cardfileid != Guid.Empty) ? "visit?VisitID=" + visit_id + "&cardfile=" + cardfileid.ToString() : "visit?id=" + visit_id));
            sb.AppendFormat("\r\n---\r\nС уважением, {0}.", isMobile ? "система ЗдравСеть" : string.Format("портал {0}", name));
            
            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        /// <summary>
        /// Uses the same id/VisitID choice as the email. Here the href is the site-relative path
        /// "/visit?...", not an absolute URL.
        /// </summary>
        internal static bool SendDoctorVisitUserNotification(LOGIN_INFO loginInfo, Uri uri, string branchName, string patientName, string doctor_spec, DateTime visitDate, string visit_id, Guid cfID)
        {
            string res = string.Format("Благодарим за посещение врача! Пациент: {0}, Лечебное учреждение: {1}, Врач: {2}, Дата посещения: {3}. " + "\r\n" +
                "Для улучшения качества обслуживания пациентов просим Вас оценить посещение и оставить отзыв, перейдя по ссылке <a href='{4}'>{4}</a>. Ссылка действительна в течение недели.",
                patientName, branchName, doctor_spec, visitDate.ToShortDateString(), 
                "/visit?" + ((Guid.Empty == cfID) ? "id" : "VisitID") + "=" + visit_id + ((Guid.Empty == cfID) ? "" : "&cardfile=" + cfID.ToString()));
            return CreateUserNotification(loginInfo, res);
        }

        /// <summary>
        /// A second feedback request, pointing to uri.AbsoluteUri + "anketa810?id=&lt;visit_id&gt;"
        /// and stated as valid for three months.
        /// </summary>
        internal static bool SendDoctorVisitNotify2(Uri uri, string email, string branchName, string patientName, string doctor_spec, string visit_id)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = "Посещение врача";
            mail.From = GetFromMailAddress(uri);

            bool isMobile;
            string name = GetReadableTitleName(uri, out isMobile);

            StringBuilder sb = new StringBuilder(1024);
            sb.Append("Здравствуйте, уважаемый пациент!\r\nСпасибо за посещение врача!");
            sb.AppendFormat("\r\n---\r\nПациент: {0}", patientName);

            sb.AppendFormat("\r\n---\r\nДля улучшения качества обслуживания пациентов просим Вас оценить посещение и оставить отзыв, перейдя по ссылке {0}.\r\nСсылка действительна в течение трех месяцев с даты получения письма.\r\n", uri.AbsoluteUri + "anketa810?id=" + visit_id);
            sb.AppendFormat("\r\n---\r\nС уважением, {0}.", isMobile ? "система ЗдравСеть" : string.Format("портал {0}", name));

            mail.Body = sb.ToString();
            mail.IsBodyHtml = false;
            mail.To.Add(new MailAddress(email));
            return SendMail(mail);
        }

        /// <summary>
        /// Builds the survey link from uri.Host alone with an https scheme, so any port or path in
        /// uri is dropped.
        /// </summary>
        internal static bool SendDoctorVisitNotify2UserNotification(Uri uri, string branchName, string patientName, string doctor_spec, string visit_id, LOGIN_INFO loginInfo)
        {
            string url = string.Format("https://{0}/anketa810?id={1}", uri.Host, visit_id);
            string res = string.Format("Уважаемый пациент, спасибо за посещение врача! Пациент: {0}. Для улучшения качества обслуживания пациентов просим " + "\r\n" + "Вас оценить посещение и оставить отзыв, перейдя по ссылке <a href='{1}'>{1}</a>. Ссылка действительна в течение трех месяцев с даты получения письма.", patientName, url);
            return CreateUserNotification(loginInfo, res);
        }

        /// <summary>
        /// Creates a numeric one-time code and attaches it as a new CODE_TICKET child of
        /// loginInfo.CodeTickets, with the given type and optional extra parameter. This method
        /// does not call Save. Each digit comes from RandomNumberGenerator.GetInt32(0, 9), whose
        /// upper bound is exclusive, so every digit is 0 to 8. With the default length 5, a code
        /// such as "30817" results. Length 0 gives an empty code, and a negative length makes
        /// Enumerable.Repeat throw.
        /// </summary>
        internal static CODE_TICKET GetTicketCode(LOGIN_INFO loginInfo, int ticketType, int length = 5, string additParam = null)
        {
            string chars = string.Join("", Enumerable.Repeat(0, length).Select(i => RandomNumberGenerator.GetInt32(0, 9)).ToArray());
            CODE_TICKET ticket = (CODE_TICKET)loginInfo.CodeTickets.AddNewChild();
            ticket.TicketType.Value = ticketType;
            ticket.Code.Value = chars;
            if (additParam != null)
                ticket.AdditionalParam.Value = additParam;
            return ticket;
        }

        /// <summary>
        /// Checks the shape of an address with a case-insensitive regex. The local part is either a
        /// quoted string, where quotes, CR and backslashes must be escaped, or allowed characters
        /// with no leading, trailing or doubled dot. The domain must start and end with a letter or
        /// digit, contain a dot, and end in a letter-and-dot part that starts and ends with a
        /// letter. The regex is rebuilt on each call, and a null email makes IsMatch throw.
        /// </summary>
        internal static bool checkEmail(string email)
        {
            Regex mailChekRegex = new Regex(@"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|"
           + @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)"
           + @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$", RegexOptions.IgnoreCase);
            return mailChekRegex.IsMatch(email);
        }

        /// <summary>
        /// Accepts exactly three shapes: '+7' and ten digits, '7' and ten digits, or ten digits
        /// alone. Spaces, dashes or brackets make it fail, and so does an eleven-digit number
        /// starting with 8.
        /// </summary>
        internal static bool IsTelephone(string telNum)
        {
            string pattern1 = @"^\+7\d{10}$";
            string pattern2 = @"^7\d{10}$";
            string pattern3 = @"^\d{10}$";

            Regex regex1 = new Regex(pattern1);
            Regex regex2 = new Regex(pattern2);
            Regex regex3 = new Regex(pattern3);

            return regex1.IsMatch(telNum) || regex2.IsMatch(telNum) || regex3.IsMatch(telNum);
        }
    }
}
