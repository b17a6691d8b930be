/*
 * Checks the server start in three ways. The shared in-process host registers the schema's types,
 * components and web services, and announces itself on a private MSMQ queue. KickLoginInfoProcess
 * ends a session created for a login. Finally, the built Host.dll, run as its own dotnet process
 * on copied settings, stops with exit code 0 on SIGINT.
 */
using VCLib.Common;
using VCLib.Server.Holders;
using DORVEZO.Server;
using System.Collections.Concurrent;
using Process = System.Diagnostics.Process;
using ProcessStartInfo = System.Diagnostics.ProcessStartInfo;
using System.IO;
using Path = System.IO.Path;
using System.Runtime.InteropServices;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace Dorvezo.Tests;

public class StartTests
{
	[Fact]
	public void TheHostStartsEveryRegisteredPartOfTheSchema()
	{
		var host = ServerStart.Host;

		Assert.Equal("DORVEZO", host.Schema.Name);
		Assert.Equal(typeof(DISCUSSION_MESSAGE), GEst.Description.ObjectDescription.Get("DORVEZO.DISCUSSION_MESSAGE").Type);
		Assert.Equal(218, GEst.Description.ObjectDescription.Types.Keys.Count(k => k.StartsWith("DORVEZO.")));
		Assert.Equal(56, host.Starter.ComponentTypes.Count);
		// Each registered key must resolve through Component.Find to an instance of exactly its
		// registered type.
		Assert.All(host.Starter.ComponentTypes, kv => Assert.IsType(kv.Value, Component.Find(kv.Key)));
		Assert.Equal(8, WebServiceHolder.CurrentHolder.Count);

		// AfterStart announced the start on the portal's queue.
		var queue = new MSMQ.Messaging.MessageQueue(@".\private$\doktor16portal") { Formatter = new MSMQ.Messaging.XmlMessageFormatter(new[] { typeof(string) }) };
		var since = System.Diagnostics.Process.GetCurrentProcess().StartTime.ToUniversalTime();
		var announced = new List<VCLib.SDProcessing.DataObject>();
		// Receive with a zero timeout throws TimeoutException once the queue is empty, which ends
		// the drain. Only announcements timed after this process started count.
		try { while (true) announced.Add(VCLib.SDProcessing.DataObject.Deserialize((string)queue.Receive(TimeSpan.Zero).Body)); }
		catch (TimeoutException) { }
		Assert.Contains(announced, m => m.Name == "dorvezo_started" && m.GetDateTime("time") >= since);
	}

	[Fact]
	public void KickLoginInfoProcessReachesItsHandlerAndEndsTheSessions()
	{
		ServerStart.Host.ToString();
		var login = new LOGIN_INFO();
		PortalUsersHolder.CurrentHolder.CreateSession(login);

		var process = DORVEZO.Processes.KickLoginInfoProcess.Create(login);
		var output = process.Run();

		Assert.Equal(1, output["sessionsCount"]);
		Assert.Null(PortalUsersHolder.CurrentHolder.GetSessionUser(Guid.Empty));
	}

	[DllImport("libc")]
	static extern int kill(int pid, int signal);

	[Fact]
	public void TheBuiltHostStopsOnCtrlC()
	{
		// The host as its own process, on settings of its own: another web services port and queue folder.
		string bin = AppContext.BaseDirectory, dir = Directory.CreateTempSubdirectory("dorvezo-host").FullName;
		var config = XDocument.Load(Path.Combine(bin, "Host.dll.config"));
		config.Root.Element("appSettings").Elements().Single(e => (string)e.Attribute("key") == "WebServicesUrl").SetAttributeValue("value", "http://127.0.0.1:8762/");
		config.Root.Element("appSettings").Add(new XElement("add", new XAttribute("key", "MsmqFolder"), new XAttribute("value", Path.Combine(dir, "msmq"))));
		config.Save(Path.Combine(dir, "Host.dll.config"));
		// The copied runtimeconfig points APP_CONFIG_FILE at the edited config, so the child runs
		// Host.dll from bin but reads the test's settings.
		var runtime = JsonNode.Parse(File.ReadAllText(Path.Combine(bin, "Host.runtimeconfig.json")));
		runtime["runtimeOptions"]["configProperties"]["APP_CONFIG_FILE"] = Path.Combine(dir, "Host.dll.config");
		File.WriteAllText(Path.Combine(dir, "Host.runtimeconfig.json"), runtime.ToJsonString());
		var start = new ProcessStartInfo("dotnet") { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true };
		foreach (var argument in new[] { "exec", "--runtimeconfig", Path.Combine(dir, "Host.runtimeconfig.json"), Path.Combine(bin, "Host.dll") })
			start.ArgumentList.Add(argument);
		using var host = Process.Start(start);
		var lines = new BlockingCollection<string>();
		host.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
		host.BeginOutputReadLine();
		try
		{
			string line;
			// TryTake waits up to 60 seconds for each line. If the banner never comes, line holds
			// the last line read or null, and the assertion fails.
			while (lines.TryTake(out line, TimeSpan.FromSeconds(60)) && !line.StartsWith("schema DORVEZO started")) { }
			Assert.StartsWith("schema DORVEZO started", line);

			// Signal 2 is SIGINT, the signal Ctrl+C sends, raised through libc's kill.
			kill(host.Id, 2);

			Assert.True(host.WaitForExit(30000));
			// The parameterless WaitForExit also waits for the redirected output to finish, so the
			// stopped line is in lines before it is checked.
			host.WaitForExit();
			Assert.Contains("stopped", lines);
			Assert.Equal(0, host.ExitCode);
		}
		finally
		{
			// When an assertion fails first, the child is killed so it does not outlive the test.
			if (!host.HasExited)
				host.Kill();
		}
	}
}
