/*
 * Typed wrapper over one DORVEZO.REGION record: GUID key, Name, Code, Okato, RegionType and an
 * integer ActualStatus, plus a reference to a COUNTRY object. Value fields come back as field
 * objects from this.Fields, while Country reads and writes the referenced object through its
 * field's Value. Initialize sets ActualStatus to 0 before calling the base initialization,
 * matching RAJON and STREET.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;


namespace DORVEZO.Entities
{
	/// <summary>
	/// Регион
	/// </summary>
	[Serializable]
	public  class REGION : DORVEZODataObject
	{
		/// <summary>
		/// The a prefix marks value fields and pCountry marks the reference field. The keys
		/// declared new hide inherited members of the same name.
		/// </summary>
		public new const string aRegionID="RegionID";
		public const string aName="Name";
		public const string aCode="Code";
		public new const string aOkato="Okato";
		/// <summary>
		/// RegionType is stored as text, as a StringField, not as a choice field.
		/// </summary>
		public const string aRegionType="RegionType";
		public new const string aActualStatus="ActualStatus";
		public new const string pCountry="Country";
        public new const string ObjectDescription = "Регион";
		public new const string _Entity = "DORVEZO.REGION";

		

		/// <summary>
		/// Конструктор
		/// </summary>
		public REGION():base("DORVEZO.REGION"){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName">Имя объекта</param>
		protected REGION(string DataName):base(DataName){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Описатель отчуждения</param>
		/// <param name="pkValue">Значение идентификатора</param>
		protected REGION(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):base(od,apartment,pkValue){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="info">Информация</param>
		/// <param name="context">Контекст</param>
		protected REGION(SerializationInfo info, StreamingContext context):base(info, context){}


		//--Создание объекта--
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,object pkValue)
		{
			// Returns a REGION, so created instances keep Country and the other typed properties.
			return new REGION(od,apartment,pkValue);
		}
		//--Создание объекта--
		protected override BaseObject KernelGetObject()
		{
			// Uses the current DataName rather than the entity literal.
			return new REGION(base.DataName);
		}

		public new GuidField RegionID
		{
			get
			{
				return (GuidField)this.Fields[aRegionID];
			}
		}

		public StringField Name
		{
			get
			{
				return (StringField)this.Fields[aName];
			}
		}

		public StringField Code
		{
			get
			{
				return (StringField)this.Fields[aCode];
			}
		}

		public new StringField Okato
		{
			get
			{
				return (StringField)this.Fields[aOkato];
			}
		}

		public StringField RegionType
		{
			get
			{
				return (StringField)this.Fields[aRegionType];
			}
		}

		public new IntField ActualStatus
		{
			get
			{
				return (IntField)this.Fields[aActualStatus];
			}
		}

		public new COUNTRY Country
		{
			get
			{
				// A null Value casts to null; a Value that is not a COUNTRY throws
				// InvalidCastException.
				return (COUNTRY)this.Fields[pCountry].Value;
			}
			set
			{
				// Assigns the object itself to the field's Value, with no check here beyond the
				// COUNTRY parameter type.
				this.Fields[pCountry].Value=value;
			}
		}



		protected override void Initialize()
		{
			// Set before base.Initialize(), so the base step runs with ActualStatus already 0. The
			// field must already exist in Fields when this runs.
			this.ActualStatus.Value=0;

			base.Initialize();
		}

		


		/// <summary>
		/// One static StepString per key; sipCountry wraps the reference key.
		/// </summary>
		public static readonly StepString siaRegionID=new StepString(aRegionID);
		public static readonly StepString siaName=new StepString(aName);
		public static readonly StepString siaCode=new StepString(aCode);
		public static readonly StepString siaOkato=new StepString(aOkato);
		public static readonly StepString siaRegionType=new StepString(aRegionType);
		public static readonly StepString siaActualStatus=new StepString(aActualStatus);
		public static readonly StepString sipCountry=new StepString(pCountry);

	
	}
}
