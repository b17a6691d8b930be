// Stand-in for a clinic server (PELVETEC): its message service (MsgService) on 127.0.0.1, in the form that the framework's
// MsgServiceClient stand-in speaks: a POST of <request name="..."><xml>message</xml></request> (or <data>base64</data>),
// answered with <response result="reply name">reply</response>. The message is a DataObject; the answer is built by
// ClinicMessages from the clinic's data.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using VCLib.SDProcessing;

namespace ClinicServer
{
	public sealed class ClinicPeer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly ClinicMessages messages;

		/// <summary>The clinic's server at prefix (http://127.0.0.1:port/), or on a free port of 127.0.0.1.</summary>
		public ClinicPeer(DataObject clinic, string prefix = null)
		{
			messages = new ClinicMessages(clinic);
			var uri = new Uri(prefix ?? "http://127.0.0.1:" + FreePort() + "/");
			Address = "net.tcp://" + uri.Host + ":" + uri.Port + "/MsgService";
			listener.Prefixes.Add(uri.GetLeftPart(UriPartial.Authority) + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true, Name = "ClinicServer " + uri.Port }.Start();
		}

		/// <summary>The address of the service, in the form of REMOTE_SERVERS.IP.</summary>
		public string Address { get; private set; }

		static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				try
				{
					string body;
					using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
						body = reader.ReadToEnd();
					var request = XElement.Parse(body);
					var data = request.Element("data");
					string xml = data != null ? Encoding.UTF8.GetString(Convert.FromBase64String(data.Value)) : (string)request.Element("xml");
					DataObject reply = messages.Answer(DataObject.Deserialize(xml));
					var page = Encoding.UTF8.GetBytes(new XElement("response", new XAttribute("result", reply.Name), reply.Xml).ToString());
					context.Response.ContentType = "text/xml; charset=utf-8";
					context.Response.OutputStream.Write(page, 0, page.Length);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine("ClinicServer: " + ex);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		public void Dispose() { listener.Close(); }
	}
}
