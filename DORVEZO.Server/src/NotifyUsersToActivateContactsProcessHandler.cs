// Missing from the first commit: the handler of the reminders to activate an e-mail or a telephone, written from its callers (SchemaServerStarter), the entity AUTOMATICAL_NOTIFICATION (dated by SaveNotifyHandler) and the activation helpers of EmailSmsMessagesHelper.
using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using VCLib.Common;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
    /// <summary>
    /// Напоминания пользователям об активации e-mail и телефона.
    /// </summary>
    class NotifyUsersToActivateContactsProcessHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "NotifyUsersToActivateContactsProcessHandler");

        private const string ProcessName = "NotifyUsersToActivateContactsProcess";

        /// <summary>
        /// Тип уведомления: e-mail не активирован.
        /// </summary>
        private const int EmailNotification = AUTOMATICAL_NOTIFICATION._NotificationType._0;

        /// <summary>
        /// Тип уведомления: телефон не активирован.
        /// </summary>
        private const int TelephoneNotification = AUTOMATICAL_NOTIFICATION._NotificationType._1;

        /// <summary>
        /// Period between two reminders of the same kind. SaveNotifyHandler dates a new notice as
        /// last sent this long ago, so a new notice is due at once.
        /// </summary>
        private static readonly TimeSpan NotifyPeriod = TimeSpan.FromDays(4);

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> list = base.GetProcessKeys();
            list.Add(new ProcessKey(ProcessName, null));
            return list;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name != ProcessName)
                return;

            DateTime now = LocalConfiguration.GetDateTime(DateTimeKind.Local);

            // Active logins with an e-mail or a telephone that is not activated.
            Criteria notActivated = new Criteria(ConditionType.Or);
            notActivated.Add(new Criterion(LOGIN_INFO.siaIsEmailActivated, new ConstOperand(false)));
            notActivated.Add(new Criterion(LOGIN_INFO.siaIsTelephoneActivated, new ConstOperand(false)));
            Criteria criteria = new Criteria();
            criteria.Add(new Criterion(LOGIN_INFO.sichStatus, new ConstOperand(1)));
            criteria.Add(notActivated);

            Query query = new Query(LOGIN_INFO._Entity, criteria);
            query.ReturnAttributes.Add(new Path(LOGIN_INFO.siaEmail));
            query.ReturnAttributes.Add(new Path(LOGIN_INFO.siaTelNumber));
            query.ReturnAttributes.Add(new Path(LOGIN_INFO.siaIsEmailActivated));
            query.ReturnAttributes.Add(new Path(LOGIN_INFO.siaIsTelephoneActivated));
            query.ReturnAttributes.Add(new Path(LOGIN_INFO.sipSiteGroup, SITE_GROUP.siaDomainName));
            query.ReturnAttributes.Add(new Path(LOGIN_INFO.sicAutomaticalNotifications, AUTOMATICAL_NOTIFICATION.sichNotificationType));
            query.ReturnAttributes.Add(new Path(LOGIN_INFO.sicAutomaticalNotifications, AUTOMATICAL_NOTIFICATION.siaLastNotificationDT));

            foreach (LOGIN_INFO loginInfo in query.Run())
            {
                // One user's failure is traced and the others are still reminded.
                try
                {
                    if (EmailSmsMessagesHelper.IsUserHasEmail(loginInfo) && !loginInfo.IsEmailActivated.Value)
                        Remind(loginInfo, EmailNotification, now);

                    if (EmailSmsMessagesHelper.IsUserHasTelephone(loginInfo) && !loginInfo.IsTelephoneActivated.Value)
                        Remind(loginInfo, TelephoneNotification, now);
                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine(string.Format("Ошибка при напоминании об активации контактов пользователю {0}: {1}", loginInfo.LoginInfoID.Value, ex.ToString()));
                }
            }
        }

        /// <summary>
        /// Reminds the user when the notice of this type is due and records the time in it; a user
        /// without a notice of this type gets a new one, which is due at once.
        /// </summary>
        private static void Remind(LOGIN_INFO loginInfo, int notificationType, DateTime now)
        {
            AUTOMATICAL_NOTIFICATION notification = null;
            foreach (AUTOMATICAL_NOTIFICATION item in loginInfo.AutomaticalNotifications)
            {
                if (item.NotificationType.Value == notificationType)
                {
                    notification = item;
                    break;
                }
            }

            if (notification == null)
            {
                // CreationDT and LastNotificationDT are set by SaveNotifyHandler.
                notification = (AUTOMATICAL_NOTIFICATION)loginInfo.AutomaticalNotifications.AddNewChild();
                notification.NotificationType.Value = notificationType;
                notification.Save();
            }
            else if (!notification.LastNotificationDT.IsNull && notification.LastNotificationDT.Value > now - NotifyPeriod)
            {
                return;
            }

            bool notified = notificationType == EmailNotification
                ? EmailSmsMessagesHelper.CreateEmailActivationNotifyUserNotification(loginInfo)
                : NotifyTelephone(loginInfo);

            // A reminder that did not go out stays due for the next run.
            if (!notified)
                return;

            notification.LastNotificationDT.Value = now;
            notification.Save();
        }

        /// <summary>
        /// A notice in the cabinet and, when the user's e-mail is activated, a mail to it.
        /// </summary>
        private static bool NotifyTelephone(LOGIN_INFO loginInfo)
        {
            bool notified = EmailSmsMessagesHelper.CreateTelephoneActivationNotifyUserNotification(loginInfo);

            if (EmailSmsMessagesHelper.IsUserHasEmail(loginInfo) && loginInfo.IsEmailActivated.Value && loginInfo.SiteGroup != null)
            {
                Uri siteUri = new Uri(string.Format("https://{0}", loginInfo.SiteGroup.DomainName.Value));
                notified |= EmailSmsMessagesHelper.SendTelephoneActivationNotifyMailMessage(siteUri, loginInfo.Email.Value);
            }

            return notified;
        }
    }
}
