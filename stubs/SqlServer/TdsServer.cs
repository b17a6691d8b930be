// Stand-in for Microsoft SQL Server, which CentralServerProcessHandler (PersonLpuData) reaches with Microsoft.Data.SqlClient
// to call [dbo].[sp_ImportPersonLpuInfo]. It speaks the part of TDS 7.4 that this caller uses, on 127.0.0.1: the
// PRELOGIN answers that the server has no encryption (the connection string says Encrypt=False, so the login comes in
// the clear), any LOGIN7 is accepted (LOGINACK, with the database and the Cyrillic_General_CI_AS collation as
// ENVCHANGE), and an RPC request is a stored-procedure call: its procedure name and the values of its parameters (text,
// the only type the caller sends) are recorded in Calls and the call is answered with a plain DONEPROC. The procedures'
// bodies are not in this repository: none is run and no result is made up. Any other request gets an ERROR token.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServer
{
	/// <summary>A stored-procedure call as the server received it: the procedure's name as sent, and its parameters' values by name.</summary>
	public class ProcedureCall
	{
		public string Procedure { get; set; }
		public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();
	}

	public sealed class TdsServer : IDisposable
	{
		// Packet types of the header's first byte.
		const byte PreLogin = 0x12, Login7 = 0x10, Rpc = 0x03, TabularResult = 0x04;
		// Tokens of the answers.
		const byte ErrorToken = 0xAA, LoginAckToken = 0xAD, EnvChangeToken = 0xE3, DoneToken = 0xFD, DoneProcToken = 0xFE;
		const byte TextType = 0x23;
		// Cyrillic_General_CI_AS: LCID 0x0419, ignore case, kana and width; sort id 0 (a Windows collation). Its text is windows-1251.
		static readonly byte[] collation = { 0x19, 0x04, 0xD0, 0x00, 0x00 };
		static readonly Encoding text;

		static TdsServer()
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			text = Encoding.GetEncoding(1251);
		}

		readonly TcpListener listener;

		/// <summary>The calls received, in their order.</summary>
		public readonly List<ProcedureCall> Calls = new List<ProcedureCall>();

		/// <summary>Called with each call once it is recorded, before it is answered.</summary>
		public Action<ProcedureCall> Called;

		public TdsServer(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
		}

		void Accept()
		{
			while (true)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (SocketException) { return; }
				catch (ObjectDisposedException) { return; }
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			using (var stream = client.GetStream())
				try
				{
					while (true)
					{
						var message = Read(stream, out byte type);
						byte[] answer;
						if (type == PreLogin)
							answer = PreLoginAnswer();
						else if (type == Login7)
							answer = LoginAnswer(message);
						else if (type == Rpc)
							answer = RpcAnswer(message);
						else
							answer = Error("The SQL Server stand-in serves stored-procedure calls only, not requests of packet type 0x" + type.ToString("X2") + ".");
						Write(stream, answer);
					}
				}
				catch (IOException)
				{
					// The client closed the connection.
				}
		}

		/// <summary>A message: the data of its packets, up to the one marked as the end of the message.</summary>
		static byte[] Read(Stream stream, out byte type)
		{
			var message = new MemoryStream();
			var header = new byte[8];
			do
			{
				stream.ReadExactly(header);
				var data = new byte[(header[2] << 8 | header[3]) - header.Length];
				stream.ReadExactly(data);
				message.Write(data);
			}
			while ((header[1] & 0x01) == 0);
			type = header[0];
			return message.ToArray();
		}

		/// <summary>The answer in one packet marked as the end of the message (the answers are short).</summary>
		static void Write(Stream stream, byte[] answer)
		{
			int length = answer.Length + 8;
			stream.Write(new byte[] { TabularResult, 0x01, (byte)(length >> 8), (byte)length, 0, 0, 1, 0 });
			stream.Write(answer);
		}

		/// <summary>VERSION (16.0), ENCRYPTION not supported, the instance accepted, no MARS.</summary>
		static byte[] PreLoginAnswer()
		{
			return new byte[]
			{
				0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF,
				16, 0, 0, 0, 0, 0, 0x02, 0x00, 0x00
			};
		}

		static byte[] LoginAnswer(byte[] login)
		{
			// The offset and length (in characters) of the database's name, in the fixed part of LOGIN7.
			int offset = BitConverter.ToUInt16(login, 68), length = BitConverter.ToUInt16(login, 70);
			string database = length > 0 ? Encoding.Unicode.GetString(login, offset, length * 2) : "master";
			var answer = new BinaryWriter(new MemoryStream());
			Token(answer, EnvChangeToken, w => { w.Write((byte)1); Name(w, database); Name(w, ""); });
			Token(answer, EnvChangeToken, w => { w.Write((byte)7); w.Write((byte)collation.Length); w.Write(collation); w.Write((byte)0); });
			// The SQL interface, TDS 7.4 (high byte first), the program's name and version.
			Token(answer, LoginAckToken, w => { w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 }); Name(w, "SQL Server stand-in"); w.Write(new byte[] { 16, 0, 0, 0 }); });
			Done(answer, DoneToken, 0);
			return ((MemoryStream)answer.BaseStream).ToArray();
		}

		/// <summary>ALL_HEADERS, the procedure's name, the option flags, then each parameter: its name, status, TYPE_INFO and value.</summary>
		byte[] RpcAnswer(byte[] request)
		{
			int at = BitConverter.ToInt32(request, 0);
			int length = BitConverter.ToUInt16(request, at);
			if (length == 0xFFFF)
				return Error("The SQL Server stand-in takes procedures by name, not by number.");
			var call = new ProcedureCall { Procedure = Encoding.Unicode.GetString(request, at + 2, length * 2) };
			at += 2 + length * 2 + 2;
			while (at < request.Length)
			{
				length = request[at];
				string name = Encoding.Unicode.GetString(request, at + 1, length * 2);
				at += 1 + length * 2 + 1;
				if (request[at] != TextType)
					return Error("The SQL Server stand-in reads text parameters only, not " + name + " of type 0x" + request[at].ToString("X2") + ".");
				// The type, its maximal length and collation, then the value's length and bytes.
				at += 1 + 4 + collation.Length;
				length = BitConverter.ToInt32(request, at);
				call.Parameters[name] = text.GetString(request, at + 4, length);
				at += 4 + length;
			}
			lock (Calls) Calls.Add(call);
			Called?.Invoke(call);
			var answer = new BinaryWriter(new MemoryStream());
			Done(answer, DoneProcToken, 0);
			return ((MemoryStream)answer.BaseStream).ToArray();
		}

		static byte[] Error(string message)
		{
			var answer = new BinaryWriter(new MemoryStream());
			// Number 50000 (a message of no catalogue), state 1, class 16; the message, the server's and the procedure's names, the line.
			Token(answer, ErrorToken, w => { w.Write(50000); w.Write((byte)1); w.Write((byte)16); w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message)); Name(w, "SQL Server stand-in"); Name(w, ""); w.Write(0); });
			Done(answer, DoneToken, 0x0002);
			return ((MemoryStream)answer.BaseStream).ToArray();
		}

		/// <summary>A token with its length (two bytes) before its data.</summary>
		static void Token(BinaryWriter answer, byte token, Action<BinaryWriter> write)
		{
			var data = new MemoryStream();
			write(new BinaryWriter(data));
			answer.Write(token);
			answer.Write((ushort)data.Length);
			answer.Write(data.ToArray());
		}

		/// <summary>DONE or DONEPROC with its status (0: final; 2: error), no current command and no row count.</summary>
		static void Done(BinaryWriter answer, byte token, ushort status)
		{
			answer.Write(token);
			answer.Write(status);
			answer.Write((ushort)0);
			answer.Write(0L);
		}

		/// <summary>A B_VARCHAR: its length in characters (one byte), then UTF-16.</summary>
		static void Name(BinaryWriter w, string name)
		{
			w.Write((byte)name.Length);
			w.Write(Encoding.Unicode.GetBytes(name));
		}

		public void Dispose() { listener.Stop(); }
	}
}
