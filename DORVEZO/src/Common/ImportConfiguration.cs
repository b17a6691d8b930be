/*
 * Reads import settings from the application's appSettings once, when the class is first used,
 * with a default for each missing key. Later changes to the configuration are not seen by these
 * fields.
 */
using System.Configuration;


namespace DORVEZO.Common
{
    public static class ImportConfiguration
    {
        private static int getValue(string name, int def)
        {
            string value = ConfigurationManager.AppSettings[name];
            int res;
            // A missing or non-numeric value gives the default, e.g. ImportMaxErrors="abc" gives
            // 100.
            if (value == null || !int.TryParse(value, out res))
                res = def;

            return res;
        }

        private static string getValue(string name, string def)
        {
            string value = ConfigurationManager.AppSettings[name];

            if (value == null)
                value = def;

            return value;
        }

        public static string KladrFolder = getValue("KladrFolder", null);
        public static string ACDictionariesFolder = getValue("ACDictionariesFolder", null);
        public static string VCSQLServer = getValue("VCSQLServer", null);
        public static int MaxErrors = getValue("ImportMaxErrors", 100);
        public static int LPU = getValue("LPU", 100);
        public static string PoliticalDistrictsCityCode = getValue("PoliticalDistrictsCityCode", null);
        public static string BenefitsFolder = getValue("BenefitsFolder", null);
        /// <summary>
        /// The field name and the key differ in case; the key read is "VPolFolder".
        /// </summary>
        public static string VpolFolder = getValue("VPolFolder", @"C:\VPOL");
        public static string ExportFolder = getValue("ExportFolder", @"D:\temp\export");
    }
}
