using VCLib.Common;
using VCLib.Server.Holders;
using DORVEZO.Server;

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
		Assert.All(host.Starter.ComponentTypes, kv => Assert.IsType(kv.Value, Component.Find(kv.Key)));
		Assert.Equal(8, WebServiceHolder.CurrentHolder.Count);

		// AfterStart announced the start on the portal's queue.
		var queue = new MSMQ.Messaging.MessageQueue(@".\private$\doktor16portal") { Formatter = new MSMQ.Messaging.XmlMessageFormatter(new[] { typeof(string) }) };
		var since = System.Diagnostics.Process.GetCurrentProcess().StartTime.ToUniversalTime();
		var announced = new List<VCLib.SDProcessing.DataObject>();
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
}
