/*
 * Declares six small entities over the same field-collection base: complaint topics, site
 * contacts, per-site HTTP request counters, and a rating entity. The rating entity has two
 * subclasses, each adding five decimal scores and a link to a REMOTE_BRANCH or a REMOTE_LPU. Most
 * classes only map name constants to typed field accessors and supply factory hooks, so the
 * framework builds the right subclass. CONTACTS alone adds behaviour. Its Initialize gives new
 * rows a default type and order, and its InternalValidate checks the value's format according to
 * the chosen contact type.
 */
using System;
using System.Text.RegularExpressions;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using GEst.Description;

namespace DORVEZO.Entities
{
	#region СТРУКТУРА

	#region COMPLAINT_TOPIC
	/// <summary>
	/// Entity referenced by the ComplaintTopic picker on COMPLAINT; it has only stored fields, with
	/// no validation or defaults of its own.
	/// </summary>
	[Serializable]
	public class COMPLAINT_TOPIC : DORVEZODataObject
	{
		#region Attributies Constants
		public const string aComplaintTopicID = "ComplaintTopicID";
		public const string aCode = "Code";
		public const string aName = "Name";
		#endregion Attributies Constants
		#region Choices Constants
		public const string chCategory = "Category";
		#endregion Choices Constants
		#region Other Constants
		public const string ObjectDescription = "Жалоба на тему";
		public const string _Entity = "DORVEZO.COMPLAINT_TOPIC";
		#endregion Other Constants

		#region Constructors
		public COMPLAINT_TOPIC() : base(_Entity) {}

		protected COMPLAINT_TOPIC(string DataName) : base(DataName) {}

		protected COMPLAINT_TOPIC(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

		#region Serialization
		protected COMPLAINT_TOPIC(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion
		#endregion Constructors

		#region Hooks
		/// <summary>
		/// Factory hooks returning this type, so objects built for this description are
		/// COMPLAINT_TOPIC instances.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new COMPLAINT_TOPIC(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new COMPLAINT_TOPIC(DataName);
		}
		#endregion Hooks

		#region Fields
		/// <summary>
		/// Typed views over Fields; each cast assumes the description declares the field with the
		/// matching kind.
		/// </summary>
		public GuidField ComplaintTopicID
		{
			get { return ((GuidField)this.Fields[aComplaintTopicID]); }
		}

		public StringField Code
		{
			get { return ((StringField)this.Fields[aCode]); }
		}

		public StringField Name
		{
			get { return ((StringField)this.Fields[aName]); }
		}

		public ChoiceField Category
		{
			get { return ((ChoiceField)this.Fields[chCategory]); }
		}
		#endregion Fields

		#region Queries
		#endregion Queries

		#region Validation

		#region Required Paths
		public static readonly StepString siaComplaintTopicID = ((StepString)"ComplaintTopicID");
		public static readonly StepString siaCode = ((StepString)"Code");
		public static readonly StepString siaName = ((StepString)"Name");
		public static readonly StepString sichCategory = ((StepString)"Category");

		/// <summary>
		/// Category choice codes 0 through 9; they sit inside the Required Paths region but are
		/// plain constants, not paths.
		/// </summary>
		public static class _Category
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
			public const int _6 = 6;
			public const int _7 = 7;
			public const int _8 = 8;
			public const int _9 = 9;
		}
		#endregion Required Paths
		#endregion Validation

		#region Styles
		#endregion Styles

		#region Behaviours
		#endregion
	}
	#endregion

	#region CONTACTS
	[Serializable]
	public class CONTACTS : DORVEZODataObject
	{
		#region Attributies Constants
		public const string aContactsID = "ContactsID";
		public const string aDescr = "Descr";
		public const string aContactValue = "ContactValue";
		public const string aOrderNum = "OrderNum";
		#endregion Attributies Constants
		#region Choices Constants
		public const string chContactType = "ContactType";
		#endregion Choices Constants
		#region Other Constants
		public const string ObjectDescription = "Контакты для сайта";
		public const string _Entity = "DORVEZO.CONTACTS";
		#endregion Other Constants

		/// <summary>
		/// _2 and _3 trigger format checks in InternalValidate, and _100 is the default Initialize
		/// assigns, which neither check covers.
		/// </summary>
		public static class _ContactType
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _100 = 100;
		}

		#region Constructors
		public CONTACTS() : base(_Entity) {}

		protected CONTACTS(string DataName) : base(DataName) {}

		protected CONTACTS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

		#region Serialization
		protected CONTACTS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion
		#endregion Constructors

		#region Hooks
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CONTACTS(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new CONTACTS(DataName);
		}
		#endregion Hooks

		#region Fields
		public GuidField ContactsID
		{
			get { return ((GuidField)this.Fields[aContactsID]); }
		}

		public StringField Descr
		{
			get { return ((StringField)this.Fields[aDescr]); }
		}

		public StringField ContactValue
		{
			get { return ((StringField)this.Fields[aContactValue]); }
		}

		public IntField OrderNum
		{
			get { return ((IntField)this.Fields[aOrderNum]); }
		}

		public ChoiceField ContactType
		{
			get { return ((ChoiceField)this.Fields[chContactType]); }
		}
		#endregion Fields

		#region Queries
		#endregion Queries

		#region Validation

		#region Required Paths
		public static readonly StepString siaContactsID = ((StepString)"ContactsID");
		public static readonly StepString siaDescr = ((StepString)"Descr");
		public static readonly StepString siaContactValue = ((StepString)"ContactValue");
		public static readonly StepString siaOrderNum = ((StepString)"OrderNum");
		public static readonly StepString sichContactType = ((StepString)"ContactType");
		#endregion Required Paths

		/// <summary>
		/// Adds format errors for ContactValue only when it is non-empty, so an empty value passes
		/// here whatever its type. The two type checks cannot both apply, because ContactType holds
		/// a single value.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection vec = base.InternalValidate(context);

			if (!ContactValue.IsEmpty)
			{
				if (ContactType.Value == CONTACTS._ContactType._2)
				{
					Regex reg = new Regex(@"^.+@.+\..+$");
					if (!reg.IsMatch(ContactValue.Value))
					{
						vec[this, siaContactValue] = "Электронная почта указана неверно.";
					}
				}
				if (ContactType.Value == CONTACTS._ContactType._3)
				{
					if (!Uri.IsWellFormedUriString(ContactValue.Value, UriKind.Absolute) && !ContactValue.Value.Contains(".рф"))
					{
						vec[this, siaContactValue] = "Некорректный формат uri";
					}
					else if (!ContactValue.Value.StartsWith("http://") && !ContactValue.Value.StartsWith("https://"))
					{
						vec[this, siaContactValue] = "Ссылка должна содержать протокол 'http://' или 'https://'";
					}
				}
			}
			return vec;
		}
		#endregion Validation

		#region Styles
		#endregion Styles

		#region Behaviours

		/// <summary>
		/// The defaults are set before base.Initialize is called, the reverse of
		/// COMPLAINT.Initialize; OrderNum starts at 0 and ContactType at _100.
		/// </summary>
		protected override void Initialize()
		{
			ContactType.Value = CONTACTS._ContactType._100;
			OrderNum.Value = 0;
			base.Initialize();
		}

		#endregion
	}
	#endregion

	#region CURRENT_HTTP_REQUEST_STAT
	/// <summary>
	/// Counters tied to a SITE; RequestType, H1, H12 and Total are plain integers, with no
	/// calculation or validation in this class.
	/// </summary>
	[Serializable]
	public class CURRENT_HTTP_REQUEST_STAT : DORVEZODataObject
	{
		#region Attributies Constants
		public const string aCurrentHttpRequestStatID = "CurrentHttpRequestStatID";
		public const string aRequestType = "RequestType";
		public const string aH1 = "H1";
		public const string aH12 = "H12";
		public const string aTotal = "Total";
		#endregion Attributies Constants
		#region Pickers Constants
		public const string pSite = "Site";
		#endregion Pickers Constants
		#region Other Constants
		public const string ObjectDescription = "Статистика HTTP запросов";
		public const string _Entity = "DORVEZO.CURRENT_HTTP_REQUEST_STAT";
		#endregion Other Constants

		#region Constructors
		public CURRENT_HTTP_REQUEST_STAT() : base(_Entity) {}

		protected CURRENT_HTTP_REQUEST_STAT(string DataName) : base(DataName) {}

		protected CURRENT_HTTP_REQUEST_STAT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

		#region Serialization
		protected CURRENT_HTTP_REQUEST_STAT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion
		#endregion Constructors

		#region Hooks
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CURRENT_HTTP_REQUEST_STAT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new CURRENT_HTTP_REQUEST_STAT(DataName);
		}
		#endregion Hooks

		#region Fields
		public GuidField CurrentHttpRequestStatID
		{
			get { return ((GuidField)this.Fields[aCurrentHttpRequestStatID]); }
		}

		public IntField RequestType
		{
			get { return ((IntField)this.Fields[aRequestType]); }
		}

		public IntField H1
		{
			get { return ((IntField)this.Fields[aH1]); }
		}

		public IntField H12
		{
			get { return ((IntField)this.Fields[aH12]); }
		}

		public IntField Total
		{
			get { return ((IntField)this.Fields[aTotal]); }
		}
		#endregion Fields

		#region Pickers

		/// <summary>
		/// The getter casts the stored Value to SITE, and the setter writes through the BaseObject
		/// view of Fields.
		/// </summary>
		public SITE Site
		{
			get { return ((SITE)this.Fields[pSite].Value); }
			set { ((BaseObject)this).Fields[pSite].Value = value; }
		}

		#endregion Pickers

		#region Queries
		#endregion Queries

		#region Validation

		#region Required Paths
		public static readonly StepString siaCurrentHttpRequestStatID = ((StepString)"CurrentHttpRequestStatID");
		public static readonly StepString siaRequestType = ((StepString)"RequestType");
		public static readonly StepString siaH1 = ((StepString)"H1");
		public static readonly StepString siaH12 = ((StepString)"H12");
		public static readonly StepString siaTotal = ((StepString)"Total");
		public static readonly StepString sipSite = ((StepString)"Site");
		#endregion Required Paths
		#endregion Validation

		#region Styles
		#endregion Styles

		#region Behaviours

		#endregion
	}
	#endregion

	#region ESTIMATE
	/// <summary>
	/// Base rating entity; ESTIMATE_BRANCH and ESTIMATE_LPU derive from it and inherit EstimateID
	/// and CountVotes.
	/// </summary>
	[Serializable]
	public class ESTIMATE : DORVEZODataObject
	{
		#region Attributies Constants
		public const string aEstimateID = "EstimateID";
		public const string aCountVotes = "CountVotes";
		#endregion Attributies Constants
		#region Other Constants
		public const string ObjectDescription = "Оценка";
		public const string _Entity = "DORVEZO.ESTIMATE";
		#endregion Other Constants

		#region Constructors
		/// <summary>
		/// The public constructor binds the ESTIMATE description, while the protected string
		/// constructor lets subclasses pass their own entity name instead.
		/// </summary>
		public ESTIMATE() : base(_Entity) {}

		protected ESTIMATE(string DataName) : base(DataName) {}

		protected ESTIMATE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

		#region Serialization
		protected ESTIMATE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion
		#endregion Constructors

		#region Hooks
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ESTIMATE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new ESTIMATE(DataName);
		}
		#endregion Hooks

		#region Fields
		public GuidField EstimateID
		{
			get { return ((GuidField)this.Fields[aEstimateID]); }
		}

		public StringField CountVotes
		{
			get { return ((StringField)this.Fields[aCountVotes]); }
		}
		#endregion Fields

		#region Queries
		#endregion Queries

		#region Validation

		#region Required Paths
		public static readonly StepString siaEstimateID = ((StepString)"EstimateID");
		public static readonly StepString siaCountVotes = ((StepString)"CountVotes");
		#endregion Required Paths
		#endregion Validation

		#region Styles
		#endregion Styles

		#region Behaviours
		#endregion
	}
	#endregion

	#region ESTIMATE_BRANCH
	/// <summary>
	/// Branch rating with five decimal scores and a ParentObject of type REMOTE_BRANCH; it mirrors
	/// ESTIMATE_LPU field for field except for the parent type.
	/// </summary>
	[Serializable]
	public class ESTIMATE_BRANCH : ESTIMATE
	{
		#region Attributies Constants
		public const string aEquipmentAndSupplies = "EquipmentAndSupplies";
		public const string aBuildings = "Buildings";
		public const string aPersonnelAttitude = "PersonnelAttitude";
		public const string aComfort = "Comfort";
		public const string aMeelQuality = "MeelQuality";
		#endregion Attributies Constants
		#region Pickers Constants
		public const string pParentObject = "ParentObject";
		#endregion Pickers Constants
		#region Other Constants
		/// <summary>
		/// new hides ESTIMATE's constants, so ESTIMATE_BRANCH._Entity names this subclass while
		/// ESTIMATE._Entity keeps the base name.
		/// </summary>
		public new const string ObjectDescription = "Оценка филиала";
		public new const string _Entity = "DORVEZO.ESTIMATE_BRANCH";
		#endregion Other Constants

		#region Constructors
		/// <summary>
		/// Passes this class's _Entity through ESTIMATE's protected string constructor, so the
		/// object is bound to the branch description rather than the plain rating one.
		/// </summary>
		public ESTIMATE_BRANCH() : base(_Entity) {}

		protected ESTIMATE_BRANCH(string DataName) : base(DataName) {}

		protected ESTIMATE_BRANCH(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

		#region Serialization
		protected ESTIMATE_BRANCH(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion
		#endregion Constructors

		#region Hooks
		/// <summary>
		/// Overridden again because ESTIMATE's hooks construct ESTIMATE; these return the subclass
		/// instead.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ESTIMATE_BRANCH(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new ESTIMATE_BRANCH(DataName);
		}
		#endregion Hooks

		#region Fields
		/// <summary>
		/// Scores are decimals, and nothing in this class limits their range.
		/// </summary>
		public DecimalField EquipmentAndSupplies
		{
			get { return ((DecimalField)this.Fields[aEquipmentAndSupplies]); }
		}

		public DecimalField Buildings
		{
			get { return ((DecimalField)this.Fields[aBuildings]); }
		}

		public DecimalField PersonnelAttitude
		{
			get { return ((DecimalField)this.Fields[aPersonnelAttitude]); }
		}

		public DecimalField Comfort
		{
			get { return ((DecimalField)this.Fields[aComfort]); }
		}

		public DecimalField MeelQuality
		{
			get { return ((DecimalField)this.Fields[aMeelQuality]); }
		}
		#endregion Fields

		#region Pickers

		/// <summary>
		/// Each subclass casts the same-named ParentObject field to its own type: REMOTE_BRANCH
		/// here, REMOTE_LPU in ESTIMATE_LPU.
		/// </summary>
		public REMOTE_BRANCH ParentObject
		{
			get { return ((REMOTE_BRANCH)this.Fields[pParentObject].Value); }
			set { ((BaseObject)this).Fields[pParentObject].Value = value; }
		}

		#endregion Pickers

		#region Queries
		#endregion Queries

		#region Validation

		#region Required Paths
		/// <summary>
		/// Paths for this class's own attributes; the inherited ones are declared on ESTIMATE.
		/// </summary>
		public static readonly StepString siaEquipmentAndSupplies = ((StepString)"EquipmentAndSupplies");
		public static readonly StepString siaBuildings = ((StepString)"Buildings");
		public static readonly StepString siaPersonnelAttitude = ((StepString)"PersonnelAttitude");
		public static readonly StepString siaComfort = ((StepString)"Comfort");
		public static readonly StepString siaMeelQuality = ((StepString)"MeelQuality");
		public static readonly StepString sipParentObject = ((StepString)"ParentObject");
		#endregion Required Paths
		#endregion Validation

		#region Styles
		#endregion Styles

		#region Behaviours
		#endregion
	}
	#endregion

	#region ESTIMATE_LPU
	/// <summary>
	/// Identical to ESTIMATE_BRANCH except that ParentObject references a REMOTE_LPU.
	/// </summary>
	[Serializable]
	public class ESTIMATE_LPU : ESTIMATE
	{
		#region Attributies Constants
		public const string aEquipmentAndSupplies = "EquipmentAndSupplies";
		public const string aBuildings = "Buildings";
		public const string aPersonnelAttitude = "PersonnelAttitude";
		public const string aComfort = "Comfort";
		public const string aMeelQuality = "MeelQuality";
		#endregion Attributies Constants
		#region Pickers Constants
		public const string pParentObject = "ParentObject";
		#endregion Pickers Constants
		#region Other Constants
		/// <summary>
		/// Hides ESTIMATE's constants the same way ESTIMATE_BRANCH does, so this subclass is
		/// created under its own entity name.
		/// </summary>
		public new const string ObjectDescription = "Оценка ЛПУ";
		public new const string _Entity = "DORVEZO.ESTIMATE_LPU";
		#endregion Other Constants

		#region Constructors
		public ESTIMATE_LPU() : base(_Entity) {}

		protected ESTIMATE_LPU(string DataName) : base(DataName) {}

		protected ESTIMATE_LPU(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

		#region Serialization
		protected ESTIMATE_LPU(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion
		#endregion Constructors

		#region Hooks
		/// <summary>
		/// These return ESTIMATE_LPU, so objects created for this description expose the subclass
		/// fields.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ESTIMATE_LPU(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new ESTIMATE_LPU(DataName);
		}
		#endregion Hooks

		#region Fields
		public DecimalField EquipmentAndSupplies
		{
			get { return ((DecimalField)this.Fields[aEquipmentAndSupplies]); }
		}

		public DecimalField Buildings
		{
			get { return ((DecimalField)this.Fields[aBuildings]); }
		}

		public DecimalField PersonnelAttitude
		{
			get { return ((DecimalField)this.Fields[aPersonnelAttitude]); }
		}

		public DecimalField Comfort
		{
			get { return ((DecimalField)this.Fields[aComfort]); }
		}

		public DecimalField MeelQuality
		{
			get { return ((DecimalField)this.Fields[aMeelQuality]); }
		}
		#endregion Fields

		#region Pickers

		/// <summary>
		/// The getter casts the stored Value to REMOTE_LPU, and the setter stores the value through
		/// the BaseObject view of Fields.
		/// </summary>
		public REMOTE_LPU ParentObject
		{
			get { return ((REMOTE_LPU)this.Fields[pParentObject].Value); }
			set { ((BaseObject)this).Fields[pParentObject].Value = value; }
		}

		#endregion Pickers

		#region Queries
		#endregion Queries

		#region Validation

		#region Required Paths
		/// <summary>
		/// Same path names as in ESTIMATE_BRANCH, but they are separate static members of each
		/// class.
		/// </summary>
		public static readonly StepString siaEquipmentAndSupplies = ((StepString)"EquipmentAndSupplies");
		public static readonly StepString siaBuildings = ((StepString)"Buildings");
		public static readonly StepString siaPersonnelAttitude = ((StepString)"PersonnelAttitude");
		public static readonly StepString siaComfort = ((StepString)"Comfort");
		public static readonly StepString siaMeelQuality = ((StepString)"MeelQuality");
		public static readonly StepString sipParentObject = ((StepString)"ParentObject");
		#endregion Required Paths
		#endregion Validation

		#region Styles
		#endregion Styles

		#region Behaviours
		#endregion
	}
	#endregion
	#endregion
}
