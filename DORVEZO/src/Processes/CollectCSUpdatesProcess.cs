using System;
using VCLib.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Processes
{
	public static class CollectCSUpdatesProcess
	{
		public const string Name = "CollectCSUpdates";

		/// <summary>
		/// Result codes for an update collection run; values start at 1.
		/// </summary>
		public enum Action
		{
			Update = 1,
			NoNeed = 2,
			FilesNotFound = 3,
		}
		public enum App
		{
			Build = 1,
			Updater = 2,
		}

		/// <summary>
		/// Собирает обновления из ЦА для Билдера. Переносит инструкции в ТС и обновления bat-файла и Аппдейтера.
		/// </summary>
		public static void Run( )
		{
			// Runs synchronously and discards the process output.
			Process process = new Process( Name );
			process.Run( );
		}
	}
}
