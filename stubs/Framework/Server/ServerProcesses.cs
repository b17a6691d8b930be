// Stand-in for two services of the application server that a schema reaches through processes: the report service
// (CREATE_DOCUMENT_FROM_MEMORY: a template filled with the values of the process object) and the server's control of
// its holders (ChangeServerHolderState: a holder refreshed on request).
using System.Text;
using System.Text.RegularExpressions;
using GEst.Common;
using VCLib.Common;
using VCLib.Common.Collections;
using VCLib.SDProcessing;

namespace GEst.Server
{
	/// <summary>
	/// The report service in its plainest form. The template (parameter TemplateContent, text in the default encoding) is
	/// filled with the values of the process object (a DataObject): each marker {name} is replaced by the object's value of
	/// that name, by nothing where it has none. The filled text is the content of the one result.
	/// </summary>
	public class ReportService : BaseHandler
	{
		public static readonly ComponentKey Key = new ComponentKey("GEst", "ReportService");

		public override List<ProcessKey> GetProcessKeys() { return new List<ProcessKey> { new ProcessKey("CREATE_DOCUMENT_FROM_MEMORY") }; }

		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			var values = (DataObject)process.Object;
			string template = Encoding.Default.GetString((byte[])process.GetParameterValue("TemplateContent"));
			string filled = Regex.Replace(template, @"\{(\w+)\}", m => values.GetString(m.Groups[1].Value, true) ?? "");
			processOutput[process] = new ReportResults { new ReportResult { Content = Encoding.Default.GetBytes(filled) } };
		}
	}

	/// <summary>
	/// The server's control of its holders: State "Refresh" stops the holder named by HolderName (a ComponentKey), loads
	/// it anew and starts it again, as at the server's start.
	/// </summary>
	public class ServerHolderStateHandler : BaseHandler
	{
		public static readonly ComponentKey Key = new ComponentKey("GEst", "ServerHolderStateHandler");

		public override List<ProcessKey> GetProcessKeys() { return new List<ProcessKey> { new ProcessKey("ChangeServerHolderState") }; }

		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			if ((string)process.GetParameterValue("State") == "Refresh")
				Component.Find((ComponentKey)process.GetParameterValue("HolderName"))?.Restart();
		}
	}
}
