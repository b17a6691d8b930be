/*
 * Sets or adjusts fields on entities during the Save process, and after commit writes changed
 * build or fix file contents to the storage folder. Notify branches on the stage and the entity
 * type. At the After stage it stamps creation times, stores a normalised product version, hashes
 * changed file content, keeps complaint closing data in step with status, and sends mail or user
 * notifications for new user messages. A changed file is flagged by storing its primary key in the
 * head process data. Only flagged files are written at the AfterCommit stage, through
 * GetStorageFilePath. ImproveName is a separate helper that recapitalises names.
 */
using System;
using System.Collections.Generic;
using GEst;
using GEst.Common;
using GEst.Expression;
using GEst.Threading;
using VCLib.Common;
using VCLib.Entities.BaseObject;
using VCLib.Extensions.BaseObject;
using VCLib.Server;
using VCLib.Server.Exceptions;
using VCLib.Server.Holders;
using VCLib.Server.Processing;
using DORVEZO.Entities;
using DORVEZO.Server.Services;
using FILE = VCLib.Entities.FILE;

namespace DORVEZO.Server
{
  internal class SaveNotifyHandler : BaseHandler
  {
    public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "SaveNotifyHandler");
    /// <summary>
    /// Shared by all instances. The complaint branch passes it the complaint ID as a string,
    /// calling Wait before and Set after it touches the closing fields.
    /// </summary>
    private static readonly Locker<string> PIX_Locker = new Locker<string>();

    /// <summary>
    /// Returns the base class's process keys plus a Save key; Notify itself only acts on processes
    /// named Save.
    /// </summary>
    public override List<ProcessKey> GetNotifyKeys()
    {
      List<ProcessKey> processKeys = base.GetProcessKeys();
      processKeys.Add(new ProcessKey("Save", null));
      return processKeys;
    }

    public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
    {
      // The After stage handles every BaseObject; any other combination falls to the else branch,
      // which acts only at AfterCommit.
      if (stage == NotifyStage.After && process.Object is BaseObject)
      {
        BaseObject baseObject = (BaseObject) process.Object;
        if (process.Name == "Save")
        {
          if (baseObject is AUTOMATICAL_NOTIFICATION)
          {
            AUTOMATICAL_NOTIFICATION entity = baseObject as AUTOMATICAL_NOTIFICATION;
            if (entity.IsNew)
            {
              // Both times come from LocalConfiguration in local time, and the last notification
              // time starts four days before creation.
              entity.CreationDT.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local);
              entity.LastNotificationDT.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local).AddDays(-4.0);
            }
          }
          else if (baseObject is BUILD_FILE || baseObject is ISSUE_FIX)
          {
            BUILD_FILE buildFile = baseObject as BUILD_FILE;
            // Only a BUILD_FILE whose version and product link were both already read updates the
            // product; an ISSUE_FIX gives null here and skips this block.
            if (buildFile != null && buildFile.BuildVersion.WasReaded && buildFile.Fields[BUILD_FILE.sipCyrizoProduct].WasReaded)
            {
              // An unparsable version leaves the product untouched; a parsed one is stored in
              // normalised form, e.g. "1.02.3" becomes "1.2.3".
              if (System.Version.TryParse(buildFile.BuildVersion.Value, out System.Version version))
              {
                CYRIZO_PRODUCT theSame = buildFile.CyrizoProduct.GetTheSame<CYRIZO_PRODUCT>();
                theSame.Version.Value = version.ToString();
                theSame.Save();
              }
            }
            // From here on, BUILD_FILE and ISSUE_FIX are both handled as FILE.
            FILE file = (FILE) baseObject;
            // Only an existing record whose content was edited to a non-null value is rehashed and
            // marked for writing to disk; new records are not marked here.
            if (!baseObject.IsNew && file.Content.HasValue && file.Content.WasEdited && !file.Content.IsNull)
            {
              // Replaces any earlier fetch list so the fetch loads just the name form, folder and
              // name, which the AfterCommit branch reads when it builds the path.
              baseObject.FetchAttributes = new PathsCollection();
              baseObject.FetchAttributes.Add(FILE.sichFileNameForm);
              baseObject.FetchAttributes.Add(FILE.siaFolder);
              baseObject.FetchAttributes.Add(FILE.siaName);
              baseObject.Fetch(false);
              // Uses DateTime.Now, not LocalConfiguration like the other timestamps in this
              // method.
              file.CreateDateTime.Value = DateTime.Now;
              file.FileHash.Value = FileContentHolder.GetMd5Hash((byte[]) file.Content.Value);
              // This key-to-key entry in the head process is the marker the AfterCommit branch
              // checks; without it the content is not written to storage.
              process.GetHeadProcess().SetDataValue(baseObject.PrimaryKeyAsString, baseObject.PrimaryKey);
            }
          }
          else if (baseObject is COMPLAINT)
          {
            COMPLAINT objCmp = (COMPLAINT) baseObject;
            // The fetch list is reset to status, creator and closing user, and those are loaded
            // before the status checks read them.
            objCmp.FetchAttributes = new PathsCollection(COMPLAINT.sichStatus);
            objCmp.FetchAttributes.Add(new Path((Step) COMPLAINT.sichWhoCreated));
            objCmp.FetchAttributes.Add(new Path((Step) COMPLAINT.sipCloseUsers));
            objCmp.Fetch(false);
            if (!objCmp.IsNew)
            {
              // Wait here and Set in finally use the same complaint ID string, so Set runs even if
              // an assignment throws.
              SaveNotifyHandler.PIX_Locker.Wait(objCmp.ComplaintID.Value.ToString());
              try
              {
                // Status above 1 with no closer records the current user and a UTC close time;
                // status below 2 clears any closer and nulls the close time. E.g. status 3 with no
                // closer gets one, and status 1 with a closer loses it.
                if (objCmp.Status.Value > 1 && objCmp.CloseUsers == null)
                {
                  objCmp.CloseUsers = LocalConfiguration.CurrentUser;
                  objCmp.ClosedDT.Value = LocalConfiguration.GetDateTime(DateTimeKind.Utc);
                }
                if (objCmp.Status.Value < 2)
                {
                  if (objCmp.CloseUsers != null)
                  {
                    objCmp.CloseUsers = null;
                    objCmp.ClosedDT.IsNull = true;
                  }
                }
              }
              finally
              {
                SaveNotifyHandler.PIX_Locker.Set(objCmp.ComplaintID.Value.ToString());
              }
            }
            else if (objCmp.Status.Value == 2)
            {
              // A new complaint saved with status exactly 2 gets the current user as closer but no
              // close time; other statuses on new complaints are left as they are.
              objCmp.CloseUsers = LocalConfiguration.CurrentUser;
              return;
            }
          }
          else if (baseObject is REMOTE_SERVERS)
          {
            REMOTE_SERVERS remoteServers = (REMOTE_SERVERS) baseObject;
            // Only an existing server whose endpoint or IP was edited is handled. Each of the two
            // fields not yet read is added to the fetch list, and one fetch loads them if needed.
            if ((remoteServers.EndpointName.WasEdited || remoteServers.IP.WasEdited) && !remoteServers.IsNew)
            {
              bool needFetch = false;
              if (!remoteServers.EndpointName.WasReaded)
              {
                remoteServers.FetchAttributes.Add(REMOTE_SERVERS.siaEndpointName);
                needFetch = true;
              }
              if (!remoteServers.IP.WasReaded)
              {
                remoteServers.FetchAttributes.Add(REMOTE_SERVERS.siaIP);
                needFetch = true;
              }
              if (needFetch)
                remoteServers.Fetch(false);
            }
          }
          else if (baseObject is SENDING_SMS_INFO)
          {
            // Creation time is set only on first save, in LocalConfiguration's local time, as in
            // the other new-record branches.
            SENDING_SMS_INFO sendingSmsInfo = baseObject as SENDING_SMS_INFO;
            if (sendingSmsInfo.IsNew)
              sendingSmsInfo.CreationDateTime.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local);
          }
          else if (baseObject is SMS_MESSAGES_LOG)
          {
            SMS_MESSAGES_LOG smsMessagesLog = baseObject as SMS_MESSAGES_LOG;
            if (smsMessagesLog.IsNew)
              smsMessagesLog.CreationDateTime.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local);
          }
          else if (baseObject is USER_NOTIFICATION)
          {
            USER_NOTIFICATION userNotification = baseObject as USER_NOTIFICATION;
            if (userNotification.IsNew)
            {
              userNotification.CreationDateTime.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local);
              // New notifications start unread and not yet shown.
              userNotification.IsNotificationRead.Value = false;
              userNotification.IsShowedToUser.Value = false;
            }
          }
          else if (baseObject is USER_MESSAGE)
          {
            USER_MESSAGE objMes = (USER_MESSAGE) baseObject;
            // Only a newly created message triggers mail or a user notification.
            if (objMes.IsNew)
              SaveNotifyHandler.SendMessageMail(objMes);
          }
        }
      }
      else
      {
        if (stage != NotifyStage.AfterCommit || !(process.Name == "Save"))
          return;
        BaseObject baseObject = (BaseObject) process.Object;
        // Only BUILD_FILE or ISSUE_FIX objects flagged at the After stage, through the primary key
        // entry in the head process, are written.
        if (!(baseObject is BUILD_FILE) && !(baseObject is ISSUE_FIX) || process.GetHeadProcess().GetDataValue(baseObject.PrimaryKeyAsString) == null)
          return;
        FILE file = (FILE) baseObject;
        // A null folder maps to the storage root itself.
        string folder = file.Folder.IsNull ? string.Empty : file.Folder.Value;
        string filePath = SaveNotifyHandler.GetStorageFilePath(folder, file.GetName());
        string folderPath = System.IO.Path.GetDirectoryName(filePath);
        // Missing folders along the path are created before writing, and WriteAllBytes overwrites
        // an existing file.
        if (!System.IO.Directory.Exists(folderPath))
          System.IO.Directory.CreateDirectory(folderPath);
        System.IO.File.WriteAllBytes(filePath, (byte[]) file.Content.Value);
      }
    }

    /// <summary>
    /// Resolves folder and name under the configured storage root, or under the current directory
    /// when none is set, and rejects results outside it. E.g. root /data/store with folder ../other
    /// gives /data/other, which fails the prefix check. A rooted name makes Path.Combine drop the
    /// root, so it fails the same way.
    /// </summary>
    private static string GetStorageFilePath(string folder, string name)
    {
      string root = BaseConfiguration.FileStorageFolder;
      string rootPath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(root) ? "." : root);
      string filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(rootPath, folder ?? string.Empty, name ?? string.Empty));
      // The trailing separator keeps a sibling such as /data/store2 from matching root
      // /data/store. An empty folder and name resolve to the root itself and are rejected too,
      // since the comparison is ordinal and needs the separator.
      string rootPrefix = System.IO.Path.EndsInDirectorySeparator(rootPath) ? rootPath : rootPath + System.IO.Path.DirectorySeparatorChar;
      if (!filePath.StartsWith(rootPrefix, StringComparison.Ordinal))
        throw new InvalidOperationException("The file path lies outside the file storage folder.");
      return filePath;
    }

    /// <summary>
    /// Works out who is told about a new message and how. A dialog addressed to the support user
    /// selects the support branch; otherwise the author decides which side is sender and which is
    /// recipient. Mail goes only to a non-empty, activated address, or to an unregistered dialog's
    /// sender in the support case. Otherwise an in-app user notification is created and MailSent is
    /// set to true.
    /// </summary>
    private static void SendMessageMail(USER_MESSAGE mes)
    {
      string email = string.Empty;
      string recipientName = string.Empty;
      string senderName = string.Empty;
      bool isEmailActivated = false;
      // One fetch loads the dialog's recipient, the author and the site domain; the dialog's site
      // region is added only when a scheme is given.
      mes.FetchAttributes.Add(new Path(new ILexem[2]
      {
        USER_MESSAGE.sipUserDialog,
        USER_DIALOG.sipToLogin
      }));
      mes.FetchAttributes.Add(new Path((Step) USER_MESSAGE.sipAuthor));
      mes.FetchAttributes.Add(new Path(new ILexem[2]
      {
        USER_MESSAGE.sipSite,
        SITE.siaDomainName
      }));
      if (!string.IsNullOrEmpty(mes.Scheme))
        mes.FetchAttributes.Add(new Path(new ILexem[2]
        {
          USER_MESSAGE.sipUserDialog,
          USER_DIALOG.sipSiteRegion
        }));
      mes.Fetch(false);
      // True when the dialog is addressed to the support user; the sender name is then the fixed
      // support service title.
      bool equalsTo = mes.UserDialog.ToLogin.EqualsTo(LocalConfiguration.StpUser);
      bool isForUnregisteredUser = mes.UserDialog is USER_DIALOG_WITHOUT_LOGIN;
      if (equalsTo)
        senderName = "Служба технической поддержки";
      USER_DIALOG userDialog;
      // Unregistered dialogs take address and name from the dialog itself. isEmailActivated stays
      // false, so in the non-support branch below they always get the user notification.
      if (isForUnregisteredUser)
      {
        userDialog = (USER_DIALOG_WITHOUT_LOGIN) mes.UserDialog;
        userDialog.FetchAttributes.Add(USER_DIALOG_WITHOUT_LOGIN.siaSenderEmail);
        userDialog.FetchAttributes.Add(USER_DIALOG_WITHOUT_LOGIN.siaSenderName);
        userDialog.Fetch(false);
        email = (userDialog as USER_DIALOG_WITHOUT_LOGIN).SenderEmail.Value;
        recipientName = (userDialog as USER_DIALOG_WITHOUT_LOGIN).SenderName.Value;
      }
      else
      {
        userDialog = mes.UserDialog;
        userDialog.FetchAttributes.Add(new Path(new ILexem[2]
        {
          USER_DIALOG.sipFromLogin,
          LOGIN_INFO.siaEmail
        }));
        userDialog.FetchAttributes.Add(new Path(new ILexem[2]
        {
          USER_DIALOG.sipFromLogin,
          LOGIN_INFO.siaIsEmailActivated
        }));
        userDialog.FetchAttributes.Add(new Path(new ILexem[2]
        {
          USER_DIALOG.sipFromLogin,
          LOGIN_INFO.siaFirstName
        }));
        userDialog.FetchAttributes.Add(new Path(new ILexem[2]
        {
          USER_DIALOG.sipFromLogin,
          LOGIN_INFO.siaLastName
        }));
        // The recipient login's fields are only needed when the dialog is not with support.
        if (!equalsTo)
        {
          userDialog.FetchAttributes.Add(new Path(new ILexem[2]
          {
            USER_DIALOG.sipToLogin,
            LOGIN_INFO.siaEmail
          }));
          userDialog.FetchAttributes.Add(new Path(new ILexem[2]
          {
            USER_DIALOG.sipToLogin,
            LOGIN_INFO.siaIsEmailActivated
          }));
          userDialog.FetchAttributes.Add(new Path(new ILexem[2]
          {
            USER_DIALOG.sipToLogin,
            LOGIN_INFO.siaFirstName
          }));
          userDialog.FetchAttributes.Add(new Path(new ILexem[2]
          {
            USER_DIALOG.sipToLogin,
            LOGIN_INFO.siaLastName
          }));
        }
        userDialog.Fetch(false);
        // In a support dialog, mail goes to the From side. If the author is the From side, mail
        // goes to the To side with From as sender; otherwise mail goes back to From with To as
        // sender.
        if (equalsTo)
        {
          email = userDialog.FromLogin.Email.Value;
          isEmailActivated = userDialog.FromLogin.IsEmailActivated.Value;
          recipientName = string.Format("{0} {1}", userDialog.FromLogin.LastName.Value, userDialog.FromLogin.FirstName.Value);
        }
        else if (mes.Author.EqualsTo(userDialog.FromLogin))
        {
          email = userDialog.ToLogin.Email.Value;
          isEmailActivated = userDialog.ToLogin.IsEmailActivated.Value;
          senderName = string.Format("{0} {1}", userDialog.FromLogin.LastName.Value, userDialog.FromLogin.FirstName.Value);
          recipientName = string.Format("{0} {1}", userDialog.ToLogin.LastName.Value, userDialog.ToLogin.FirstName.Value);
        }
        else
        {
          email = userDialog.FromLogin.Email.Value;
          isEmailActivated = userDialog.FromLogin.IsEmailActivated.Value;
          senderName = string.Format("{0} {1}", userDialog.ToLogin.LastName.Value, userDialog.ToLogin.FirstName.Value);
          recipientName = string.Format("{0} {1}", userDialog.FromLogin.LastName.Value, userDialog.FromLogin.FirstName.Value);
        }
      }
      Uri siteUri;
      // Without a scheme the message's own site domain is used; with one, the site matching the
      // dialog's region.
      if (string.IsNullOrEmpty(mes.Scheme))
      {
        siteUri = new Uri(string.Format("https://{0}", mes.Site.DomainName.Value));
      }
      else
      {
        siteUri = new Uri(string.Format("https://{0}", SiteHolder.CurrentHolder.GetSiteByRegion(mes.UserDialog.SiteRegion).DomainName.Value));
      }
      // Token passed to each mail sender below, built from the dialog ID, the address and the
      // current UTC time.
      string md5Hash = Helper.Encrypt(18, DateTime.UtcNow, mes.UserDialog.UserDialogID.Value, email);
      if (equalsTo)
      {
        // A dialog that is still new gets the appeal mail or notification; an existing one gets
        // the info variants. & binds tighter than ||, so the test reads (address present and
        // activated) or unregistered.
        if (userDialog.IsNew)
        {
          if (!string.IsNullOrEmpty(email) & isEmailActivated || isForUnregisteredUser)
          {
            // MailSent takes the sender's result only when mail is attempted; the notification
            // paths set it to true.
            mes.MailSent.Value = EmailSmsMessagesHelper.SendSupportAppealMailMessage(siteUri, email, md5Hash, !isForUnregisteredUser, recipientName, mes.Scheme);
            return;
          }
          EmailSmsMessagesHelper.SendSupportAppealUserNotification(siteUri, mes.UserDialog.FromLogin);
          mes.MailSent.Value = true;
          return;
        }
        if (!string.IsNullOrEmpty(email) & isEmailActivated || isForUnregisteredUser)
        {
          mes.MailSent.Value = EmailSmsMessagesHelper.SendSupportInfoMail(siteUri, email, md5Hash, recipientName, !isForUnregisteredUser, mes.Scheme);
          return;
        }
        EmailSmsMessagesHelper.SendSupportInfoUserNotification(siteUri, mes.UserDialog.FromLogin);
        mes.MailSent.Value = true;
      }
      else
      {
        // Non-support messages need a present, activated address; otherwise the recipient login
        // gets an in-app notification.
        if (!string.IsNullOrEmpty(email) & isEmailActivated)
        {
          mes.MailSent.Value = EmailSmsMessagesHelper.SendMessageDeliveryMail(siteUri, email, md5Hash, senderName, recipientName, mes.Scheme);
          return;
        }
        EmailSmsMessagesHelper.CreateMessageDeliveryUserNotification(siteUri, senderName, mes.UserDialog.ToLogin);
        mes.MailSent.Value = true;
      }
    }

    /// <summary>
    /// The characters that both trim names and split them into parts in ImproveName.
    /// </summary>
    private static readonly char[] separators = new char[2]
    {
      ' ',
      '-'
    };

    /// <summary>
    /// Trims spaces and hyphens from the ends and capitalises each part between separators,
    /// lowercasing the rest. Null stays null, an all-separator string becomes null, and a single
    /// character is uppercased. E.g. "ivan petrov" gives "Ivan Petrov", and "anna--maria" gives
    /// "Anna-Maria" because a separator right after another is skipped.
    /// </summary>
    internal static string ImproveName(string name)
    {
      if (name != null)
      {
        name = name.Trim(SaveNotifyHandler.separators);
        if (name.Length == 0)
          return null;
        if (name.Length == 1)
        {
          name = name.ToUpperInvariant();
        }
        else
        {
          int startIndex = 0;
          int separatorIndex = 0;
          string result = string.Empty;
          do
          {
            // Each pass takes the text up to the next separator, uppercases its first letter,
            // lowercases the rest and appends the separator. The pass that finds none (-1) appends
            // the tail and ends the loop.
            separatorIndex = name.IndexOfAny(SaveNotifyHandler.separators, startIndex);
            // A separator exactly at startIndex marks an empty part, so nothing is added and the
            // loop moves past it.
            if (separatorIndex != startIndex)
            {
              if (separatorIndex > 0)
              {
                char separator = name[separatorIndex];
                string firstLetter = char.ToUpperInvariant(name.Substring(startIndex, separatorIndex - startIndex).Trim()[0]).ToString();
                ++startIndex;
                result = result + firstLetter + name.Substring(startIndex, separatorIndex - startIndex).Trim().ToLowerInvariant() + separator.ToString();
              }
              else
              {
                result = result + char.ToUpperInvariant(name.Substring(startIndex++).Trim()[0]).ToString() + name.Substring(startIndex).ToLowerInvariant();
              }
            }
            startIndex = separatorIndex + 1;
          }
          while (separatorIndex > 0);
          return result;
        }
      }
      return name;
    }
  }
}
