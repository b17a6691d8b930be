using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;


namespace DORVEZO.Entities
{
	/// <summary>
	/// Административный район города
	/// </summary>
	[Serializable]
	public  class POLITICAL_DISTRICT : DORVEZODataObject
	{
		/// <summary>
		/// Field-name keys for this.Fields. Each must match the field name in the object
		/// description, or the indexer lookup in the properties below fails. "new" hides the
		/// same-named member inherited from DORVEZODataObject.
		/// </summary>
		public new const string aPoliticalDistrictID="PoliticalDistrictID";
		public const string aName="Name";
		public const string aCode="Code";
		public const string pSiteArea="SiteArea";
		public const string pCityKLADR="CityKLADR";
        /// <summary>
        /// Both constants hide base members, so code that holds this object as DORVEZODataObject
        /// still reads the base values.
        /// </summary>
        public new const string ObjectDescription = "Административный район города";
		/// <summary>
		/// The same entity name is passed to the base in the public constructor.
		/// </summary>
		public new const string _Entity = "DORVEZO.POLITICAL_DISTRICT";

		

		/// <summary>
		/// Конструктор
		/// </summary>
		public POLITICAL_DISTRICT():base("DORVEZO.POLITICAL_DISTRICT"){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName">Имя объекта</param>
		protected POLITICAL_DISTRICT(string DataName):base(DataName){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Описатель отчуждения</param>
		/// <param name="pkValue">Значение идентификатора</param>
		protected POLITICAL_DISTRICT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):base(od,apartment,pkValue){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="info">Информация</param>
		/// <param name="context">Контекст</param>
		protected POLITICAL_DISTRICT(SerializationInfo info, StreamingContext context):base(info, context){}


		//--Создание объекта--
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,object pkValue)
		{
			// Factory override that returns this concrete type. Without it the framework would
			// build objects of the base type, and the typed properties here would not be available
			// on them.
			return new POLITICAL_DISTRICT(od,apartment,pkValue);
		}
		//--Создание объекта--
		protected override BaseObject KernelGetObject()
		{
			// Reuses this instance's DataName, so a copy made through the protected constructor
			// keeps the same entity name.
			return new POLITICAL_DISTRICT(base.DataName);
		}

		public new GuidField PoliticalDistrictID
		{
			get
			{
				return (GuidField)this.Fields[aPoliticalDistrictID];
			}
		}

		public StringField Name
		{
			get
			{
				return (StringField)this.Fields[aName];
			}
		}

		/// <summary>
		/// Code is an IntField here, while the other address entities use StringField. Callers
		/// comparing codes across entities must convert.
		/// </summary>
		public IntField Code
		{
			get
			{
				return (IntField)this.Fields[aCode];
			}
		}

		/// <summary>
		/// A reference to another entity, stored as the field's Value. A null Value comes back as
		/// null. A Value of another type throws InvalidCastException.
		/// </summary>
		public new SITE_AREA SiteArea
		{
			get
			{
				return (SITE_AREA)this.Fields[pSiteArea].Value;
			}
			set
			{
				this.Fields[pSiteArea].Value=value;
			}
		}

		public new CITY CityKLADR
		{
			get
			{
				return (CITY)this.Fields[pCityKLADR].Value;
			}
			set
			{
				this.Fields[pCityKLADR].Value=value;
			}
		}


		/// <summary>
		/// Expression path tokens built from the same constants. Renaming a constant changes both
		/// the property lookup and the query path.
		/// </summary>
		public static readonly StepString siaPoliticalDistrictID=new StepString(aPoliticalDistrictID);
		public static readonly StepString siaName=new StepString(aName);
		public static readonly StepString siaCode=new StepString(aCode);
		public static readonly StepString sipSiteArea=new StepString(pSiteArea);
		public static readonly StepString sipCityKLADR=new StepString(pCityKLADR);

	
	}
}
