/*
 * Records one piece of a branch's service territory: a houses string plus city, street and
 * district, both as links and as plain name strings, tied to a REMOTE_BRANCH_STATE. Typed
 * properties read and write named Fields entries through the string constants. The class adds no
 * validation or computed attributes, so nothing here keeps the name strings in step with the
 * links.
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



namespace DORVEZO.Entities
{
	[Serializable]
	public class BRANCH_TERRITORY: DORVEZODataObject
	{
		public const string aBranchTerritoryID 			= "BranchTerritoryID";
		public const string aHouses 			= "Houses";
		public const string aCityName 			= "CityName";
		public const string aStreetName 			= "StreetName";
		public const string aDistrictName 			= "DistrictName";
		public const string pStreet 	= "Street";
		public const string pCity 	= "City";
		public const string pDistrict 	= "District";
		public const string pRemoteBranchState 	= "RemoteBranchState";
		public const string ObjectDescription = "Территория обслуживания филиала";
		public const string _Entity = "DORVEZO.BRANCH_TERRITORY";
		public BRANCH_TERRITORY() : base("DORVEZO.BRANCH_TERRITORY")
		{
		}

		protected BRANCH_TERRITORY(string DataName) : base(DataName)
		{
		}
    
		protected BRANCH_TERRITORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		protected BRANCH_TERRITORY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

	
		/// <summary>
		/// Factory overrides return a new BRANCH_TERRITORY so built objects keep this class's typed
		/// properties.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) 
		{
			return new BRANCH_TERRITORY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new BRANCH_TERRITORY(DataName);
		}

		
		#region Attributes
		/// <summary>
		/// The as cast gives null instead of throwing if the field under this key is not a
		/// GuidField.
		/// </summary>
		public GuidField BranchTerritoryID
		{
			get 
			{
				return this.Fields[aBranchTerritoryID] as GuidField;
			}
		}

		/// <summary>
		/// Houses is one free string; nothing here parses, splits or checks it.
		/// </summary>
		public StringField Houses
		{
			get 
			{
				return this.Fields[aHouses] as StringField;
			}
		}

		/// <summary>
		/// CityName, StreetName and DistrictName are separate fields from the City, Street and
		/// District links below, and no code in this class copies one into the other.
		/// </summary>
		public StringField CityName
		{
			get 
			{
				return this.Fields[aCityName] as StringField;
			}
		}

		public StringField StreetName
		{
			get 
			{
				return this.Fields[aStreetName] as StringField;
			}
		}

		public StringField DistrictName
		{
			get 
			{
				return this.Fields[aDistrictName] as StringField;
			}
		}
		#endregion
		#region Children		
		#endregion
		#region Associations
		/// <summary>
		/// Association getters cast the stored value directly: null when unset,
		/// InvalidCastException for another type.
		/// </summary>
		public STREET Street
		{
			get { return (STREET) this.Fields[pStreet].Value; }
			set { this.Fields[pStreet].Value = value; }
		}	
		
		public CITY City
		{
			get { return (CITY) this.Fields[pCity].Value; }
			set { this.Fields[pCity].Value = value; }
		}	
		
		public DISTRICT District
		{
			get { return (DISTRICT) this.Fields[pDistrict].Value; }
			set { this.Fields[pDistrict].Value = value; }
		}	
		
		public REMOTE_BRANCH_STATE RemoteBranchState
		{
			get { return (REMOTE_BRANCH_STATE) this.Fields[pRemoteBranchState].Value; }
			set { this.Fields[pRemoteBranchState].Value = value; }
		}			
		#endregion

		/// <summary>
		/// Each holds the same name as the matching string constant, as a StepString.
		/// </summary>
		public static readonly StepString siaBranchTerritoryID = new StepString("BranchTerritoryID");
		public static readonly StepString siaHouses = new StepString("Houses");
		public static readonly StepString siaCityName = new StepString("CityName");
		public static readonly StepString siaStreetName = new StepString("StreetName");
		public static readonly StepString siaDistrictName = new StepString("DistrictName");
		public static readonly StepString sipStreet = new StepString("Street");
		public static readonly StepString sipCity = new StepString("City");
		public static readonly StepString sipDistrict = new StepString("District");
		public static readonly StepString sipRemoteBranchState = new StepString("RemoteBranchState");

	}
}
