// Stand-in for the portal's mail server (SMTP): takes the mails on 127.0.0.1 at the port given (by default the
// SmtpPort of stubs/Host/App.config) and writes each as a .eml file into the folder given, until Enter, the end of
// the input or Ctrl+C.
namespace SmtpSink
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var port = args.Length > 0 ? int.Parse(args[0]) : 8725;
			var folder = args.Length > 1 ? args[1] : "mails";
			using (new MailSink(port, folder))
			{
				Console.WriteLine("mails taken at 127.0.0.1:" + port + " into " + Path.GetFullPath(folder));
				Console.ReadLine();
			}
		}
	}
}
