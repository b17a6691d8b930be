/*
 * Holds five import wrappers. Each one runs its named process with no parameters and reads a
 * boolean from the output entry keyed by that process. If that entry is missing or not a bool, the
 * unboxing cast throws, so callers get an exception rather than false.
 */
using VCLib.Common;

namespace DORVEZO.Processes
{
	public static class ImportSchoolsProcess
	{
		public const string Name = "ImportSchoolsProcess";
        /// <summary>
        /// Names a process parameter that holds a file path; this Run does not set it.
        /// </summary>
        public const string ParamFilePath = "ParamFilePath";

        public static bool Run( )
		{
			Process process = new Process( Name );
			return ( bool ) process.Run( )[ process ];
		}
    }

    /// <summary>
    /// Runs ImportPersonsProcess and returns the boolean it reports.
    /// </summary>
    public static class ImportPersonsProcess
    {
        public const string Name = "ImportPersonsProcess";
        /// <summary>
        /// Names a process parameter that holds a folder.
        /// </summary>
        public const string ParamFolder = "ParamFolder";

        public static bool Run()
        {
            Process process = new Process(Name);
            return (bool)process.Run()[process];
        }
    }

	/// <summary>
	/// Runs ImportLpuSchoolProcess with the same boolean-result pattern as the other wrappers here.
	/// </summary>
	public static class ImportLpuSchoolProcess
	{
		public const string Name = "ImportLpuSchoolProcess";
		public const string ParamFilePath = "ParamFilePath";
		public static bool Run()
		{
			Process process = new Process(Name);
			return (bool)process.Run()[process];
		}
	}

	/// <summary>
	/// Runs ImportPersonsCheckProcess and returns its boolean output.
	/// </summary>
	public static class ImportPersonsCheckProcess
	{
		public const string Name = "ImportPersonsCheckProcess";
		public const string ParamFolder = "ParamFolder";
		public static bool Run()
		{
			Process process = new Process(Name);
			return (bool)process.Run()[process];
		}
	}

	/// <summary>
	/// Runs ImportSiteDataFromWWWProcess and returns its boolean output; TempFilePath names a
	/// parameter.
	/// </summary>
	public static class ImportSiteDataFromWWWProcess
	{
		public const string Name = "ImportSiteDataFromWWWProcess";
		public const string TempFilePath = "TempFilePath";

		public static bool Run()
		{
			Process process = new Process(Name);
			return (bool)process.Run()[process];
		}
	}

}
