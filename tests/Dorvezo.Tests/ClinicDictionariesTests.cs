/*
 * Checks that the dictionary-loading processes of a remote server copy a clinic's data into local
 * entities: states with their addresses, workers with posts and holidays, paid services with
 * costs, and request types. It also checks that the services status the ping reports can be read
 * and switched. Each test builds a clinic DataObject tree and hands it to a ClinicPeer that
 * answers from it. It then stores a REMOTE_SERVERS pointing at the peer's address, usually with a
 * REMOTE_LPU and branch "1", runs a process and queries what was saved. The clinic tree stays
 * live, so a test can change it between two runs.
 */
using GEst.Expression;
using VCLib.Common;
using VCLib.Entities;
using VCLib.SDProcessing;
using DORVEZO.Processes;
using ClinicServer;

namespace Dorvezo.Tests;

/// <summary>The dictionaries a clinic server (PELVETEC) gives: the stand-in peer on 127.0.0.1 answers from the clinic's data.</summary>
public class ClinicDictionariesTests
{
	/// <summary>
	/// Reading ServerStart.Host runs whatever its getter sets up before each test; the returned
	/// string is discarded.
	/// </summary>
	public ClinicDictionariesTests() { ServerStart.Host.ToString(); }

	[Fact]
	public void RemoteServerStatesAddressesProcessStoresTheStatesOfTheBranchWithTheirAddresses()
	{
		var city = new CITY();
		// Eleven random digits plus "00" give a 13-character city code; the address below cites
		// only its first 11 characters, and the assertion expects the stored city to be found from
		// that prefix.
		city.Code.Value = Code(11) + "00";
		city.Name.Value = "Город " + city.Code.Value;
		city.Save();
		var clinic = Clinic(out var branch);
		var state = branch.SetList("states").Add("state");
		state.SetInt("number", 7);
		state.SetGuid("id", Guid.NewGuid());
		state.SetString("state_profile", "терапевтический");
		var address = state.SetList("state_addrs").Add("addr");
		address.SetString("kladr_code", city.Code.Value.Substring(0, 11));
		address.SetString("houses", "1;2;3");
		// A city only the clinic knows: its KLADR record comes from the clinic server.
		var kladr = clinic.SetList("kladr").Add("record");
		// Thirteen random digits that are not saved locally as a CITY, so the territory's name can
		// only come from this record the peer supplies.
		kladr.SetString("code", Code(13));
		kladr.SetString("type", "CITY");
		kladr.SetString("name", "Село " + kladr.GetString("code"));
		kladr.SetString("okato", "");
		kladr.SetString("city_type", "с");
		address = state.GetList("state_addrs").Add("addr");
		address.SetString("kladr_code", kladr.GetString("code"));
		address.SetString("houses", "5");
		// A street with no city of its own.
		var street = new STREET();
		street.Code.Value = Code(15) + "00";
		street.Name.Value = "Улица " + street.Code.Value;
		street.Save();
		address = state.GetList("state_addrs").Add("addr");
		// The street's code is 15 random digits plus "00"; the address carries the 15-digit
		// prefix, and the expected territory has no City, so its name is read from StreetName.
		address.SetString("kladr_code", street.Code.Value.Substring(0, 15));
		address.SetString("houses", "9");

		// The peer lives until the test ends; the server rows created below point at its Address.
		using var peer = new ClinicPeer(clinic);
		var rb = NewBranch(peer, clinic);
		var process = RemoteServerStatesAddressesProcess.Create(rb);
		// Run returns results keyed by process; these loading processes are expected to leave null
		// under their own key, whereas the status process further down leaves its boolean there.
		Assert.Null(process.Run()[process]);

		// Exactly one REMOTE_BRANCH_STATE must reference the branch; Assert.Single fails on none
		// and on a duplicate.
		var stored = (REMOTE_BRANCH_STATE)Assert.Single(new Query(REMOTE_BRANCH_STATE._Entity, new Criteria { new Criterion(REMOTE_BRANCH_STATE.sipRemoteBranch, new BaseObjectOperand(rb)) }).Run());
		Assert.Equal(7, stored.State.Value);
		// Each territory is written as name:houses, with the semicolons of "1;2;3" expected back
		// as commas. Ordinal sorting by code point puts Г before С before У, so the expected array
		// is already in that order.
		Assert.Equal(new[] { city.Name.Value + ":1,2,3", kladr.GetString("name") + ":5", street.Name.Value + ":9" },
			stored.BranchTerritorys.Cast<BRANCH_TERRITORY>().Select(t => (t.City?.Name.Value ?? t.StreetName.Value) + ":" + t.Houses.Value).OrderBy(t => t, StringComparer.Ordinal));
	}

	[Fact]
	public void RemoteServerPersonnelProcessStoresTheWorkersOfTheBranchWithTheirPosts()
	{
		var group = new ENUMS();
		group.EnumType.Value = "PostTypeGroup";
		// A random code from 1000 up keeps this PostTypeGroup apart from rows other tests saved.
		group.Code.Value = Random.Shared.Next(1000, int.MaxValue);
		group.Name.Value = "Врачи";
		group.Save();
		var clinic = Clinic(out var branch);
		var worker = branch.SetList("workers").Add("worker");
		// Sent in lowercase; the assertion further down expects the stored last name as "Иванов",
		// with a capital first letter.
		worker.SetString("lastname", "иванов");
		worker.SetString("firstname", "Иван");
		worker.SetString("fathername", "Иванович");
		worker.SetString("snils", Snils());
		var holiday = worker.SetList("holidays").Add("holiday");
		holiday.SetDateTime("begin", new DateTime(2026, 8, 1));
		holiday.SetDateTime("end", new DateTime(2026, 8, 14));
		// The worker is already known as a doctor of another LPU, with a holiday there.
		var doctor = new PERSONNEL();
		doctor.Snils.Value = worker.GetString("snils");
		// This PERSONNEL has the same SNILS as the worker, so loading is expected to reuse it; its
		// holiday belongs to a separate REMOTE_LPU that gets one branch before saving.
		var otherHoliday = (PERSONNEL_LPU_HOLIDAY)doctor.PersonnelLpuHolidays.AddNewChild();
		otherHoliday.StartDate.Value = new DateTime(2026, 7, 1);
		otherHoliday.EndDate.Value = new DateTime(2026, 7, 14);
		otherHoliday.RemoteLpu = new REMOTE_LPU();
		otherHoliday.RemoteLpu.RemoteBranchs.AddNewChild();
		otherHoliday.RemoteLpu.Save();
		doctor.Save();
		var postId = Guid.NewGuid();
		var posts = worker.SetList("posts");
		// Two posts, the second one a part-time post.
		foreach (var id in new[] { postId, Guid.NewGuid() })
		{
			var post = posts.Add("post");
			post.SetGuid("postid", id);
			post.SetString("profile", "1");
			// Both posts take their names from postId, so they share one speciality and post type
			// name while their postid values differ.
			post.SetString("spec_name", "Терапевт " + postId);
			post.SetString("spec_code", "27");
			post.SetString("post_type_name", "Врач-терапевт " + postId);
			post.SetString("post_type_code", "109");
			post.SetInt("post_type_group_code", group.Code.Value);
		}

		using var peer = new ClinicPeer(clinic);
		var rb = NewBranch(peer, clinic);
		// Loaded twice: the second load finds the posts it stored.
		for (int run = 0; run < 2; run++)
		{
			// A fresh process for each run; both runs share rb, so the second sees what the first
			// stored.
			var process = RemoteServerPersonnelProcess.Create(rb);
			Assert.Null(process.Run()[process]);
		}

		// Querying by the first post's id must give a single PERSONNEL_LPU, which shows the second
		// run added no duplicate.
		var lpu = (PERSONNEL_LPU)Assert.Single(new Query(PERSONNEL_LPU._Entity, new Criteria { new Criterion(PERSONNEL_LPU.siaRemotePostID, new ConstOperand(postId)) }).Run());
		Assert.Equal(rb.RemoteBranchID.Value, lpu.RemoteBranch.RemoteBranchID.Value);
		// Last name, first name and SNILS all come from the PERSONNEL row matched by SNILS.
		Assert.Equal("Иванов Иван " + worker.GetString("snils"), lpu.Personnel.LastName.Value + " " + lpu.Personnel.FirstName.Value + " " + lpu.Personnel.Snils.Value);
		Assert.Equal("Терапевт " + postId, lpu.Speciality.Name.Value);
		Assert.Equal(group.Code.Value, lpu.PostType.PostTypeGroup.Code.Value);
		// The holiday is stored once, and the other LPU's holiday stays.
		Assert.Equal(new[] { new DateTime(2026, 7, 1), new DateTime(2026, 8, 1) }, ((PERSONNEL)BaseObject.GetInstance(PERSONNEL._Entity, doctor.PersonnelID.Value))
			.PersonnelLpuHolidays.Cast<PERSONNEL_LPU_HOLIDAY>().Select(h => h.StartDate.Value).OrderBy(d => d));
	}

	[Fact]
	public void RemoteServerServiceProcessStoresTheServicesOfTheBranchWithTheirCosts()
	{
		var clinic = Clinic(out var branch);
		Service(branch, out var medService);
		var cost = branch.GetList("services")[0].SetList("costs").Add("cost");
		cost.SetString("cost", "150");
		cost.SetString("age_group", "взрослые");
		cost.SetInt("permission", 2);
		cost.SetGuid("servicecost_id", Guid.NewGuid());

		using var peer = new ClinicPeer(clinic);
		var rb = NewBranch(peer, clinic);
		var process = RemoteServerServiceProcess.Create(rb);
		Assert.Null(process.Run()[process]);

		var stored = StoredService(rb);
		Assert.Equal(medService, stored.MedicalServiceIDRemoteBranch.Value);
		Assert.Equal("Прием " + medService, stored.MedicalService.Name.Value);
		var storedCost = (MEDICAL_SERVICE_COST)Assert.Single(stored.MedicalServiceCosts.Cast<MEDICAL_SERVICE_COST>());
		Assert.Equal("взрослые:150", storedCost.AgeGroup.Value + ":" + storedCost.Cost.Value);
	}

	[Fact]
	public void RemoteServerAllDictionariesProcessLoadsTheDictionariesOfEachBranchAndLogsWhatFailed()
	{
		var clinic = Clinic(out var branch);
		var state = branch.SetList("states").Add("state");
		state.SetInt("number", 3);
		state.SetGuid("id", Guid.NewGuid());
		string kladrCode = Code(13);
		state.SetList("state_addrs").Add("addr").SetString("kladr_code", kladrCode);
		Service(branch, out var medService);
		branch.SetString("Address", "ул. Баумана, 1");

		using var peer = new ClinicPeer(clinic);
		var rb = NewBranch(peer, clinic);
		// The process takes the server, not the branch, so it reaches the branch through the
		// server's LPUs.
		var process = RemoteServerAllDictionariesProcess.Create(rb.RemoteLpu.RemoteServers);
		// The LPU is synchronised first: the branch the clinic reports stays one branch to load.
		process.SetParameterValue("IgnoreSyncFlag", true);
		// GetRemoteServerDictionariesLog turns the run's results into text whose lines are
		// searched below.
		var log = RemoteServerAllDictionariesProcess.GetRemoteServerDictionariesLog(process.Run());

		// The branch's dictionaries are loaded once.
		Assert.Single(log.Split('\n'), line => line.Contains("Не найден объект в КЛАДРе с кодом '" + kladrCode + "', участок 3"));
		// The unknown KLADR code only goes to the log: the state itself is still stored, and only
		// once.
		Assert.Single(new Query(REMOTE_BRANCH_STATE._Entity, new Criteria { new Criterion(REMOTE_BRANCH_STATE.sipRemoteBranch, new BaseObjectOperand(rb)) }).Run());
		Assert.Equal(medService, StoredService(rb).MedicalServiceIDRemoteBranch.Value);
	}

	[Fact]
	public void UpdateAllRemoteServersDictionariesLoadsTheDictionariesOfEveryActiveServer()
	{
		var clinic = Clinic(out var branch);
		Service(branch, out var medService);

		using var peer = new ClinicPeer(clinic);
		var rb = NewBranch(peer, clinic);
		// Started by name with no parameters; the active server NewServer made is among those it
		// loads, so rb's service appears.
		new Process("UpdateAllRemoteServersDictionaries").Run();

		Assert.Equal(medService, StoredService(rb).MedicalServiceIDRemoteBranch.Value);
	}

	[Fact]
	public void GetRemoteServerRequestTypesProcessGivesTheServerARequestOfEachTypeOfTheClinic()
	{
		var clinic = Clinic(out _);
		var type = clinic.SetList("request_types").Add("type");
		type.SetString("code", "T" + Code(8));
		type.SetString("name", "Запись к врачу");

		using var peer = new ClinicPeer(clinic);
		var rs = NewServer(peer);
		var process = GetRemoteServerRequestTypesProcess.Create(rs);
		Assert.Null(process.Run()[process]);

		// Reloaded by id so the assertions read the stored request list, not the in-memory rs.
		var stored = (REMOTE_SERVERS)BaseObject.GetInstance(REMOTE_SERVERS._Entity, rs.RemoteServersID.Value);
		var request = (REMOTE_SERVER_REQUEST)Assert.Single(stored.RemoteServerRequests.Cast<REMOTE_SERVER_REQUEST>());
		Assert.True(request.IsActive.Value);
		Assert.Equal(type.GetString("code") + ":Запись к врачу", request.RemoteServerRequestType.Code.Value + ":" + request.RemoteServerRequestType.Name.Value);

		// Renaming in the live tree changes what the peer answers on the next run.
		type.SetString("name", "Запись к специалисту");
		process = GetRemoteServerRequestTypesProcess.Create(rs);
		Assert.Null(process.Run()[process]);
		stored = (REMOTE_SERVERS)BaseObject.GetInstance(REMOTE_SERVERS._Entity, rs.RemoteServersID.Value);
		var renamed = (REMOTE_SERVER_REQUEST)Assert.Single(stored.RemoteServerRequests.Cast<REMOTE_SERVER_REQUEST>());
		// Comparing both ids before and after shows the rename updated the existing request and
		// type rather than adding new ones.
		Assert.Equal(request.RemoteServerRequestID.Value + ":" + request.RemoteServerRequestType.RemoteServerRequestTypeID.Value + ":Запись к специалисту",
			renamed.RemoteServerRequestID.Value + ":" + renamed.RemoteServerRequestType.RemoteServerRequestTypeID.Value + ":" + renamed.RemoteServerRequestType.Name.Value);
	}

	[Fact]
	public void GetRemoteServerServicesStatusTellsTheStatusTheClinicServerGaveInItsPing()
	{
		var clinic = Clinic(out _);
		// Names and flags alternate: notify has 0, records has 1.
		clinic.SetString("services", "notify;0;records;1");

		using var peer = new ClinicPeer(clinic);
		var rs = NewServer(peer);

		// A name the ping did not list gives null rather than false.
		Assert.Equal(new bool?[] { false, true, null }, new[] { "notify", "records", "other" }.Select(name => ServicesStatus(rs, name)));
	}

	[Fact]
	public void SetRemoteServerServicesStatusTurnsTheServiceOfTheClinicServerOff()
	{
		var clinic = Clinic(out _);
		clinic.SetString("services", "notify;1");

		using var peer = new ClinicPeer(clinic);
		var rs = NewServer(peer);
		var process = new Process(REMOTE_SERVERS.SetRemoteServerServicesStatus, rs);
		process.SetParameterValue("ServiceName", "notify");
		process.SetParameterValue("Status", false);

		Assert.Equal(false, process.Run()[process]);
		// The peer wrote the new flag back into the clinic tree it serves.
		Assert.Equal("notify;0", clinic.GetString("services"));
	}

	static bool? ServicesStatus(REMOTE_SERVERS rs, string name)
	{
		// The status comes back under the process key and is cast to bool? so an unknown name
		// stays null.
		var process = new Process(REMOTE_SERVERS.GetRemoteServerServicesStatus, rs);
		process.SetParameterValue("ServiceName", name);
		return (bool?)process.Run()[process];
	}

	/// <summary>A paid service of the branch, of a new id.</summary>
	static void Service(DataObject branch, out Guid medService)
	{
		var service = branch.SetList("services").Add("service");
		medService = Guid.NewGuid();
		service.SetString("code", "A01");
		service.SetString("name", "Прием " + medService);
		service.SetString("service_type", "1");
		service.SetInt("profile", 3);
		service.SetInt("paytype", 1);
		service.SetGuid("med_service", medService);
	}

	static REMOTE_BRANCH_MEDICAL_SERVICE StoredService(REMOTE_BRANCH rb)
	{
		// Exactly one service row must reference the branch.
		return (REMOTE_BRANCH_MEDICAL_SERVICE)Assert.Single(new Query(REMOTE_BRANCH_MEDICAL_SERVICE._Entity, new Criteria { new Criterion(REMOTE_BRANCH_MEDICAL_SERVICE.sipRemoteBranch, new BaseObjectOperand(rb)) }).Run());
	}

	/// <summary>A clinic with one LPU of a new code and one branch, "1", whose lists the test fills.</summary>
	static DataObject Clinic(out DataObject branch)
	{
		// Each call draws a new LPU code, so rows from earlier tests do not match this clinic.
		string lpuCode = Code(8);
		var clinic = DataObject.GetNewInstance("clinic");
		clinic.SetString("version", "3.1.0");
		var lpu = clinic.SetList("lpus").Add("lpu");
		lpu.SetString("Code", lpuCode);
		lpu.SetString("MOCode", "MO" + lpuCode);
		lpu.SetString("Name", "Поликлиника " + lpuCode);
		// The only branch; NewBranch stores its local counterpart with the same code "1".
		branch = lpu.SetList("Branches").Add("branch");
		branch.SetString("Code", "1");
		branch.SetString("Name", "Филиал 1");
		return clinic;
	}

	/// <summary>The clinic's branch stored under an active server whose address is the peer's, once the ping finds it online.</summary>
	static REMOTE_BRANCH NewBranch(ClinicPeer peer, DataObject clinic)
	{
		var rs = NewServer(peer);
		var lpu = new REMOTE_LPU();
		lpu.RemoteServers = rs;
		// The local LPU takes the clinic's LPU code, with "MO" plus that code as Code, the same
		// value the clinic gives as MOCode.
		lpu.LpuCode.Value = clinic.GetList("lpus")[0].GetString("Code");
		lpu.Code.Value = "MO" + lpu.LpuCode.Value;
		lpu.Name.Value = "Поликлиника";
		var branch = (REMOTE_BRANCH)lpu.RemoteBranchs.AddNewChild();
		branch.Code.Value = "1";
		branch.Name.Value = "Филиал 1";
		branch.Services.Value = GEst_Message.SerivesRemoteBranch.GetPersonnel;
		lpu.Save();
		return branch;
	}

	/// <summary>An active server whose address is the peer's, once the ping finds it online.</summary>
	static REMOTE_SERVERS NewServer(ClinicPeer peer)
	{
		var rs = new REMOTE_SERVERS();
		rs.IP.Value = peer.Address;
		rs.IsActive.Value = true;
		rs.Save();
		// The aIsOnline field holds text and is compared with bool.TrueString; the test fails if
		// the ping has not found the peer within Until's 20 seconds.
		Assert.True(Until(() => (string)rs.Fields[REMOTE_SERVERS.aIsOnline].Value == bool.TrueString));
		return rs;
	}

	/// <summary>
	/// A string of length random decimal digits with leading zeros kept, e.g. Code(3) could give
	/// "047".
	/// </summary>
	static string Code(int length) { return string.Concat(Enumerable.Range(0, length).Select(_ => (char)('0' + Random.Shared.Next(10)))); }

	/// <summary>A new valid SNILS: nine digits and their check number.</summary>
	static string Snils()
	{
		string digits = Code(9);
		// Digit i is weighted 9 - i, so weights run from 9 down to 1.
		int sum = digits.Select((c, i) => (c - '0') * (9 - i)).Sum();
		// A sum under 100 is the check number, padded to two digits; otherwise it is taken mod 101
		// then mod 100. For "999999999": sum 405, 405 % 101 = 1, giving "99999999901"; a sum of
		// 100 or 101 gives "00".
		return digits + (sum < 100 ? sum : sum % 101 % 100).ToString("00");
	}

	static bool Until(Func<bool> condition)
	{
		var end = DateTime.UtcNow.AddSeconds(20);
		// Checks first, so a condition already true returns at once; otherwise polls every 100 ms
		// and returns false once 20 seconds have passed.
		while (!condition())
		{
			if (DateTime.UtcNow > end) return false;
			Thread.Sleep(100);
		}
		return true;
	}
}
