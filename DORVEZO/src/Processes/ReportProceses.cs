/*
 * Holds the process name of the physical-persons report as a constant.
 */
namespace DORVEZO.Processes
{
	public class ReportProceses
	{
		public const string PhysicalPersons = "PhysicalPersonsReportProcess";

	}
}
