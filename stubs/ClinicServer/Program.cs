// Stand-in for a clinic server (PELVETEC): answers the DORVEZO server's messages from the clinic's data, a DataObject
// XML file given as the first argument, at the address given as the second (by default http://127.0.0.1:8713/, the
// port of the clinic servers' net.tcp://host:8713/MsgService), until Enter, the end of the input or Ctrl+C.
using VCLib.SDProcessing;

namespace ClinicServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("usage: ClinicServer clinic.xml [http://127.0.0.1:8713/]");
				return;
			}
			var clinic = DataObject.Deserialize(File.ReadAllText(args[0]));
			var prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:8713/";
			using (var peer = new ClinicPeer(clinic, prefix))
			{
				Console.WriteLine("clinic server at " + peer.Address);
				Console.ReadLine();
			}
		}
	}
}
