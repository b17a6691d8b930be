/*
 * Typed wrapper over one DORVEZO.RAJON record: GUID key, Name, Code, an Okato string and an
 * integer ActualStatus, plus a reference to a REGION object. Value fields are returned as field
 * objects from this.Fields, while Region reads and writes the referenced object through its
 * field's Value. Initialize puts 0 into ActualStatus before the base initialization runs.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;


namespace DORVEZO.Entities
{
	/// <summary>
	/// Район
	/// </summary>
	[Serializable]
	public  class RAJON : DORVEZODataObject
	{
		/// <summary>
		/// Keys with the a prefix name value fields returned as field objects. pRegion names the
		/// field whose Value holds a REGION. Several keys are declared new, hiding inherited
		/// members with the same names.
		/// </summary>
		public new const string aRajonID="RajonID";
		public const string aName="Name";
		public const string aCode="Code";
		public new const string aOkato="Okato";
		public new const string aActualStatus="ActualStatus";
		public new const string pRegion="Region";
        public new const string ObjectDescription = "Район";
		public new const string _Entity = "DORVEZO.RAJON";

		

		/// <summary>
		/// Конструктор
		/// </summary>
		public RAJON():base("DORVEZO.RAJON"){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName">Имя объекта</param>
		protected RAJON(string DataName):base(DataName){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Описатель отчуждения</param>
		/// <param name="pkValue">Значение идентификатора</param>
		protected RAJON(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):base(od,apartment,pkValue){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="info">Информация</param>
		/// <param name="context">Контекст</param>
		protected RAJON(SerializationInfo info, StreamingContext context):base(info, context){}


		//--Создание объекта--
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,object pkValue)
		{
			// Returns a RAJON, so created instances keep the typed properties, including Region.
			return new RAJON(od,apartment,pkValue);
		}
		//--Создание объекта--
		protected override BaseObject KernelGetObject()
		{
			// Carries this object's DataName into the new instance.
			return new RAJON(base.DataName);
		}

		public new GuidField RajonID
		{
			get
			{
				return (GuidField)this.Fields[aRajonID];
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

		public new IntField ActualStatus
		{
			get
			{
				return (IntField)this.Fields[aActualStatus];
			}
		}

		public new REGION Region
		{
			get
			{
				// Casts the stored Value to REGION. A null Value gives null, while a Value of any
				// other type throws InvalidCastException.
				return (REGION)this.Fields[pRegion].Value;
			}
			set
			{
				// Stores the given object itself as the field's Value; null passes through, since
				// the parameter type allows it.
				this.Fields[pRegion].Value=value;
			}
		}



		protected override void Initialize()
		{
			// Assigned before base.Initialize(), so the zero is already in place while the base
			// step runs. ActualStatus must already be present in Fields at this point, or the
			// getter's lookup and cast run on nothing.
			this.ActualStatus.Value=0;

			base.Initialize();
		}

		


		/// <summary>
		/// One static StepString per key; sipRegion wraps the reference field's key.
		/// </summary>
		public static readonly StepString siaRajonID=new StepString(aRajonID);
		public static readonly StepString siaName=new StepString(aName);
		public static readonly StepString siaCode=new StepString(aCode);
		public static readonly StepString siaOkato=new StepString(aOkato);
		public static readonly StepString siaActualStatus=new StepString(aActualStatus);
		public static readonly StepString sipRegion=new StepString(pRegion);

	
	}
}
