/*
 * Gives typed imports one fixed run order. Import(collector) calls Pepare, LogBegin, QueryObjects,
 * the subclass's Import and LogComplete in turn, then flushes every queued object at once. Pepare
 * fills the shared fields (collector, result, log writer, save control), so SaveObject and
 * HandleError only work after it has run. Subclasses read source data, build or change objects,
 * and pass them to SaveObject. They pass each failure to HandleError, which counts it and stops
 * the run once there are too many.
 */
using System;
using PriteTra.Expression;
using PriteTra.Common;
using PriteTra.Description;
using VCLib.Common;

namespace DORVEZO.Common
{
	public abstract class BaseImport<TEntity>
	{
		/// <summary>
		/// Resolved once per closed generic type, so every import of the same entity shares one
		/// description and one result slot in the collector.
		/// </summary>
		protected static IObjectDescription objDesc = BaseObject.GetObjectDescription( typeof( TEntity ).Name );
		protected ImportCollector collector;
		protected BaseSaveControl saveControl;
		protected ImportResult result;
		protected System.IO.TextWriter logWriter;
		
		public IObjectDescription ObjectDesc
		{
			get
			{
				return BaseImport<TEntity>.objDesc;
			}
		}

		public ImportResult ImportResult
		{
			get
			{
				return this.result;
			}
		}

		public void Import( ImportCollector collector )
		{
			Pepare( collector );
			LogBegin( );
			QueryObjects( );
			Import( );
			LogComplete();
			// Flush comes last, so nothing queued by SaveObject is written until the whole import
			// and its log summary have finished; an exception thrown earlier skips the flush.
			saveControl.Flush( collector );
			return;
		}

		protected void Pepare( ImportCollector collector )
		{
			this.collector = collector;
			result = collector.GetResult( objDesc.Index );
			logWriter = collector.LogWriter;
			// Reuses an ambient transaction's save control when one exists, so objects join that
			// transaction; otherwise a fresh standalone control is made for this run.
			saveControl = (BaseSaveControl)TransactionSaveControl.Current ?? new SaveControl();
		}

		protected abstract void Import();
		
		protected virtual void QueryObjects()
		{
		}

		protected void SaveObject( BaseObject bo )
		{	
			// Unchanged objects are neither queued nor counted. A modified object counts once, as
			// new or as updated, each time this is called.
			if( bo.IsModified() )
			{
				this.saveControl.AddObject( bo );
				if( bo.IsNew )
				{
					result.NewCount++;
				}
				else
				{
					result.UpdatedCount++;
				}
			}
		}

		protected void HandleError( Exception ex )
		{
			result.Exceptions.Add( ex );
			// The limit is exceeded, not reached: with MaxErrors 10 the eleventh recorded error
			// throws, and that exception ends Import before LogComplete and the flush.
			if( result.Exceptions.Count > ImportConfiguration.MaxErrors )
			{
				throw new Exception( "Количество ошибок превысило значения указанного в конфигурации." );
			}
		}

		#region Логирование

		/// <summary>
		/// Записать в лог начало импорта
		/// </summary>
		protected void LogBegin()
		{
			if( logWriter != null )
			{
				logWriter.WriteLine( "Начало импорта [" + BaseImport<TEntity>.objDesc.Description + "]" );
			}
		}

		/// <summary>
		/// Записать в лог итоги импорта
		/// </summary>
		protected void LogComplete()
		{
			if( logWriter != null )
			{
				string s = string.Format( "Обработано {0} объектов, ошибок {1}", this.result.Total, this.result.Exceptions.Count );
				logWriter.WriteLine( s );
				s = string.Format( "Подготовлено для сохранения: {0} новых, {1} измененных", this.result.NewCount, this.result.UpdatedCount );
				logWriter.WriteLine( s );
				logWriter.WriteLine();
			}
		}

		#endregion
    }
}
