using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Common.Search;
using GEst.Expression;
using GEst.Kernels;
using GEst.Description;
namespace DORVEZO.Entities
{
	/// <summary>
	/// One workplace of a staff member: clinic, branch, post and speciality, with dates, a rating
	/// and booking permissions.
	/// </summary>
	[global::System.Serializable()]
	public class PERSONNEL_LPU : DORVEZODataObject
	{
		public const string aPersonnelLpuID = "PersonnelLpuID";
		public const string aIsActive = "IsActive";
		public const string aIsFrozen = "IsFrozen";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		public const string aProfile = "Profile";
		public const string aRemotePostID = "RemotePostID";
		public const string aRating = "Rating";
		public const string aRatingCountVotes = "RatingCountVotes";
		public const string chPermission = "Permission";
		public const string pRemoteLpu = "RemoteLpu";
		public const string pRemoteBranch = "RemoteBranch";
		public const string pPersonnel = "Personnel";
		public const string pSpeciality = "Speciality";
		public const string pPostType = "PostType";
		public const string lEstimatePersonneLpu = "EstimatePersonneLpu";
		public const string cStatePersonnels = "StatePersonnels";
		public const string cReviews = "Reviews";
		public const string cMedicalServicePersonnelLinkss = "MedicalServicePersonnelLinkss";
		/// <summary>
		/// Experience has no stored backing. It is computed in months in CalculateAttribute.
		/// </summary>
		public const string aExperience = "Experience";
		/// <summary>Объект</summary>
		public const string ObjectDescription = "Место работы персонала";
		/// <summary>Объект</summary>
		public const string _Entity = "DORVEZO.PERSONNEL_LPU";
		/// <summary>
		/// Bound to the DORVEZO.PERSONNEL_LPU description. Must match _Entity.
		/// </summary>
		public PERSONNEL_LPU() : base("DORVEZO.PERSONNEL_LPU")
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL_LPU(string DataName) : base(DataName)
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL_LPU(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL_LPU(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>создание нового объекта напрямую (без фабрики)</summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new DORVEZO.Entities.PERSONNEL_LPU(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new DORVEZO.Entities.PERSONNEL_LPU(DataName);
		}
		#region Свойства
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// PersonnelLpuGdId</summary>
		public GuidField PersonnelLpuID
		{
			get
			{
				return ((GuidField)(Fields[aPersonnelLpuID]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Активный</summary>
		public BoolField IsActive
		{
			get
			{
				return ((BoolField)(Fields[aIsActive]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Заморожена</summary>
		public BoolField IsFrozen
		{
			get
			{
				return ((BoolField)(Fields[aIsFrozen]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Дата приёма на работу</summary>
		public DateTimeField DateBegin
		{
			get
			{
				return ((DateTimeField)(Fields[aDateBegin]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Дата окончания работы</summary>
		public DateTimeField DateEnd
		{
			get
			{
				return ((DateTimeField)(Fields[aDateEnd]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Профиль для разработки сайтов</summary>
		public StringField Profile
		{
			get
			{
				return ((StringField)(Fields[aProfile]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// ID должности в филиале ЛПУ</summary>
		public GuidField RemotePostID
		{
			get
			{
				return ((GuidField)(Fields[aRemotePostID]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Рейтинг</summary>
		public DecimalField Rating
		{
			get
			{
				return ((DecimalField)(Fields[aRating]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Количество проголосовавших</summary>
		public IntField RatingCountVotes
		{
			get
			{
				return ((IntField)(Fields[aRatingCountVotes]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Права на регистрацию записи</summary>
		public ChoiceField Permission
		{
			get
			{
				return ((ChoiceField)(Fields[chPermission]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Лечебно-профилактическое учреждение</summary>
		public DORVEZO.Entities.REMOTE_LPU RemoteLpu
		{
			get
			{
				return ((DORVEZO.Entities.REMOTE_LPU)(Fields[pRemoteLpu].Value));
			}
			set
			{
				Fields[pRemoteLpu].Value = value;
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Филиалы ЛПУ</summary>
		public DORVEZO.Entities.REMOTE_BRANCH RemoteBranch
		{
			get
			{
				return ((DORVEZO.Entities.REMOTE_BRANCH)(Fields[pRemoteBranch].Value));
			}
			set
			{
				Fields[pRemoteBranch].Value = value;
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Персонал ЛПУ и филиалов</summary>
		public DORVEZO.Entities.PERSONNEL Personnel
		{
			get
			{
				return ((DORVEZO.Entities.PERSONNEL)(Fields[pPersonnel].Value));
			}
			set
			{
				Fields[pPersonnel].Value = value;
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Специальность</summary>
		public DORVEZO.Entities.SPECIALITY Speciality
		{
			get
			{
				return ((DORVEZO.Entities.SPECIALITY)(Fields[pSpeciality].Value));
			}
			set
			{
				Fields[pSpeciality].Value = value;
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Тип специальности</summary>
		public DORVEZO.Entities.POST_TYPE PostType
		{
			get
			{
				return ((DORVEZO.Entities.POST_TYPE)(Fields[pPostType].Value));
			}
			set
			{
				Fields[pPostType].Value = value;
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Подсчёт рейтинга</summary>
		public DORVEZO.Entities.ESTIMATE_PERSONNE_LPU EstimatePersonneLpu
		{
			get
			{
				return ((DORVEZO.Entities.ESTIMATE_PERSONNE_LPU)(Fields[lEstimatePersonneLpu].Value));
			}
			set
			{
				Fields[lEstimatePersonneLpu].Value = value;
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Состояние операций</summary>
		public ChildList StatePersonnels
		{
			get
			{
				return ((ChildList)(Fields[cStatePersonnels]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Отзыв</summary>
		public ChildList Reviews
		{
			get
			{
				return ((ChildList)(Fields[cReviews]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Специальности специалиста</summary>
		public ChildList MedicalServicePersonnelLinkss
		{
			get
			{
				return ((ChildList)(Fields[cMedicalServicePersonnelLinkss]));
			}
		}
		#endregion
		#region Шаги
		public static readonly GEst.Expression.StepString siaPersonnelLpuID = new GEst.Expression.StepString(aPersonnelLpuID);
        public static readonly GEst.Expression.StepString siaIsActive = new GEst.Expression.StepString(aIsActive);
        public static readonly GEst.Expression.StepString siaIsFrozen = new GEst.Expression.StepString(aIsFrozen);
        public static readonly GEst.Expression.StepString siaDateBegin = new GEst.Expression.StepString(aDateBegin);
        public static readonly GEst.Expression.StepString siaDateEnd = new GEst.Expression.StepString(aDateEnd);
        public static readonly GEst.Expression.StepString siaProfile = new GEst.Expression.StepString(aProfile);
        public static readonly GEst.Expression.StepString siaRemotePostID = new GEst.Expression.StepString(aRemotePostID);
        public static readonly GEst.Expression.StepString siaRating = new GEst.Expression.StepString(aRating);
        public static readonly GEst.Expression.StepString siaRatingCountVotes = new GEst.Expression.StepString(aRatingCountVotes);
        public static readonly GEst.Expression.StepString sichPermission = new GEst.Expression.StepString(chPermission);
        public static readonly GEst.Expression.StepString sipRemoteLpu = new GEst.Expression.StepString(pRemoteLpu);
        public static readonly GEst.Expression.StepString sipRemoteBranch = new GEst.Expression.StepString(pRemoteBranch);
        public static readonly GEst.Expression.StepString sipPersonnel = new GEst.Expression.StepString(pPersonnel);
        public static readonly GEst.Expression.StepString sipSpeciality = new GEst.Expression.StepString(pSpeciality);
        public static readonly GEst.Expression.StepString sipPostType = new GEst.Expression.StepString(pPostType);
        public static readonly GEst.Expression.StepString silEstimatePersonneLpu = new GEst.Expression.StepString(lEstimatePersonneLpu);
        public static readonly GEst.Expression.StepString sicStatePersonnels = new GEst.Expression.StepString(cStatePersonnels);
        public static readonly GEst.Expression.StepString sicReviews = new GEst.Expression.StepString(cReviews);
        public static readonly GEst.Expression.StepString sicMedicalServicePersonnelLinkss = new GEst.Expression.StepString(cMedicalServicePersonnelLinkss);
		public static readonly GEst.Expression.StepString siaExperience = new GEst.Expression.StepString(aExperience);
		#endregion

		#region Предопределённые значения

		#region Перечисления
		/// <summary>Перечисление "Права на регистрацию записи"</summary>
		public static class _Permission
			{
			/// <summary>Просмотр календаря</summary>
			public const int _1 = 1;
			/// <summary>Просмотр расписания</summary>
			public const int _2 = 2;
			/// <summary>Просмотр расписания за сегодня и всё будущее</summary>
			public const int _4 = 4;
			/// <summary>Запись на своё рассписание</summary>
			public const int _8 = 8;
			/// <summary>Запись на любе рассписание в организации</summary>
			public const int _16 = 16;
			/// <summary>Запись на любое рассписание</summary>
			public const int _32 = 32;
			}

		#endregion
		#endregion

		/// <summary>
		/// A new workplace starts active and not frozen.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			IsActive.Value = true;
			IsFrozen.Value = false;
		}

		/// <summary>
		/// Experience is a whole number of months from calendar month and year only. The day of
		/// month is ignored.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			if (of.Description.Name == aExperience)
			{
				// Without a start date the result is 0.
				if (!DateBegin.IsNull)
				{
					// An open workplace is counted up to the current local time. Example: starting
					// in November and now February of the next year gives (2-11)+12*1 = 3.
					if (DateEnd.IsNull)
					{
						DateTime n = DateTime.Now;
						of.Value = ((n.Month - DateBegin.Value.Month) + (12 * ((n.Year - DateBegin.Value.Year))));
						return;
					}
					// A closed workplace is counted up to its end date by the same month formula.
					of.Value = ((DateEnd.Value.Month - DateBegin.Value.Month) + (12 * ((DateEnd.Value.Year - DateBegin.Value.Year))));
					return;
				}
				of.Value = 0;
				return;
			}

			base.CalculateAttribute(of, step);
		}
	}
}
