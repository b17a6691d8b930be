// Stand-in for the public geocoder (http://geocode-maps.yandex.ru/1.x/) that the GeoCoding process asks: answers
// GET ?geocode=<address text>[&results=<n>] on 127.0.0.1 with the geocoder's XML answer, one GeoObject for each line of
// gazetteer.txt whose address text is the same words (case and punctuation ignored). An address not in the file gets
// the answer with no GeoObject, as the geocoder answers "nothing found".
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;

namespace Geocoder
{
	public sealed class GazetteerGeocoder : IDisposable
	{
		static readonly XNamespace ymaps = "http://maps.yandex.ru/ymaps/1.x";
		static readonly XNamespace gml = "http://www.opengis.net/gml";
		static readonly XNamespace geocoder = "http://maps.yandex.ru/geocoder/1.x";
		static readonly XNamespace xal = "urn:oasis:names:tc:ciq:xsdschema:xAL:2.0";

		readonly HttpListener listener = new HttpListener();
		readonly List<string[]> places = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "gazetteer.txt"))
			.Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
			.Select(l => l.Split('|').Select(p => p.Trim()).ToArray()).ToList();

		public GazetteerGeocoder(string prefix)
		{
			listener.Prefixes.Add(prefix);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				var query = HttpUtility.ParseQueryString(context.Request.Url.Query);
				var answer = Encoding.UTF8.GetBytes(Answer(query["geocode"] ?? "", int.TryParse(query["results"], out int n) ? n : 10).ToString());
				context.Response.ContentType = "text/xml; charset=utf-8";
				context.Response.OutputStream.Write(answer, 0, answer.Length);
				context.Response.Close();
			}
		}

		XDocument Answer(string request, int results)
		{
			var found = places.Where(p => Words(p[0]) == Words(request)).ToList();
			var collection = new XElement(ymaps + "GeoObjectCollection",
				new XElement(gml + "metaDataProperty", new XElement(geocoder + "GeocoderResponseMetaData",
					new XElement(geocoder + "request", request), new XElement(geocoder + "found", found.Count),
					new XElement(geocoder + "results", results))));
			foreach (var p in found.Take(results))
				collection.Add(new XElement(gml + "featureMember", new XElement(ymaps + "GeoObject",
					new XElement(gml + "metaDataProperty", new XElement(geocoder + "GeocoderMetaData",
						new XElement(geocoder + "kind", p[1]), new XElement(geocoder + "text", p[0]),
						new XElement(xal + "AddressDetails", new XElement(xal + "Country", new XElement(xal + "AddressLine", p[0]), Locality(p))))),
					new XElement(gml + "boundedBy", new XElement(gml + "Envelope",
						new XElement(gml + "lowerCorner", p[3]), new XElement(gml + "upperCorner", p[4]))),
					new XElement(gml + "Point", new XElement(gml + "pos", p[2])))));
			return new XDocument(new XElement(ymaps + "ymaps", collection));
		}

		/// <summary>Locality, its street and the house, as far as the line names them.</summary>
		static XElement Locality(string[] p)
		{
			if (p[5].Length == 0) return null;
			var locality = new XElement(xal + "Locality", new XElement(xal + "LocalityName", p[5]));
			if (p[6].Length > 0)
				locality.Add(new XElement(xal + "Thoroughfare", new XElement(xal + "ThoroughfareName", p[6]),
					p[7].Length > 0 ? new XElement(xal + "Premise", new XElement(xal + "PremiseNumber", p[7])) : null));
			return locality;
		}

		static string Words(string text)
		{
			return string.Join(" ", Regex.Matches(text.ToLowerInvariant(), @"\w+").Select(m => m.Value));
		}

		public void Dispose() { listener.Close(); }
	}
}
