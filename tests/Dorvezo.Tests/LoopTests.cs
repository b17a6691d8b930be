/*
 * Drives the server's background holders end to end: the card link updater, doctor visit notices,
 * registration applications, citizen informing with its SMS and mail, and dictionary change
 * announcements on an MSMQ queue. Each test fills a clinic DataObject served by a ClinicPeer and
 * stores a server that stays inactive until its LPUs exist, then activates it. It then polls with
 * Until while waking the holder's thread through reflection, since the loops otherwise run on
 * their own schedule. SmsGate and MailSink collect what the server sends so texts can be compared,
 * and Stored rereads rows so checks see saved values.
 */
using System.Configuration;
using System.IO;
using Path = System.IO.Path;
using System.Text;
using VCLib.Common;
using VCLib.SDProcessing;
using ClinicServer;
using DORVEZO.Server;
using SmsGateway;
using SmtpSink;

namespace Dorvezo.Tests;

/// <summary>The background loops of the started server: each one's thread, woken, does its work against the stand-ins.</summary>
public class LoopTests
{
	/// <summary>
	/// Touching ServerStart.Host lets its getter set up whatever the loops need before the test
	/// body runs.
	/// </summary>
	public LoopTests() { ServerStart.Host.ToString(); }

	[Fact]
	public void TheLinkUpdaterStoresThePatientIdAndTheAttachmentsTheClinicServerKnows()
	{
		// Random eight-character codes keep this test's LPU and policy apart from other tests'
		// rows.
		string lpuCode = Code(), policy = Code();
		var clinic = DataObject.GetNewInstance("clinic");
		var patient = clinic.SetList("patients").Add("patient");
		patient.SetGuid("patient_id", Guid.NewGuid());
		patient.SetString("policy", policy);
		var attachment = patient.SetList("attachments").Add("attachment");
		attachment.SetString("lpu_code", lpuCode);
		var state = attachment.SetList("states").Add("state");
		state.SetString("branch_code", "1");
		state.SetInt("state_number", 7);

		// The peer is disposed when the block ends, after every check that depends on it.
		using (var peer = new ClinicPeer(clinic))
		{
			var rs = NewServer(peer);
			var lpu = NewLpu(rs, lpuCode, "1");
			var card = new CARD_FILE();
			card.LastName.Value = "Петров";
			card.FirstName.Value = "Иван";
			card.Birthday.Value = new DateTime(1980, 1, 2);
			card.PolicyNumber.Value = policy;
			var link = (CARD_FILE_REMOTE_SERVER)card.CardFileRemoteServers.AddNewChild();
			link.RemoteServers = rs;
			// NeedUpdate marks the link for the updater; it has no PatientId yet, only the policy
			// the clinic also holds.
			link.NeedUpdate.Value = true;
			card.Save();
			// Activated only after the LPU and card exist, so the server's threads start with
			// everything in place.
			Activate(rs);

			// Waits until the link has the clinic's patient id and one attachment row exists,
			// waking this server's updater thread between looks.
			Assert.True(Until(() => Stored(link).PatientId.Value == patient.GetGuid("patient_id") && Attached(card).Count == 1,
				() => Wake("UpdateCardFileRemoteServerLinksHolder", rs.RemoteServersID.Value)));
			// The updater is expected to clear the flag once the link is filled.
			Assert.False(Stored(link).NeedUpdate.Value);
			var attached = (CARD_FILE_REMOTE_LPU)Attached(card).Single();
			// The attachment points at the LPU whose code matches the clinic's lpu_code; its
			// branch "1" and state number 7 follow the clinic's states entry.
			Assert.True(attached.RemoteLpu.EqualsTo(lpu));
			var branch = (CARD_FILE_REMOTE_BRANCH)Assert.Single(attached.CardFileRemoteBranches.Cast<CARD_FILE_REMOTE_BRANCH>());
			Assert.Equal("1", branch.RemoteBranch.Code.Value);
			Assert.Equal(7, ((CARD_FILE_STATE)Assert.Single(branch.CardFileStates.Cast<CARD_FILE_STATE>())).StateNumber.Value);
		}
	}

	[Fact]
	public void DoctorVisitNoticesInviteThePatientToReviewTheVisitAndTellTheClinicServerItIsDone()
	{
		string lpuCode = Code();
		Guid patientId = Guid.NewGuid(), visitId = Guid.NewGuid();
		var clinic = VisitClinic(lpuCode, visitId, patientId, Guid.NewGuid());
		// With NewVersion set, the handled visit is reported back and the clinic drops it from its
		// visits list, checked below.
		clinic.SetString("NewVersion", "1");

		using (var peer = new ClinicPeer(clinic))
		{
			var rs = NewServer(peer);
			var lpu = NewLpu(rs, lpuCode, "1");
			var card = NewPatient(rs, patientId);
			var login = card.LoginInfo;
			Activate(rs);

			// The second pass tells the clinic server the visit is handled and marks the sent message treated.
			var sent = new Query(SENT_MESSAGES._Entity, new Criteria { new Criterion(SENT_MESSAGES.siaFactID, new ConstOperand(visitId)) });
			// Waits for a Treated SENT_MESSAGES row with the visit id as its FactID, waking the
			// server's visit notify thread each time.
			Assert.True(Until(() => sent.Run().Cast<SENT_MESSAGES>().Any(m => m.Treated.Value), () => Wake("DoctorVisitNotifyHolder", rs.RemoteServersID.Value)));
			Assert.True(((SENT_MESSAGES)Assert.Single(sent.Run())).RemoteLpu.EqualsTo(lpu));
			Assert.Empty(clinic.GetList("visits"));
			var notice = (USER_NOTIFICATION)Assert.Single(Stored(login).UserNotifications.Cast<USER_NOTIFICATION>());
			// The notification text must carry a link naming both the visit and the patient's
			// card.
			Assert.Contains("/visit?VisitID=" + visitId + "&cardfile=" + card.CardFileID.Value, notice.NotificationText.Value);
		}
	}

	[Fact]
	public void AnOlderClinicServersVisitGivesAReviewLinkedToTheDoctorsWorkplace()
	{
		string lpuCode = Code();
		Guid patientId = Guid.NewGuid(), postId = Guid.NewGuid();
		// No NewVersion here; the post id ties the visit to the workplace created below.
		var clinic = VisitClinic(lpuCode, Guid.NewGuid(), patientId, postId);

		using (var peer = new ClinicPeer(clinic))
		{
			var rs = NewServer(peer);
			var lpu = NewLpu(rs, lpuCode, "1");
			var branch = (REMOTE_BRANCH)lpu.RemoteBranchs[0];
			branch.Address = new ADDRESS();
			branch.Address.Save();
			branch.Save();
			// The workplace joins a new PERSONNEL to the LPU and its branch; its RemotePostID
			// equals the visit's post_id.
			var workplace = new PERSONNEL_LPU { Personnel = new PERSONNEL(), RemoteLpu = lpu, RemoteBranch = branch };
			workplace.Personnel.LastName.Value = "Сидоров";
			workplace.Personnel.Save();
			workplace.RemotePostID.Value = postId;
			workplace.Save();
			var card = NewPatient(rs, patientId);
			Activate(rs);

			// Done once the clinic's visits list is empty; the reread card must then hold one
			// review pointing at the workplace.
			Assert.True(Until(() => clinic.GetList("visits").Count == 0, () => Wake("DoctorVisitNotifyHolder", rs.RemoteServersID.Value)));
			var review = (DOCTOR_VISIT_REVIEW)Assert.Single(Stored(card).DoctorVisitReviews.Cast<DOCTOR_VISIT_REVIEW>());
			Assert.True(review.PersonnelLpu.EqualsTo(workplace));
		}
	}

	[Fact]
	public void PendingRegistrationApplicationsGoToTheClinicServerAndComeBackWithItsDecision()
	{
		string lpuCode = Code();
		var clinic = DataObject.GetNewInstance("clinic");
		// The clinic lists only an LPU whose MOCode equals lpu.Code, which the application gives
		// as LpuCode, so the clinic has that LPU.
		clinic.SetList("lpus").Add("lpu").SetString("MOCode", "MO" + lpuCode);
		using (var peer = new ClinicPeer(clinic))
		{
			var rs = NewServer(peer);
			var lpu = NewLpu(rs, lpuCode, "1");
			Activate(rs);
			var male = new VCLib.Entities.ENUMS();
			male.EnumType.Value = NK.Sex;
			male.Code.Value = 1;
			male.Name.Value = "мужской";
			male.Save();
			var card = new CARD_FILE { Sex = male };
			card.LastName.Value = "Заявитель " + Code();
			card.Save();
			var application = new REGISTRATION_APPLICATION { CardFile = card };
			application.LpuCode.Value = lpu.Code.Value;
			application.LastName.Value = card.LastName.Value;
			application.FirstName.Value = "Иван";
			application.Birthday.Value = new DateTime(1980, 1, 2);
			application.CreationDT.Value = DateTime.Now;
			// Status _0 makes the application one still waiting to be sent.
			application.Status.Value = REGISTRATION_APPLICATION._Status._0;
			application.Save();

			// The first pass sends the application (status 1), a later one takes the clinic's decision: it has the LPU, so it accepts.
			Assert.True(Until(() => Stored(application).Status.Value == REGISTRATION_APPLICATION._Status._2, () => Wake("RegistrationApplicationHolder")));
			// Processing also stamps CreationProcessDate.
			Assert.False(Stored(application).CreationProcessDate.IsNull);
		}
	}

	[Fact]
	public void CitizenInformingSendsTheFilledRemindersBySmsAndMailAndMarksTheArchiveDone()
	{
		// Phones are "79" plus nine random digits, eleven digits in all; the mail address is
		// random too, so only this test's messages match.
		string lpuCode = Code(), phone = "79" + Random.Shared.NextInt64(100000000, 999999999), email = Code() + "@mail.test";
		Guid patientId = Guid.NewGuid();
		var clinic = DataObject.GetNewInstance("clinic");
		var record = clinic.SetList("records").Add("record");
		record.SetString("lpu_code", lpuCode);
		// Tomorrow plus nine hours, inside the settings' window from today to two days ahead.
		record.SetDateTime("date", DateTime.Today.AddDays(1).AddHours(9));
		record.SetGuid("patient_id", patientId);
		record.SetString("fio", "Петров Иван " + lpuCode);
		// A patient with no card on the portal, whom the clinic lets be told at the phone it gives.
		string otherPhone = "79" + Random.Shared.NextInt64(100000000, 999999999);
		// Added to the list fetched above; this second record shares the LPU code.
		var other = clinic.GetList("records").Add("record");
		other.SetString("lpu_code", lpuCode);
		other.SetDateTime("date", DateTime.Today.AddDays(1).AddHours(10));
		other.SetGuid("patient_id", Guid.NewGuid());
		other.SetString("fio", "Сидоров Пётр " + lpuCode);
		// access_flag 1 with a telnumber lets the clinic's phone be used for a patient with no
		// linked card.
		other.SetInt("access_flag", 1);
		other.SetString("telnumber", otherPhone);

		// The gate and sink listen where the app settings say; the sink writes each mail as a file
		// in a fresh temporary folder.
		using (var peer = new ClinicPeer(clinic))
		using (var gate = new SmsGate(ConfigurationManager.AppSettings["SmsGateUrl"]))
		using (var sink = new MailSink(int.Parse(ConfigurationManager.AppSettings["SmtpPort"]), Path.Combine(Path.GetTempPath(), "dorvezo-mail-" + Code())))
		{
			var rs = NewServer(peer);
			var lpu = NewLpu(rs, lpuCode, "1");
			// The LPU is marked for informing citizens, and the server takes its site area so the
			// region dictionaries below apply.
			lpu.IsInformingCitizens.Value = true;
			lpu.Save();
			rs.SiteArea = lpu.SiteArea;
			var group = CentralServerTests.NewSiteGroup(lpu.SiteArea);
			// Type 0 holds the SMS text and type 1 the mail text, as the assertions show: only the
			// mail carries the cancel link.
			foreach (var (type, template) in new[] { (0, "{fio}, вы записаны на {date}"), (1, "{fio}, ждём вас {date}. Отменить запись: {cancel_msg}") })
			{
				var dict = new SITE_REGION_DICT { SiteRegion = lpu.SiteArea.SiteRegion, SiteGroup = group };
				dict.TypesNotification.Value = type;
				dict.Content.Value = template;
				// The templates take effect from yesterday, before the informing window opens.
				dict.RecordingStartTime.Value = DateTime.Today.AddDays(-1);
				dict.Save();
			}
			var login = new LOGIN_INFO();
			login.Status.Value = 1;
			login.TelNumber.Value = phone;
			login.IsTelephoneActivated.Value = true;
			login.Email.Value = email;
			login.IsEmailActivated.Value = true;
			// Phone and email are both activated; with NotificationRecordDoctor at 3 the test
			// expects both an SMS and a mail for this patient.
			login.NotificationRecordDoctor.Value = 3;
			login.Save();
			var card = new CARD_FILE { LoginInfo = login };
			card.LastName.Value = "Петров";
			var link = (CARD_FILE_REMOTE_SERVER)card.CardFileRemoteServers.AddNewChild();
			link.RemoteServers = rs;
			// The link's PatientId equals the first record's patient_id, tying that record to this
			// card.
			link.PatientId.Value = patientId;
			card.Save();
			var settings = new INFORMING_CITIZENS_SETTINGS { RemoteLpu = lpu };
			// Settings for today's weekday, requested now, with a window from today for two days,
			// so tomorrow's records fall inside.
			settings.DayOfWeek.Value = (int)DateTime.Today.DayOfWeek;
			settings.TimeRequestToServer.Value = DateTime.Now;
			settings.RecordingStartTime.Value = DateTime.Today;
			settings.RecordingEndTime.Value = DateTime.Today.AddDays(2);
			settings.ForwardTo.Value = 1;
			settings.Save();
			Activate(rs);

			// The holder's refresh, which its thread asks for after midnight: the day's settings make its schedule anew.
			new Process("ChangeServerHolderState") { ParameterValues = { { "HolderName", InformingCitizensHolder.Key }, { "State", "Refresh" } } }.Run();

			// Archive rows made from these settings; one with status 1 is awaited below.
			var archives = new Query(INFORMING_CITIZENS_ARCHIVE._Entity, new Criteria { new Criterion(INFORMING_CITIZENS_ARCHIVE.sipInformingCitizensSettings, new BaseObjectOperand(settings)) });
			// The record's date as the clinic tree formats it, the form the template's {date} is
			// expected to take.
			string date = record.GetString("date");
			// Until the ping loop finds the clinic server online, a pass asks again later: each look wakes the pass and the SMS sending.
			Assert.True(Until(() => archives.Run().Cast<INFORMING_CITIZENS_ARCHIVE>().Any(a => a.Status.Value == 1) && gate.Received.Any(m => m.Phone == phone),
				() => { Wake("InformingCitizensHolder"); ((SendingSmsHolder)Component.Find(SendingSmsHolder.Key)).WakeUpSendingSmsThread(); }));
			// The type 0 template with {fio} and {date} filled in.
			Assert.Equal("Петров Иван " + lpuCode + ", вы записаны на " + date, gate.Received.Single(m => m.Phone == phone).Text);
			// The second patient's SMS may go out on a later pass, so the SMS thread is woken
			// again until it arrives.
			Assert.True(Until(() => gate.Received.Any(m => m.Phone == otherPhone), () => ((SendingSmsHolder)Component.Find(SendingSmsHolder.Key)).WakeUpSendingSmsThread()));
			Assert.Equal("Сидоров Пётр " + lpuCode + ", вы записаны на " + other.GetString("date"), gate.Received.Single(m => m.Phone == otherPhone).Text);
			// Read as Latin1 so the headers survive byte for byte; Body then decodes a base64 part
			// as UTF-8.
			string mail = Assert.Single(sink.Mails.Select(f => File.ReadAllText(f, Encoding.Latin1)), m => m.Contains(email));
			// {cancel_msg} becomes a link to the card's records on the site group's domain.
			Assert.Equal("Петров Иван " + lpuCode + ", ждём вас " + date + ". Отменить запись: https://" + group.DomainName.Value + "/card?cfid=" + card.CardFileID.Value + "#records", MailTests.Body(mail));
		}
	}

	[Fact]
	public void ADictionaryChangeIsAnnouncedOnThePortalsQueue()
	{
		// One second back so a message stamped at about the same moment still passes the time
		// filter.
		var since = DateTime.Now.AddSeconds(-1);
		var block = new ADS_BLOCK();
		block.HttpLink.Value = "https://portal.test/" + Code();
		block.Save();
		Assert.NotNull(Announced(ADS_BLOCK._Entity, since));

		// A clinic's new rating saved with a new name is announced for the name.
		var rs = new REMOTE_SERVERS();
		// The server stays inactive; it only has to exist for the LPU.
		rs.IP.Value = "net.tcp://127.0.0.1:8713/MsgService";
		rs.Save();
		var lpu = NewLpu(rs, Code(), "1");
		// Taken after the LPU was first saved, so only the change saved below can match.
		since = DateTime.Now;
		lpu.Rating.Value = 4.5m;
		lpu.RatingCountVotes.Value = 10;
		lpu.Name.Value = "Поликлиника №1";
		lpu.Save();
		Assert.NotNull(Announced(REMOTE_LPU._Entity, since));
	}

	/// <summary>The change of the entity announced on the portal's queue since the time, or null.</summary>
	static DataObject Announced(string entity, DateTime since)
	{
		// The portal's queue is shared with the other tests' messages: those read on the way are put back.
		var queue = new MSMQ.Messaging.MessageQueue(@".\private$\doktor16portal") { Formatter = new MSMQ.Messaging.XmlMessageFormatter(new[] { typeof(string) }) };
		// Messages that do not match are kept here and sent back in finally, so other tests still
		// find them, now behind any still waiting.
		var others = new List<string>();
		DataObject announced = null;
		try
		{
			// Reads until a match; when Receive gives up after five seconds with TimeoutException,
			// the catch ends the loop and null is returned.
			while (announced == null)
			{
				var body = (string)queue.Receive(TimeSpan.FromSeconds(5)).Body;
				var message = DataObject.Deserialize(body);
				// A match is an update_global_dictionaries message for this entity, stamped at or
				// after since.
				if (message.Name == "update_global_dictionaries" && message.GetString("entity") == entity && message.GetDateTime("time") >= since) announced = message;
				else others.Add(body);
			}
		}
		catch (TimeoutException) { }
		finally { others.ForEach(queue.Send); }
		return announced;
	}

	/// <summary>A clinic server telling one visit of yesterday to its doctor's post, at branch 1 of the LPU.</summary>
	static DataObject VisitClinic(string lpuCode, Guid visitId, Guid patientId, Guid postId)
	{
		// The ping reports DoctorVisitNotify as on; the visit is dated a day back.
		var clinic = DataObject.GetNewInstance("clinic");
		clinic.SetString("services", "DoctorVisitNotify;1");
		var visit = clinic.SetList("visits").Add("visit");
		visit.SetGuid("visit_id", visitId);
		visit.SetGuid("patient_id", patientId);
		visit.SetDateTime("date", DateTime.Now.AddDays(-1));
		visit.SetString("lpu_code", lpuCode);
		visit.SetString("branch_code", "1");
		visit.SetGuid("post_id", postId);
		visit.SetString("speciality", "терапевт");
		visit.SetString("doctor", "Сидоров С. С.");
		return clinic;
	}

	/// <summary>The card of an active portal user, linked to the patient of the server.</summary>
	static CARD_FILE NewPatient(REMOTE_SERVERS rs, Guid patientId)
	{
		// Status 1 and an ACL with privilege _100 make the login an active portal user.
		var login = new LOGIN_INFO();
		login.Status.Value = 1;
		((ACL)login.Acls.AddNewChild()).Privilege.Value = ACL._Privilege._100;
		login.Save();
		var card = new CARD_FILE { LoginInfo = login };
		card.LastName.Value = "Петров";
		card.FirstName.Value = "Иван";
		var link = (CARD_FILE_REMOTE_SERVER)card.CardFileRemoteServers.AddNewChild();
		link.RemoteServers = rs;
		link.PatientId.Value = patientId;
		card.Save();
		return card;
	}

	static List<BaseObject> Attached(CARD_FILE card)
	{
		// All CARD_FILE_REMOTE_LPU rows of the card, as a list so Count and Single can be used.
		return new Query(CARD_FILE_REMOTE_LPU._Entity, new Criteria { new Criterion(CARD_FILE_REMOTE_LPU.sipCardFile, new BaseObjectOperand(card)) }).Run().Cast<BaseObject>().ToList();
	}

	/// <summary>
	/// The first eight hex digits of a new Guid, e.g. "3f2a9c01".
	/// </summary>
	static string Code() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

	/// <summary>
	/// Rereads the object by its DataName and PrimaryKey, so assertions see what the holders saved
	/// rather than the test's in-memory copy.
	/// </summary>
	static T Stored<T>(T bo) where T : BaseObject { return (T)BaseObject.GetInstance(bo.DataName, bo.PrimaryKey); }

	/// <summary>A server whose address is the peer's, not active yet: its LPUs are made before it starts.</summary>
	static REMOTE_SERVERS NewServer(ClinicPeer peer)
	{
		// IsActive is left unset; Activate turns it on once the LPUs exist.
		var rs = new REMOTE_SERVERS();
		rs.IP.Value = peer.Address;
		rs.Save();
		return rs;
	}

	/// <summary>Activates the server: its threads start.</summary>
	static void Activate(REMOTE_SERVERS rs)
	{
		rs.IsActive.Value = true;
		rs.Save();
	}

	/// <summary>An LPU of the server with its branches.</summary>
	static REMOTE_LPU NewLpu(REMOTE_SERVERS rs, string lpuCode, params string[] branchCodes)
	{
		var lpu = new REMOTE_LPU();
		lpu.RemoteServers = rs;
		lpu.LpuCode.Value = lpuCode;
		lpu.Code.Value = "MO" + lpuCode;
		lpu.Name.Value = "Поликлиника " + lpuCode;
		// Each LPU gets its own SITE_REGION coded with the LPU code, and a SITE_AREA with
		// AccessFlag _2 and a new CITY.
		var region = new SITE_REGION();
		region.Code.Value = lpuCode;
		region.Save();
		lpu.SiteArea = new SITE_AREA { SiteRegion = region, CityKLADR = new CITY() };
		lpu.SiteArea.AccessFlag.Value = SITE_AREA._AccessFlag._2;
		lpu.SiteArea.Save();
		// One branch per code, named "Филиал " plus the code, saved together with the LPU.
		foreach (var code in branchCodes)
		{
			var branch = (REMOTE_BRANCH)lpu.RemoteBranchs.AddNewChild();
			branch.Code.Value = code;
			branch.Name.Value = "Филиал " + code;
		}
		lpu.Save();
		return lpu;
	}

	/// <summary>Wakes the holder's thread of the server.</summary>
	static void Wake(string holder, Guid remoteServerId)
	{
		// The holder keeps one SafeLoopThread per server in a dictionary read through its
		// innerHashtable property and keyed by server id.
		var h = (HolderBase)Component.Find(new ComponentKey("DORVEZO", holder));
		// The reader lock is held while the dictionary is read and released in finally, even if
		// the lookup throws.
		h.AcquireReaderLock();
		// A server with no thread in the holder gives null, and ?. skips the wake-up.
		try { ((GEst.Threading.SafeLoopThread)((System.Collections.IDictionary)h.GetType().GetProperty("innerHashtable").GetValue(h))[remoteServerId])?.WakeUp(); }
		finally { h.ReleaseReaderLock(); }
	}

	/// <summary>Wakes the holder's own thread.</summary>
	static void Wake(string holder)
	{
		var h = Component.Find(new ComponentKey("DORVEZO", holder));
		// Wakes each non-public instance field of the holder that holds a SafeLoopThread.
		foreach (var f in h.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
			if (f.GetValue(h) is GEst.Threading.SafeLoopThread thread) thread.WakeUp();
	}

	/// <summary>Waits a short while for the condition, doing the step (a wake-up) between the looks.</summary>
	static bool Until(Func<bool> condition, Action step)
	{
		// Polls every 200 ms for up to 20 seconds, running the step after each failed look; a
		// condition already true returns at once with no step.
		var end = DateTime.UtcNow.AddSeconds(20);
		while (!condition())
		{
			if (DateTime.UtcNow > end) return false;
			step();
			Thread.Sleep(200);
		}
		return true;
	}
}
