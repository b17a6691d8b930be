using Host;

namespace Dorvezo.Tests;

/// <summary>The schema started once by the host stand-in, as the application server starts it.</summary>
public static class ServerStart
{
	static readonly Lazy<ServerHost> host = new Lazy<ServerHost>(() =>
	{
		var h = new ServerHost();
		h.Start();
		return h;
	});

	public static ServerHost Host { get { return host.Value; } }
}
