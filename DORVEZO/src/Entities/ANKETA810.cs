/*
 * Defines the questionnaire record under order 810. It stamps its creation moment in UTC, links to
 * a DOCTOR_VISIT_NOTIFY object and offers a computed LocalCreationDT attribute. Field access
 * follows the same name-constant and cast pattern as the other entities. CalculateAttribute
 * supplies the local-time value when the framework asks for it, since no property holds it.
 */
using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Data;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Data;
using GEst.Description;
using GEst.Erz.Common;
using GEst.EventArguments;
using GEst.Expression;
using DORVEZO.Entities;
using VCLib.Entities;

namespace DORVEZO.Entities
{
	[Serializable()]
	public class ANKETA810 : DORVEZODataObject
	{
		#region Атрибуты строковые константы
		public const string aAnketa810ID = "Anketa810ID";
		public const string aCreationDT = "CreationDT";
		/// <summary>
		/// This field has no typed property. Its value comes only from CalculateAttribute below.
		/// </summary>
		public const string aLocalCreationDT = "LocalCreationDT";
		#endregion
		#region Выборы строковые константы
		#endregion
		#region Ссылки строковые константы
		public const string pDoctorVisitNotify = "DoctorVisitNotify";
		#endregion
		#region Коллекции строковые константы
		#endregion
		#region Данные объекта описания строковые константы
		public const string ObjectDescription = "Анкета по приказу 810";
		#endregion
		public const string _Entity = "DORVEZO.ANKETA810";
		/// <summary>
		/// Объект типа Анкета по приказу 810
		/// </summary>
		public ANKETA810()
			: base(_Entity)
		{
		}

		/// <summary>
		/// Создает объект изменяемым
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected ANKETA810(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Создает объект
		/// </summary>
		/// <param name="od">Описание объекта</param>
		protected ANKETA810(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Создает объект(для десериализации)
		/// </summary>
		protected ANKETA810(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ANKETA810(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new ANKETA810(DataName);
		}
		#region Свойства доступа к атрибутам и командам
		public GEst.Common.Fields.GuidField Anketa810ID
		{
			get
			{
				return ((GEst.Common.Fields.GuidField)(Fields[aAnketa810ID]));
			}
		}
		public GEst.Common.Fields.DateTimeField CreationDT
		{
			get
			{
				return ((GEst.Common.Fields.DateTimeField)(Fields[aCreationDT]));
			}
		}
		public new DOCTOR_VISIT_NOTIFY DoctorVisitNotify
		{
			get
			{
				return ((DOCTOR_VISIT_NOTIFY)(Fields[pDoctorVisitNotify].Value));
			}
			set
			{
				Fields[pDoctorVisitNotify].Value = value;
			}
		}
		#endregion
		#region Объекты для задания выражений
		public static readonly StepString siaAnketa810ID = new StepString(aAnketa810ID);
		public static readonly StepString siaCreationDT = new StepString(aCreationDT);
		public static readonly StepString sipDoctorVisitNotify = new StepString(pDoctorVisitNotify);
		/// <summary>
		/// Built from a string literal equal to aLocalCreationDT rather than from the constant, so
		/// the two must be changed together.
		/// </summary>
		public static readonly StepString siaLocalCreationDT = new StepString("LocalCreationDT");
		#endregion
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			if (of.Description.Name == aLocalCreationDT)
			{
				// Converts the stored UTC creation time to the time zone of the machine running
				// the code. It then returns without calling the base, so the base never computes
				// this attribute. Every other attribute falls through to the base.
				of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
				return;
			}
			base.CalculateAttribute(of, step);
		}
		protected override void Initialize()
		{
			// Sets the UTC timestamp before base.Initialize runs, so the value is already in place
			// during base initialisation.
			CreationDT.Value = DateTime.UtcNow;
			base.Initialize();
		}
	}


}
