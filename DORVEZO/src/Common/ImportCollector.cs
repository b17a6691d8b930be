/*
 * Gathers one ImportResult per entity index across several imports and can hold a writer for their
 * logs. BaseImport runs ask it for their result slot and writer. ToString turns all collected
 * results into a readable summary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PriteTra.Expression;
using PriteTra.Common;

namespace DORVEZO.Common
{
	[Serializable]
	public class ImportCollector
	{
		private ImportResultCollection results = new ImportResultCollection();
		private System.IO.TextWriter logWriter;

		public ImportCollector()
		{
		}

		public ImportCollector( System.IO.TextWriter logWriter )
		{
			this.logWriter = logWriter;
		}

		/// <summary>
		/// Delegates to the result collection by entity index; BaseImport passes its object
		/// description's index, so each entity type has its own counters.
		/// </summary>
		public ImportResult GetResult( int entity )
		{
			return results.GetResult( entity );
		}

		public ImportResultCollection Results
		{
			get
			{
				return results;
			}
		}

		public System.IO.TextWriter LogWriter
		{
			get
			{
				return logWriter;
			}
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( "Результат импорта:" );
			if ( results != null )
			{
				foreach( KeyValuePair<int, ImportResult> kvp in results )
				{
					// Each entity gets one line with its description from the index, then total,
					// added, changed and error counts.
					sb.Append( "\r\n" ).AppendFormat( "\"{0}\" - Всего:{1}; Добавлено:{2}; Изменено:{3}; Ошибок:{4}", BaseObject.GetObjectDescription( kvp.Key ).Description, kvp.Value.Total, kvp.Value.NewCount, kvp.Value.UpdatedCount, kvp.Value.Exceptions.Count );
				}
			}
			return sb.ToString();
		}

	}
}
