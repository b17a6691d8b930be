/*
 * Checks the server's exchange with a clinic server: a ClinicPeer built from a "clinic" DataObject
 * (its version, LPUs and branches) listens on its Address, and a saved REMOTE_SERVERS record
 * points at it. Each test touches ServerStart.Host first, saves the server record, then polls with
 * Until for up to 20 seconds until the computed attributes, the mails or the stored rows reach the
 * expected state. The offline cases dispose the peer and then run the PingRemoteServer process by
 * hand. The LPU cases run the fetch or sync process and read back the REMOTE_LPU rows. Mails are
 * read back from the files a MailSink writes on the configured SmtpPort.
 */
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;
using VCLib.Common;
using VCLib.SDProcessing;
using DORVEZO.Processes;
using ClinicServer;
using DORVEZO.Server;
using SmtpSink;
using Path = System.IO.Path;

namespace Dorvezo.Tests;

/// <summary>The exchange with a clinic server (PELVETEC): the stand-in peer on 127.0.0.1 answers from the clinic's data.</summary>
public class ClinicServerTests
{
	[Fact]
	public void ThePingLoopFindsTheClinicServerOnlineWithItsVersionAndOfflineOnceItStops()
	{
		// The property is read only for its side effect, and the string is thrown away; it has to
		// happen before any entity is saved.
		ServerStart.Host.ToString();
		var clinic = DataObject.GetNewInstance("clinic");
		// The suffix, 0 to 999 from the tick count, makes the version differ from run to run, so
		// the equality check below cannot pass on a value left from an earlier run.
		clinic.SetString("version", "3.1." + Environment.TickCount % 1000);
		REMOTE_SERVERS rs;
		using (var peer = new ClinicPeer(clinic))
		{
			rs = NewServer(peer);

			// The computed attributes run GetRemoteServerState, GetRemoteServerVersion and GetRemoteServerLastOffline.
			Assert.True(Until(() => Attribute(rs, REMOTE_SERVERS.aIsOnline) == bool.TrueString));
			Assert.Equal(clinic.GetString("version"), Attribute(rs, REMOTE_SERVERS.aVersion));
			// A server that has never gone offline reports DateTime.MinValue; the attribute is
			// text, so it is parsed with the current culture it was formatted in.
			Assert.Equal(DateTime.MinValue, DateTime.Parse(Attribute(rs, REMOTE_SERVERS.aLastOffline), CultureInfo.CurrentCulture));
		}
		// Taken after the peer is disposed, less one second, so that a stamp written with whole
		// seconds still compares as not earlier.
		var stopped = DateTime.UtcNow.AddSeconds(-1);

		// The ping process is run directly, so the test need not wait for a scheduled ping to
		// notice the peer is gone.
		new Process(REMOTE_SERVERS.PingRemoteServer, rs).Run();

		Assert.True(Until(() => Attribute(rs, REMOTE_SERVERS.aIsOnline) == bool.FalseString));
		Assert.True(DateTime.Parse(Attribute(rs, REMOTE_SERVERS.aLastOffline), CultureInfo.CurrentCulture) >= stopped);
	}

	[Fact]
	public void TheServersAdministratorIsMailedWhenTheClinicServerStopsAnswering()
	{
		ServerStart.Host.ToString();
		// A fresh address per run lets Mails pick out only this test's messages among all the
		// files in the sink.
		string email = Guid.NewGuid().ToString("N") + "@mail.test";
		var administrator = new USERS();
		var contact = (USER_CONTACT)administrator.UserContacts.AddNewChild();
		contact.ContactType.Value = CONSTS.ct_email;
		contact.ContactValue.Value = email;
		// The administrator must be stored before the ACL row of the server refers to it.
		administrator.Save();

		// The sink listens on the port the server's mail settings use, and writes each mail as a
		// file into a new temporary folder.
		using (var sink = new MailSink(int.Parse(ConfigurationManager.AppSettings["SmtpPort"]), Path.Combine(Path.GetTempPath(), "dorvezo-mail-" + Guid.NewGuid().ToString("N"))))
		{
			var rs = new REMOTE_SERVERS();
			using (var peer = new ClinicPeer(DataObject.GetNewInstance("clinic")))
			{
				rs.IP.Value = peer.Address;
				rs.IsActive.Value = true;
				// With the email notification type, both the online and the offline changes of the
				// server are mailed to its administrators.
				rs.IsntOnlineNotification.Value = (int)NotificationsType.email;
				((ACL_DORVEZO)rs.RemoteServerAdministrators.AddNewChild()).Users = administrator;
				rs.Save();
				// The "available" mail only arrives while the peer still answers, which is why
				// this wait sits inside the using block.
				Assert.True(Until(() => Mails(sink, email).Any(b => b.Contains("PELVETEC.Server доступен"))));
			}

			new Process(REMOTE_SERVERS.PingRemoteServer, rs).Run();

			Assert.True(Until(() => Mails(sink, email).Any(b => b.Contains("PELVETEC.Server недоступен"))));
		}
	}

	[Fact]
	public void RemoteServerGetLpusProcessStoresTheNewLpusOfTheClinicServerWithTheirBranches()
	{
		ServerStart.Host.ToString();
		// The clinic has one LPU with branches "1" and "2", and its LPU code is new, so only this
		// test's rows match it.
		var clinic = Clinic(out string lpuCode, "1", "2");
		using (var peer = new ClinicPeer(clinic))
		{
			var rs = NewServer(peer);
			Assert.True(Until(() => Attribute(rs, REMOTE_SERVERS.aIsOnline) == bool.TrueString));

			var process = RemoteServerGetLpusProcess.Create(rs);
			// Run returns outputs keyed by process; null for this process is the successful
			// result.
			Assert.Null(process.Run()[process]);

			// The server record is new, so exactly one REMOTE_LPU refers to it if the process
			// stored the clinic's single LPU.
			var lpu = (REMOTE_LPU)Assert.Single(new Query(REMOTE_LPU._Entity, new Criteria { new Criterion(REMOTE_LPU.sipRemoteServers, new BaseObjectOperand(rs)) }).Run());
			Assert.Equal(lpuCode, lpu.LpuCode.Value);
			// Code, Name and INNCode come from the clinic's MOCode, Name and inn fields, which
			// Clinic derives from lpuCode; with code "ab12cd34" the INN is "1655ab12cd34".
			Assert.Equal("MO" + lpuCode, lpu.Code.Value);
			Assert.Equal("Поликлиника " + lpuCode, lpu.Name.Value);
			Assert.Equal("1655" + lpuCode, lpu.INNCode.Value);
			// Sorting the "code:name" strings makes the check independent of the order in which
			// the children are stored.
			Assert.Equal(new[] { "1:Филиал 1", "2:Филиал 2" }, lpu.RemoteBranchs.Cast<REMOTE_BRANCH>().Select(b => b.Code.Value + ":" + b.Name.Value).OrderBy(s => s));
		}
	}

	[Fact]
	public void SyncRemoteLpuProcessBringsTheBranchesOfTheLpuInLineWithTheClinicServer()
	{
		ServerStart.Host.ToString();
		var clinic = Clinic(out string lpuCode, "1", "2");
		using (var peer = new ClinicPeer(clinic))
		{
			var rs = NewServer(peer);
			var lpu = new REMOTE_LPU();
			lpu.RemoteServers = rs;
			lpu.LpuCode.Value = lpuCode;
			lpu.Code.Value = "MO" + lpuCode;
			lpu.Name.Value = "Поликлиника";
			// Branch "1" also exists on the clinic, under another name; branch "9" exists only
			// here. This lets the sync show renaming, adding and deactivating at once.
			foreach (var code in new[] { "1", "9" })
			{
				var branch = (REMOTE_BRANCH)lpu.RemoteBranchs.AddNewChild();
				branch.Code.Value = code;
				branch.Name.Value = "Старое имя";
			}
			lpu.Save();
			Assert.True(Until(() => Attribute(rs, REMOTE_SERVERS.aIsOnline) == bool.TrueString));

			var process = SyncRemoteLpuProcess.Create(lpu);
			Assert.Null(process.Run()[process]);

			// Reloading by id reads what the sync stored, not the in-memory object the test built.
			var synced = (REMOTE_LPU)BaseObject.GetInstance(REMOTE_LPU._Entity, lpu.RemoteLpuID.Value);
			Assert.Equal("1655" + lpuCode, synced.INNCode.Value);
			// Traced: "1" takes the clinic's name and stays active, "2" is added as active, and
			// "9", which the clinic lacks, is kept but set inactive.
			Assert.Equal(new[] { "1:Филиал 1:True", "2:Филиал 2:True", "9:Старое имя:False" },
				synced.RemoteBranchs.Cast<REMOTE_BRANCH>().Select(b => b.Code.Value + ":" + b.Name.Value + ":" + b.IsActive.Value).OrderBy(s => s));
		}
	}

	/// <summary>An active server whose address is the peer's.</summary>
	static REMOTE_SERVERS NewServer(ClinicPeer peer)
	{
		var rs = new REMOTE_SERVERS();
		rs.IP.Value = peer.Address;
		rs.IsActive.Value = true;
		rs.Save();
		return rs;
	}

	/// <summary>A clinic with one LPU of a new code and its branches.</summary>
	static DataObject Clinic(out string lpuCode, params string[] branchCodes)
	{
		// Eight hex characters of a new Guid make the LPU code unique per test; the MO code, name
		// and INN are derived from it.
		lpuCode = Guid.NewGuid().ToString("N").Substring(0, 8);
		var clinic = DataObject.GetNewInstance("clinic");
		clinic.SetString("version", "3.1.0");
		var lpu = clinic.SetList("lpus").Add("lpu");
		lpu.SetString("Code", lpuCode);
		lpu.SetString("MOCode", "MO" + lpuCode);
		lpu.SetString("Name", "Поликлиника " + lpuCode);
		lpu.SetString("Address", "Казань, ул. Баумана, 1");
		lpu.SetString("inn", "1655" + lpuCode);
		var branches = lpu.SetList("Branches");
		foreach (var code in branchCodes)
		{
			var branch = branches.Add("branch");
			branch.SetString("Code", code);
			branch.SetString("Name", "Филиал " + code);
			branch.SetString("Address", "Казань, ул. Баумана, " + code);
		}
		return clinic;
	}

	/// <summary>The texts of the mails the sink took for the address.</summary>
	static List<string> Mails(MailSink sink, string to)
	{
		// Each mail file is read as Latin-1, which maps every byte to one character, so no byte
		// fails to decode. Only mails containing the address are kept, and each is passed to
		// MailTests.Body.
		return sink.Mails.Select(f => File.ReadAllText(f, Encoding.Latin1)).Where(m => m.Contains(to)).Select(MailTests.Body).ToList();
	}

	/// <summary>
	/// The computed attributes hold text, such as bool.TrueString, so the field value is cast
	/// straight to string.
	/// </summary>
	static string Attribute(REMOTE_SERVERS rs, string name) { return (string)rs.Fields[name].Value; }

	static bool Until(Func<bool> condition)
	{
		// The condition is checked every 100 ms and true is returned as soon as it holds. Once 20
		// seconds have passed, a failing check returns false, so a wait takes at most about 20.1
		// seconds.
		var end = DateTime.UtcNow.AddSeconds(20);
		while (!condition())
		{
			if (DateTime.UtcNow > end) return false;
			Thread.Sleep(100);
		}
		return true;
	}
}
