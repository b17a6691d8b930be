using VCLib.Common;
using VCLib.SDProcessing;
using PriteTra.Common;

namespace DORVEZO.Processes
{
	/// <summary>
	/// Процесс обновления прикреплений
	/// </summary>
	public static class UpdateAttachmentsProcess
	{
		public const string Name = "UpdateAttachmentsProcess";
		public const string DisplayName = "Обновление прикреплений";

		/// <summary>
		/// Создать процесс
		/// </summary>
      public static Process Create(BaseObject bo)
      {
		  // No indication mode is set, even though a display name is declared.
		  return new Process(Name, bo);
      }
  }
}
