// Stand-in for the application server's program: starts the schema, keeps it running until Ctrl+C or the end
// of the input, then stops it.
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
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
			stop.Wait();
			host.Stop();
			Console.WriteLine("stopped");
		}
	}
}
