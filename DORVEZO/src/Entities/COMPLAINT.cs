/*
 * Defines the complaint entity as a typed view over the field collection held by the
 * DORVEZODataObject base. Each property casts the entry it looks up by one of the name constants.
 * On creation, Initialize stamps the complaint time in UTC, sets a processing deadline 25 local
 * days ahead and a starting status, and records whether a signed-in user created it.
 * InternalValidate and GetStyle then read those fields, and GetRequiredAttributes lists the paths
 * each of them needs in its context. CalculateAttribute derives local-time copies of the UTC
 * stamps.
 */
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using System;

namespace DORVEZO.Entities
{
	#region COMPLAINT
	[Serializable]
	public class COMPLAINT : DORVEZODataObject
	{
		#region Attributies Constants
		/// <summary>
		/// Each string must match the field name in the entity description, since the typed
		/// properties index Fields by it.
		/// </summary>
		public const string aComplaintID = "ComplaintID";
		public const string aFio = "Fio";
		public const string aTelNumber = "TelNumber";
		public const string aEmail = "Email";
		public const string aPostAddress = "PostAddress";
		public const string aComplaintText = "ComplaintText";
		public const string aComplaintDT = "ComplaintDT";
		public const string aProcessUpToDT = "ProcessUpToDT";
		public const string aResult = "Result";
		public const string aClosedDT = "ClosedDT";
		#endregion Attributies Constants
		#region Choices Constants
		public const string chComplaintTheme = "ComplaintTheme";
		public const string chStatus = "Status";
		public const string chWhoCreated = "WhoCreated";
		#endregion Choices Constants
		#region Pickers Constants
		public const string pLoginInfo = "LoginInfo";
		public const string pRemoteLpu = "RemoteLpu";
		public const string pRemoteBranch = "RemoteBranch";
		public const string pCreateUsers = "CreateUsers";
		public const string pCloseUsers = "CloseUsers";
		public const string pComplaintTopic = "ComplaintTopic";
		#endregion Pickers Constants
		#region Collections Constants
		public const string cComplaintFiles = "ComplaintFiles";
		#endregion Collections Constants
		#region Calculating Constants
		/// <summary>
		/// Calculated attribute names, filled in by CalculateAttribute, which switches on exactly
		/// these strings.
		/// </summary>
		public const string aComplaintDTLocal = "ComplaintDTLocal";
		public const string aCloseDTLocal = "CloseDTLocal";
		#endregion Calculating Constants
		#region Other Constants
		public const string ObjectDescription = "Жалоба";
		public const string _Entity = "DORVEZO.COMPLAINT";
		#endregion Other Constants

		/// <summary>
		/// Choice codes for ComplaintTheme; the values jump from 4 to 11, so they do not form a
		/// contiguous range.
		/// </summary>
		public static class _ComplaintTheme
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _11 = 11;
			public const int _12 = 12;
			public const int _13 = 13;
			public const int _14 = 14;
			public const int _15 = 15;
			public const int _16 = 16;
			public const int _17 = 17;
		}

		/// <summary>
		/// Initialize starts every new complaint at _0, and GetStyle treats _2 and _3 as ending the
		/// overdue check.
		/// </summary>
		public static class _Status
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}

		/// <summary>
		/// Initialize picks _1 when a current user exists and _0 otherwise; _1 also makes TelNumber
		/// mandatory in InternalValidate.
		/// </summary>
		public static class _WhoCreated
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}

		#region Constructors
		public COMPLAINT() : base(_Entity) {}

		protected COMPLAINT(string DataName) : base(DataName) {}

		protected COMPLAINT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

		#region Serialization
		protected COMPLAINT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion
		#endregion Constructors

		#region Hooks
		/// <summary>
		/// Factory hooks that return COMPLAINT, so objects the framework builds for this
		/// description come back as this subclass with its overrides.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new COMPLAINT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new COMPLAINT(DataName);
		}
		#endregion Hooks

		#region Fields
		public GuidField ComplaintID
		{
			get { return ((GuidField)this.Fields[aComplaintID]); }
		}

		public StringField Fio
		{
			get { return ((StringField)this.Fields[aFio]); }
		}

		public StringField TelNumber
		{
			get { return ((StringField)this.Fields[aTelNumber]); }
		}

		public StringField Email
		{
			get { return ((StringField)this.Fields[aEmail]); }
		}

		public StringField PostAddress
		{
			get { return ((StringField)this.Fields[aPostAddress]); }
		}

		public StringField ComplaintText
		{
			get { return ((StringField)this.Fields[aComplaintText]); }
		}

		public DateTimeField ComplaintDT
		{
			get { return ((DateTimeField)this.Fields[aComplaintDT]); }
		}

		public DateTimeField ProcessUpToDT
		{
			get { return ((DateTimeField)this.Fields[aProcessUpToDT]); }
		}

		public StringField Result
		{
			get { return ((StringField)this.Fields[aResult]); }
		}

		public DateTimeField ClosedDT
		{
			get { return ((DateTimeField)this.Fields[aClosedDT]); }
		}

		public ChoiceField ComplaintTheme
		{
			get { return ((ChoiceField)this.Fields[chComplaintTheme]); }
		}

		public ChoiceField Status
		{
			get { return ((ChoiceField)this.Fields[chStatus]); }
		}

		public ChoiceField WhoCreated
		{
			get { return ((ChoiceField)this.Fields[chWhoCreated]); }
		}
		#endregion Fields

		#region Pickers

		/// <summary>
		/// The getter returns whatever object the field holds, cast to the referenced entity;
		/// InternalValidate treats null RemoteLpu as not filled in.
		/// </summary>
		public LOGIN_INFO LoginInfo
		{
			get { return ((LOGIN_INFO)this.Fields[pLoginInfo].Value); }
			set { ((BaseObject)this).Fields[pLoginInfo].Value = value; }
		}

		public REMOTE_LPU RemoteLpu
		{
			get { return ((REMOTE_LPU)this.Fields[pRemoteLpu].Value); }
			set { ((BaseObject)this).Fields[pRemoteLpu].Value = value; }
		}

		public REMOTE_BRANCH RemoteBranch
		{
			get { return ((REMOTE_BRANCH)this.Fields[pRemoteBranch].Value); }
			set { ((BaseObject)this).Fields[pRemoteBranch].Value = value; }
		}

		public USERS CreateUsers
		{
			get { return ((USERS)this.Fields[pCreateUsers].Value); }
			set { ((BaseObject)this).Fields[pCreateUsers].Value = value; }
		}

		public USERS CloseUsers
		{
			get { return ((USERS)this.Fields[pCloseUsers].Value); }
			set { ((BaseObject)this).Fields[pCloseUsers].Value = value; }
		}

		public COMPLAINT_TOPIC ComplaintTopic
		{
			get { return ((COMPLAINT_TOPIC)this.Fields[pComplaintTopic].Value); }
			set { ((BaseObject)this).Fields[pComplaintTopic].Value = value; }
		}

		#endregion Pickers

		#region Collections

		public ChildList ComplaintFiles
		{
			get { return (ChildList)this.Fields[cComplaintFiles]; }
		}

		#endregion Collections

		#region Queries
		/// <summary>
		/// Goes through the given apartment when one is passed, else through the static BaseObject
		/// factory; new hides the base version so callers get a COMPLAINT without casting.
		/// </summary>
		public static new COMPLAINT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (COMPLAINT)(apartment == null ? BaseObject.GetInstance(_Entity, isNew) : apartment.GetInstance(_Entity, isNew));
		}

		public static new COMPLAINT GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (COMPLAINT)(apartment == null ? BaseObject.GetInstance(_Entity, primaryKey) : apartment.GetInstance(_Entity, primaryKey));
		}
		#endregion Queries

		#region Validation

		#region Required Paths
		/// <summary>
		/// Path objects for each attribute, used both when listing required attributes and as keys
		/// when attaching validation errors.
		/// </summary>
		public static readonly StepString siaComplaintID = ((StepString)"ComplaintID");
		public static readonly StepString siaFio = ((StepString)"Fio");
		public static readonly StepString siaTelNumber = ((StepString)"TelNumber");
		public static readonly StepString siaEmail = ((StepString)"Email");
		public static readonly StepString siaPostAddress = ((StepString)"PostAddress");
		public static readonly StepString siaComplaintText = ((StepString)"ComplaintText");
		public static readonly StepString siaComplaintDT = ((StepString)"ComplaintDT");
		public static readonly StepString siaProcessUpToDT = ((StepString)"ProcessUpToDT");
		public static readonly StepString siaResult = ((StepString)"Result");
		public static readonly StepString siaClosedDT = ((StepString)"ClosedDT");
		public static readonly StepString sichComplaintTheme = ((StepString)"ComplaintTheme");
		public static readonly StepString sichStatus = ((StepString)"Status");
		public static readonly StepString sichWhoCreated = ((StepString)"WhoCreated");
		public static readonly StepString sipLoginInfo = ((StepString)"LoginInfo");
		public static readonly StepString sipRemoteLpu = ((StepString)"RemoteLpu");
		public static readonly StepString sipRemoteBranch = ((StepString)"RemoteBranch");
		public static readonly StepString sipCreateUsers = ((StepString)"CreateUsers");
		public static readonly StepString sipCloseUsers = ((StepString)"CloseUsers");
		public static readonly StepString sipComplaintTopic = ((StepString)"ComplaintTopic");
		public static readonly StepString sicComplaintFiles = ((StepString)"ComplaintFiles");
		public static readonly StepString siaComplaintDTLocal = ((StepString)"ComplaintDTLocal");
		public static readonly StepString siaCloseDTLocal = ((StepString)"CloseDTLocal");
		#endregion Required Paths

		/// <summary>
		/// Extends the base path set per context. A StyleContext adds the two fields GetStyle
		/// reads, and a ValidationContext adds the fields the validation rules need. Any other
		/// context gets only the base paths.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection rc = base.GetRequiredAttributes(context);
			if ((context is StyleContext))
			{
				rc.Add(siaProcessUpToDT);
				rc.Add(sichStatus);
			}
			else
			{
				if ((context is ValidationContext))
				{
					rc.Add(sipRemoteLpu);
					rc.Add(siaProcessUpToDT);
					rc.Add(siaTelNumber);
					rc.Add(sichWhoCreated);
					rc.Add(sipComplaintTopic);
				}
			}
			return rc;
		}

		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection vec = base.InternalValidate(context);
			// Each check writes its error independently, so one call can report several missing
			// fields at once.
			if (RemoteLpu == null)
			{
				vec[this, sipRemoteLpu] = "Поле ЛПУ обязателен для заполнения.";
			}
			if (ProcessUpToDT.IsNull)
			{
				vec[this, siaProcessUpToDT] = "Поле Обработать обязателен для заполнения.";
			}
			// The phone is required only when WhoCreated is _1, set by Initialize when a user is
			// signed in; complaints with _0 may leave it empty.
			if (WhoCreated.Value == COMPLAINT._WhoCreated._1 && TelNumber.IsNull)
			{
				vec[this, siaTelNumber] = "Поле Телефон обязателен для заполнения";
			}
			return vec;
		}

		#endregion Validation

		#region Styles

		/// <summary>
		/// For COLOR_TYPE, a complaint is RED once its deadline has passed in local time while its
		/// status is neither _2 nor _3. It is GREEN when the status is _2, and unstyled otherwise.
		/// Other style types go to the base. Example: a complaint created on the 1st has its
		/// deadline at 00:00 on the 26th, so from that midnight an open complaint shows RED.
		/// </summary>
		public override string GetStyle(string styleType, string context)
		{
			if (styleType == "COLOR_TYPE")
			{
				// The deadline is compared against local now because Initialize sets ProcessUpToDT
				// from local time, unlike ComplaintDT, which is UTC.
				if (!(ProcessUpToDT.IsNull) && Status.Value != COMPLAINT._Status._2 && Status.Value != COMPLAINT._Status._3 && ProcessUpToDT.Value <= LocalConfiguration.GetDateTime(DateTimeKind.Local))
					return "RED";
				if (Status.Value == COMPLAINT._Status._2)
					return "GREEN";
				return null;
			}
			return base.GetStyle(styleType, context);
		}

		#endregion Styles

		#region Behaviours

		/// <summary>
		/// base.Initialize runs first, so these defaults are applied on top of whatever the base
		/// sets.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// Stored in UTC; CalculateAttribute converts it back to local time for
			// ComplaintDTLocal.
			ComplaintDT.Value = LocalConfiguration.GetDateTime(DateTimeKind.Utc);
			// Date drops the time of day, so the deadline is local midnight 25 days after the
			// creation day; for example, 15:40 on the 3rd gives 00:00 on the 28th.
			ProcessUpToDT.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local).Date.AddDays(25);
			Status.Value = COMPLAINT._Status._0;
			WhoCreated.Value = LocalConfiguration.CurrentUser != null ? COMPLAINT._WhoCreated._1 : COMPLAINT._WhoCreated._0;
			// Only a signed-in creator is recorded; for anonymous complaints CreateUsers is left
			// as the base initialized it.
			if (WhoCreated.Value == COMPLAINT._WhoCreated._1)
				CreateUsers = LocalConfiguration.CurrentUser;
		}

		/// <summary>
		/// Computes calculated attributes by name; names that match no case leave the field
		/// untouched.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			switch (of.Description.Name)
			{
				case aComplaintDTLocal:
					{
						// SpecifyKind marks the stored value as UTC, so ToLocalTime converts it
						// even if the field returned it marked Local, a kind ToLocalTime would
						// otherwise leave unchanged.
						DateTime dateTime = DateTime.SpecifyKind(ComplaintDT.Value, DateTimeKind.Utc);
						of.Value = TimeZone.CurrentTimeZone.ToLocalTime(dateTime);
						break;
					}
				case aCloseDTLocal:
					// An open complaint has no close time, so the local copy is null rather than a
					// converted default date.
					if (!ClosedDT.IsNull)
					{
						DateTime closedDateTime = DateTime.SpecifyKind(ClosedDT.Value, DateTimeKind.Utc);
						of.Value = TimeZone.CurrentTimeZone.ToLocalTime(closedDateTime);
					}
					else
						of.Value = null;
					break;
			}
		}

		#endregion
	}
	#endregion
}
