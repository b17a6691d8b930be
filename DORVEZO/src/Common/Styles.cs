/*
 * Holds named style constants for five colours as plain strings.
 */
namespace DORVEZO.Common
{
	public class Styles
	{
		public const string Gray = "Gray";
		public const string Blue = "Blue";
		public const string DarkBlue = "DarkBlue";
		public const string Red = "Red";
		public const string DarkRed = "DarkRed";
	}
}
