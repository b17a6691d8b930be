/*
 * Holds one style type name used as a shared constant.
 */
namespace DORVEZO.Common
{
	public class StyleTypes
	{
		public const string Common = "COMMON";
	}
}
