/*
 * Builds the named process around one business object without running it, so the caller chooses
 * when to run it.
 */
using PriteTra.Common;
using VCLib.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Processes
{
	/// <summary>
	/// Процесс списания персонала
	/// </summary>
	public static class DeactivatePersonnelProcess
	{
		public const string Name = "DeactivatePersonnelProcess";

		public static Process Create( BaseObject bo )
		{
			return new Process(Name, bo);
		}
	}
}
