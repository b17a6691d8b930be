/*
 * Holds one address: full and short address strings, house, block, ZIP code, directions, map HTML
 * and coordinates, plus links to city, street, metro station, political district, rajon, region
 * and district. Typed properties read and write named Fields entries through the string constants.
 * New objects get Kind preset in Initialize. AddressFormed tells callers whether enough is filled
 * in to count as a usable address.
 */
using System;
using GEst.Expression;
using GEst.Expression.Tokens;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Common.Filters;
using GEst.Connector;
using GEst.Descriptions;
using GEst.Description;
using ConnectorLib;


namespace DORVEZO.Entities
{
	[Serializable]
	public class ADDRESS: DORVEZODataObject
	{
		/// <summary>
		/// Each constant is the Fields key its property looks up; changing one breaks that
		/// property.
		/// </summary>
		public const string aAddressID 			= "AddressID";
		public const string aAddressString 			= "AddressString";
		public const string aShortAddressString 			= "ShortAddressString";
		public const string aGoogleMapHtml 			= "GoogleMapHtml";
		public const string aLatitude 			= "Latitude";
		public const string aLongitude 			= "Longitude";
		public const string aHouse 			= "House";
		public const string aBlock 			= "Block";
		public const string aZIPCode 			= "ZIPCode";
		public const string aHowToGet 			= "HowToGet";
		public const string aKind 			= "Kind";
		public const string pCity 	= "City";
		public const string pStreet 	= "Street";
		public const string pMetroStation 	= "MetroStation";
		public const string pPoliticalDistrict 	= "PoliticalDistrict";
		public const string pRajon 	= "Rajon";
		public const string pRegion 	= "Region";
		public const string pDistrict 	= "District";
		public const string ObjectDescription = "Адресный справочник";
		public const string _Entity = "DORVEZO.ADDRESS";
		public ADDRESS() : base("DORVEZO.ADDRESS")
		{
		}

		protected ADDRESS(string DataName) : base(DataName)
		{
		}
    
		protected ADDRESS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		protected ADDRESS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

	
		/// <summary>
		/// Overrides of the base factory hooks; each returns a new ADDRESS so built objects keep
		/// this class's Initialize and AddressFormed.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) 
		{
			return new ADDRESS(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new ADDRESS(DataName);
		}

		
		#region Attributes
		/// <summary>
		/// Attribute getters use as casts, so a field of an unexpected type comes back as null, not
		/// as an exception.
		/// </summary>
		public GuidField AddressID
		{
			get 
			{
				return this.Fields[aAddressID] as GuidField;
			}
		}

		public StringField AddressString
		{
			get 
			{
				return this.Fields[aAddressString] as StringField;
			}
		}

		public StringField ShortAddressString
		{
			get 
			{
				return this.Fields[aShortAddressString] as StringField;
			}
		}

		public StringField GoogleMapHtml
		{
			get 
			{
				return this.Fields[aGoogleMapHtml] as StringField;
			}
		}

		/// <summary>
		/// Latitude and Longitude are stored as StringField, so nothing here parses or range-checks
		/// them.
		/// </summary>
		public StringField Latitude
		{
			get 
			{
				return this.Fields[aLatitude] as StringField;
			}
		}

		public StringField Longitude
		{
			get 
			{
				return this.Fields[aLongitude] as StringField;
			}
		}

		public StringField House
		{
			get 
			{
				return this.Fields[aHouse] as StringField;
			}
		}

		public StringField Block
		{
			get 
			{
				return this.Fields[aBlock] as StringField;
			}
		}

		public StringField ZIPCode
		{
			get 
			{
				return this.Fields[aZIPCode] as StringField;
			}
		}

		public StringField HowToGet
		{
			get 
			{
				return this.Fields[aHowToGet] as StringField;
			}
		}

		/// <summary>
		/// Kind is a free string; the only value this file writes is "new", in Initialize.
		/// </summary>
		public StringField Kind
		{
			get 
			{
				return this.Fields[aKind] as StringField;
			}
		}
		#endregion
		#region Children		
		#endregion
		#region Associations
		/// <summary>
		/// Association getters cast the stored value directly: null when unset,
		/// InvalidCastException if it holds another type.
		/// </summary>
		public CITY City
		{
			get { return (CITY) this.Fields[pCity].Value; }
			set { this.Fields[pCity].Value = value; }
		}	
		
		public STREET Street
		{
			get { return (STREET) this.Fields[pStreet].Value; }
			set { this.Fields[pStreet].Value = value; }
		}	
		
		public METRO_STATION MetroStation
		{
			get { return (METRO_STATION) this.Fields[pMetroStation].Value; }
			set { this.Fields[pMetroStation].Value = value; }
		}	
		
		public POLITICAL_DISTRICT PoliticalDistrict
		{
			get { return (POLITICAL_DISTRICT) this.Fields[pPoliticalDistrict].Value; }
			set { this.Fields[pPoliticalDistrict].Value = value; }
		}	
		
		public RAJON Rajon
		{
			get { return (RAJON) this.Fields[pRajon].Value; }
			set { this.Fields[pRajon].Value = value; }
		}	
		
		public REGION Region
		{
			get { return (REGION) this.Fields[pRegion].Value; }
			set { this.Fields[pRegion].Value = value; }
		}	
		
		public DISTRICT District
		{
			get { return (DISTRICT) this.Fields[pDistrict].Value; }
			set { this.Fields[pDistrict].Value = value; }
		}			
		#endregion

		/// <summary>
		/// Kind is written before base.Initialize runs, so the base initialization already sees
		/// Kind as "new"; ANSWER and COMMENT use the opposite order and call base first.
		/// </summary>
		protected override void Initialize()
		{
			Kind.Value = "new";
			base.Initialize ();
		}

		/// <summary>
		/// Requires only a non-empty House and a Street link; City, Block, ZIP code and the other
		/// links are not checked. House.IsNull is tested before House.Value is read. A house of
		/// "12" with a street returns true. An empty house or a missing street returns false. A
		/// house made only of spaces still passes, since IsNullOrEmpty does not trim.
		/// </summary>
		public bool AddressFormed()
		{
			if (House.IsNull || string.IsNullOrEmpty(House.Value) || this.Street == null)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Each StepString carries the same name as its string constant.
		/// </summary>
		public static readonly StepString siaAddressID = new StepString("AddressID");
		public static readonly StepString siaAddressString = new StepString("AddressString");
		public static readonly StepString siaShortAddressString = new StepString("ShortAddressString");
		public static readonly StepString siaGoogleMapHtml = new StepString("GoogleMapHtml");
		public static readonly StepString siaLatitude = new StepString("Latitude");
		public static readonly StepString siaLongitude = new StepString("Longitude");
		public static readonly StepString siaHouse = new StepString("House");
		public static readonly StepString siaBlock = new StepString("Block");
		public static readonly StepString siaZIPCode = new StepString("ZIPCode");
		public static readonly StepString siaHowToGet = new StepString("HowToGet");
		public static readonly StepString siaKind = new StepString("Kind");
		public static readonly StepString sipCity = new StepString("City");
		public static readonly StepString sipStreet = new StepString("Street");
		public static readonly StepString sipMetroStation = new StepString("MetroStation");
		public static readonly StepString sipPoliticalDistrict = new StepString("PoliticalDistrict");
		public static readonly StepString sipRajon = new StepString("Rajon");
		public static readonly StepString sipRegion = new StepString("Region");
		public static readonly StepString sipDistrict = new StepString("District");
	}
}
