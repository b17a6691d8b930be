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
	/// Информация по диалогу личного кабинета
	/// </summary>
	[Serializable()]
	public partial class USER_DIALOG : DORVEZODataObject
	{
		/// <summary>
		/// Description and entity name below are declared with "new" so that each subclass can hide
		/// them with its own values.
		/// </summary>
		new public const string ObjectDescription = "Диалог";
		new public const string _Entity = "DORVEZO.USER_DIALOG";
		
		#region Атрибуты
		
		/// <summary>
		/// Идентификатор диалога личного кабинета
		/// </summary>
		public const string aUserDialogID = "UserDialogID";
		
		/// <summary>
		/// Дата создания диалога
		/// </summary>
		public const string aCreationDT = "CreationDT";
		
		/// <summary>
		/// Тип диалога
		/// </summary>
		public const string chType = "Type";
		
		/// <summary>
		/// Allowed values for the Type field. Initialize sets 0 for every new dialog, including
		/// subclasses that do not override it.
		/// </summary>
		public static class _Type
		{
			public const Int32 _0 = 0;
			public const Int32 _1 = 1;
			public const Int32 _2 = 2;
		}
		#endregion
		
		#region StepString для атрибутов

		/// <summary>
		/// Записи SQL для атрибутов
		/// </summary>
		public static readonly StepString siaUserDialogID = new StepString(aUserDialogID);
		/// <summary>
		/// Each StepString wraps the matching attribute name constant, so renaming a constant
		/// changes the name used in queries as well.
		/// </summary>
		public static readonly StepString siaCreationDT = new StepString(aCreationDT);
		public static readonly StepString sichType = new StepString(chType);
		#endregion
		
		#region Свойства для атрибутов
		
		/// <summary>
		/// Идентификатор диалога личного кабинета
		/// </summary>
		public GuidField UserDialogID { get { return (GuidField)Fields[aUserDialogID]; } }

		/// <summary>
		/// Дата создания диалога
		/// </summary>
		public DateTimeField CreationDT { get { return (DateTimeField)Fields[aCreationDT]; } }

		/// <summary>
		/// Тип диалога
		/// </summary>
		public ChoiceField Type { get { return (ChoiceField)Fields[chType]; } }

		#endregion

		#region Указатели

		/// <summary>
		/// Указатель на отправителя
		/// </summary>
		public const string pFromLogin = "FromLogin";

		/// <summary>
		/// Указатель на получателя
		/// </summary>
		public const string pToLogin = "ToLogin";

		/// <summary>
		/// Указатель на сайт
		/// </summary>
		public const string pSite = "Site";

		/// <summary>
		/// Указатель на регион сайта
		/// </summary>
		public const string pSiteRegion = "SiteRegion";

		
		#endregion
		
		#region StepString для указателей

		/// <summary>
		/// Записи SQL для указателей
		/// </summary>
		public static readonly StepString sipFromLogin = new StepString(pFromLogin);
		public static readonly StepString sipToLogin = new StepString(pToLogin);
		public static readonly StepString sipSite = new StepString(pSite);
		public static readonly StepString sipSiteRegion = new StepString(pSiteRegion);
		#endregion
		
		#region Свойства для указателей

		/// <summary>
		/// Отправитель
		/// </summary>
		public LOGIN_INFO FromLogin { 
			// The getter casts the stored value, so a field holding any other type fails here with
			// an InvalidCastException.
			get { return (LOGIN_INFO)Fields[pFromLogin].Value; }
			set { Fields[pFromLogin].Value = value; }
		}
		/// <summary>
		/// Получатель
		/// </summary>
		public LOGIN_INFO ToLogin { 
			get { return (LOGIN_INFO)Fields[pToLogin].Value; }
			set { Fields[pToLogin].Value = value; }
		}
		/// <summary>
		/// Сайт
		/// </summary>
		public SITE Site { 
			get { return (SITE)Fields[pSite].Value; }
			set { Fields[pSite].Value = value; }
		}
		/// <summary>
		/// Регион сайта
		/// </summary>
		public SITE_REGION SiteRegion { 
			get { return (SITE_REGION)Fields[pSiteRegion].Value; }
			set { Fields[pSiteRegion].Value = value; }
		}
		
		#endregion

		#region Дочерние коллекции
		/// <summary>
		/// Имя коллекции
		/// </summary>
		public const string cUserMessages = "UserMessages";
		
		#region StepString для дочерних коллекций

		/// <summary>
		/// Записи SQL для дочерних коллекций
		/// </summary>
		public static readonly StepString sicUserMessages = new StepString(cUserMessages);
		#endregion

		#region Свойства для дочерних сущностей

		/// <summary>
		/// Подчинённые сущности USER_MESSAGE
		/// </summary>
		public ChildList UserMessages  { get { return (ChildList)Fields[cUserMessages]; } }

		#endregion

		#endregion
		
		#region Атрибуты, вычислямые по значениям полей

		/// <summary>
		/// Количество сообщений в диалоге
		/// </summary>
		public const string aMessagesCount = "MessagesCount";

		/// <summary>
		/// Дата создания диалога по местному часовому поясу
		/// </summary>
		public const string aLocalCreationDT = "LocalCreationDT";

		#region StepString для атрибутов, вычисляемых по значениям полей

		/// <summary>
		/// Записи SQL для атрибутов, вычисляемых по значениям полей
		/// </summary>
		public static readonly StepString siaMessagesCount = new StepString(aMessagesCount);
		public static readonly StepString siaLocalCreationDT = new StepString(aLocalCreationDT);
		#endregion
		#endregion
		
		#region Методы

		/// Имя сущности в исходном коде
		public USER_DIALOG() : base(_Entity) { }
		/// <summary>
		/// Subclasses call this constructor with their own entity name, so the same field layout is
		/// reused under a different data name.
		/// </summary>
		protected USER_DIALOG(String DataName) : base(DataName) { }
		protected USER_DIALOG(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected USER_DIALOG(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Each subclass overrides both factories so that the framework creates objects of the
		/// concrete type and not of a base class.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new USER_DIALOG(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new USER_DIALOG(DataName);
		}
		
		/// <summary>
		/// Задать значения по умолчанию для полей.
		/// </summary>
		protected override void Initialize()
		{
			//Этот код можно скопировать в организацию и переопределить своими значениями по умолчанию. 
			//Метод вызывается в конструкторе объекта.
			base.Initialize();
			// CreationDT is stored in UTC. LocalCreationDT converts it only when it is read.
			CreationDT.Value = System.DateTime.UtcNow;
			// New dialogs start with type 0 unless the caller changes it after construction.
			Type.Value = 0;
		}
		
		/// <summary>
		/// Обработчик вычислений атрибутов
		/// </summary>
		/// <param name="of">Значение атрибута объекта, для которого производится вычисление</param>
		/// <param name="step">Текущий шаг формулы вычисления</param>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			switch (of.Description.Name)
			{
				// The count is taken from the loaded UserMessages child list each time it is
				// calculated. An empty dialog gives 0.
				case aMessagesCount :
					of.Value = UserMessages.Count;
					break;
				case aLocalCreationDT :
					// The conversion uses the server's time zone, not the visitor's. For example,
					// on a UTC+3 server, 09:00 UTC becomes 12:00.
					of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
					break;
				// Attributes not handled here fall through to the base class, so unknown names are
				// still resolved there.
				default :
					base.CalculateAttribute(of, step);
					break;
			}
		}

		#endregion
	}
}
