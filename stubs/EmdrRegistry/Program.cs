// Stand-in for the federal registry of electronic medical documents (ЕГИСЗ РЭМД, EMDR): answers from the documents of an
// XML file given as the first argument (<registry><EmdrDocument>...</EmdrDocument></registry>, the fields of
// EmdrDocument) at the address given as the second (by default the EmdrUrl of stubs/Host/App.config), until Enter, the
// end of the input or Ctrl+C. A demanded document goes to the callback service at the request's reply-to address.
using System.Xml.Serialization;

namespace EmdrRegistry
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("usage: EmdrRegistry documents.xml [http://127.0.0.1:8753/emdr/]");
				return;
			}
			EmdrDocument[] documents;
			using (var file = File.OpenRead(args[0]))
				documents = (EmdrDocument[])new XmlSerializer(typeof(EmdrDocument[]), new XmlRootAttribute("registry")).Deserialize(file);
			var prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:8753/emdr/";
			using (new Registry(prefix, documents))
			{
				Console.WriteLine("EMDR registry served at " + prefix);
				Console.ReadLine();
			}
		}
	}
}
