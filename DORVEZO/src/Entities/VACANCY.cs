using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using GEst.Json;
using GEst.Metadata;
using GEst.Exceptions;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Объект - Вакансия
	/// </summary>
	[Serializable()]
	public partial class VACANCY : DORVEZODataObject
	{
		/// <summary>
		/// A job vacancy. It links to a remote clinic, a branch, a speciality and a generalized
		/// post type.
		/// </summary>
		new public const string ObjectDescription = "Вакансия";
		new public const string _Entity = "DORVEZO.VACANCY";
		
		#region Атрибуты
		
		/// <summary>
		/// Первичный ключ
		/// </summary>
		public const string aVacancyID = "VacancyID";
		
		/// <summary>
		/// Признак активности
		/// </summary>
		public const string aIsActive = "IsActive";
		
		/// <summary>
		/// Дата создания
		/// </summary>
		public const string aCreationDT = "CreationDT";
		
		/// <summary>
		/// Наименование должности
		/// </summary>
		public const string aPosition = "Position";
		
		/// <summary>
		/// Описание работ, задачи должности
		/// </summary>
		public const string aJobDescription = "JobDescription";
		
		/// <summary>
		/// Требования к претенденту
		/// </summary>
		public const string aRequirements = "Requirements";
		
		/// <summary>
		/// Как подать резюме
		/// </summary>
		public const string aHowToApply = "HowToApply";
		#endregion
		
		#region StepString для атрибутов

		/// <summary>
		/// Записи SQL для атрибутов
		/// </summary>
		public static readonly StepString siaVacancyID = new StepString(aVacancyID);
		/// <summary>
		/// IsActive is set to true in Initialize, so a new vacancy is active until it is switched
		/// off.
		/// </summary>
		public static readonly StepString siaIsActive = new StepString(aIsActive);
		/// <summary>
		/// CreationDT holds UTC. LocalCreationDT is the server-local form of it.
		/// </summary>
		public static readonly StepString siaCreationDT = new StepString(aCreationDT);
		public static readonly StepString siaPosition = new StepString(aPosition);
		public static readonly StepString siaJobDescription = new StepString(aJobDescription);
		public static readonly StepString siaRequirements = new StepString(aRequirements);
		public static readonly StepString siaHowToApply = new StepString(aHowToApply);
		#endregion
		
		#region Свойства для атрибутов
		
		/// <summary>
		/// Первичный ключ
		/// </summary>
		public GuidField VacancyID { get { return (GuidField)Fields[aVacancyID]; } }

		/// <summary>
		/// Признак активности
		/// </summary>
		public BoolField IsActive { get { return (BoolField)Fields[aIsActive]; } }

		/// <summary>
		/// Дата создания
		/// </summary>
		public DateTimeField CreationDT { get { return (DateTimeField)Fields[aCreationDT]; } }

		/// <summary>
		/// Наименование должности
		/// </summary>
		public StringField Position { get { return (StringField)Fields[aPosition]; } }

		/// <summary>
		/// Описание работ, задачи должности
		/// </summary>
		public StringField JobDescription { get { return (StringField)Fields[aJobDescription]; } }

		/// <summary>
		/// Требования к претенденту
		/// </summary>
		public StringField Requirements { get { return (StringField)Fields[aRequirements]; } }

		/// <summary>
		/// Как подать резюме
		/// </summary>
		public StringField HowToApply { get { return (StringField)Fields[aHowToApply]; } }

		#endregion

		#region Указатели

		/// <summary>
		/// Указатель на удаленное ЛПУ
		/// </summary>
		public const string pRemoteLpu = "RemoteLpu";

		/// <summary>
		/// Указатель на удаленное подразделение
		/// </summary>
		public const string pRemoteBranch = "RemoteBranch";

		/// <summary>
		/// Указатель на специальность
		/// </summary>
		public const string pSpeciality = "Speciality";

		/// <summary>
		/// Указатель на обобщенную должность
		/// </summary>
		public const string pPostType = "PostType";

		
		#endregion
		
		#region StepString для указателей

		/// <summary>
		/// Записи SQL для указателей
		/// </summary>
		public static readonly StepString sipRemoteLpu = new StepString(pRemoteLpu);
		public static readonly StepString sipRemoteBranch = new StepString(pRemoteBranch);
		public static readonly StepString sipSpeciality = new StepString(pSpeciality);
		public static readonly StepString sipPostType = new StepString(pPostType);
		#endregion
		
		#region Свойства для указателей

		/// <summary>
		/// Удаленное ЛПУ
		/// </summary>
		public REMOTE_LPU RemoteLpu { 
			// The reference getters cast the stored value, so they return null when the reference
			// is empty.
			get { return (REMOTE_LPU)Fields[pRemoteLpu].Value; }
			set { Fields[pRemoteLpu].Value = value; }
		}
		/// <summary>
		/// Удаленное подразделение
		/// </summary>
		public REMOTE_BRANCH RemoteBranch { 
			// RemoteBranch is set independently of RemoteLpu. Nothing here checks that the two
			// agree.
			get { return (REMOTE_BRANCH)Fields[pRemoteBranch].Value; }
			set { Fields[pRemoteBranch].Value = value; }
		}
		/// <summary>
		/// Специальность
		/// </summary>
		public SPECIALITY Speciality { 
			get { return (SPECIALITY)Fields[pSpeciality].Value; }
			set { Fields[pSpeciality].Value = value; }
		}
		/// <summary>
		/// Обобщенная должность
		/// </summary>
		public POST_TYPE PostType { 
			get { return (POST_TYPE)Fields[pPostType].Value; }
			set { Fields[pPostType].Value = value; }
		}
		
		#endregion
		
		#region Атрибуты, вычислямые по значениям полей

		/// <summary>
		/// Дата создания по местному часовому поясу
		/// </summary>
		public const string aLocalCreationDT = "LocalCreationDT";

		#region StepString для атрибутов, вычисляемых по значениям полей

		/// <summary>
		/// Записи SQL для атрибутов, вычисляемых по значениям полей
		/// </summary>
		public static readonly StepString siaLocalCreationDT = new StepString(aLocalCreationDT);
		#endregion
		#endregion
		
		#region Методы

		/// Имя сущности в исходном коде
		public VACANCY() : base(_Entity) { }
		/// <summary>
		/// Used by subclasses that pass their own entity name.
		/// </summary>
		protected VACANCY(String DataName) : base(DataName) { }
		protected VACANCY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected VACANCY(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Objects loaded by key are created as VACANCY through this override.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new VACANCY(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new VACANCY(DataName);
		}
		
		/// <summary>
		/// Задать значения по умолчанию для полей.
		/// </summary>
		protected override void Initialize()
		{
			//Этот код можно скопировать в организацию и переопределить своими значениями по умолчанию. 
			//Метод вызывается в конструкторе объекта.
			base.Initialize();
			// New vacancies are active by default.
			IsActive.Value = true;
			// The creation time is taken at construction in UTC, not at the moment the vacancy is
			// saved.
			CreationDT.Value = System.DateTime.UtcNow;
		}
		
		/// <summary>
		/// Обработчик вычислений атрибутов
		/// </summary>
		/// <param name="of">Значение атрибута объекта, для которого производится вычисление</param>
		/// <param name="step">Текущий шаг формулы вычисления</param>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			// Only LocalCreationDT is calculated here. Everything else is passed to the base
			// class.
			switch (of.Description.Name)
			{
				case aLocalCreationDT :
					// The conversion uses the server's time zone. For example, 21:30 UTC on a
					// UTC+3 server becomes 00:30 of the next day.
					of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
					break;
				default :
					base.CalculateAttribute(of, step);
					break;
			}
		}

		#endregion
	}
}
