// Stand-in for the framework's number generator (GenerateNumberProcess, COMMON_GEN_NUMBERS): one counter per
// entity and number name, kept in the store.
using GEst.Common;

namespace GEst.Common
{
	public static class GenerateNumberProcess
	{
		const string Table = "GEst.GEN_NUMBERS";

		/// <summary>The next number of the counter: 1 for a new counter.</summary>
		public static int Run(int entityIndex, string numberName)
		{
			lock (Store.Tables)
			{
				var t = Store.Table(Table);
				string key = entityIndex + "|" + numberName;
				if (!t.TryGetValue(key, out var row)) t[key] = row = new Dictionary<string, object> { ["Value"] = 0 };
				int next = (int)row["Value"] + 1;
				row["Value"] = next;
				return next;
			}
		}
	}
}

namespace VCLib.Entities
{
	public static class COMMON_GEN_NUMBERS
	{
		public static int GenerateNumber(string entity, string numberName)
		{
			return GenerateNumberProcess.Run(BaseObject.GetObjectDescription(entity).Index, numberName);
		}
	}
}
