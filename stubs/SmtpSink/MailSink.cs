// Stand-in for the portal's mail server (SMTP) that EmailSmsMessagesHelper.SendMail sends through: a minimal SMTP
// server on 127.0.0.1 (EHLO/HELO, MAIL FROM, RCPT TO, DATA, RSET, NOOP, QUIT; no authentication, no relaying) that
// writes the data of each mail it takes, as sent, into a .eml file of the folder given.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SmtpSink
{
	public sealed class MailSink : IDisposable
	{
		readonly TcpListener listener;
		readonly string folder;

		public MailSink(int port, string folder)
		{
			this.folder = Directory.CreateDirectory(folder).FullName;
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		/// <summary>The .eml files of the mails taken so far, oldest first.</summary>
		public string[] Mails { get { return Directory.GetFiles(folder, "*.eml").Order().ToArray(); } }

		void Serve()
		{
			while (true)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (SocketException) { return; }
				catch (ObjectDisposedException) { return; }
				// A client that drops its connection (a reset) ends its talk, not the program.
				new Thread(() => { try { Talk(client); } catch (IOException) { } }) { IsBackground = true }.Start();
			}
		}

		void Talk(TcpClient client)
		{
			using (client)
			using (var stream = client.GetStream())
			{
				var reader = new StreamReader(stream, Encoding.Latin1);
				var writer = new StreamWriter(stream, Encoding.Latin1) { NewLine = "\r\n", AutoFlush = true };
				writer.WriteLine("220 127.0.0.1 SMTP sink");
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string command = line.Length < 4 ? line.ToUpperInvariant() : line.Substring(0, 4).ToUpperInvariant();
					if (command == "EHLO" || command == "HELO" || command == "MAIL" || command == "RCPT" || command == "RSET" || command == "NOOP")
						writer.WriteLine("250 OK");
					else if (command == "DATA")
					{
						writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
						var mail = new StringBuilder();
						while ((line = reader.ReadLine()) != null && line != ".")
							mail.Append(line.StartsWith('.') ? line.Substring(1) : line).Append("\r\n");
						File.WriteAllText(Path.Combine(folder, DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N") + ".eml"), mail.ToString(), Encoding.Latin1);
						writer.WriteLine("250 OK");
					}
					else if (command == "QUIT")
					{
						writer.WriteLine("221 Bye");
						return;
					}
					else writer.WriteLine("502 Command not implemented");
				}
			}
		}

		public void Dispose() { listener.Stop(); }
	}
}
