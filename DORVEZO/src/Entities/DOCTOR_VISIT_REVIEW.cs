/*
 * Specialises REVIEW for a doctor visit. It adds VisitDate, PostID, VisitID, VisitRSID, DoctorFIO,
 * DoctorSpeciality, LpuName, Snils, a WasVisit flag and four choice fields, all kept in the
 * inherited Fields collection under the name constants, plus a CardFile link. The KernelGetObject
 * overrides return this subclass, so objects produced through them keep the DOCTOR_VISIT_REVIEW
 * type rather than REVIEW. Initialize puts Status at _Status._0 before REVIEW's own
 * initialization, and DefineCommands removes the new and delete commands. The nested classes hold
 * int codes named after the choice fields.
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
	public class DOCTOR_VISIT_REVIEW: REVIEW
	{
		#region Attributes name
		public const string aVisitDate = "VisitDate";
		public const string aPostID = "PostID";
		public const string aDoctorFIO = "DoctorFIO";
		public const string aDoctorSpeciality = "DoctorSpeciality";
		public const string aVisitID = "VisitID";
		public const string aLpuName = "LpuName";
		public const string aWasVisit = "WasVisit";
		public const string aCardFileDeletedData = "CardFileDeletedData";
		public const string aVisitRSID = "VisitRSID";
		public const string aSnils = "Snils";
		public const string chStatus = "Status";
		public const string chEsteemWaitTime = "EsteemWaitTime";
		public const string chEsteemDoctorWork = "EsteemDoctorWork";
		public const string chVisitProblems = "VisitProblems";
		#endregion // Attributes name

		#region Links name
		public const string pCardFile = "CardFile";
		#endregion // Links name
		public const string ObjectDescription = "Оценка записи на прием к врачу";
		public const string _Entity = "DORVEZO.DOCTOR_VISIT_REVIEW";

		#region Constructors
		/// <summary>
		/// Passes its own entity name, identical to _Entity, to REVIEW's constructor that takes a
		/// name.
		/// </summary>
		public DOCTOR_VISIT_REVIEW() : base("DORVEZO.DOCTOR_VISIT_REVIEW") {}

		protected DOCTOR_VISIT_REVIEW(string DataName):base(DataName){}

		protected DOCTOR_VISIT_REVIEW(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) {}
		
		#endregion // Constructors

		#region Serialization

		protected DOCTOR_VISIT_REVIEW(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		#endregion

		#region Kernel methods

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new DOCTOR_VISIT_REVIEW(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Uses the current object's DataName rather than the literal, as the other entities do.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new DOCTOR_VISIT_REVIEW(base.DataName);
		}
	
		#endregion // Kernel methods

		public DateTimeField VisitDate
		{
			get
			{
				return (DateTimeField)Fields[aVisitDate];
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

		public GuidField VisitID
		{
			get
			{
				return (GuidField)Fields[aVisitID];
			}
		}

		public StringField LpuName
		{
			get
			{
				return (StringField)Fields[aLpuName];
			}
		}

		/// <summary>
		/// A plain BoolField; nothing in this class gives WasVisit a default.
		/// </summary>
		public BoolField WasVisit
		{
			get
			{
				return (BoolField)Fields[aWasVisit];
			}
		}

		public StringField CardFileDeletedData
		{
			get
			{
				return (StringField)Fields[aCardFileDeletedData];
			}
		}

		public GuidField VisitRSID
		{
			get
			{
				return (GuidField)Fields[aVisitRSID];
			}
		}

		public StringField Snils
		{
			get
			{
				return (StringField)Fields[aSnils];
			}
		}

		public ChoiceField Status
		{
			get
			{
				return (ChoiceField)Fields[chStatus];
			}
		}

		public ChoiceField EsteemWaitTime
		{
			get
			{
				return (ChoiceField)Fields[chEsteemWaitTime];
			}
		}

		public ChoiceField EsteemDoctorWork
		{
			get
			{
				return (ChoiceField)Fields[chEsteemDoctorWork];
			}
		}

		/// <summary>
		/// VisitProblems is a ChoiceField, and the codes in _VisitProblems are powers of two.
		/// </summary>
		public ChoiceField VisitProblems
		{
			get
			{
				return (ChoiceField)Fields[chVisitProblems];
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

		#region На создании
		/// <summary>
		/// Every new review starts with Status 0 (_Status._0), set before REVIEW's Initialize so
		/// that call already sees it. The other choice fields get no default here.
		/// </summary>
		protected override void Initialize()
		{
			this.Status.Value = DOCTOR_VISIT_REVIEW._Status._0;

			base.Initialize();
		}
		#endregion // На создании

		#region Команды объекта
		/// <summary>
		/// Removal has to follow the base call: the base fills the collection, and only afterwards
		/// can its new-object and delete-object entries be taken out by name.
		/// </summary>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
		{
			base.DefineCommands(collection, bo, context, requestType);
			collection.RemoveByName(BaseObject.NewObjectCommandName);
			collection.RemoveByName(BaseObject.DeleteObjectCommandName);
		}
		#endregion // Команды объекта

		#region StepField
		/// <summary>
		/// Ready StepString wrappers for every name constant of this subclass; names inherited from
		/// REVIEW are not repeated here.
		/// </summary>
		public static readonly StepString siaVisitDate = new StepString(aVisitDate);
		public static readonly StepString siaPostID = new StepString(aPostID);
		public static readonly StepString siaDoctorFIO = new StepString(aDoctorFIO);
		public static readonly StepString siaDoctorSpeciality = new StepString(aDoctorSpeciality);
		public static readonly StepString siaVisitID = new StepString(aVisitID);
		public static readonly StepString siaLpuName = new StepString(aLpuName);
		public static readonly StepString siaWasVisit = new StepString(aWasVisit);
		public static readonly StepString siaCardFileDeletedData = new StepString(aCardFileDeletedData);
		public static readonly StepString siaVisitRSID = new StepString(aVisitRSID);
		public static readonly StepString siaSnils = new StepString(aSnils);
		public static readonly StepString sichStatus = new StepString(chStatus);
		public static readonly StepString sichEsteemWaitTime = new StepString(chEsteemWaitTime);
		public static readonly StepString sichEsteemDoctorWork = new StepString(chEsteemDoctorWork);
		public static readonly StepString sichVisitProblems = new StepString(chVisitProblems);
		public static readonly StepString sipCardFile = new StepString(pCardFile);
		#endregion // StepField

		#region Перечисления значений свойств
		/// <summary>
		/// Status codes run from 0 to 2, and Initialize uses 0.
		/// </summary>
		public static class _Status
		{
			public const int _0 = 0; // Новый
			public const int _1 = 1; // Отправлен
			public const int _2 = 2; // Разобран
		}

		/// <summary>
		/// The values are distinct powers of two from 2 to 32, so any set of them sums to a unique
		/// int. For example, 2 + 16 = 18 can only mean those two codes.
		/// </summary>
		public static class _VisitProblems
		{
			public const int _2 = 2; // Найти подходящего по времени врача
			public const int _4 = 4; // Записаться к нужному врачу
			public const int _8 = 8; // Записаться к врачу другой специальности
			public const int _16 = 16; // Перенести приём на другое время
			public const int _32 = 32; // Попасть на приём к врачу
		}

		/// <summary>
		/// Five codes from 0 to 4, unlike _EsteemDoctorWork, which starts at 1.
		/// </summary>
		public static class _EsteemWaitTime
		{
			public const int _0 = 0; // Выбранная запись отсутствовала
			public const int _1 = 1; // Ожидание заняло менее 15 минут
			public const int _2 = 2; // От 15 до 30
			public const int _3 = 3; // От 30 до 60
			public const int _4 = 4; // Более часа
		}

		/// <summary>
		/// A scale from 1 to 5 with no 0 code, so a stored 0 matches none of these constants.
		/// </summary>
		public static class _EsteemDoctorWork
		{
			public const int _1 = 1; // Очень плохо
			public const int _2 = 2; // Плохо
			public const int _3 = 3; // Удовлетворительно
			public const int _4 = 4; // Хорошо
			public const int _5 = 5; // Отлично
		}

		#endregion // Перечисления
	}
}
