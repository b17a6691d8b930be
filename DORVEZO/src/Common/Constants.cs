/*
 * Holds one shared message text for required fields.
 */
namespace DORVEZO.Common
{
	public class Constants
	{
		public const string RequiredField = "Обязательное поле";
	}
}
