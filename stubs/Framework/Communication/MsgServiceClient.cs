// Stand-in for the framework's client of a clinic server's message service (VCLib.Communication): a request
// (a name with XML or binary data) posted over HTTP to http://<ip>/<endpoint>, and its response.
using System.Configuration;
using System.Net.Http;
using System.Net.Sockets;
using System.Xml.Linq;

namespace VCLib.Communication
{
	public class MsgRequest
	{
		public string Name { get; set; }
		public string XML { get; set; }
		public byte[] Data { get; set; }
	}

	public class MsgResponse
	{
		public string XML { get; set; }
		public string ResultName { get; set; }
	}

	public class MsgServiceClient : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Uri address;

		/// <summary>
		/// The clinic server at ip: a service address (net.tcp://host:port/MsgService, reached here over HTTP at the
		/// same host, port and path), or a host (the port of the MsgServicePort setting, the endpoint's name as path).
		/// </summary>
		public MsgServiceClient(string endpointName, string ip)
		{
			if (ip != null && ip.Contains("://"))
			{
				var u = new Uri(ip);
				address = new UriBuilder("http", u.Host, u.Port, u.AbsolutePath).Uri;
				return;
			}
			string host = ip != null && ip.Contains(':') ? ip : ip + ":" + (ConfigurationManager.AppSettings["MsgServicePort"] ?? "8733");
			address = new Uri("http://" + host + "/" + (endpointName ?? "MsgService"));
		}

		/// <summary>Connects to the server; a server that does not answer in time gives a TimeoutException.</summary>
		public void Open()
		{
			using (var tcp = new TcpClient())
				try
				{
					if (tcp.ConnectAsync(address.Host, address.Port).Wait(TimeSpan.FromSeconds(5)) && tcp.Connected) return;
				}
				catch (AggregateException) { }
			throw new TimeoutException("Сервер " + address + " не отвечает");
		}

		public MsgResponse Operation(MsgRequest request)
		{
			var body = new XElement("request", new XAttribute("name", request.Name ?? ""),
				request.Data != null ? new XElement("data", Convert.ToBase64String(request.Data)) : new XElement("xml", request.XML));
			using (var response = http.PostAsync(address, new StringContent(body.ToString(), System.Text.Encoding.UTF8, "text/xml")).Result)
			{
				response.EnsureSuccessStatusCode();
				var x = XElement.Parse(response.Content.ReadAsStringAsync().Result);
				return new MsgResponse { ResultName = (string)x.Attribute("result"), XML = x.Value };
			}
		}

		public void Dispose() { }
	}
}
