// Stand-in for the public geocoder (http://geocode-maps.yandex.ru/1.x/): answers from gazetteer.txt at the address
// given (by default the GeocoderUrl of stubs/Host/App.config) until Enter, the end of the input or Ctrl+C.
namespace Geocoder
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8751/";
			using (new GazetteerGeocoder(prefix))
			{
				Console.WriteLine("geocoder served at " + prefix);
				Console.ReadLine();
			}
		}
	}
}
