/*
 * Typed wrapper over one DORVEZO.PHYSICAL_PERSONS report row: a StartDate and EndDate, a GUID key,
 * and thirteen integer counters including HospSum and PersonsSum. Each property fetches its field
 * from this.Fields by a string constant and casts it. Nothing in the class computes or checks
 * values, so the totals and the date order hold only if the code that writes the row keeps them.
 * Static StepString members repeat every key.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;


namespace DORVEZO.Entities
{
	/// <summary>
	/// Отчет по физическим лицам
	/// </summary>
	[Serializable]
	public  class PHYSICAL_PERSONS : DORVEZODataObject
	{
		/// <summary>
		/// No code here requires StartDate to be on or before EndDate.
		/// </summary>
		public const string aStartDate="StartDate";
		public const string aEndDate="EndDate";
		/// <summary>
		/// Keys for the integer counters. Each must name the description's field exactly, because
		/// the properties below look fields up by these strings.
		/// </summary>
		public const string aPersonsFromRajonRT="PersonsFromRajonRT";
		public const string aPersonsFromKazan="PersonsFromKazan";
		public const string aPersonsFromRajonAnother="PersonsFromRajonAnother";
		public const string aTeenagers="Teenagers";
		public const string aMissions="Missions";
		public const string aDivision="Division";
		public const string aPersonsFromRKB="PersonsFromRKB";
		public const string aHospRajonRT="HospRajonRT";
		public const string aHospKazan="HospKazan";
		public const string aHospPlan="HospPlan";
		public const string aHospCito="HospCito";
		/// <summary>
		/// The only key declared new, hiding any inherited member of that name. It sits mid-list
		/// but names the row's GUID identifier.
		/// </summary>
		public new const string aPhysicalPersonsID="PhysicalPersonsID";
		public const string aHospSum="HospSum";
		public const string aPersonsSum="PersonsSum";
        /// <summary>
        /// Hidden base constants: the value seen depends on whether a caller names this class or
        /// DORVEZODataObject.
        /// </summary>
        public new const string ObjectDescription = "Отчет по физическим лицам";
		public new const string _Entity = "DORVEZO.PHYSICAL_PERSONS";

		

		/// <summary>
		/// Конструктор
		/// </summary>
		public PHYSICAL_PERSONS():base("DORVEZO.PHYSICAL_PERSONS"){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName">Имя объекта</param>
		protected PHYSICAL_PERSONS(string DataName):base(DataName){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Описатель отчуждения</param>
		/// <param name="pkValue">Значение идентификатора</param>
		protected PHYSICAL_PERSONS(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):base(od,apartment,pkValue){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="info">Информация</param>
		/// <param name="context">Контекст</param>
		protected PHYSICAL_PERSONS(SerializationInfo info, StreamingContext context):base(info, context){}


		//--Создание объекта--
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,object pkValue)
		{
			// Returns a PHYSICAL_PERSONS, so instances created from a description, apartment and
			// key value keep the typed counter properties.
			return new PHYSICAL_PERSONS(od,apartment,pkValue);
		}
		//--Создание объекта--
		protected override BaseObject KernelGetObject()
		{
			// Uses the current DataName rather than the entity literal.
			return new PHYSICAL_PERSONS(base.DataName);
		}

		public DateTimeField StartDate
		{
			get
			{
				return (DateTimeField)this.Fields[aStartDate];
			}
		}

		public DateTimeField EndDate
		{
			get
			{
				return (DateTimeField)this.Fields[aEndDate];
			}
		}

		public IntField PersonsFromRajonRT
		{
			get
			{
				// The IntField cast requires the description to store this counter as an int
				// field, or it throws InvalidCastException. The getter returns the field object,
				// whose Value the caller reads or sets.
				return (IntField)this.Fields[aPersonsFromRajonRT];
			}
		}

		public IntField PersonsFromKazan
		{
			get
			{
				return (IntField)this.Fields[aPersonsFromKazan];
			}
		}

		public IntField PersonsFromRajonAnother
		{
			get
			{
				return (IntField)this.Fields[aPersonsFromRajonAnother];
			}
		}

		public IntField Teenagers
		{
			get
			{
				return (IntField)this.Fields[aTeenagers];
			}
		}

		public IntField Missions
		{
			get
			{
				return (IntField)this.Fields[aMissions];
			}
		}

		public IntField Division
		{
			get
			{
				return (IntField)this.Fields[aDivision];
			}
		}

		public IntField PersonsFromRKB
		{
			get
			{
				return (IntField)this.Fields[aPersonsFromRKB];
			}
		}

		public IntField HospRajonRT
		{
			get
			{
				return (IntField)this.Fields[aHospRajonRT];
			}
		}

		public IntField HospKazan
		{
			get
			{
				return (IntField)this.Fields[aHospKazan];
			}
		}

		public IntField HospPlan
		{
			get
			{
				return (IntField)this.Fields[aHospPlan];
			}
		}

		public IntField HospCito
		{
			get
			{
				return (IntField)this.Fields[aHospCito];
			}
		}

		public new GuidField PhysicalPersonsID
		{
			get
			{
				// PhysicalPersonsID is the only GUID field here and is declared new, hiding a base
				// member of the same name.
				return (GuidField)this.Fields[aPhysicalPersonsID];
			}
		}

		public IntField HospSum
		{
			get
			{
				// HospSum and PersonsSum are stored fields like the others. Reading them does not
				// add up any counters, so they match the other counters only if whoever writes the
				// row sets them that way.
				return (IntField)this.Fields[aHospSum];
			}
		}

		public IntField PersonsSum
		{
			get
			{
				return (IntField)this.Fields[aPersonsSum];
			}
		}


		/// <summary>
		/// Built once at type initialization. Each wraps the same string as its key constant,
		/// including the new-declared PhysicalPersonsID key.
		/// </summary>
		public static readonly StepString siaStartDate=new StepString(aStartDate);
		public static readonly StepString siaEndDate=new StepString(aEndDate);
		public static readonly StepString siaPersonsFromRajonRT=new StepString(aPersonsFromRajonRT);
		public static readonly StepString siaPersonsFromKazan=new StepString(aPersonsFromKazan);
		public static readonly StepString siaPersonsFromRajonAnother=new StepString(aPersonsFromRajonAnother);
		public static readonly StepString siaTeenagers=new StepString(aTeenagers);
		public static readonly StepString siaMissions=new StepString(aMissions);
		public static readonly StepString siaDivision=new StepString(aDivision);
		public static readonly StepString siaPersonsFromRKB=new StepString(aPersonsFromRKB);
		public static readonly StepString siaHospRajonRT=new StepString(aHospRajonRT);
		public static readonly StepString siaHospKazan=new StepString(aHospKazan);
		public static readonly StepString siaHospPlan=new StepString(aHospPlan);
		public static readonly StepString siaHospCito=new StepString(aHospCito);
		public static readonly StepString siaPhysicalPersonsID=new StepString(aPhysicalPersonsID);
		public static readonly StepString siaHospSum=new StepString(aHospSum);
		public static readonly StepString siaPersonsSum=new StepString(aPersonsSum);

	}
}
