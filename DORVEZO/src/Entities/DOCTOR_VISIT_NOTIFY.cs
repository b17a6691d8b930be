/*
 * Holds a visit notification record: DoctorFIO, DoctorSpeciality, LpuName, PostID,
 * CardFileDeletedData, two Guid keys with RSID names, a creation time and two choice codes, all
 * stored in the inherited Fields collection under the name constants and reached through typed
 * properties. It links to a card file, a remote LPU and branch, personnel and an ANKETA810.
 * Initialize stamps CreationDT in UTC, CalculateAttribute turns that into the LocalCreationDT
 * value, and DefineCommands strips the new and delete commands from what the base offers. The
 * nested _Status and _AnketaType classes hold integer codes named after the two choice fields.
 */
using System;
using GEst.Common;
using GEst.Exceptions;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;
using VCLib.Common;

namespace DORVEZO.Entities
{
	[Serializable]
	public class DOCTOR_VISIT_NOTIFY: DORVEZODataObject
	{
		#region Attributes name
		public const string aDoctorVisitNotifyID = "DoctorVisitNotifyID";
		public const string aPostID = "PostID";
		public const string aDoctorFIO = "DoctorFIO";
		public const string aDoctorSpeciality = "DoctorSpeciality";
		public const string aDoctorVisitNotifyRSID = "DoctorVisitNotifyRSID";
		public const string aLpuName = "LpuName";
		public const string aCardFileDeletedData = "CardFileDeletedData";
		public const string aMedicalRecordRSID = "MedicalRecordRSID";
		public const string aCreationDT = "CreationDT";
		/// <summary>
		/// Choice attributes carry the ch prefix and their properties return ChoiceField. The
		/// nested classes at the end list int constants named after them.
		/// </summary>
		public const string chStatus = "Status";
		public const string chAnketaType = "AnketaType";
		#endregion // Attributes name

		#region Links name
		public const string pCardFile = "CardFile";
		public const string pRemoteLpu = "RemoteLpu";
		public const string pRemoteBranch = "RemoteBranch";
		public const string pPersonnel = "Personnel";
		/// <summary>
		/// This link constant uses the l prefix rather than p, but its property reads and writes
		/// Value exactly like the other links.
		/// </summary>
		public const string lAnketa810 = "Anketa810";
		#endregion // Links name
		public const string aLocalCreationDT = "LocalCreationDT";
		public const string ObjectDescription = "Случай обращения";
		public const string _Entity = "DORVEZO.DOCTOR_VISIT_NOTIFY";

		#region Constructors
		public DOCTOR_VISIT_NOTIFY() : base("DORVEZO.DOCTOR_VISIT_NOTIFY") {}

		protected DOCTOR_VISIT_NOTIFY(string DataName):base(DataName){}

		protected DOCTOR_VISIT_NOTIFY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) {}
		
		#endregion // Constructors

		#region Serialization

		protected DOCTOR_VISIT_NOTIFY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		#endregion

		#region Kernel methods

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new DOCTOR_VISIT_NOTIFY(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new DOCTOR_VISIT_NOTIFY(base.DataName);
		}
	
		#endregion // Kernel methods

		public GuidField DoctorVisitNotifyID
		{
			get
			{
				return (GuidField)Fields[aDoctorVisitNotifyID];
			}
		}

		public GuidField PostID
		{
			get
			{
				return (GuidField)Fields[aPostID];
			}
		}

		public StringField DoctorFIO
		{
			get
			{
				return (StringField)Fields[aDoctorFIO];
			}
		}

		public StringField DoctorSpeciality
		{
			get
			{
				return (StringField)Fields[aDoctorSpeciality];
			}
		}

		public GuidField DoctorVisitNotifyRSID
		{
			get
			{
				return (GuidField)Fields[aDoctorVisitNotifyRSID];
			}
		}

		public StringField LpuName
		{
			get
			{
				return (StringField)Fields[aLpuName];
			}
		}

		public StringField CardFileDeletedData
		{
			get
			{
				return (StringField)Fields[aCardFileDeletedData];
			}
		}

		public GuidField MedicalRecordRSID
		{
			get
			{
				return (GuidField)Fields[aMedicalRecordRSID];
			}
		}

		public DateTimeField CreationDT
		{
			get
			{
				return (DateTimeField)Fields[aCreationDT];
			}
		}

		/// <summary>
		/// Status is read as a ChoiceField, and _Status lists the codes 0, 1 and 2. Nothing in this
		/// class sets a default for it.
		/// </summary>
		public ChoiceField Status
		{
			get
			{
				return (ChoiceField)Fields[chStatus];
			}
		}

		public ChoiceField AnketaType
		{
			get
			{
				return (ChoiceField)Fields[chAnketaType];
			}
		}

		public CARD_FILE CardFile
		{
			get
			{
				return ((CARD_FILE)(Fields[pCardFile].Value));
			}
			set
			{
				Fields[pCardFile].Value = value;
			}
		}

		public REMOTE_LPU RemoteLpu
		{
			get
			{
				return ((REMOTE_LPU)(Fields[pRemoteLpu].Value));
			}
			set
			{
				Fields[pRemoteLpu].Value = value;
			}
		}

		public REMOTE_BRANCH RemoteBranch
		{
			get
			{
				return ((REMOTE_BRANCH)(Fields[pRemoteBranch].Value));
			}
			set
			{
				Fields[pRemoteBranch].Value = value;
			}
		}

		public PERSONNEL Personnel
		{
			get
			{
				return ((PERSONNEL)(Fields[pPersonnel].Value));
			}
			set
			{
				Fields[pPersonnel].Value = value;
			}
		}

		/// <summary>
		/// Returns null while the field's Value is null; any other object type stored there makes
		/// the cast throw InvalidCastException.
		/// </summary>
		public ANKETA810 Anketa810
		{
			get
			{
				return ((ANKETA810)(Fields[lAnketa810].Value));
			}
			set
			{
				Fields[lAnketa810].Value = value;
			}
		}

		#region На создании
		/// <summary>
		/// Only CreationDT is defaulted on creation, to DateTime.UtcNow, and this happens before
		/// base.Initialize runs. Status and AnketaType are not touched here.
		/// </summary>
		protected override void Initialize()
		{
			CreationDT.Value = DateTime.UtcNow;

			base.Initialize();
		}
		#endregion // На создании

		#region Команды объекта
		/// <summary>
		/// Lets the base fill the collection first, then removes the standard new-object and
		/// delete-object commands by name. Doing the removals before the base call would leave any
		/// such commands the base then adds.
		/// </summary>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
		{
			base.DefineCommands(collection, bo, context, requestType);
			collection.RemoveByName(BaseObject.NewObjectCommandName);
			collection.RemoveByName(BaseObject.DeleteObjectCommandName);
		}
		#endregion // Команды объекта
		#region Вычисляемые атрибуты

		/// <summary>
		/// Uses the same conversion as in COMMENTATOR: for LocalCreationDT it writes CreationDT
		/// converted to the host's current time zone and returns. For example, 21:30 UTC at UTC+5
		/// becomes 02:30 the next day. All other fields go to the base.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			if (of.Description.Name == aLocalCreationDT)
			{
				of.Value = TimeZone.CurrentTimeZone.ToLocalTime(this.CreationDT.Value);
				return;
			}
			base.CalculateAttribute(of, step);
		}

		#endregion // Вычисляемые атрибуты


		#region StepField
		/// <summary>
		/// One StepString per name constant, LocalCreationDT included, so each stored or calculated
		/// name has a ready wrapper.
		/// </summary>
		public static readonly StepString siaDoctorVisitNotifyID = new StepString(aDoctorVisitNotifyID);
		public static readonly StepString siaPostID = new StepString(aPostID);
		public static readonly StepString siaDoctorFIO = new StepString(aDoctorFIO);
		public static readonly StepString siaDoctorSpeciality = new StepString(aDoctorSpeciality);
		public static readonly StepString siaDoctorVisitNotifyRSID = new StepString(aDoctorVisitNotifyRSID);
		public static readonly StepString siaLpuName = new StepString(aLpuName);
		public static readonly StepString siaCardFileDeletedData = new StepString(aCardFileDeletedData);
		public static readonly StepString siaMedicalRecordRSID = new StepString(aMedicalRecordRSID);
		public static readonly StepString siaCreationDT = new StepString(aCreationDT);
		public static readonly StepString sichStatus = new StepString(chStatus);
		public static readonly StepString sichAnketaType = new StepString(chAnketaType);
		public static readonly StepString sipCardFile = new StepString(pCardFile);
		public static readonly StepString sipRemoteLpu = new StepString(pRemoteLpu);
		public static readonly StepString sipRemoteBranch = new StepString(pRemoteBranch);
		public static readonly StepString sipPersonnel = new StepString(pPersonnel);
		public static readonly StepString silAnketa810 = new StepString(lAnketa810);
		public static readonly StepString siaLocalCreationDT = new StepString(aLocalCreationDT);
		#endregion // StepField

		#region Перечисления значений свойств
		/// <summary>
		/// Integer codes 0 to 2, named after the Status choice.
		/// </summary>
		public static class _Status
		{
			public const int _0 = 0; // Закрытый бумажный
			public const int _1 = 1; // Открытый бумажный
			public const int _2 = 2; // ЭАМК
		}

		/// <summary>
		/// Integer codes 0 and 1, named after the AnketaType choice.
		/// </summary>
		public static class _AnketaType
		{
			public const int _0 = 0; // Карточка записи
			public const int _1 = 1; // eQueue
		}

		#endregion // Перечисления
	}
}
