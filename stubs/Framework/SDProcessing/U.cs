// Stand-in for the framework's helpers (VCLib.SDProcessing.U, DataType): the types of attribute values, the SNILS
// check digit and the MD5 hash of a text.
using System.Security.Cryptography;
using System.Text;

namespace VCLib.SDProcessing
{
	public enum DataType { String, Int, Long, Decimal, Double, Bool, DateTime, Guid, Key, Reference, Choice, Binary, Child }

	public static class U
	{
		public static Type GetType(DataType type)
		{
			switch (type)
			{
				case DataType.Int: case DataType.Choice: return typeof(int);
				case DataType.Long: return typeof(long);
				case DataType.Decimal: return typeof(decimal);
				case DataType.Double: return typeof(double);
				case DataType.Bool: return typeof(bool);
				case DataType.DateTime: return typeof(DateTime);
				case DataType.Guid: case DataType.Key: case DataType.Reference: return typeof(Guid);
				case DataType.Binary: return typeof(byte[]);
				default: return typeof(string);
			}
		}

		/// <summary>A SNILS is 11 digits whose last two are the check sum of the first nine.</summary>
		public static bool IsSnilsValid(string snils, out string reason, bool allowEmpty)
		{
			reason = null;
			var digits = new string((snils ?? "").Where(char.IsDigit).ToArray());
			if (digits.Length == 0 && allowEmpty) return true;
			if (digits.Length != 11) { reason = "СНИЛС должен содержать 11 цифр"; return false; }
			int sum = 0;
			for (int i = 0; i < 9; i++) sum += (digits[i] - '0') * (9 - i);
			int check = sum < 100 ? sum : sum % 101 % 100;
			if (check != int.Parse(digits.Substring(9))) { reason = "Неверная контрольная сумма СНИЛС"; return false; }
			return true;
		}

		public static string GetMD5Hash(string text)
		{
			var hash = MD5.HashData(Encoding.UTF8.GetBytes(text ?? ""));
			return Convert.ToHexString(hash).ToLowerInvariant();
		}
	}
}
