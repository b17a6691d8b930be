/*
 * Checks the handlers the started server attaches to saving and deleting objects: stamps and side
 * effects on save, cascades and refusals on delete, history rows, a comment counter, and the
 * reminder for an unactivated e-mail. xUnit builds a new instance per test, so the constructor
 * starts the shared host before every test. Each test saves or deletes real objects, then rereads
 * them from the store to see what the handlers wrote.
 */
namespace Dorvezo.Tests;

/// <summary>The notify handlers of saves and deletes, as the started server joins them.</summary>
public class SaveDeleteJobsTests
{
	public SaveDeleteJobsTests() { ServerStart.Host.ToString(); }

	static LOGIN_INFO NewLogin(string lastName)
	{
		var login = new LOGIN_INFO();
		login.LastName.Value = lastName;
		login.FirstName.Value = "Иван";
		login.Save();
		return login;
	}

	/// <summary>
	/// Rereads by data name and key; false after a delete has removed the object.
	/// </summary>
	static bool Stored(BaseObject bo) { return BaseObject.GetInstance(bo.DataName, bo.PrimaryKey) != null; }

	/// <summary>The key of a kind of change of the object history (ENUMS ChangeType).</summary>
	static object Kind(string alias)
	{
		// Returns the stored key of the ChangeType entry with this alias, so the history test
		// compares real keys. Single throws when no entry, or more than one, has the alias.
		return GEst.Entities.BaseEnumHolder.CurrentHolder["ChangeType"].TYPES_OF_ENUM.Single(e => e.Alias.Value == alias).EnumID.Value;
	}

	[Fact]
	public void SaveStampsWritesBuildFilesAndNoticesMessages()
	{
		var login = NewLogin("Петров");
		var notice = (AUTOMATICAL_NOTIFICATION)login.AutomaticalNotifications.AddNewChild();
		notice.Save();
		// On save, a new automatic notification gets a stamp more than 3.9 days in the past.
		Assert.True(notice.LastNotificationDT.Value < DateTime.Now.AddDays(-3.9));

		var build = new BUILD_FILE();
		build.BuildType.Value = 1;
		build.Name.Value = "update.zip";
		build.Folder.Value = Guid.NewGuid().ToString("N");
		build.Content.Value = new byte[] { 1 };
		build.Save();
		var stored = (BUILD_FILE)BaseObject.GetInstance(BUILD_FILE._Entity, build.FileID.Value);
		// The build file is reread and saved again with new content. The handler must write that
		// content to FileStorageFolder/Folder under GetName(). The random folder is then removed.
		stored.Content.Value = new byte[] { 1, 2, 3 };
		stored.Save();
		string folder = System.IO.Path.GetFullPath(System.IO.Path.Combine(BaseConfiguration.FileStorageFolder, build.Folder.Value));
		Assert.Equal(new byte[] { 1, 2, 3 }, System.IO.File.ReadAllBytes(System.IO.Path.Combine(folder, build.GetName())));
		System.IO.Directory.Delete(folder, true);

		var to = NewLogin("Сидоров");
		var site = new SITE();
		site.DomainName.Value = "portal.test";
		var dialog = new USER_DIALOG { FromLogin = login, ToLogin = to, Site = site };
		dialog.Save();
		var message = new USER_MESSAGE { UserDialog = dialog, Author = login, Site = site };
		message.MessageText.Value = "Здравствуйте";
		message.Save();
		var received = (LOGIN_INFO)BaseObject.GetInstance(LOGIN_INFO._Entity, to.LoginInfoID.Value);
		var shown = Assert.Single(received.UserNotifications.OfType<USER_NOTIFICATION>());
		Assert.Contains("Петров Иван", shown.NotificationText.Value);
	}

	[Fact]
	public void AComplaintClosedByASignedInUserRecordsTheUserAndTheTimeUntilItIsReopened()
	{
		var lpu = new REMOTE_LPU();
		var topic = new COMPLAINT_TOPIC();
		GEst.Processes.LowLevel.KernelInsertProcess.Create(lpu).Run();
		topic.Save();
		var complaint = new COMPLAINT { RemoteLpu = lpu, ComplaintTopic = topic };
		complaint.TelNumber.Value = "+70000000000";
		complaint.Save();
		var user = new USERS();
		user.Save();
		var before = DateTime.UtcNow.AddSeconds(-1);

		// SignIn sets the current user only inside the using block. The closing save records that
		// user and the time, while the reopening save below, outside the block, must clear both.
		using (LocalConfiguration.SignIn(user))
		{
			complaint.Status.Value = COMPLAINT._Status._2;
			complaint.Save();
		}
		var closed = (COMPLAINT)BaseObject.GetInstance(COMPLAINT._Entity, complaint.ComplaintID.Value);
		Assert.True(closed.CloseUsers.EqualsTo(user));
		Assert.True(closed.ClosedDT.Value >= before);

		complaint.Status.Value = COMPLAINT._Status._1;
		complaint.Save();
		var reopened = (COMPLAINT)BaseObject.GetInstance(COMPLAINT._Entity, complaint.ComplaintID.Value);
		Assert.Null(reopened.CloseUsers);
		Assert.True(reopened.ClosedDT.IsNull);
	}

	[Fact]
	public void DeleteClearsTheChildrenAndRefusesAServerThatKeepsClinics()
	{
		var question = new QUESTION();
		question.Save();
		var answer = new ANSWER { Question = question };
		var comment = new COMMENT { Question = question };
		answer.Save();
		comment.Save();
		question.Delete();
		Assert.False(Stored(answer) || Stored(comment));

		// A staff record without a picture is deleted too.
		var personnel = new PERSONNEL();
		personnel.LastName.Value = "Петров";
		personnel.Save();
		personnel.Delete();
		Assert.False(Stored(personnel));

		var server = new REMOTE_SERVERS();
		server.IP.Value = "net.tcp://127.0.0.1:8713/MsgService";
		server.Save();
		var lpu = new REMOTE_LPU { RemoteServers = server };
		GEst.Processes.LowLevel.KernelInsertProcess.Create(lpu).Run();
		// The low-level insert stores the clinic linked to the server. The delete handler then
		// aborts the server's delete, and the server stays stored.
		Assert.Throws<VCLib.Common.ProcessAbortedException>(() => server.Delete());
		Assert.True(Stored(server));
	}

	[Fact]
	public void StoringATrackedFileRecordsItsHistoryInTheChangeset()
	{
		var file = new VCLib.Entities.FILE();
		file.Name.Value = "history.txt";
		var log = GEst.LogFile.SqlLogFile.Commands;
		int before = log.Count;
		GEst.Processes.LowLevel.KernelInsertProcess.Create(file).Run();
		file.Name.Value = "renamed.txt";
		GEst.Processes.LowLevel.KernelUpdateProcess.Create(file).Run();

		var written = log.Skip(before).ToList();
		// Three commands are written: Inserted and TrackingStarted for the insert, Updated for the
		// update. Each is an INSERT…SELECT that copies the current FILE row. The first command's
		// @Changeset must name a stored changeset.
		Assert.Equal(3, written.Count);
		Assert.Equal("INSERT INTO OBJECT_HISTORY_RECORD ([RecordID], [Changeset], [ChangeType], [FileID], [Name]) SELECT @HistoryID, @Changeset, @ChangeType, [FileID], [Name] FROM FILE WHERE [FileID] = @ID",
			written[0].Text.Trim());
		Assert.Equal(file.FileID.Value, written[0].Parameters["@ID"]);
		Assert.Equal(new object[] { Kind("Inserted"), Kind("TrackingStarted"), Kind("Updated") }, written.Select(c => c.Parameters["@ChangeType"]));
		Assert.NotNull(BaseObject.GetInstance(VCLib.Entities.CHANGESET._Entity, written[0].Parameters["@Changeset"]));
	}

	[Fact]
	public void CommentsAddedAndRemovedKeepTheReviewCountOfComments()
	{
		var review = new REVIEW();
		review.Save();
		var first = new COMMENTATOR { Review = review };
		var second = new COMMENTATOR { Review = review };
		first.Save();
		second.Save();
		// GetTheSameObject rereads the review, so the count is the one the commentator handlers
		// stored: 2 after two saves, 1 after one delete.
		Assert.Equal(2, ((REVIEW)review.GetTheSameObject()).CountComment.Value);

		first.Delete();
		Assert.Equal(1, ((REVIEW)review.GetTheSameObject()).CountComment.Value);
	}

	[Fact]
	public void AUserWithAnInactiveEmailIsRemindedOnceAPeriod()
	{
		var login = NewLogin("Кузнецов");
		login.Status.Value = LOGIN_INFO._Status._1;
		login.Email.Value = "kuznetsov@portal.test";
		login.Save();

		// The process runs twice; the second run must add no second automatic or user notification
		// within the same period.
		new VCLib.Common.Process("NotifyUsersToActivateContactsProcess").Run();
		new VCLib.Common.Process("NotifyUsersToActivateContactsProcess").Run();

		var stored = (LOGIN_INFO)login.GetTheSameObject();
		var notice = Assert.Single(stored.AutomaticalNotifications.OfType<AUTOMATICAL_NOTIFICATION>());
		Assert.Equal(AUTOMATICAL_NOTIFICATION._NotificationType._0, notice.NotificationType.Value);
		Assert.True(notice.LastNotificationDT.Value > DateTime.Now.AddMinutes(-1));
		Assert.Contains("e-mail не активирован", Assert.Single(stored.UserNotifications.OfType<USER_NOTIFICATION>()).NotificationText.Value);
	}
}
