using VCLib.Common;
using PriteTra.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Processes
{
    /// <summary>
    /// Процесс обновления филиала на удаленной ЛПУ
    /// </summary>
    public static class SyncRemoteLpuProcess
    {
        /// <summary>
        /// Names the process that syncs a branch on a remote facility.
        /// </summary>
        public const string Name = "SyncRemoteLpuProcess";
        public const string DisplayName = "Синхронизация филиалов";

        /// <summary>
        /// Builds the process without running it. When the object is not null, indication uses a
        /// value of 1500 and the status starts at zero; a null object skips both.
        /// </summary>
        public static Process Create(BaseObject bo)
      {
          Process process = new Process(Name, bo);
          if (bo != null)
          {
              process.SetIndicationMode(true, true, true, 1500, DisplayName);
              process.SetParameterValue("ProcessStatus", 0.0);
          }

          return process;
      }
  }
}
