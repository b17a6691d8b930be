/*
 * Represents one document inside a LAW_GROUP: a GUID key, link text, name, body text, order
 * number, creation date and a LawFiles child list. All accessors read typed field objects from the
 * inherited Fields collection by the name constants. When a new record is initialized, OrderNum is
 * taken from a number generator and CreationDate is set to today's UTC date. Both steps happen
 * before the base initialization runs.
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
	public class LAW_CONTENT: DORVEZODataObject
	{
		public const string aLawContentID = "LawContentID";
		public const string aHttpLink = "HttpLink";
		public const string aName = "Name";
		public const string aLawContent = "LawContent";
		public const string aOrderNum = "OrderNum";
		public const string aCreationDate = "CreationDate";

		/// <summary>
		/// The LawGroup reference is read and written through Value, unlike the a-fields, which are
		/// returned as field objects for callers to read or set.
		/// </summary>
		public const string pLawGroup = "LawGroup";

		/// <summary>
		/// Names a field that the accessor returns as a ChildList rather than as a scalar field.
		/// </summary>
		public const string cLawFiles = "LawFiles";

		public const string ObjectDescription = "Законодательный документ";
		public const string _Entity = "DORVEZO.LAW_CONTENT";

		public LAW_CONTENT() : base("DORVEZO.LAW_CONTENT")
		{
		}

		protected LAW_CONTENT(string DataName) : base(DataName)
		{
		}

		protected LAW_CONTENT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected LAW_CONTENT(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new LAW_CONTENT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
            return new LAW_CONTENT(DataName); 		}

		public GuidField LawContentID 
		{ 
			get 
			{ 
				return (GuidField)Fields[aLawContentID]; 
			} 
		}

		public static readonly StepString siaLawContentID = new StepString("LawContentID");

		public StringField HttpLink 
		{ 
			get 
			{ 
				return (StringField)Fields[aHttpLink]; 
			} 
		}

		public static readonly StepString siaHttpLink = new StepString("HttpLink");

		public StringField Name 
		{ 
			get 
			{ 
				return (StringField)Fields[aName]; 
			} 
		}

		public static readonly StepString siaName = new StepString("Name");

		public StringField LawContent 
		{ 
			get 
			{ 
				return (StringField)Fields[aLawContent]; 
			} 
		}

		public static readonly StepString siaLawContent = new StepString("LawContent");

		public IntField OrderNum 
		{ 
			get 
			{ 
				return (IntField)Fields[aOrderNum]; 
			} 
		}

		public static readonly StepString siaOrderNum = new StepString("OrderNum");

		public DateTimeField CreationDate 
		{ 
			get 
			{ 
				return (DateTimeField)Fields[aCreationDate]; 
			} 
		}

		public static readonly StepString siaCreationDate = new StepString("CreationDate");

		/// <summary>
		/// A null Value reads back as null, and a Value that is not a LAW_GROUP throws
		/// InvalidCastException.
		/// </summary>
		public LAW_GROUP LawGroup 
		{ 
			get 
			{ 
				return (LAW_GROUP)Fields[pLawGroup].Value; 
			} 
			set
			{
				Fields[pLawGroup].Value = value; 
			}
		}

		public static readonly StepString sipLawGroup = new StepString("LawGroup");

		public ChildList LawFiles 
		{ 
			get 
			{ 
				return (ChildList)Fields[cLawFiles]; 
			} 
		}

		public static readonly StepString sicLawFiles = new StepString("LawFiles");

		/// <summary>
		/// OrderNum and CreationDate are assigned before base.Initialize runs, so any value the
		/// base assigns to either field would replace these.
		/// </summary>
		protected override void Initialize()
		{
			// The generator is called with this entity's name and a key specific to law content.
			// LAW_GROUP passes a different key.
			OrderNum.Value = VCLib.Entities.COMMON_GEN_NUMBERS.GenerateNumber(_Entity, "order_num_law_content");
			// Date drops the time of day from the UTC moment, so the stored date can differ from
			// the local one. For example, 01:00 local time in a UTC+3 zone is 22:00 UTC, so the
			// previous day is stored.
			CreationDate.Value = DateTime.UtcNow.Date;
			base.Initialize();
		}
	}
}
