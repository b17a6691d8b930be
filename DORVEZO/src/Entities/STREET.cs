/*
 * Typed wrapper over one DORVEZO.STREET record: GUID key, Name, Code, Okato, StreetType, ZIPCode
 * and an integer ActualStatus, plus references to a CITY, a DISTRICT and a USERS object. Value
 * fields are returned as field objects from this.Fields, while the three references are read and
 * written through their fields' Value with a cast. Initialize sets ActualStatus to 0 before the
 * base initialization, and the static StepString members wrap every key.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;


namespace DORVEZO.Entities
{
	/// <summary>
	/// Улица
	/// </summary>
	[Serializable]
	public  class STREET : DORVEZODataObject
	{
		/// <summary>
		/// The a prefix names value fields and the p prefix names the three reference fields. Keys
		/// declared new hide inherited members of the same name, so each must still match the
		/// description's field name.
		/// </summary>
		public new const string aStreetID="StreetID";
		public const string aName="Name";
		public const string aCode="Code";
		public new const string aOkato="Okato";
		public new const string aStreetType="StreetType";
		/// <summary>
		/// ZIPCode is a StringField, so codes are kept and compared as text.
		/// </summary>
		public const string aZIPCode="ZIPCode";
		public new const string aActualStatus="ActualStatus";
		public new const string pCity="City";
		public new const string pDistrict="District";
		public new const string pCreatorUser="CreatorUser";
        public new const string ObjectDescription = "Улица";
		public new const string _Entity = "DORVEZO.STREET";

		

		/// <summary>
		/// Конструктор
		/// </summary>
		public STREET():base("DORVEZO.STREET"){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName">Имя объекта</param>
		protected STREET(string DataName):base(DataName){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Описатель отчуждения</param>
		/// <param name="pkValue">Значение идентификатора</param>
		protected STREET(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):base(od,apartment,pkValue){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="info">Информация</param>
		/// <param name="context">Контекст</param>
		protected STREET(SerializationInfo info, StreamingContext context):base(info, context){}


		//--Создание объекта--
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,object pkValue)
		{
			// Returns a STREET, so instances created through this override keep the typed
			// properties and references.
			return new STREET(od,apartment,pkValue);
		}
		//--Создание объекта--
		protected override BaseObject KernelGetObject()
		{
			// Carries this object's DataName into the new instance.
			return new STREET(base.DataName);
		}

		public new GuidField StreetID
		{
			get
			{
				return (GuidField)this.Fields[aStreetID];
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

		public new StringField StreetType
		{
			get
			{
				return (StringField)this.Fields[aStreetType];
			}
		}

		public StringField ZIPCode
		{
			get
			{
				return (StringField)this.Fields[aZIPCode];
			}
		}

		public new IntField ActualStatus
		{
			get
			{
				return (IntField)this.Fields[aActualStatus];
			}
		}

		public new CITY City
		{
			get
			{
				// Each reference getter casts the stored Value. Null gives null, and an object of
				// another type throws InvalidCastException.
				return (CITY)this.Fields[pCity].Value;
			}
			set
			{
				// Stores the given CITY object itself as the field's Value; District and
				// CreatorUser below follow the same pattern.
				this.Fields[pCity].Value=value;
			}
		}

		public new DISTRICT District
		{
			get
			{
				return (DISTRICT)this.Fields[pDistrict].Value;
			}
			set
			{
				this.Fields[pDistrict].Value=value;
			}
		}

		public new USERS CreatorUser
		{
			get
			{
				// Cast to USERS, so the field's Value must hold a USERS object or be null.
				return (USERS)this.Fields[pCreatorUser].Value;
			}
			set
			{
				this.Fields[pCreatorUser].Value=value;
			}
		}



		protected override void Initialize()
		{
			// Set before base.Initialize(), so the base step sees ActualStatus already 0. The
			// ActualStatus field must exist in Fields by then.
			this.ActualStatus.Value=0;

			base.Initialize();
		}

		


		public static readonly StepString siaStreetID=new StepString(aStreetID);
		public static readonly StepString siaName=new StepString(aName);
		public static readonly StepString siaCode=new StepString(aCode);
		public static readonly StepString siaOkato=new StepString(aOkato);
		public static readonly StepString siaStreetType=new StepString(aStreetType);
		public static readonly StepString siaZIPCode=new StepString(aZIPCode);
		public static readonly StepString siaActualStatus=new StepString(aActualStatus);
		/// <summary>
		/// The sip members wrap the reference keys City, District and CreatorUser; the sia members
		/// above wrap the value keys.
		/// </summary>
		public static readonly StepString sipCity=new StepString(pCity);
		public static readonly StepString sipDistrict=new StepString(pDistrict);
		public static readonly StepString sipCreatorUser=new StepString(pCreatorUser);

	
	}
}
