// Stand-in for the SMS gateway that SendingSmsHolder posts to: takes the messages at the address given (by default
// the SmsGateUrl of stubs/Host/App.config) until Enter, the end of the input or Ctrl+C.
namespace SmsGateway
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8741/sms/";
			using (new SmsGate(prefix))
			{
				Console.WriteLine("sms gateway at " + prefix);
				Console.ReadLine();
			}
		}
	}
}
