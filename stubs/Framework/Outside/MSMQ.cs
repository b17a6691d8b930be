// Stand-in for MSMQ.Messaging (the .NET port of System.Messaging, Microsoft Message Queuing): not served by any
// registry here, and MSMQ itself does not run on Linux. A queue is a folder, one file per message, so that a run
// (or another process) can read the messages back: the folder is appSettings["MsmqFolder"] (default: "msmq" under
// the temp folder) plus the queue path with '\', '/' and ':' turned into '_' (".\private$\doktor16web1" becomes
// "._private$_doktor16web1"). A message file holds the body as the queue's formatter wrote it (XmlMessageFormatter:
// the XML serialization of the object, as MSMQ stores it). Files are named so that their order is the send order.
using System.Configuration;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MSMQ.Messaging
{
	public class MessageQueue : IDisposable
	{
		static long sequence;

		public MessageQueue(string path)
		{
			Path = path ?? throw new ArgumentNullException(nameof(path));
			Formatter = new XmlMessageFormatter();
		}

		/// <summary>The queue's path, e.g. @".\private$\name".</summary>
		public string Path { get; }

		public IMessageFormatter Formatter { get; set; }

		public static bool Exists(string path)
		{
			return Directory.Exists(FolderOf(path));
		}

		public static MessageQueue Create(string path)
		{
			string folder = FolderOf(path);
			if (Directory.Exists(folder))
				throw new InvalidOperationException(string.Format("The queue '{0}' already exists.", path));
			Directory.CreateDirectory(folder);
			return new MessageQueue(path);
		}

		/// <summary>Stores obj as one message, written by the queue's formatter.</summary>
		public void Send(object obj)
		{
			string folder = FolderOf(Path);
			if (!Directory.Exists(folder))
				throw new InvalidOperationException(string.Format("The queue '{0}' does not exist.", Path));
			var message = obj as Message ?? new Message(obj);
			IMessageFormatter formatter = message.Formatter ?? Formatter;
			if (message.BodyStream == null)
				formatter.Write(message, message.Body);
			string name = string.Format("{0:D19}-{1:D10}-{2:N}", DateTime.UtcNow.Ticks, Interlocked.Increment(ref sequence), Guid.NewGuid());
			string temp = System.IO.Path.Combine(folder, name + ".tmp");
			using (var file = File.Create(temp))
			{
				message.BodyStream.Position = 0;
				message.BodyStream.CopyTo(file);
			}
			File.Move(temp, System.IO.Path.Combine(folder, name + ".msg"));
		}

		/// <summary>Takes the oldest message, waiting for one as long as timeout; its Body is read by the queue's formatter.</summary>
		public Message Receive(TimeSpan timeout)
		{
			var deadline = DateTime.UtcNow + timeout;
			while (true)
			{
				foreach (string file in Directory.GetFiles(FolderOf(Path), "*.msg").OrderBy(f => f, StringComparer.Ordinal))
				{
					byte[] body;
					try
					{
						body = File.ReadAllBytes(file);
						File.Delete(file);
					}
					catch (IOException)
					{
						continue; // taken by another reader
					}
					return new Message { BodyStream = new MemoryStream(body), Formatter = Formatter };
				}
				if (DateTime.UtcNow >= deadline)
					throw new TimeoutException(string.Format("No message arrived in the queue '{0}' within {1}.", Path, timeout));
				Thread.Sleep(50);
			}
		}

		public void Close() { }

		public void Dispose() { Close(); }

		static string FolderOf(string path)
		{
			if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException("The queue path is empty.", nameof(path));
			string root = ConfigurationManager.AppSettings["MsmqFolder"];
			if (string.IsNullOrWhiteSpace(root))
				root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "msmq");
			string name = path.Trim().Replace('\\', '_').Replace('/', '_').Replace(':', '_');
			return System.IO.Path.Combine(root, name);
		}
	}

	public class Message
	{
		object body;

		public Message() { }

		public Message(object body) { this.body = body; }

		/// <summary>The object sent; for a received message, read from BodyStream by the Formatter.</summary>
		public object Body
		{
			get
			{
				if (body == null && BodyStream != null && Formatter != null)
					body = Formatter.Read(this);
				return body;
			}
			set { body = value; }
		}

		public Stream BodyStream { get; set; }

		public IMessageFormatter Formatter { get; set; }
	}

	public interface IMessageFormatter
	{
		bool CanRead(Message message);
		object Read(Message message);
		void Write(Message message, object obj);
	}

	/// <summary>Writes the body as the XmlSerializer writes the object; reads it back as the first target type that fits.</summary>
	public class XmlMessageFormatter : IMessageFormatter
	{
		public XmlMessageFormatter() : this(Type.EmptyTypes) { }

		public XmlMessageFormatter(Type[] targetTypes)
		{
			TargetTypes = targetTypes ?? Type.EmptyTypes;
		}

		public Type[] TargetTypes { get; set; }

		public bool CanRead(Message message)
		{
			return Find(message) != null;
		}

		public object Read(Message message)
		{
			XmlSerializer serializer = Find(message);
			if (serializer == null)
				throw new InvalidOperationException("The message body does not match any of the formatter's target types.");
			message.BodyStream.Position = 0;
			using (var reader = XmlReader.Create(message.BodyStream, new XmlReaderSettings { CloseInput = false }))
				return serializer.Deserialize(reader);
		}

		public void Write(Message message, object obj)
		{
			if (obj == null) throw new ArgumentNullException(nameof(obj));
			var stream = new MemoryStream();
			using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { CloseOutput = false }))
				new XmlSerializer(obj.GetType()).Serialize(writer, obj);
			stream.Position = 0;
			message.BodyStream = stream;
		}

		XmlSerializer Find(Message message)
		{
			if (message?.BodyStream == null) return null;
			foreach (Type type in TargetTypes)
			{
				var serializer = new XmlSerializer(type);
				message.BodyStream.Position = 0;
				using (var reader = XmlReader.Create(message.BodyStream, new XmlReaderSettings { CloseInput = false }))
					if (serializer.CanDeserialize(reader))
						return serializer;
			}
			return null;
		}
	}
}
