// Stand-in for the SMS gateway (HTTP XML) that SendingSmsHolder posts to on 127.0.0.1. A submit_sm request is a
// message: it is kept in memory under its client and sms number and answered with result 0 and the gateway's id
// of it. A query_sm request is answered from the messages kept: a message is delivered once received (state 2,
// its submit and done times the time of receipt, as yyMMddHHmm); a message never received gets result 1.
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace SmsGateway
{
	/// <summary>A message as the gateway received it.</summary>
	public class ReceivedSms
	{
		public int Id { get; set; }
		public string Client { get; set; }
		public string Sms { get; set; }
		public string Sender { get; set; }
		public string Phone { get; set; }
		public string Coding { get; set; }
		public string Text { get; set; }
		public string Receipt { get; set; }
		public DateTime Received { get; set; }
	}

	public sealed class SmsGate : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly ConcurrentDictionary<(string, string), ReceivedSms> messages = new ConcurrentDictionary<(string, string), ReceivedSms>();
		int lastId;

		public SmsGate(string prefix)
		{
			listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		/// <summary>The messages received, in no order.</summary>
		public IEnumerable<ReceivedSms> Received { get { return messages.Values; } }

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				string body;
				using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
				var answer = Encoding.UTF8.GetBytes(Answer(XDocument.Parse(body).Root).ToString());
				context.Response.ContentType = "text/xml; charset=utf-8";
				context.Response.OutputStream.Write(answer, 0, answer.Length);
				context.Response.Close();
			}
		}

		XElement Answer(XElement msg)
		{
			var type = (string)msg.Element("type");
			var sm = msg.Element("sm");
			var key = ((string)sm.Element("client"), (string)sm.Element("sms"));
			if (type == "submit_sm")
			{
				var sms = messages.GetOrAdd(key, k => new ReceivedSms
				{
					Id = Interlocked.Increment(ref lastId),
					Client = k.Item1,
					Sms = k.Item2,
					Sender = (string)sm.Element("oa"),
					Phone = (string)sm.Element("da"),
					Coding = (string)sm.Element("coding"),
					Text = (string)sm.Element("text"),
					Receipt = (string)sm.Element("receipt"),
					Received = DateTime.Now
				});
				return new XElement("msg", new XElement("type", "submit_sm_resp"), new XElement("result", 0),
					new XElement("sm", new XElement("sms", sms.Sms), new XElement("id", sms.Id)));
			}
			if (type == "query_sm" && messages.TryGetValue(key, out var found))
			{
				var time = found.Received.ToString("yyMMddHHmm");
				return new XElement("msg", new XElement("type", "query_sm_resp"), new XElement("result", 0),
					new XElement("sm", new XElement("sms", found.Sms), new XElement("id", found.Id), new XElement("state", 2),
						new XElement("submit", time), new XElement("done", time)));
			}
			return new XElement("msg", new XElement("type", type + "_resp"), new XElement("result", 1));
		}

		public void Dispose() { listener.Close(); }
	}
}
