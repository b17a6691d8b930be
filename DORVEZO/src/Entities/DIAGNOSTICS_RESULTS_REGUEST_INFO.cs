/*
 * Typed wrapper over one DORVEZO.DIAGNOSTICS_RESULTS_REGUEST_INFO record with three fields: its
 * GUID key, a request date and a remote server GUID. Properties fetch each field from this.Fields
 * by a string constant and cast it. The KernelGetObject overrides produce new instances of this
 * exact type, and the static StepString members wrap the same keys.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;


namespace DORVEZO.Entities
{
	/// <summary>
	/// Запросы ожидающие ответ  от МИС о  результатах  исследований
	/// </summary>
	[Serializable]
	public  class DIAGNOSTICS_RESULTS_REGUEST_INFO : DORVEZODataObject
	{
		/// <summary>
		/// Keys into this.Fields that must match the field names in the entity description.
		/// aRemoteServersID is declared new, hiding any inherited member of that name; the other
		/// two add new names.
		/// </summary>
		public const string aDiagnosticsResultsReguestInfoID="DiagnosticsResultsReguestInfoID";
		public const string aDateRequest="DateRequest";
		public new const string aRemoteServersID="RemoteServersID";
        /// <summary>
        /// Hidden constants: the value a caller reads depends on whether it names this class or
        /// DORVEZODataObject.
        /// </summary>
        public new const string ObjectDescription = "Запросы ожидающие ответ  от МИС о  результатах  исследований";
		public new const string _Entity = "DORVEZO.DIAGNOSTICS_RESULTS_REGUEST_INFO";

		

		/// <summary>
		/// Конструктор
		/// </summary>
		public DIAGNOSTICS_RESULTS_REGUEST_INFO():base("DORVEZO.DIAGNOSTICS_RESULTS_REGUEST_INFO"){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName">Имя объекта</param>
		protected DIAGNOSTICS_RESULTS_REGUEST_INFO(string DataName):base(DataName){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Описатель отчуждения</param>
		/// <param name="pkValue">Значение идентификатора</param>
		protected DIAGNOSTICS_RESULTS_REGUEST_INFO(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):base(od,apartment,pkValue){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="info">Информация</param>
		/// <param name="context">Контекст</param>
		protected DIAGNOSTICS_RESULTS_REGUEST_INFO(SerializationInfo info, StreamingContext context):base(info, context){}


		//--Создание объекта--
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,object pkValue)
		{
			// Keeps the created object typed as this class, so its three typed properties work on
			// instances obtained through this override.
			return new DIAGNOSTICS_RESULTS_REGUEST_INFO(od,apartment,pkValue);
		}
		//--Создание объекта--
		protected override BaseObject KernelGetObject()
		{
			// Gives the new instance this object's DataName rather than the entity literal used by
			// the public constructor.
			return new DIAGNOSTICS_RESULTS_REGUEST_INFO(base.DataName);
		}

		public GuidField DiagnosticsResultsReguestInfoID
		{
			get
			{
				return (GuidField)this.Fields[aDiagnosticsResultsReguestInfoID];
			}
		}

		public DateTimeField DateRequest
		{
			get
			{
				// Cast to DateTimeField, so a description that maps DateRequest to another field
				// type makes this getter throw InvalidCastException.
				return (DateTimeField)this.Fields[aDateRequest];
			}
		}

		public new GuidField RemoteServersID
		{
			get
			{
				return (GuidField)this.Fields[aRemoteServersID];
			}
		}


		/// <summary>
		/// Built at type initialization, one per key constant and wrapping the same string.
		/// </summary>
		public static readonly StepString siaDiagnosticsResultsReguestInfoID=new StepString(aDiagnosticsResultsReguestInfoID);
		public static readonly StepString siaDateRequest=new StepString(aDateRequest);
		public static readonly StepString siaRemoteServersID=new StepString(aRemoteServersID);

	}
}
