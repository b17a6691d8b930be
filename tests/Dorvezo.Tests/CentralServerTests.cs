/*
 * Tests of the central server's requests, run in process against the database and, where a clinic
 * server is needed, a ClinicPeer serving a DataObject on 127.0.0.1. Each test saves its own
 * records with fresh codes from Code(), so records left by other tests do not match its Single
 * assertions. Requests go through three helpers: Central runs CentralServerProcess directly,
 * Mikron passes a serialized DataObject to the "MikronProcess" process, and Exchange runs the
 * PELVETEC registration process on one application. When a clinic is involved, the DataObject is
 * built first, the peer is opened on it, and only then is the REMOTE_SERVERS row saved. NewServer
 * waits for that server to show as online, so the peer must already be listening.
 */
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using Microsoft.Data.SqlClient;
using VCLib.Common;
using VCLib.SDProcessing;
using VCLib.Server.Holders;
using DORVEZO.Processes;
using ClinicServer;
using SmtpSink;
using SqlServer;
using Path = System.IO.Path;

namespace Dorvezo.Tests;

/// <summary>The central server's requests (CentralServerProcess, MikronProcess, the PELVETEC exchanges): local data and the clinic-server peer on 127.0.0.1.</summary>
public class CentralServerTests
{
	[Fact]
	public void RemoteLpuListTellsTheLpusOfTheRegionWithTheirBranches()
	{
		// The value is thrown away: the line only makes sure ServerStart.Host is evaluated before
		// any record is saved. Every test starts this way.
		ServerStart.Host.ToString();
		// A new area brings a new region, so the region code in the request can match only the LPU
		// made on the next line.
		var area = NewArea(0);
		// No server and a new LPU code, with branches "1" and "2" instead of the single default
		// branch.
		var lpu = NewLpu(null, area, null, "1", "2");

		var answer = Central(CentralServerProcess.Cmd.RemoteLpuList, d => d.SetString("rc", area.SiteRegion.Code.Value));

		// Exactly one LPU is expected because the region was created by this test alone.
		var listed = Assert.Single(answer.GetList("lpus"));
		Assert.Equal(lpu.Code.Value, listed.GetString("code"));
		// The branches come back as the codes given to NewLpu, in the same order.
		Assert.Equal(new[] { "1", "2" }, listed.GetList("branches").Select(b => b.GetString("code")));
	}

	[Fact]
	public void VaccinationsFromAllLpuAndGetLastDateFGTellTheRecordsOfThePatientTheRequestNames()
	{
		ServerStart.Host.ToString();
		var clinic = Clinic(out string lpuCode);
		var patients = clinic.SetList("patients");
		// Two patients, each with one vaccination and one fluorography date, so each request can
		// be checked against its own patient.
		foreach (var (snils, vaccination, fg) in new[] { ("111", "Гепатит B", "2026-05-04"), ("222", "Корь", "2025-01-02") })
		{
			var patient = patients.Add("patient");
			patient.SetString("snils", snils);
			var v = patient.SetList("vaccinations").Add("vaccination");
			v.SetString("lpu_code", lpuCode);
			v.SetString("name", vaccination);
			var fluorographies = patient.SetList("fluorographies");
			// Each patient also gets an older 2020-01-01 date, so GetLastDateFG must pick the
			// latest: for "111" that is 2026-05-04, not 2020-01-01.
			foreach (var date in new[] { fg, "2020-01-01" })
			{
				var f = fluorographies.Add("fluorography");
				f.SetString("lpu_code", lpuCode);
				f.SetString("date", date);
			}
		}
		// The LPU is created inside the peer's scope because NewServer waits until the server at
		// the peer's address shows as online.
		using (var peer = new ClinicPeer(clinic))
		{
			var lpu = NewLpu(NewServer(peer), null, lpuCode);

			foreach (var (snils, vaccination) in new[] { ("111", "Гепатит B"), ("222", "Корь") })
			{
				// The gathered answer may list other LPUs in the database, so Mine picks this
				// LPU's entry by its code.
				var vaccinations = Mine(Central(CentralServerProcess.Cmd.VaccinationsFromAllLpu, d => d.SetString("snils", snils)), lpu);
				Assert.Equal(vaccination, Assert.Single(vaccinations.GetList("vaccinations")).GetString("name"));
			}
			var fg = Mine(Central(CentralServerProcess.Cmd.GetLastDateFG, d => d.SetString("snils", "111")), lpu);
			Assert.Equal(new DateTime(2026, 5, 4), fg.GetDateTime("last_date"));
			// A patient the clinic does not have gets its error, which leaves the LPU out.
			Assert.DoesNotContain(Central(CentralServerProcess.Cmd.VaccinationsFromAllLpu, d => d.SetString("snils", "999")).GetList("lpus"), a => a.GetString("lpu_code") == lpu.Code.Value);
		}
	}

	[Fact]
	public void SendPersonInfoProcessSendsThePersonsToTheClinicAndAnswersWithAMessageBox()
	{
		ServerStart.Host.ToString();
		var clinic = Clinic(out string lpuCode);
		// A person linked to a school with class 5, which is what the clinic should receive.
		var person = new PERSON();
		person.LastName.Value = "Школьник" + Code();
		person.Birthday.Value = new DateTime(2012, 3, 4);
		person.Save();
		var school = new SCHOOL();
		school.UID.Value = Code();
		school.Save();
		var link = new PERSON_SCHOOL { Person = person, School = school };
		link.ClassNumber.Value = 5;
		link.Save();
		using (var peer = new ClinicPeer(clinic))
		{
			var lpu = NewLpu(NewServer(peer), null, lpuCode);

			// The process is created for the chosen remote LPU ids, here only the one LPU on the
			// peer's server.
			var process = SendPersonInfoProcess.Create(new[] { lpu.RemoteLpuID.Value });
			// Run returns a map whose values include a Process named "GenerateMessageBoxOnClient";
			// exactly one is expected, and its Object carries the message box.
			var box = (ClientMessageBoxInfo)Assert.Single(process.Run().Values.OfType<Process>(), p => p.Name == "GenerateMessageBoxOnClient").Object;

			Assert.Equal(GEst.Common.UI.MessageBoxIcon.Information, box.Icon);
			// The peer records what it receives under "persons"; the person is found by its id
			// written as text.
			var sent = Assert.Single(clinic.GetList("persons"), p => p.GetString("PersonID") == person.PersonID.Value.ToString());
			Assert.Equal(school.UID.Value, sent.GetString("UID"));
			// The integer class number arrives as the text "5".
			Assert.Equal("5", sent.GetString("ClassNumber"));
		}
	}

	[Fact]
	public void DataExchangePELVETECRegistrationApplicationSendsTheNewApplicationAndThenTakesTheClinicsDecision()
	{
		ServerStart.Host.ToString();
		var clinic = Clinic(out string lpuCode);
		using (var peer = new ClinicPeer(clinic))
		{
			// The area is given access flag _2, and the LPU lies on the peer's server.
			var lpu = NewLpu(NewServer(peer), NewArea(SITE_AREA._AccessFlag._2), lpuCode);
			var card = new CARD_FILE();
			card.LastName.Value = "Заявитель" + Code();
			card.Save();
			var application = new REGISTRATION_APPLICATION { CardFile = card };
			// The application names the LPU by REMOTE_LPU.Code, the "MO" form of the clinic's
			// code.
			application.LpuCode.Value = lpu.Code.Value;
			application.LastName.Value = card.LastName.Value;
			application.FirstName.Value = "Иван";
			application.Birthday.Value = new DateTime(1980, 1, 2);
			application.CreationDT.Value = DateTime.Now;
			application.Save();

			// The first exchange sends the new application to the clinic.
			Assert.True(Exchange(application));
			// The clinic now holds exactly the one application sent, with the card's last name.
			Assert.Equal(card.LastName.Value, Assert.Single(clinic.GetList("registration_applications")).GetString("lastame"));
			// Stored reloads the row, so the assertion sees the status the process saved, not the
			// in-memory object.
			Assert.Equal(REGISTRATION_APPLICATION._Status._1, Stored(application).Status.Value);

			// An application already sent asks the clinic for its decision: the clinic has the LPU, so it is accepted.
			Assert.True(Exchange(application));
			// The second exchange asks for the clinic's decision, which moves the status to _2 and
			// fills the processing date.
			Assert.Equal(REGISTRATION_APPLICATION._Status._2, Stored(application).Status.Value);
			Assert.False(Stored(application).CreationProcessDate.IsNull);
		}
	}

	[Fact]
	public void RequestPELVETECInformingCitizensAnswersWithThePatientsRecordedToTheLpuInTheSettingsPeriod()
	{
		ServerStart.Host.ToString();
		var clinic = Clinic(out string lpuCode);
		var records = clinic.SetList("records");
		// Records at 09:00 one day and five days ahead: only the first falls in the settings
		// window built below.
		foreach (var days in new[] { 1, 5 })
		{
			var record = records.Add("record");
			record.SetString("lpu_code", lpuCode);
			record.SetDateTime("date", DateTime.Today.AddDays(days).AddHours(9));
			record.SetString("patient_id", "пациент " + days);
		}
		using (var peer = new ClinicPeer(clinic))
		{
			var rs = NewServer(peer);
			// The settings belong to an LPU on the peer's server, and the archive belongs to the
			// settings.
			var settings = new INFORMING_CITIZENS_SETTINGS { RemoteLpu = NewLpu(rs, null, lpuCode) };
			settings.RecordingStartTime.Value = DateTime.Today;
			settings.RecordingEndTime.Value = DateTime.Today.AddDays(2);
			settings.ForwardTo.Value = 1;
			settings.Save();
			var archive = new INFORMING_CITIZENS_ARCHIVE { InformingCitizensSettings = settings };
			archive.Save();

			// The process parameter pairs the server's id with the archives to request for it.
			var process = new Process("RequestPELVETECInformingCitizens",
				new KeyValuePair<Guid, List<INFORMING_CITIZENS_ARCHIVE>>(rs.RemoteServersID.Value, new List<INFORMING_CITIZENS_ARCHIVE> { archive }));
			// Run returns a map keyed by process; this process's own entry is the answer
			// DataObject.
			var answer = (DataObject)process.Run()[process];

			var lpu = Assert.Single(answer.GetList("lpuss"));
			// The answer ties the LPU's records to the archive they were requested for.
			Assert.Equal(archive.InformingCitizensArchiveId.Value, lpu.GetGuid("archive_id"));
			// Trace: today+1 at 09:00 lies between today and today+2, so it is listed; today+5 at
			// 09:00 does not.
			Assert.Equal("пациент 1", Assert.Single(lpu.GetList("lpu_records")).GetString("patient_id"));
		}
	}

	[Fact]
	public void PrescriptionNoticeMailsTheRegionsNoticeToThePatientsActivatedAddress()
	{
		ServerStart.Host.ToString();
		var area = NewArea(0);
		var group = NewSiteGroup(area);
		var notice = new SITE_REGION_DICT { SiteRegion = area.SiteRegion, SiteGroup = group };
		notice.TypesNotification.Value = 2;
		notice.Content.Value = "Рецепт выписан " + Code();
		// The notice starts yesterday, so it is already in effect when the process runs.
		notice.RecordingStartTime.Value = DateTime.Today.AddDays(-1);
		notice.Save();
		// The server is only where the patient is known: it is not active, and nothing calls it.
		var rs = new REMOTE_SERVERS { SiteArea = area };
		rs.IP.Value = "net.tcp://127.0.0.1:8713/MsgService";
		rs.Save();
		var login = new LOGIN_INFO();
		// A unique activated address, so the sink's mail can be found by it alone.
		login.Email.Value = Code() + "@mail.test";
		login.IsEmailActivated.Value = true;
		login.Status.Value = LOGIN_INFO._Status._1;
		login.Save();
		var card = new CARD_FILE { LoginInfo = login };
		card.LastName.Value = "Пациент";
		card.Save();
		// The link gives the patient id the request names, joining the card (and through it the
		// login) to the server.
		var patient = new CARD_FILE_REMOTE_SERVER { CardFile = card, RemoteServers = rs };
		patient.PatientId.Value = Guid.NewGuid();
		patient.Save();

		// The sink listens on the configured SMTP port and writes each mail as a file into a new
		// temporary folder.
		using (var sink = new MailSink(int.Parse(ConfigurationManager.AppSettings["SmtpPort"]), Path.Combine(Path.GetTempPath(), "dorvezo-mail-" + Guid.NewGuid().ToString("N"))))
		{
			var process = new Process("PrescriptionNotice");
			process.SetParameterValue("patient_id", patient.PatientId.Value.ToString());
			process.Run();

			// Latin1 maps each byte to one char, so the raw mail survives reading; exactly one
			// mail must contain the address.
			string mail = Assert.Single(sink.Mails.Select(f => File.ReadAllText(f, Encoding.Latin1)), m => m.Contains(login.Email.Value));
			// The body starts after the first blank line (+4 skips the CRLF CRLF); it is base64 of
			// the UTF-8 notice text.
			Assert.Equal(notice.Content.Value, Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\r\n\r\n") + 4))));
		}
	}

	[Fact]
	public void MikronAuthorizationTellsTheAccountOfTheLoginWhosePasswordMatches()
	{
		ServerStart.Host.ToString();
		var login = new LOGIN_INFO();
		login.Login.Value = "user" + Code();
		// The stored password is U.GetMD5Hash of "secret1", while the requests below send the
		// plain text.
		login.Password.Value = U.GetMD5Hash("secret1");
		login.Save();
		var account = new ACCOUNT { LoginInfo = login };
		account.Save();

		// Same login with the right and a wrong password; only the first is expected to be
		// accepted.
		var answer = Mikron("authorization", d => { d.SetString("login", login.Login.Value); d.SetString("password", "secret1"); });
		var refused = Mikron("authorization", d => { d.SetString("login", login.Login.Value); d.SetString("password", "secret2"); });

		Assert.Equal(account.AccountID.Value.ToString(), answer.GetString("accountid"));
		// A refusal is an answer DataObject named "error", not an exception.
		Assert.Equal("error", refused.Name);
	}

	/// <summary>A mobile client's contract of the served MikronService.</summary>
	[ServiceContract(Name = "MikronService")]
	public interface IMikronService
	{
		/// <summary>
		/// One operation carries the serialized request DataObject in and the serialized answer
		/// out.
		/// </summary>
		[OperationContract]
		string Process(string xml);
	}

	[Fact]
	public void MikronServiceServedOverSoapRegistersActivatesAndAuthorizesALogin()
	{
		ServerStart.Host.ToString();
		// The base address the holder serves MikronService on.
		var address = WebServiceHolder.CurrentHolder["DORVEZO.Server.Services.MikronService"].ServiceInfo.BaseAddresses[0];
		var mikron = new ChannelFactory<IMikronService>(new BasicHttpBinding(), new EndpointAddress(address)).CreateChannel();
		// Values are read in pairs, name then value, so each call passes an even count.
		DataObject Call(string command, params string[] values)
		{
			var request = DataObject.GetNewInstance(command);
			for (int i = 0; i < values.Length; i += 2)
				request.SetString(values[i], values[i + 1]);
			return DataObject.Deserialize(mikron.Process(DataObject.Serialize(request)));
		}
		string login = "user" + Code();

		// Registration answers with the new login's id, which activation needs.
		var registered = Call("registration", "login", login, "password", "secret1", "email", login + "@example.org", "lastname", "Иванов", "firstname", "Иван", "fathername", "Иванович");
		var activated = Call("registration_activation", "logininfoid", registered.GetString("logininfoid"));
		var authorized = Call("authorization", "login", login, "password", "secret1");

		Assert.Equal("authorization", authorized.Name);
		// Authorization tells the same account that activation created.
		Assert.Equal(activated.GetString("accountid"), authorized.GetString("accountid"));
		// An active login is not activated again.
		Assert.Equal("error", Call("registration_activation", "logininfoid", registered.GetString("logininfoid")).Name);
	}

	[Fact]
	public void MikronCardFileIsToldAndDeletedOnlyForTheLoginItBelongsTo()
	{
		ServerStart.Host.ToString();
		LOGIN_INFO owner = new LOGIN_INFO(), other = new LOGIN_INFO();
		owner.Save();
		other.Save();
		var card = new CARD_FILE { LoginInfo = owner };
		card.LastName.Value = "Пациент";
		card.Birthday.Value = new DateTime(1980, 1, 2);
		card.Save();
		// The card id goes in under both "cardfileid" and "id", so one request shape serves both
		// commands; only the login differs.
		DataObject Ask(string command, LOGIN_INFO login) => Mikron(command, d => { d.SetGuid("logininfoid", login.LoginInfoID.Value); d.SetGuid("cardfileid", card.CardFileID.Value); d.SetGuid("id", card.CardFileID.Value); });

		// The other login is refused both reading and deleting the card.
		Assert.Equal("error", Ask("get_card_file", other).Name);
		Assert.Equal("error", Ask("delete_card_file", other).Name);
		Assert.Equal("Пациент", Ask("get_card_file", owner).GetString("lastname"));
		Assert.Equal("delete_card_file", Ask("delete_card_file", owner).Name);
		// After the owner's delete, a query by the card's id finds no row.
		Assert.Empty(new Query(CARD_FILE._Entity, new Criterion(CARD_FILE.siaCardFileID, new ConstOperand(card.CardFileID.Value))).Run());
	}

	[Fact]
	public void MikronAddCardFileRequestsForOnePersonAreTakenInTurn()
	{
		ServerStart.Host.ToString();
		// An LPU with no server or area; only its code is used by add_card_file.
		var lpu = NewLpu(null, null, null);
		var login = new LOGIN_INFO();
		login.Save();

		// Eight requests for the same person at once: each waits its turn and finds the card the first one made.
		var answers = Enumerable.Range(0, 8).Select(_ => Task.Run(() => AddCardFile(login, lpu, Guid.NewGuid()))).ToArray();

		// Every answer must name the same card id, so only one card was made.
		Assert.Single(answers.Select(a => a.Result.GetString("id")).Distinct());
	}

	[Fact]
	public void MikronEntriesAndAttachmentsOfTheLoginsCardsComeFromTheirClinicServer()
	{
		ServerStart.Host.ToString();
		var clinic = Clinic(out string lpuCode);
		Guid[] cards = { Guid.NewGuid(), Guid.NewGuid() };
		var patient = clinic.SetList("patients").Add("patient");
		// One attachment and one entry for each ambulance card id.
		DataObjectList attachments = patient.SetList("attachments"), entries = patient.SetList("entries");
		foreach (var ac in cards)
		{
			var attachment = attachments.Add("attachment");
			foreach (var name in new[] { "lpu_name", "lpu_address", "post_fio", "post_id", "post_speciality_id", "post_speciality_code", "post_speciality_name", "state_number" })
				attachment.SetString(name, name + " " + ac);
			attachment.SetGuid("ac_id", ac);
			attachment.SetString("lpu_code", lpuCode);
			var entry = entries.Add("entry");
			entry.SetGuid("ac_id", ac);
			entry.SetString("doctor", "Терапевт " + ac);
		}
		using (var peer = new ClinicPeer(clinic))
		{
			var rs = NewServer(peer);
			// Two LPUs on one server: the first has the clinic's code, the second a new code the
			// clinic does not list.
			var lpus = new[] { NewLpu(rs, null, lpuCode), NewLpu(rs, null, null) };
			var login = new LOGIN_INFO();
			login.Save();
			// The patient's two cards, one in each LPU of the clinic server, as find_ac gave them.
			for (int i = 0; i < 2; i++)
				Assert.Equal("add_card_file", AddCardFile(login, lpus[i], cards[i]).Name);
			// Both requests name the login and send version "3.1.0".
			Action<DataObject> ofLogin = d => { d.SetGuid("logininfoid", login.LoginInfoID.Value); d.SetString("version", "3.1.0"); };

			var person = Assert.Single(Mikron("get_entries", ofLogin).GetList("persons"));
			var told = Mikron("get_clinic_attachments", ofLogin).GetList("attachments");

			// Trace: cards[0] was added through lpus[0] and cards[1] through lpus[1], so each
			// ambulance card must carry the code of its own LPU.
			Assert.Equal(lpus.Select(l => l.Code.Value), cards.Select(ac => Assert.Single(person.GetList("ambulance_cards"), c => c.GetGuid("ac_id") == ac).GetString("remote_lpu_code")));
			// Both lists are sorted first because the order of the told attachments is not
			// asserted.
			Assert.Equal(cards.OrderBy(ac => ac), told.Select(a => a.GetGuid("ac_id")).OrderBy(ac => ac));
		}
	}

	/// <summary>
	/// Sends add_card_file for the login and LPU with fixed person data and the given ambulance
	/// card id, so repeated calls describe one person.
	/// </summary>
	static DataObject AddCardFile(LOGIN_INFO login, REMOTE_LPU lpu, Guid ambulanceCard)
	{
		return Mikron("add_card_file", d =>
		{
			d.SetGuid("logininfoid", login.LoginInfoID.Value);
			d.SetString("remote_lpu_code", lpu.Code.Value);
			d.SetString("lastname", "Пациент");
			d.SetString("firstname", "Иван");
			d.SetString("fathername", "Иванович");
			d.SetDateTime("birthday", new DateTime(1980, 1, 2));
			d.SetGuid("remote_lpu_ambulance_card_id", ambulanceCard);
		});
	}

	[Fact]
	public void MikronHomeVisitIsPreparedBookedListedAndCancelledInTheClinic()
	{
		ServerStart.Host.ToString();
		var clinic = Clinic(out string lpuCode);
		using (var peer = new ClinicPeer(clinic))
		{
			var lpu = NewLpu(NewServer(peer), null, lpuCode);
			var login = new LOGIN_INFO();
			login.Save();
			var card = new CARD_FILE { LoginInfo = login };
			card.LastName.Value = "Пациент";
			((CARD_FILE_REMOTE_LPU)card.CardFileRemoteLpus.AddNewChild()).RemoteLpu = lpu;
			card.Save();
			// The service is called directly in process here, not over SOAP.
			var service = new DORVEZO.Server.Services.MikronService();
			// Every call carries the same LPU, card, login and address; only the home visit id is
			// optional.
			DataObject Call(string command, string homeVisitId)
			{
				var request = DataObject.GetNewInstance(command);
				request.SetString("lpu_code", lpu.Code.Value);
				request.SetGuid("cardfileid", card.CardFileID.Value);
				request.SetGuid("logininfoid", login.LoginInfoID.Value);
				request.SetString("address", "ул. Баумана, 1");
				if (homeVisitId != null)
					request.SetString("homevisit_id", homeVisitId);
				return DataObject.Deserialize(service.Process(DataObject.Serialize(request)));
			}

			// The sequence is prepare, book ("homevisit"), list, cancel; each step uses the id
			// that prepare returned.
			string id = Call("prepare_homevisit", null).GetString("homevisit_id");
			Assert.Equal("active", Call("homevisit", id).GetString("state"));
			Assert.Equal(id, Assert.Single(Call("get_active_homevisits", null).GetList("home_visits")).GetString("homevisit_id"));
			Assert.Equal("cancel_homevisit", Call("cancel_homevisit", id).Name);

			// The cancellation reaches the clinic's own list, not only the answer.
			Assert.Equal("cancelled", Assert.Single(clinic.GetList("home_visits")).GetString("state"));
			Assert.Empty(Call("get_active_homevisits", null).GetList("home_visits"));
		}
	}

	[Fact]
	public void GetNextUpdateGivesTheNextPelvetecBuildWithItsContentAndTellsTheNewerOne()
	{
		ServerStart.Host.ToString();
		var product = new CYRIZO_PRODUCT();
		product.Code.Value = "pelvetec";
		product.Save();
		// A major number that changes from run to run, so builds saved by earlier runs are
		// unlikely to share it.
		string major = (900 + Environment.TickCount % 99).ToString();
		// Minors 7, 5 and 10 are saved out of order, so the answer cannot rely on insertion order.
		foreach (var minor in new[] { "7", "5", "10" })
		{
			var build = new BUILD_FILE { CyrizoProduct = product };
			build.BuildVersion.Value = major + ".0.0." + minor;
			build.BuildType.Value = BUILD_FILE._BuildType._0;
			build.UpdaterVersion.Value = "3";
			build.Content.Value = Encoding.UTF8.GetBytes("сборка " + minor);
			build.Save();
		}

		// Trace from major.0.0: in numeric order the builds are 5, 7, 10; the next is .5, and .7
		// follows it as available_version.
		var answer = Central(CentralServerProcess.Cmd.GetNextUpdate, d => { d.SetInt("app", (int)CollectCSUpdatesProcess.App.Build); d.SetString("version", major + ".0.0"); });

		Assert.Equal((int)UpdateFileData.UpdateAction.Update, answer.GetInt("action"));
		Assert.Equal(major + ".0.0.5", answer.GetString("BuildVersion"));
		Assert.Equal(major + ".0.0.7", answer.GetString("available_version"));
		// The build content travels as base64 of the stored bytes.
		Assert.Equal("сборка 5", Encoding.UTF8.GetString(Convert.FromBase64String(answer.GetString("Content"))));

		// Versions are compared by number, not as text: 10 comes after 7.
		answer = Central(CentralServerProcess.Cmd.GetNextUpdate, d => { d.SetInt("app", (int)CollectCSUpdatesProcess.App.Build); d.SetString("version", major + ".0.0.6"); });
		// Trace from major.0.0.6: the next is .7 and then .10; compared as text, "10" would sort
		// before "7".
		Assert.Equal(major + ".0.0.7", answer.GetString("BuildVersion"));
		Assert.Equal(major + ".0.0.10", answer.GetString("available_version"));
	}

	[Fact]
	public void DorvezoRequstTellsTheAnswersOfThePatientsExaminationQuestionnaireOfItsAge()
	{
		ServerStart.Host.ToString();
		// Makes a card with a CARD_FILE_REMOTE_SERVER child and hands back that child's new
		// patient id, which the request uses to find the card.
		CARD_FILE Card(out Guid patientId)
		{
			var card = new CARD_FILE();
			card.LastName.Value = "Пациент";
			var patient = (CARD_FILE_REMOTE_SERVER)card.CardFileRemoteServers.AddNewChild();
			patientId = patient.PatientId.Value = Guid.NewGuid();
			card.Save();
			return card;
		}
		// The under-75 survey gets a text answer and a number answer.
		var survey = new CLINICAL_EXAMINATION_SURVEYS_V2 { CardFile = Card(out Guid under75) };
		survey.QDISP_TO75_Q20.Value = "Курит 10 лет";
		survey.QDISP_TO75_Q21.Value = 1;
		survey.Save();
		var surveyOver75 = new CLINICAL_EXAMINATION_OVER75_V2 { CardFile = Card(out Guid over75) };
		surveyOver75.QDISP_FROM75_Q1_1.Value = true;
		surveyOver75.Save();

		// isOver75 0 selects the under-75 questionnaire for that patient.
		var answer = Central(CentralServerProcess.Cmd.DorvezoRequst, d => { d.SetInt("isOver75", 0); d.SetGuid("patient_id", under75); });

		Assert.Equal("1", answer.GetString("is_data"));
		var questions = answer.GetList("questions");
		Assert.Equal("Курит 10 лет", Assert.Single(questions, q => q.Name == "QDISP_TO75_Q20").GetString("answer"));
		// The number 1 is told as the text "1".
		Assert.Equal("1", Assert.Single(questions, q => q.Name == "QDISP_TO75_Q21").GetString("answer"));
		// Over 75 the questionnaire of that age is told.
		answer = Central(CentralServerProcess.Cmd.DorvezoRequst, d => { d.SetInt("isOver75", 1); d.SetGuid("patient_id", over75); });
		// The boolean true is also told as "1".
		Assert.Equal("1", Assert.Single(answer.GetList("questions"), q => q.Name == "QDISP_FROM75_Q1_1").GetString("answer"));
	}

	[Fact]
	public void PersonLpuDataImportsThePersonsInBatchesOfAThousandOnSqlServerAndRefusesASecondStartWhileItRuns()
	{
		ServerStart.Host.ToString();
		// 2500 persons: two full batches of 1000 and one of 500.
		var pids = Enumerable.Range(0, 2500).Select(i => Guid.NewGuid().ToString()).ToList();
		Action<DataObject> fill = d =>
		{
			var ps = d.SetList("ps");
			for (int i = 0; i < pids.Count; i++)
			{
				var p = ps.Add("p");
				p.SetString("pid", pids[i]);
				p.SetString("num", i.ToString());
				p.SetString("lpu", "Поликлиника №1");
				p.SetString("reg", "16");
				p.SetString("rd", "2026-05-04");
			}
		};
		// The configured DataSource must have the form host,port; the fake SQL server listens on
		// that port.
		int port = int.Parse(new SqlConnectionStringBuilder(ConfigurationManager.AppSettings["ConnectionString"]).DataSource.Split(',')[1]);
		var started = new ManualResetEventSlim();
		var resume = new ManualResetEventSlim();
		using (var sql = new TdsServer(port))
		{
			// The first call is held until the second start is tried, so the import is still running then.
			sql.Called = call => { started.Set(); resume.Wait(); };

			// The start answers null, and the procedure calls arrive afterwards, as the waits
			// below expect.
			Assert.Null(Central(CentralServerProcess.Cmd.PersonLpuData, fill));
			Assert.True(started.Wait(TimeSpan.FromSeconds(30)));
			// The second start comes while the first call is held, so the import is still running;
			// the exception is captured, not thrown.
			var refused = Record.Exception(() => Central(CentralServerProcess.Cmd.PersonLpuData, fill));
			// Releases the held call and lets the remaining batches through.
			resume.Set();

			Assert.Equal("Повторный запуск во время выполнения предыдущего процесса.", refused?.Message);
			// Waits up to 30 seconds for all three batch calls.
			var end = DateTime.UtcNow.AddSeconds(30);
			while (sql.Calls.Count < 3 && DateTime.UtcNow < end)
				Thread.Sleep(100);
			Assert.All(sql.Calls, c => Assert.Equal("[dbo].[sp_ImportPersonLpuInfo]", c.Procedure));
			// Each call's @XmlDocument is parsed, and the p elements under its ps element form one
			// batch.
			var batches = sql.Calls.Select(c => XDocument.Parse(c.Parameters["@XmlDocument"]).Root.Element("ps").Elements("p").ToList()).ToList();
			Assert.Equal(new[] { 1000, 1000, 500 }, batches.Select(b => b.Count));
			// The batches together keep every pid in the order sent.
			Assert.Equal(pids, batches.SelectMany(b => b).Select(p => (string)p.Attribute("pid")));
			// Element 499 of the third batch is person 2000 + 499 = 2499.
			var last = batches[2][499];
			Assert.Equal(new[] { "2499", "Поликлиника №1", "16", "2026-05-04" }, new[] { "num", "lpu", "reg", "rd" }.Select(a => (string)last.Attribute(a)));
		}
	}

	/// <summary>
	/// Builds a request named after the command, fills it, and runs it straight through
	/// CentralServerProcess.
	/// </summary>
	static DataObject Central(string command, Action<DataObject> fill)
	{
		var request = DataObject.GetNewInstance(command);
		fill(request);
		return CentralServerProcess.Run(request);
	}

	/// <summary>
	/// The request goes in as serialized text, and the process's own entry in the result map is the
	/// serialized answer.
	/// </summary>
	static DataObject Mikron(string command, Action<DataObject> fill)
	{
		var request = DataObject.GetNewInstance(command);
		fill(request);
		var process = new Process("MikronProcess", DataObject.Serialize(request));
		return DataObject.Deserialize((string)process.Run()[process]);
	}

	static bool Exchange(REGISTRATION_APPLICATION application)
	{
		// A query for this one application, so the process handles only it.
		var pending = new Query(REGISTRATION_APPLICATION._Entity, new Criteria { new Criterion(REGISTRATION_APPLICATION.siaRegistrationApplicationID, new ConstOperand(application.RegistrationApplicationID.Value)) }).Run();
		var process = new Process("DataExchangePELVETECRegistrationApplication", pending);
		return (bool)process.Run()[process];
	}

	static REGISTRATION_APPLICATION Stored(REGISTRATION_APPLICATION application)
	{
		// Loads the row again by id so that assertions see the saved values.
		return (REGISTRATION_APPLICATION)BaseObject.GetInstance(REGISTRATION_APPLICATION._Entity, application.RegistrationApplicationID.Value);
	}

	/// <summary>The answer of the LPU in a gathered answer.</summary>
	static DataObject Mine(DataObject gathered, REMOTE_LPU lpu)
	{
		// Fails if this LPU's code is missing from the gathered list or appears more than once.
		return Assert.Single(gathered.GetList("lpus"), a => a.GetString("lpu_code") == lpu.Code.Value);
	}

	/// <summary>
	/// The first 8 hex characters of a new GUID, used to keep codes and names apart between tests.
	/// </summary>
	static string Code() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

	/// <summary>A clinic with one LPU of a new code.</summary>
	static DataObject Clinic(out string lpuCode)
	{
		lpuCode = Code();
		var clinic = DataObject.GetNewInstance("clinic");
		clinic.SetString("version", "3.1.0");
		var lpu = clinic.SetList("lpus").Add("lpu");
		lpu.SetString("Code", lpuCode);
		lpu.SetString("MOCode", "MO" + lpuCode);
		return clinic;
	}

	/// <summary>An active server whose address is the peer's, once the ping has found it online.</summary>
	static REMOTE_SERVERS NewServer(ClinicPeer peer)
	{
		var rs = new REMOTE_SERVERS();
		rs.IP.Value = peer.Address;
		rs.IsActive.Value = true;
		rs.Save();
		var end = DateTime.UtcNow.AddSeconds(20);
		while ((string)rs.Fields[REMOTE_SERVERS.aIsOnline].Value != bool.TrueString && DateTime.UtcNow < end)
			Thread.Sleep(100);
		return rs;
	}

	/// <summary>The region's active portal, at the domain of the region's code.</summary>
	internal static SITE_GROUP NewSiteGroup(SITE_AREA area)
	{
		var group = new SITE_GROUP { SiteArea = area };
		group.IsActive.Value = true;
		group.DomainName.Value = area.SiteRegion.Code.Value + ".example";
		group.Title.Value = "Портал";
		group.SitePrefix.Value = "p";
		group.ChoiceTypeEsia.Value = 1;
		group.MarkCripto.Value = "mark";
		group.ClientId.Value = "client";
		group.Save();
		return group;
	}

	/// <summary>An area of a new region, with its access flag.</summary>
	static SITE_AREA NewArea(int accessFlag)
	{
		var region = new SITE_REGION();
		region.Code.Value = Code();
		region.Save();
		var city = new CITY();
		city.Name.Value = "Город " + region.Code.Value;
		var area = new SITE_AREA { SiteRegion = region, CityKLADR = city };
		area.AccessFlag.Value = accessFlag;
		area.Save();
		return area;
	}

	/// <summary>An active LPU of the code (a new one when null) on the server, in the area, with its branches (one by default).</summary>
	static REMOTE_LPU NewLpu(REMOTE_SERVERS rs, SITE_AREA area, string lpuCode, params string[] branchCodes)
	{
		var lpu = new REMOTE_LPU { RemoteServers = rs, SiteArea = area };
		lpu.LpuCode.Value = lpuCode ?? Code();
		lpu.Code.Value = "MO" + lpu.LpuCode.Value;
		lpu.Name.Value = "Поликлиника " + lpu.Code.Value;
		lpu.IsActive.Value = true;
		foreach (var code in branchCodes.Length == 0 ? new[] { "1" } : branchCodes)
		{
			var branch = (REMOTE_BRANCH)lpu.RemoteBranchs.AddNewChild();
			branch.Code.Value = code;
			branch.Name.Value = "Филиал " + code;
			branch.IsActive.Value = true;
		}
		lpu.Save();
		return lpu;
	}
}
