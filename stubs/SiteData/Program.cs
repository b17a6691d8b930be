// Stand-in for the public web site of the health ministry (https://zdrav.tatar.ru): serves the sample pages at the
// address given (by default the SiteDataUrl of stubs/Host/App.config) until Enter, the end of the input or Ctrl+C.
namespace SiteData
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8749/";
			using (new SitePages(prefix))
			{
				Console.WriteLine("site pages served at " + prefix);
				Console.ReadLine();
			}
		}
	}
}
