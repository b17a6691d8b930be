// Stand-in for the federal registry of electronic medical documents (ЕГИСЗ РЭМД, EMDR): its SOAP 1.1 service (namespace
// http://egisz.rosminzdrav.ru/iehr/emdr/service/) on 127.0.0.1, answering searchRegistryItem, getMetadata and
// demandContent from the documents a run gives it. A document not in the registry gets the answer's errors form.
// demandContent is asynchronous in the registry: it acknowledges the request, then, on a thread of its own, sends the
// document to the MIS's callback service (sendDocumentFile) at the request's WS-Addressing reply-to address.
using System.Globalization;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using DORVEZO.Server.Services.EMDR.Callback;

namespace EmdrRegistry
{
	/// <summary>A registered document: its metadata and its content.</summary>
	public class EmdrDocument
	{
		public string EmdrId;
		public int DocumentVersion = 1;
		public string Kind;
		public string SystemName;
		public string Region;
		public string Organization;
		public string DocumentNumber;
		public DateTime CreationDate;
		public DateTime RegistrationDate;
		public DateTime? StoreTillDate;
		public string PatientSnils;
		public string PatientLocalId;
		public string Description;
		public string ContentType;
		public byte[] Content;
	}

	public sealed class Registry : IDisposable
	{
		static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
		static readonly XNamespace emdr = "http://egisz.rosminzdrav.ru/iehr/emdr/service/";
		static readonly XNamespace addressing = "http://www.w3.org/2005/08/addressing";

		readonly HttpListener listener = new HttpListener();
		readonly List<EmdrDocument> documents;

		/// <summary>Matches of a search on one page.</summary>
		public int ItemsPerPage = 10;

		/// <summary>The registry at prefix (http://127.0.0.1:port/path/), holding the documents.</summary>
		public Registry(string prefix, IEnumerable<EmdrDocument> documents)
		{
			this.documents = documents.ToList();
			listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true, Name = "EmdrRegistry" }.Start();
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				Action afterReply = null;
				try
				{
					var envelope = XDocument.Load(context.Request.InputStream).Root;
					var replyTo = (string)envelope.Element(soap + "Header")?.Element(addressing + "ReplyTo")?.Element(addressing + "Address");
					var answer = Encoding.UTF8.GetBytes(new XElement(soap + "Envelope", new XElement(soap + "Body", Answer(envelope.Element(soap + "Body").Elements().First(), replyTo, ref afterReply))).ToString(SaveOptions.DisableFormatting));
					context.Response.ContentType = "text/xml; charset=utf-8";
					context.Response.OutputStream.Write(answer, 0, answer.Length);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine("EmdrRegistry: " + ex);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
				if (afterReply != null)
					new Thread(() => afterReply()) { IsBackground = true, Name = "EmdrRegistry delivery" }.Start();
			}
		}

		XElement Answer(XElement request, string replyTo, ref Action afterReply)
		{
			switch (request.Name.LocalName)
			{
				case "searchRegistryItemRequest":
					return new XElement(emdr + "searchRegistryItemResponse", new XElement(emdr + "status", "success"), Search(request));
				case "getMetadataRequest":
					var document = Find((string)request.Element(emdr + "emdrId"));
					return new XElement(emdr + "getMetadataResponse", document == null ? NotFound((string)request.Element(emdr + "emdrId"))
						: new object[] { new XElement(emdr + "status", "success"), Metadata(document) });
				case "demandContentRequest":
					var demanded = Find((string)request.Element(emdr + "emdrId"));
					var messageId = (string)request.Element(emdr + "messageId");
					if (demanded == null)
						return new XElement(emdr + "acknowledgment", NotFound((string)request.Element(emdr + "emdrId")));
					afterReply = () => Deliver(replyTo, messageId, demanded);
					return new XElement(emdr + "acknowledgment", new XElement(emdr + "status", "success"), new XElement(emdr + "messageId", messageId));
				default:
					throw new InvalidOperationException("no such operation: " + request.Name);
			}
		}

		/// <summary>The documents of the patient (and of the organization, the kind, the creation date, where the request names them), a page of them.</summary>
		XElement Search(XElement request)
		{
			string snils = (string)request.Element(emdr + "patientSnils"), organization = (string)request.Element(emdr + "organization"),
				kind = (string)request.Element(emdr + "kind"), created = (string)request.Element(emdr + "creationDate");
			int page = (int?)request.Element(emdr + "page") ?? 1;
			var found = documents.Where(d => (snils == null || d.PatientSnils == snils) && (organization == null || d.Organization == organization)
				&& (kind == null || d.Kind == kind) && (created == null || d.CreationDate.Date == XmlConvert.ToDateTime(created, XmlDateTimeSerializationMode.Unspecified).Date)).ToList();
			var matches = new XElement(emdr + "searchMatches");
			foreach (var d in found.Skip((page - 1) * ItemsPerPage).Take(ItemsPerPage))
				matches.Add(new XElement(emdr + "item", new XElement(emdr + "emdrId", d.EmdrId), new XElement(emdr + "documentVersion", d.DocumentVersion),
					new XElement(emdr + "registrationDate", DateTimeText(d.RegistrationDate)), new XElement(emdr + "registrationDateTime", DateTimeText(d.RegistrationDate)),
					d.StoreTillDate == null ? null : new XElement(emdr + "storeTillDate", DateText(d.StoreTillDate.Value))));
			matches.Add(new XElement(emdr + "page", new XElement(emdr + "itemsPerPage", ItemsPerPage), new XElement(emdr + "hasNext", found.Count > page * ItemsPerPage ? "true" : "false")));
			return matches;
		}

		static XElement Metadata(EmdrDocument d)
		{
			return new XElement(emdr + "metadata",
				new XElement(emdr + "documentVersion", d.DocumentVersion),
				Text("kind", d.Kind), Text("systemName", d.SystemName), Text("region", d.Region), Text("organization", d.Organization),
				Text("documentNumber", d.DocumentNumber),
				new XElement(emdr + "creationDate", DateTimeText(d.CreationDate)),
				d.StoreTillDate == null ? null : new XElement(emdr + "storeTillDate", DateText(d.StoreTillDate.Value)),
				new XElement(emdr + "registrationDate", DateTimeText(d.RegistrationDate)),
				Text("patientSnils", d.PatientSnils), Text("patientLocalId", d.PatientLocalId), Text("description", d.Description),
				Text("contentType", d.ContentType));
		}

		static object[] NotFound(string emdrId)
		{
			return new object[] { new XElement(emdr + "status", "error"), new XElement(emdr + "errors", new XElement(emdr + "item",
				new XElement(emdr + "code", "NOT_FOUND"), new XElement(emdr + "message", "Документ с emdrId " + emdrId + " не найден в реестре"))) };
		}

		/// <summary>
		/// The registry's call of the MIS's callback sendDocumentFile at replyTo with the demanded document. The MIS waits
		/// for it only once the acknowledgment has reached it, and answers a call before that "no such request" (3003):
		/// the call is then made again, for up to 20 seconds.
		/// </summary>
		static void Deliver(string replyTo, string messageId, EmdrDocument document)
		{
			try
			{
				using (var client = new emdrClientCallbackPortClient(nameof(emdrClientCallbackPort), replyTo))
				{
					var request = new sendDocumentFileRequest { relatesToMessage = messageId, status = responseStatus.success, file = new binaryData { data = document.Content } };
					var until = DateTime.UtcNow.AddSeconds(20);
					while (client.sendDocumentFile(null, request).errors?[0].code == "3003" && DateTime.UtcNow < until)
						Thread.Sleep(20);
				}
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("EmdrRegistry: " + ex);
			}
		}

		EmdrDocument Find(string emdrId) { return documents.FirstOrDefault(d => d.EmdrId == emdrId); }

		static XElement Text(string name, string value) { return value == null ? null : new XElement(emdr + name, value); }

		static string DateTimeText(DateTime value) { return value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture); }

		static string DateText(DateTime value) { return value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }

		public void Dispose() { listener.Close(); }
	}
}
