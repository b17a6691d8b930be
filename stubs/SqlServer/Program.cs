// Stand-in for Microsoft SQL Server: takes the stored-procedure calls on 127.0.0.1 at the port given (by default the
// port of the ConnectionString in stubs/Host/App.config) and prints each with its parameters' values, until Enter,
// the end of the input or Ctrl+C.
namespace SqlServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var port = args.Length > 0 ? int.Parse(args[0]) : 8755;
			using (var server = new TdsServer(port))
			{
				server.Called = call =>
				{
					Console.WriteLine("exec " + call.Procedure);
					foreach (var parameter in call.Parameters)
						Console.WriteLine(parameter.Key + " = " + parameter.Value);
				};
				Console.WriteLine("SQL Server stand-in at 127.0.0.1:" + port);
				Console.ReadLine();
			}
		}
	}
}
