/*
 * Groups law documents under a name and an order number, with a SiteRegion reference and a
 * LawContents child list. LAW_CONTENT records point back to a LAW_GROUP through their own LawGroup
 * property. Accessors fetch typed fields from Fields by the name constants. Initialize fills
 * OrderNum from a number generator before the base initialization runs.
 */
using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Report;

using DORVEZO.Entities;

namespace DORVEZO.Entities

{
	[Serializable]
	public class LAW_GROUP: DORVEZODataObject
	{
		public const string aLawGroupID = "LawGroupID";
		public const string aName = "Name";
		public const string aOrderNum = "OrderNum";

		public const string pSiteRegion = "SiteRegion";

		public const string cLawContents = "LawContents";

		public const string ObjectDescription = "Группа законодательных документов";
		public const string _Entity = "DORVEZO.LAW_GROUP";

		public LAW_GROUP() : base("DORVEZO.LAW_GROUP")
		{
		}

		protected LAW_GROUP(string DataName) : base(DataName)
		{
		}

		protected LAW_GROUP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected LAW_GROUP(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new LAW_GROUP(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
            return new LAW_GROUP(DataName); 		}

		public GuidField LawGroupID 
		{ 
			get 
			{ 
				return (GuidField)Fields[aLawGroupID]; 
			} 
		}

		public static readonly StepString siaLawGroupID = new StepString("LawGroupID");

		public StringField Name 
		{ 
			get 
			{ 
				return (StringField)Fields[aName]; 
			} 
		}

		public static readonly StepString siaName = new StepString("Name");

		public IntField OrderNum 
		{ 
			get 
			{ 
				return (IntField)Fields[aOrderNum]; 
			} 
		}

		public static readonly StepString siaOrderNum = new StepString("OrderNum");

		/// <summary>
		/// Reads and writes the SITE_REGION through Value. Reading casts the stored object, so a
		/// non-null value of another type throws InvalidCastException.
		/// </summary>
		public SITE_REGION SiteRegion 
		{ 
			get 
			{ 
				return (SITE_REGION)Fields[pSiteRegion].Value; 
			} 
			set
			{
				Fields[pSiteRegion].Value = value; 
			}
		}

		public static readonly StepString sipSiteRegion = new StepString("SiteRegion");

		/// <summary>
		/// Returned as the ChildList field itself, so callers work on the list held in Fields
		/// rather than on a copy made here.
		/// </summary>
		public ChildList LawContents 
		{ 
			get 
			{ 
				return (ChildList)Fields[cLawContents]; 
			} 
		}

		public static readonly StepString sicLawContents = new StepString("LawContents");

		/// <summary>
		/// OrderNum is set before base.Initialize, so the base sees it already filled. This class
		/// has no creation date to stamp.
		/// </summary>
		protected override void Initialize()
		{
			// Uses the key order_num_law_group, which differs from the one LAW_CONTENT passes for
			// its own OrderNum.
			OrderNum.Value = VCLib.Entities.COMMON_GEN_NUMBERS.GenerateNumber(_Entity, "order_num_law_group");
			base.Initialize();
		}
	}
}
