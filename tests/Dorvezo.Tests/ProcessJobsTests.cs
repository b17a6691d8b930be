/*
 * Runs server processes against the host started once in the constructor and checks what each
 * leaves behind: stored entities, files, output values, or the stored procedures it called. Tests
 * build and insert entities through `KernelInsertProcess`, then start a process either by its name
 * through `Process` or through its own `Create` factory. Procedure calls are read from the shared
 * `ExecStoredProcedureProcess.Calls` log by taking only the entries added while the action ran.
 * The tests share the in-memory store, the file storage folder and
 * `RemoteLpuHolder.CurrentHolder`, which is why they run one at a time.
 */
using System.IO;
using System.IO.Compression;
using GEst.Processes.LowLevel;
using VCLib.Common;
using VCLib.Entities;
using DORVEZO.Common;
using DORVEZO.Server;

namespace Dorvezo.Tests;

/// <summary>The processes a caller runs against the started server, one test each.</summary>
public class ProcessJobsTests
{
	/// <summary>
	/// Reading `Host` makes the `Lazy` start the server before the first test; each later
	/// constructor gets the same started instance, and the string itself is thrown away.
	/// </summary>
	public ProcessJobsTests() { ServerStart.Host.ToString(); }

	static void Insert(params BaseObject[] objects)
	{
		// Each object is stored by its own insert run in the order given, and the tests pass
		// referenced objects before those that point at them.
		foreach (var bo in objects) KernelInsertProcess.Create(bo).Run();
	}

	/// <summary>The stored procedures called while the action ran, by name.</summary>
	static List<(string Procedure, System.Collections.Hashtable Parameters)> ProceduresCalledBy(Action action)
	{
		int before;
		// The count is taken under the list's lock, so `Skip(before)` returns only calls appended
		// after this point, provided entries are only ever added.
		lock (ExecStoredProcedureProcess.Calls) before = ExecStoredProcedureProcess.Calls.Count;
		action();
		// The slice is copied under the lock, so calls made later by other code cannot change the
		// returned list.
		lock (ExecStoredProcedureProcess.Calls) return ExecStoredProcedureProcess.Calls.Skip(before).ToList();
	}

	static byte[] Zip(params (string Name, string Text)[] entries)
	{
		// The archive's `using` block ends before `ToArray`, because `ZipArchive` writes its
		// central directory only when disposed; `ToArray` still works on the closed
		// `MemoryStream`.
		using var ms = new MemoryStream();
		using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
			foreach (var (name, text) in entries)
				using (var w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write(text);
		return ms.ToArray();
	}

	[Fact]
	public void CheckFileExistProcessTellsWhetherTheFileIsInTheStorageFolder()
	{
		var file = new FILE();
		// The stored file's name is its primary key, a dot, and its description's `Index`.
		string path = System.IO.Path.Combine(BaseConfiguration.FileStorageFolder, file.PrimaryKey + "." + file.Description.Index);
		Assert.False(DORVEZO.Processes.CheckFileExistProcess.Run(file));

		Directory.CreateDirectory(BaseConfiguration.FileStorageFolder);
		File.WriteAllText(path, "content");
		try { Assert.True(DORVEZO.Processes.CheckFileExistProcess.Run(file)); }
		finally { File.Delete(path); }
	}

	[Fact]
	public void StatisticCountsTheLinksAndDuplicatesOfARegionAndIsStored()
	{
		var region = new REGION();
		var siteRegion = new SITE_REGION { RegionKLADR = region };
		siteRegion.Name.Value = "Район " + Guid.NewGuid();
		siteRegion.Code.Value = siteRegion.Name.Value;
		var city = new CITY { Region = region };
		var server = new REMOTE_SERVERS { City = city };
		server.IP.Value = "net.tcp://127.0.0.1:8713/MsgService";
		Guid twice = Guid.NewGuid();
		Insert(region, siteRegion, city, server);
		// Three links with one patient repeated give prikrs 3 (all links) and dubls 2 (the two
		// links of the repeated patient).
		foreach (var patient in new[] { twice, twice, Guid.NewGuid() })
		{
			var link = new CARD_FILE_REMOTE_SERVER { RemoteServers = server };
			link.PatientId.Value = patient;
			Insert(link);
		}

		var output = new Process("Statistic").Run();

		// The process returns its result under the key "Statistic" and must also have saved it,
		// which `GetInstance` confirms.
		var stat = (STATISTIC)output["Statistic"];
		Assert.NotNull(BaseObject.GetInstance(STATISTIC._Entity, stat.StatisticID.Value));
		// The region's row is found by the random name given to its site region, so rows from
		// other tests cannot match.
		var row = System.Xml.Linq.XElement.Parse(stat.Privyazki.Value).Descendants("data")
			.Single(d => d.Elements("value").Any(v => (string)v.Attribute("name") == "name" && v.Value == siteRegion.Name.Value));
		Assert.Equal("3", row.Elements("value").Single(v => (string)v.Attribute("name") == "prikrs").Value);
		Assert.Equal("2", row.Elements("value").Single(v => (string)v.Attribute("name") == "dubls").Value);
	}

	[Fact]
	public void DeactivatePersonnelProcessStoresTheDoctorAsInactive()
	{
		var doctor = new PERSONNEL();
		doctor.LastName.Value = "Деактивируемый";
		doctor.IsActive.Value = true;
		doctor.Save();

		DORVEZO.Processes.DeactivatePersonnelProcess.Create(doctor).Run();

		Assert.False(((PERSONNEL)BaseObject.GetInstance(PERSONNEL._Entity, doctor.PersonnelID.Value)).IsActive.Value);
	}

	[Fact]
	public void UpdateAttachmentsProcessRunsTheProcedureForTheCardFile()
	{
		var card = new CARD_FILE();
		Insert(card);

		var calls = ProceduresCalledBy(() => DORVEZO.Processes.UpdateAttachmentsProcess.Create(card).Run());

		var call = Assert.Single(calls, c => c.Procedure == "sp_UpdateCardFileRemoteServer");
		// The procedure gets the card's key under the parameter name "@cardfileid".
		Assert.Equal(card.CardFileID.Value, call.Parameters["@cardfileid"]);
	}

	[Fact]
	public void DeleteOldRegistrationsRunsItsTwoProceduresInOrder()
	{
		var calls = ProceduresCalledBy(() => new Process("DeleteOldRegistrations").Run());

		// Only the "sp_DeleteOld" calls are compared, so other procedures the process runs do not
		// matter, but these two must come in this order.
		Assert.Equal(new[] { "sp_DeleteOldRegistrations", "sp_DeleteOldDoctorVisitNotify" },
			calls.Select(c => c.Procedure).Where(p => p.StartsWith("sp_DeleteOld")));
	}

	[Fact]
	public void FillBestDoctorsTableRunsItsProcedure()
	{
		var calls = ProceduresCalledBy(() => new Process("FillBestDoctorsTable").Run());

		Assert.Single(calls, c => c.Procedure == "sp_FillBestDoctorsTable");
	}

	[Fact]
	public void UpdateLpuHolderLoadsTheStoredLpusIntoTheHolderAgain()
	{
		var server = new REMOTE_SERVERS();
		server.IP.Value = "net.tcp://127.0.0.1:8713/MsgService";
		var lpu = (REMOTE_LPU)server.RemoteLpus.AddNewChild();
		lpu.LpuCode.Value = Guid.NewGuid().ToString("N");
		server.Save();
		// The holder has lost the clinic (as when the data changed under the server): the process reloads it.
		RemoteLpuHolder.CurrentHolder.innerHashtable.Remove(lpu.RemoteLpuID.Value);
		// This confirms the lookup really misses before the process runs.
		Assert.Null(RemoteLpuHolder.CurrentHolder.GetRemoteLPUByLpuCode(lpu.LpuCode.Value));

		new Process("UpdateLpuHolder").Run();

		Assert.Equal(lpu.RemoteLpuID.Value, RemoteLpuHolder.CurrentHolder.GetRemoteLPUByLpuCode(lpu.LpuCode.Value).RemoteLpuID.Value);
	}

	[Fact]
	public void GetFixedUpdateProcessMergesTheBuildWithItsFixes()
	{
		const string xml = "<applications><server><xmlUpdate><item name=\"{0}\"/></xmlUpdate></server></applications>";
		var build = new BUILD_FILE();
		build.BuildVersion.Value = "1.16.42.0";
		build.RequiredVersion.Value = "1.16.40.0";
		build.UpdaterVersion.Value = "3";
		build.BuildDescription.Value = "Сборка";
		// The build's files sit under 16.40 and the fix's under 16.41.
		build.Content.Value = Zip(("16.40/bin/a.dll", "build"), ("16.40/Update.xml", string.Format(xml, "a")), ("16.40/build.info", "old"));
		var fix = new ISSUE_FIX { BuildFile = build };
		fix.FixNumber.Value = 1;
		fix.FileDescription.Value = "Исправление";
		fix.Content.Value = Zip(("16.41/bin/a.dll", "fixed"), ("16.41/cfg/b.config", "b"), ("16.41/Update.xml", string.Format(xml, "b")));
		Insert(build, fix);

		var process = new Process("GetFixedUpdateProcess", build);
		// The output holds the zipped bytes under the process object itself as the key.
		using var zip = new ZipArchive(new MemoryStream((byte[])process.Run()[process]));

		string Read(string name) { using var r = new StreamReader(zip.GetEntry(name).Open()); return r.ReadToEnd(); }
		// All entries are renamed under 16.42, taken from the build version. The fix's `a.dll`
		// replaces the build's, the fix adds `b.config`, the fix's `Update.xml` items come before
		// the build's, and `build.info` gains a "16.42.1" section that joins the version with the
		// fix number.
		Assert.Equal(new[] { "16.42/Update.xml", "16.42/bin/a.dll", "16.42/build.info", "16.42/cfg/b.config" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
		Assert.Equal("fixed", Read("16.42/bin/a.dll"));
		Assert.Equal(new[] { "b", "a" }, System.Xml.Linq.XDocument.Parse(Read("16.42/Update.xml")).Descendants("item").Select(i => (string)i.Attribute("name")));
		Assert.StartsWith("[version]" + Environment.NewLine + "16.42", Read("16.42/build.info"));
		Assert.Contains("=== 16.42.1 ===" + Environment.NewLine + "Исправление", Read("16.42/build.info"));
	}

	[Fact]
	public void ExportDataIsClaimedByTheEmptyHandlerAndGivesNoOutput()
	{
		var output = new Process("ExportData").Run();

		Assert.Empty(output);
		// The output is empty because `EmptyHandler` lists "ExportData" among its process keys.
		Assert.Contains(Component.Find(EmptyHandler.Key).GetProcessKeys(), k => k.Name == "ExportData");
	}

	[Fact]
	public void UpdateUserRatingAveragesTheVisibleReviewsOfADoctorIntoItsEstimate()
	{
		var doctor = new PERSONNEL();
		var lpu = new REMOTE_LPU();
		var place = new PERSONNEL_LPU { Personnel = doctor, RemoteLpu = lpu };
		// The doctor's other clinic, where only the attitude is rated.
		var other = new PERSONNEL_LPU { Personnel = doctor, RemoteLpu = lpu };
		Insert(doctor, lpu, place, other);
		// At `place` the two visible reviews rate 4 and 5, so the rating and `CarefulExamination`
		// average 4.5. `AdviseDoctor` stays 5, so a 0 counts as no vote, and the hidden review
		// counts for nothing.
		foreach (var (at, rating, complex, visible) in new[] { (place, 4, "CarefulExamination:4;AdviseDoctor:5", true),
			(place, 5, "CarefulExamination:5;AdviseDoctor:0", true), (place, 1, "CarefulExamination:1", false), (other, 3, "AttitudeToPatient:3", true) })
		{
			var review = new REVIEW { PersonnelLpu = at };
			review.Rating.Value = rating;
			review.RatingComplex.Value = complex;
			review.Visible.Value = visible;
			Insert(review);
		}

		// The second run must still call the procedure once and leave a single estimate row, so
		// running it again does not duplicate estimates.
		for (int run = 0; run < 2; run++)
			Assert.Single(ProceduresCalledBy(() => new Process("UpdateUserRating").Run()), c => c.Procedure == "sp_UpdateUserRating");

		var estimate = (ESTIMATE_PERSONNE_LPU)Assert.Single(new Query(ESTIMATE_PERSONNE_LPU._Entity,
			new Criteria { new Criterion(ESTIMATE_PERSONNE_LPU.sipPersonnelLpu, new ConstOperand(place.PersonnelLpuID.Value)) }).Run());
		// `CountVotes` is stored as text.
		Assert.Equal("2", estimate.CountVotes.Value);
		Assert.Equal(4.5m, estimate.CarefulExamination.Value);
		Assert.Equal(5m, estimate.AdviseDoctor.Value);
		Assert.Equal(0m, estimate.AttitudeToPatient.Value);
		var stored = (PERSONNEL_LPU)BaseObject.GetInstance(PERSONNEL_LPU._Entity, place.PersonnelLpuID.Value);
		Assert.Equal(4.5m, stored.Rating.Value);
		Assert.Equal(2, stored.RatingCountVotes.Value);
		// The doctor's criteria average only the clinics that rated them: a criterion no review rated counts no vote.
		var overall = ((PERSONNEL)BaseObject.GetInstance(PERSONNEL._Entity, doctor.PersonnelID.Value)).Estimate;
		Assert.Equal(new[] { 4.5m, 3m, 5m }, new[] { overall.CarefulExamination.Value, overall.AttitudeToPatient.Value, overall.AdviseDoctor.Value });
	}
}
