/*
 * Builds the process that loads all dictionaries for a business object, with progress indication
 * when the object is not null. GetRemoteServerDictionariesLog turns the process output into text
 * for the user. Only output entries keyed by a Guid are read; each holds a serialised DataObject
 * whose errors list becomes one line per error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using PriteTra.Common;
using VCLib.Common;
using VCLib.SDProcessing;
using VCLib.Entities;

namespace DORVEZO.Processes
{
	public static class RemoteServerAllDictionariesProcess
	{
		public const string Name = "RemoteServerAllDictionariesProcess";
		public const string DisplayName = "Получение всех справочников";
		/// <summary>
		/// Declares a count of 3; nothing here reads it.
		/// </summary>
		public const int countProcesses = 3;
        public static Process Create(BaseObject bo)
		{
			Process process = new Process(Name, bo);
			if( bo != null )
			{
				// Indication uses 1500 here, versus 300 in the request-types process.
				process.SetIndicationMode( true, true, true, 1500, DisplayName );
				process.SetParameterValue("ProcessStatus", 0.0);
			}

			return process;
		}

	 	/// <summary>
		/// Возвращает список с ошибками пользователю
		/// </summary>
		/// <param name="po"></param>
		/// <returns></returns>
		public static string GetRemoteServerDictionariesLog( ProcessOutput po )
		{
			List<RSPError> eList = new List<RSPError>();

			// Entries are enumerated as DictionaryEntry, and non-Guid keys such as the process's
			// own entry are skipped.
			foreach( DictionaryEntry de in po )
			{
				if( de.Key is Guid )
				{
					DataObject dObject = DataObject.Deserialize( ( string ) de.Value );
					foreach( DataObject dItem in dObject.GetList( "errors" ) )
					{
						eList.Add( new RSPError()
						{
							Dt = dItem.GetDateTime( "dt" ).ToLocalTime(),
							Message = dItem.GetString( "message" )
						} );
					}
				}
			}

			StringBuilder stringBuilder = new StringBuilder();
			foreach( RSPError rspError in eList )
			{
				// Only the short time is printed, without the date, so errors from different days
				// can look alike.
				stringBuilder.AppendFormat( "{0} {1}", rspError.Dt.ToShortTimeString(), rspError.Message );
				stringBuilder.Append( Environment.NewLine );
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Класс ошибки RemoteServerProcess
		/// </summary>
		private class RSPError
		{
			/// <summary>
			/// Holds the local error time.
			/// </summary>
			public DateTime Dt;
			public string Message;
		}   
	}

}
