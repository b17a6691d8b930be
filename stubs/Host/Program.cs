// Stand-in for the application server's program: starts the schema, keeps it running until Ctrl+C, SIGTERM or the end
// of the input, then stops it.
using System.Runtime.InteropServices;

namespace Host
{
	public static class Program
	{
		public static void Main()
		{
			var host = new ServerHost();
			host.Start();
			Console.WriteLine(host.Report());
			var stop = new ManualResetEventSlim();
			// Ctrl+C and SIGTERM: taken here, beside the web host's own handlers, which only mark its lifetime.
			using var interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, e => { e.Cancel = true; stop.Set(); });
			using var terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, e => { e.Cancel = true; stop.Set(); });
			new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
			stop.Wait();
			host.Stop();
			Console.WriteLine("stopped");
		}
	}
}
