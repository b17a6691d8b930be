// Stand-in for the framework's small helpers and enumerations that the plug-in calls: trace switches, tickets,
// security bypass, identifiers, client message boxes, the keys of the clinic-server messages, log levels, update
// actions, the SQL command log, key lockers, choice operands, report results, kernel process names, certificates.
using System.Collections;
using System.Diagnostics;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using VCLib.SDProcessing;

namespace GEst.Common
{
	public static class FileContentHolder
	{
		public static string GetMd5Hash(byte[] content)
		{
			return content == null ? null : Convert.ToHexString(MD5.HashData(content)).ToLowerInvariant();
		}
	}

	public static class BooleanSwitchHolder
	{
		/// <summary>A trace switch, on where the setting of its name says true.</summary>
		public static BooleanSwitch Create(string name, string description, object a = null, object b = null)
		{
			return new BooleanSwitch(name, description, ConfigurationManager.AppSettings[name] == "true" ? "1" : "0");
		}
	}

	public static class Helper
	{
		public static string UppercaseFirst(string s)
		{
			return string.IsNullOrEmpty(s) ? s : char.ToUpper(s[0]) + s.Substring(1).ToLower();
		}

		/// <summary>A ticket for a link: the hash of its kind, time, object and address.</summary>
		public static string Encrypt(int kind, DateTime time, Guid id, string address)
		{
			var text = string.Join("|", kind, time.ToString("o"), id, address);
			return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
		}

		/// <summary>Whether a stored file's content is there.</summary>
		public static bool checkFileExist(VCLib.Entities.FILE file)
		{
			return file != null && !file.Content.IsNull;
		}

		public static DataObject remoteLpuNotFound(bool databaseMiss, string lpu)
		{
			var error = DataObject.GetNewInstance("error");
			error.SetString("Description", (databaseMiss ? "ЛПУ не найдено в базе: " : "ЛПУ не найдено: ") + lpu);
			return error;
		}
	}

	/// <summary>While true, the current thread's processes skip the user's access checks.</summary>
	public static class SecurityManager
	{
		[ThreadStatic] static bool bypass;
		public static bool BypassSecurity { get { return bypass; } set { bypass = value; } }
	}

	public static class IdentifierManager
	{
		static long last;
		/// <summary>The next identifier of an entity's column.</summary>
		public static object GetId(string entity, string column) { return Interlocked.Increment(ref last); }
	}

	public static class UI
	{
		public enum MessageBoxIcon { Information, Warning, Error }
	}

	public enum Sex { Male = 1, Female = 2 }

	public enum SqlCommandType { SaveChanges }

	public static class GEst_Message
	{
		public static class SerivesRemoteBranch
		{
			public const int GetPersonnel = 1;
		}

		public static class MessageType
		{
			public const int CompleteReply = 2;
		}
	}

	public static class UpdateFileData
	{
		public enum UpdateAction { NotRequire = 0, Update = 1, AbsentUpdate = 2, NotUpdater = 3 }
	}
}

namespace GEst
{
	/// <summary>The log of SQL commands run by the server (recorded; the stand-in has no SQL database).</summary>
	public class LogFile
	{
		public static readonly LogFile SqlLogFile = new LogFile();
		/// <summary>Each command's text with its parameter values as they were when it ran.</summary>
		public readonly List<(string Text, Dictionary<string, object> Parameters)> Commands = new List<(string, Dictionary<string, object>)>();
		public void ExecuteAndLog(System.Data.IDbCommand command, GEst.Common.SqlCommandType type, CancellationToken token)
		{
			var parameters = command.Parameters.Cast<System.Data.IDataParameter>().ToDictionary(p => p.ParameterName, p => p.Value);
			lock (Commands) Commands.Add((command.CommandText, parameters));
		}
	}
}

namespace VCLib.Common.Logging
{
	public enum LogLevel { Debug, Error, ERR = Error }
}

namespace VCLib.Common
{
	/// <summary>What a client shows in a message box.</summary>
	public class ClientMessageBoxInfo
	{
		public string Caption { get; set; }
		public string Text { get; set; }
		public GEst.Common.UI.MessageBoxIcon Icon { get; set; }
	}

	/// <summary>Names of the values and processes in the messages of the clinic servers.</summary>
	public static class NK
	{
		public const string policy = "policy";
		public const string snils = "snils";
		public const string patient_ids = "patient_ids";
		public const string patient = "patient";
		public const string firstname = "firstname";
		public const string lastname = "lastname";
		public const string fathername = "fathername";
		public const string birthday = "birthday";
		public const string temp = "temp";
		public const string patient_id = "patient_id";
		public const string sex = "sex";
		public const string Sex = "Sex";
		public const string state_number = "state_number";
		public const string getPatientsID = "getPatientsID";
		public const string getPatientsIDReg = "getPatientsIDReg";
		public const string BLANK_PROCESS = "BLANK_PROCESS";
		public const string ambulance_cardids = "ambulance_cardids";
		public const string patients = "patients";
		public const string get_patient_attachments2 = "get_patient_attachments2";
		public const string patient_attachments = "patient_attachments";
		public const string attachments = "attachments";
		public const string lpu_code = "lpu_code";
		public const string states = "states";
		public const string branch_code = "branch_code";
		public const string KERNEL_INSERT = GEst.Processes.LowLevel.KernelInsertProcess.Name;
		public const string KERNEL_UPDATE = GEst.Processes.LowLevel.KernelUpdateProcess.Name;
		public const string KERNEL_DELETE = GEst.Processes.LowLevel.KernelDeleteProcess.Name;
	}

	/// <summary>One waiting point per key: Wait blocks while another thread holds one of the keys, until it Sets them.</summary>
	public class Locker<T>
	{
		readonly HashSet<T> held = new HashSet<T>();

		public void Wait(params T[] keys)
		{
			lock (held)
			{
				while (keys.Any(held.Contains)) Monitor.Wait(held);
				foreach (var k in keys) held.Add(k);
			}
		}

		public void Set(params T[] keys)
		{
			lock (held)
			{
				foreach (var k in keys) held.Remove(k);
				Monitor.PulseAll(held);
			}
		}
	}

	/// <summary>A choice value as an operand: its code.</summary>
	public class ChoiceOperand : GEst.Expression.ConstOperand
	{
		public ChoiceOperand(int code, string entity, string attribute) : base(code) { }
	}
}

namespace VCLib.Common.Collections
{
	public class ReportResult
	{
		public byte[] Content { get; set; }
	}

	public class ReportResults : List<ReportResult> { }
}

namespace PriteTra.Common
{
	public static class Constants
	{
		public const string InsertProcessName = GEst.Processes.LowLevel.KernelInsertProcess.Name;
		public const string UpdateProcessName = GEst.Processes.LowLevel.KernelUpdateProcess.Name;
	}
}

namespace VCLib.Crypto
{
	public static class CertificateExtensions
	{
		/// <summary>The certificate's private key, RSA or ECDSA.</summary>
		public static System.Security.Cryptography.AsymmetricAlgorithm GetPrivateKeyAlgorithm(this System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
		{
			return (System.Security.Cryptography.AsymmetricAlgorithm)System.Security.Cryptography.X509Certificates.RSACertificateExtensions.GetRSAPrivateKey(certificate)
				?? System.Security.Cryptography.X509Certificates.ECDsaCertificateExtensions.GetECDsaPrivateKey(certificate);
		}
	}
}
