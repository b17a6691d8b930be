/*
 * Describes a link record joining one ANKETA to one SITE_REGION. Its Guid key and both links are
 * read and written through the inherited Fields collection, looked up by the name constants
 * declared here. The two KernelGetObject overrides hand the base a fresh instance of this exact
 * class, and the static StepString values wrap the same names.
 */
using System;
using GEst.Common;
using GEst.Exceptions;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace DORVEZO.Entities
{
	[Serializable]
	public class ANKETA_SITE_REGION_LINK: DORVEZODataObject
	{
		#region Attributes name
		public const string aAnketaSiteRegionLinkID = "AnketaSiteRegionLinkID";
		#endregion // Attributes name

		#region Links name
		public const string pAnketa = "Anketa";
		public const string pRegion = "Region";
		#endregion // Links name
		public const string ObjectDescription = "Сущность-связка между анкетой и регионом";
		public const string _Entity = "DORVEZO.ANKETA_SITE_REGION_LINK";

		#region Constructors
		/// <summary>
		/// Passes the same text as _Entity to the base, so a directly constructed object and the
		/// _Entity constant name the same entity.
		/// </summary>
		public ANKETA_SITE_REGION_LINK() : base("DORVEZO.ANKETA_SITE_REGION_LINK") {}

		protected ANKETA_SITE_REGION_LINK(string DataName):base(DataName){}

		protected ANKETA_SITE_REGION_LINK(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) {}
		
		#endregion // Constructors

		#region Serialization

		protected ANKETA_SITE_REGION_LINK(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		#endregion

		#region Kernel methods

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new ANKETA_SITE_REGION_LINK(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Builds the new instance from this object's own DataName rather than the literal, so the
		/// copy keeps whatever name the current object was created with.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new ANKETA_SITE_REGION_LINK(base.DataName);
		}
	
		#endregion // Kernel methods

		public GuidField AnketaSiteRegionLinkID
		{
			get
			{
				return (GuidField)Fields[aAnketaSiteRegionLinkID];
			}
		}

		/// <summary>
		/// A link getter casts the stored Value: an empty link yields null, while a Value of
		/// another type makes the cast throw InvalidCastException.
		/// </summary>
		public ANKETA Anketa
		{
			get
			{
				return ((ANKETA)(Fields[pAnketa].Value));
			}
			set
			{
				Fields[pAnketa].Value = value;
			}
		}

		public SITE_REGION Region
		{
			get
			{
				return ((SITE_REGION)(Fields[pRegion].Value));
			}
			set
			{
				Fields[pRegion].Value = value;
			}
		}

		#region StepField
		public static readonly StepString siaAnketaSiteRegionLinkID = new StepString(aAnketaSiteRegionLinkID);
		public static readonly StepString sipAnketa = new StepString(pAnketa);
		public static readonly StepString sipRegion = new StepString(pRegion);
		#endregion // StepField

	}
}
