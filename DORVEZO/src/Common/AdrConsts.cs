/*
 * Holds named address constants: a country name, a region name, a city code and a medical code.
 */
namespace DORVEZO.Common
{
	public class AdrConsts
	{
		public const string RussiaCountryName = "РОССИЯ";
		public const string TatarstanRegionName = "Татарстан";
		public const string KazanCityCode = "16000001000";
		public const string AKBarsMedCode = "51";
	}
}
