namespace DORVEZO.Entities
{
	using System;
	using GEst.Expression;
	using GEst.Common;
	using DORVEZO.Entities;
	
	/// <summary>
	/// Единоразовая услуга
	/// </summary>
	[Serializable]
	public class SINGLE_SERVICE : SERVICE
	{
		#region Pre defined internal members
		
		/// <summary>
		/// Услуга
		/// </summary>
		public const string pServiceItem = "ServiceItem";

		#endregion

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const string ObjectDescription = "Единоразовая услуга";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "DORVEZO.SINGLE_SERVICE";

		public SINGLE_SERVICE() : base(_Entity)
		{
		}

		protected SINGLE_SERVICE(string DataName) : 
				base(DataName)
		{
		}

		protected SINGLE_SERVICE(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Serialization support
		/// </summary>
		protected SINGLE_SERVICE(System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue)
		{
			return	new SINGLE_SERVICE(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return	new SINGLE_SERVICE(DataName);
		}

		#region Public members

		/// <summary>
		/// Услуга
		/// </summary>
		public SERVICE_ITEM ServiceItem
		{
			get
			{
				return (SERVICE_ITEM)Fields[pServiceItem].Value;
			}
			set
			{
				Fields[pServiceItem].Value = value;
			}
		}

		#endregion

		#region Pre defined internal StepInfos
		
		/// <summary>
		/// StepInfo для атрибута ServiceItem
		/// </summary>
		public static readonly StepString sipServiceItem = new StepString(pServiceItem);
		
		#endregion

	}

	/// <summary>
	/// История операций со счетом
	/// </summary>
	[Serializable]
	public class TRANSACTION : DORVEZODataObject
	{
		#region Pre defined internal members
		
		/// <summary>
		/// ID операции
		/// </summary>
		public const string aTransactionID = "TransactionID";

		/// <summary>
		/// Сумма
		/// </summary>
		public const string aAmount = "Amount";

		/// <summary>
		/// Лицевой счет
		/// </summary>
		public const string pAccount = "Account";

		#endregion

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const string ObjectDescription = "История операций со счетом";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "DORVEZO.TRANSACTION";

		public TRANSACTION() : base(_Entity)
		{
		}

		protected TRANSACTION(string DataName) : 
				base(DataName)
		{
		}

		protected TRANSACTION(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Serialization support
		/// </summary>
		protected TRANSACTION(System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue)
		{
			return	new TRANSACTION(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return	new TRANSACTION(DataName);
		}

		#region Public members

		/// <summary>
		/// ID операции
		/// </summary>
		public GEst.Common.Fields.GuidField TransactionID
		{
			get
			{
				return (GEst.Common.Fields.GuidField)Fields[aTransactionID];
			}
		}
		/// <summary>
		/// Сумма
		/// </summary>
		public GEst.Common.Fields.DecimalField Amount
		{
			get
			{
				return (GEst.Common.Fields.DecimalField)Fields[aAmount];
			}
		}

		/// <summary>
		/// Лицевой счет
		/// </summary>
		public ACCOUNT Account
		{
			get
			{
				return (ACCOUNT)Fields[pAccount].Value;
			}
			set
			{
				Fields[pAccount].Value = value;
			}
		}

		#endregion

		#region Pre defined internal StepInfos
		
		/// <summary>
		/// StepInfo для атрибута TransactionID
		/// </summary>
		public static readonly StepString siaTransactionID = new StepString(aTransactionID);

		/// <summary>
		/// StepInfo для атрибута Amount
		/// </summary>
		public static readonly StepString siaAmount = new StepString(aAmount);

		/// <summary>
		/// StepInfo для атрибута Account
		/// </summary>
		public static readonly StepString sipAccount = new StepString(pAccount);
		
		#endregion

	}

	/// <summary>
	/// Контакт пользователя
	/// </summary>
	[Serializable]
	public class USER_CONTACT : CONTACTS
	{
		#region Pre defined internal members
		
		/// <summary>
		/// Пользователь
		/// </summary>
		public const string pUsers = "Users";

		#endregion

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const string ObjectDescription = "Контакт пользователя";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "DORVEZO.USER_CONTACT";

		public USER_CONTACT() : base(_Entity)
		{
		}

		protected USER_CONTACT(string DataName) : 
				base(DataName)
		{
		}

		protected USER_CONTACT(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Serialization support
		/// </summary>
		protected USER_CONTACT(System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue)
		{
			return	new USER_CONTACT(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return	new USER_CONTACT(DataName);
		}

		#region Public members

		/// <summary>
		/// Пользователь
		/// </summary>
		public USERS Users
		{
			get
			{
				return (USERS)Fields[pUsers].Value;
			}
			set
			{
				Fields[pUsers].Value = value;
			}
		}

		#endregion

		#region Pre defined internal StepInfos
		
		/// <summary>
		/// StepInfo для атрибута Users
		/// </summary>
		public static readonly StepString sipUsers = new StepString(pUsers);
		
		#endregion

	}

	/// <summary>
	/// Уведомление пользователя
	/// </summary>
	[Serializable]
	public class USER_NOTIFICATION : DORVEZODataObject
	{
		#region Pre defined internal members
		
		/// <summary>
		/// UserNotificationID
		/// </summary>
		public const string aUserNotificationID = "UserNotificationID";

		/// <summary>
		/// Дата/время создания
		/// </summary>
		public const string aCreationDateTime = "CreationDateTime";

		/// <summary>
		/// Текст уведомления
		/// </summary>
		public const string aNotificationText = "NotificationText";

		/// <summary>
		/// Уведомление прочитано пользователем
		/// </summary>
		public const string aIsNotificationRead = "IsNotificationRead";

		/// <summary>
		/// Показано пользователю результатом запроса
		/// </summary>
		public const string aIsShowedToUser = "IsShowedToUser";

		/// <summary>
		/// Зарегистрированный пользователь
		/// </summary>
		public const string pLoginInfo = "LoginInfo";

		#endregion

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const string ObjectDescription = "Уведомление пользователя";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "DORVEZO.USER_NOTIFICATION";

		public USER_NOTIFICATION() : base(_Entity)
		{
		}

		protected USER_NOTIFICATION(string DataName) : 
				base(DataName)
		{
		}

		protected USER_NOTIFICATION(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Serialization support
		/// </summary>
		protected USER_NOTIFICATION(System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue)
		{
			return	new USER_NOTIFICATION(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return	new USER_NOTIFICATION(DataName);
		}

		#region Public members

		/// <summary>
		/// UserNotificationID
		/// </summary>
		public GEst.Common.Fields.GuidField UserNotificationID
		{
			get
			{
				return (GEst.Common.Fields.GuidField)Fields[aUserNotificationID];
			}
		}
		/// <summary>
		/// Дата/время создания
		/// </summary>
		public GEst.Common.Fields.DateTimeField CreationDateTime
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)Fields[aCreationDateTime];
			}
		}
		/// <summary>
		/// Текст уведомления
		/// </summary>
		public GEst.Common.Fields.StringField NotificationText
		{
			get
			{
				return (GEst.Common.Fields.StringField)Fields[aNotificationText];
			}
		}
		/// <summary>
		/// Уведомление прочитано пользователем
		/// </summary>
		public GEst.Common.Fields.BoolField IsNotificationRead
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aIsNotificationRead];
			}
		}
		/// <summary>
		/// Показано пользователю результатом запроса
		/// </summary>
		public GEst.Common.Fields.BoolField IsShowedToUser
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aIsShowedToUser];
			}
		}

		/// <summary>
		/// Зарегистрированный пользователь
		/// </summary>
		public LOGIN_INFO LoginInfo
		{
			get
			{
				return (LOGIN_INFO)Fields[pLoginInfo].Value;
			}
			set
			{
				Fields[pLoginInfo].Value = value;
			}
		}

		#endregion

		#region Pre defined internal StepInfos
		
		/// <summary>
		/// StepInfo для атрибута UserNotificationID
		/// </summary>
		public static readonly StepString siaUserNotificationID = new StepString(aUserNotificationID);

		/// <summary>
		/// StepInfo для атрибута CreationDateTime
		/// </summary>
		public static readonly StepString siaCreationDateTime = new StepString(aCreationDateTime);

		/// <summary>
		/// StepInfo для атрибута NotificationText
		/// </summary>
		public static readonly StepString siaNotificationText = new StepString(aNotificationText);

		/// <summary>
		/// StepInfo для атрибута IsNotificationRead
		/// </summary>
		public static readonly StepString siaIsNotificationRead = new StepString(aIsNotificationRead);

		/// <summary>
		/// StepInfo для атрибута IsShowedToUser
		/// </summary>
		public static readonly StepString siaIsShowedToUser = new StepString(aIsShowedToUser);

		/// <summary>
		/// StepInfo для атрибута LoginInfo
		/// </summary>
		public static readonly StepString sipLoginInfo = new StepString(pLoginInfo);
		
		#endregion

	}

	/// <summary>
	/// График отпусков, нерабочих дней
	/// </summary>
	[Serializable]
	public class WORK_HOLIDAY : DORVEZODataObject
	{
		#region Pre defined internal members
		
		/// <summary>
		/// ID отпуска
		/// </summary>
		public const string aWorkHolidayID = "WorkHolidayID";

		/// <summary>
		/// Дата начала (с)
		/// </summary>
		public const string aBeginDate = "BeginDate";

		/// <summary>
		/// Дата окончания (по)
		/// </summary>
		public const string aEndDate = "EndDate";

		/// <summary>
		/// Учреждение, к которому прикреплен документ
		/// </summary>
		public const string pRemoteLpu = "RemoteLpu";

		/// <summary>
		/// Перенесенные дни
		/// </summary>
		public const string cWorkHolidayTransfers = "WorkHolidayTransfers";

		#endregion

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const string ObjectDescription = "График отпусков, нерабочих дней";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "DORVEZO.WORK_HOLIDAY";

		public WORK_HOLIDAY() : base(_Entity)
		{
		}

		protected WORK_HOLIDAY(string DataName) : 
				base(DataName)
		{
		}

		protected WORK_HOLIDAY(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Serialization support
		/// </summary>
		protected WORK_HOLIDAY(System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue)
		{
			return	new WORK_HOLIDAY(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return	new WORK_HOLIDAY(DataName);
		}

		#region Public members

		/// <summary>
		/// ID отпуска
		/// </summary>
		public GEst.Common.Fields.GuidField WorkHolidayID
		{
			get
			{
				return (GEst.Common.Fields.GuidField)Fields[aWorkHolidayID];
			}
		}
		/// <summary>
		/// Дата начала (с)
		/// </summary>
		public GEst.Common.Fields.DateTimeField BeginDate
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)Fields[aBeginDate];
			}
		}
		/// <summary>
		/// Дата окончания (по)
		/// </summary>
		public GEst.Common.Fields.DateTimeField EndDate
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)Fields[aEndDate];
			}
		}

		/// <summary>
		/// Учреждение, к которому прикреплен документ
		/// </summary>
		public REMOTE_LPU RemoteLpu
		{
			get
			{
				return (REMOTE_LPU)Fields[pRemoteLpu].Value;
			}
			set
			{
				Fields[pRemoteLpu].Value = value;
			}
		}

		/// <summary>
		/// Перенесенные дни
		/// </summary>
		public GEst.Common.Collections.ChildList WorkHolidayTransfers
		{
			get
			{
				return (GEst.Common.Collections.ChildList)Fields[cWorkHolidayTransfers];
			}
		}

		#endregion

		#region Pre defined internal StepInfos
		
		/// <summary>
		/// StepInfo для атрибута WorkHolidayID
		/// </summary>
		public static readonly StepString siaWorkHolidayID = new StepString(aWorkHolidayID);

		/// <summary>
		/// StepInfo для атрибута BeginDate
		/// </summary>
		public static readonly StepString siaBeginDate = new StepString(aBeginDate);

		/// <summary>
		/// StepInfo для атрибута EndDate
		/// </summary>
		public static readonly StepString siaEndDate = new StepString(aEndDate);

		/// <summary>
		/// StepInfo для атрибута RemoteLpu
		/// </summary>
		public static readonly StepString sipRemoteLpu = new StepString(pRemoteLpu);

		/// <summary>
		/// StepInfo для атрибута WorkHolidayTransfers
		/// </summary>
		public static readonly StepString sicWorkHolidayTransfers = new StepString(cWorkHolidayTransfers);
		
		#endregion

	}

	/// <summary>
	/// Перенесенный день (рабочий)
	/// </summary>
	[Serializable]
	public class WORK_HOLIDAY_TRANSFER : DORVEZODataObject
	{
		#region Pre defined internal members
		
		/// <summary>
		/// ID переноса
		/// </summary>
		public const string aWorkHolidayTransferID = "WorkHolidayTransferID";

		/// <summary>
		/// Дата переноса
		/// </summary>
		public const string aTransferDate = "TransferDate";

		/// <summary>
		/// Дата выходного
		/// </summary>
		public const string aHolidayDate = "HolidayDate";

		/// <summary>
		/// График отпусков, нерабочих дней
		/// </summary>
		public const string pWorkHoliday = "WorkHoliday";

		#endregion

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const string ObjectDescription = "Перенесенный день (рабочий)";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "DORVEZO.WORK_HOLIDAY_TRANSFER";

		public WORK_HOLIDAY_TRANSFER() : base(_Entity)
		{
		}

		protected WORK_HOLIDAY_TRANSFER(string DataName) : 
				base(DataName)
		{
		}

		protected WORK_HOLIDAY_TRANSFER(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Serialization support
		/// </summary>
		protected WORK_HOLIDAY_TRANSFER(System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue)
		{
			return	new WORK_HOLIDAY_TRANSFER(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return	new WORK_HOLIDAY_TRANSFER(DataName);
		}

		#region Public members

		/// <summary>
		/// ID переноса
		/// </summary>
		public GEst.Common.Fields.GuidField WorkHolidayTransferID
		{
			get
			{
				return (GEst.Common.Fields.GuidField)Fields[aWorkHolidayTransferID];
			}
		}
		/// <summary>
		/// Дата переноса
		/// </summary>
		public GEst.Common.Fields.DateTimeField TransferDate
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)Fields[aTransferDate];
			}
		}
		/// <summary>
		/// Дата выходного
		/// </summary>
		public GEst.Common.Fields.DateTimeField HolidayDate
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)Fields[aHolidayDate];
			}
		}

		/// <summary>
		/// График отпусков, нерабочих дней
		/// </summary>
		public WORK_HOLIDAY WorkHoliday
		{
			get
			{
				return (WORK_HOLIDAY)Fields[pWorkHoliday].Value;
			}
			set
			{
				Fields[pWorkHoliday].Value = value;
			}
		}

		#endregion

		#region Pre defined internal StepInfos
		
		/// <summary>
		/// StepInfo для атрибута WorkHolidayTransferID
		/// </summary>
		public static readonly StepString siaWorkHolidayTransferID = new StepString(aWorkHolidayTransferID);

		/// <summary>
		/// StepInfo для атрибута TransferDate
		/// </summary>
		public static readonly StepString siaTransferDate = new StepString(aTransferDate);

		/// <summary>
		/// StepInfo для атрибута HolidayDate
		/// </summary>
		public static readonly StepString siaHolidayDate = new StepString(aHolidayDate);

		/// <summary>
		/// StepInfo для атрибута WorkHoliday
		/// </summary>
		public static readonly StepString sipWorkHoliday = new StepString(pWorkHoliday);
		
		#endregion

	}

	/// <summary>
	/// Анкетирование по  диспасеризации
	/// </summary>
	[Serializable]
	public class CLINICAL_EXAMINATION_BASE : DORVEZODataObject
	{
		#region Pre defined internal members
		
		/// <summary>
		/// Идентификатор
		/// </summary>
		public const string aClinicalExaminationBaseId = "ClinicalExaminationBaseId";

		/// <summary>
		/// Дата создания
		/// </summary>
		public const string aDateCreation = "DateCreation";

		/// <summary>
		/// Карта
		/// </summary>
		public const string pCardFile = "CardFile";

		#endregion

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const string ObjectDescription = "Анкетирование по  диспасеризации";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "DORVEZO.CLINICAL_EXAMINATION_BASE";

		public CLINICAL_EXAMINATION_BASE() : base(_Entity)
		{
		}

		protected CLINICAL_EXAMINATION_BASE(string DataName) : 
				base(DataName)
		{
		}

		protected CLINICAL_EXAMINATION_BASE(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Serialization support
		/// </summary>
		protected CLINICAL_EXAMINATION_BASE(System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue)
		{
			return	new CLINICAL_EXAMINATION_BASE(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return	new CLINICAL_EXAMINATION_BASE(DataName);
		}

		#region Public members

		/// <summary>
		/// Идентификатор
		/// </summary>
		public GEst.Common.Fields.GuidField ClinicalExaminationBaseId
		{
			get
			{
				return (GEst.Common.Fields.GuidField)Fields[aClinicalExaminationBaseId];
			}
		}
		/// <summary>
		/// Дата создания
		/// </summary>
		public GEst.Common.Fields.DateTimeField DateCreation
		{
			get
			{
				return (GEst.Common.Fields.DateTimeField)Fields[aDateCreation];
			}
		}

		/// <summary>
		/// Карта
		/// </summary>
		public CARD_FILE CardFile
		{
			get
			{
				return (CARD_FILE)Fields[pCardFile].Value;
			}
			set
			{
				Fields[pCardFile].Value = value;
			}
		}

		#endregion

		#region Pre defined internal StepInfos
		
		/// <summary>
		/// StepInfo для атрибута ClinicalExaminationBaseId
		/// </summary>
		public static readonly StepString siaClinicalExaminationBaseId = new StepString(aClinicalExaminationBaseId);

		/// <summary>
		/// StepInfo для атрибута DateCreation
		/// </summary>
		public static readonly StepString siaDateCreation = new StepString(aDateCreation);

		/// <summary>
		/// StepInfo для атрибута CardFile
		/// </summary>
		public static readonly StepString sipCardFile = new StepString(pCardFile);
		
		#endregion

		#region Methods

		/// <summary>
		/// Метод "Инициализация полей"
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			DateCreation.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local).Date;
		}

		#endregion

	}

	/// <summary>
	/// Анкетирование по диспасеризации старше 75 лет
	/// </summary>
	[Serializable]
	public class CLINICAL_EXAMINATION_OVER75 : CLINICAL_EXAMINATION_BASE
	{
		#region Pre defined internal members
		
		/// <summary>
		/// Q2
		/// </summary>
		public const string aQuestion2 = "Question2";

		/// <summary>
		/// Q3
		/// </summary>
		public const string aQuestion3 = "Question3";

		/// <summary>
		/// Q4
		/// </summary>
		public const string aQuestion4 = "Question4";

		/// <summary>
		/// Q5
		/// </summary>
		public const string aQuestion5 = "Question5";

		/// <summary>
		/// Q6
		/// </summary>
		public const string aQuestion6 = "Question6";

		/// <summary>
		/// Q7
		/// </summary>
		public const string aQuestion7 = "Question7";

		/// <summary>
		/// Q8
		/// </summary>
		public const string aQuestion8 = "Question8";

		/// <summary>
		/// Q9
		/// </summary>
		public const string aQuestion9 = "Question9";

		/// <summary>
		/// Q10
		/// </summary>
		public const string aQuestion10 = "Question10";

		/// <summary>
		/// Q11
		/// </summary>
		public const string aQuestion11 = "Question11";

		/// <summary>
		/// Q12
		/// </summary>
		public const string aQuestion12 = "Question12";

		/// <summary>
		/// Q12.1
		/// </summary>
		public const string aQuestion12_1 = "Question12_1";

		/// <summary>
		/// Q12.2
		/// </summary>
		public const string aQuestion12_2 = "Question12_2";

		/// <summary>
		/// Q13
		/// </summary>
		public const string aQuestion13 = "Question13";

		/// <summary>
		/// Q14
		/// </summary>
		public const string aQuestion14 = "Question14";

		/// <summary>
		/// Q15
		/// </summary>
		public const string aQuestion15 = "Question15";

		/// <summary>
		/// Q16
		/// </summary>
		public const string aQuestion16 = "Question16";

		/// <summary>
		/// Q17
		/// </summary>
		public const string aQuestion17 = "Question17";

		/// <summary>
		/// Q18
		/// </summary>
		public const string aQuestion18 = "Question18";

		/// <summary>
		/// Q19
		/// </summary>
		public const string aQuestion19 = "Question19";

		/// <summary>
		/// Q20
		/// </summary>
		public const string aQuestion20 = "Question20";

		/// <summary>
		/// Q21
		/// </summary>
		public const string aQuestion21 = "Question21";

		/// <summary>
		/// Q22
		/// </summary>
		public const string aQuestion22 = "Question22";

		/// <summary>
		/// Q23
		/// </summary>
		public const string aQuestion23 = "Question23";

		/// <summary>
		/// Q1
		/// </summary>
		public const string chQuestion1 = "Question1";

		#endregion

		/// <summary>
		/// Описание объекта
		/// </summary>
		public new const string ObjectDescription = "Анкетирование по диспасеризации старше 75 лет";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "DORVEZO.CLINICAL_EXAMINATION_OVER75";

		/// <summary>
		/// Перечисление Q1
		/// </summary>
		public static class _Question1
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _4 = 4;
			public const int _8 = 8;
			public const int _16 = 16;
			public const int _32 = 32;
			public const int _64 = 64;
			public const int _128 = 128;
		}

		public CLINICAL_EXAMINATION_OVER75() : base(_Entity)
		{
		}

		protected CLINICAL_EXAMINATION_OVER75(string DataName) : 
				base(DataName)
		{
		}

		protected CLINICAL_EXAMINATION_OVER75(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Serialization support
		/// </summary>
		protected CLINICAL_EXAMINATION_OVER75(System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, 
				Apartment apartment, object pkValue)
		{
			return	new CLINICAL_EXAMINATION_OVER75(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return	new CLINICAL_EXAMINATION_OVER75(DataName);
		}

		#region Public members

		/// <summary>
		/// Q2
		/// </summary>
		public GEst.Common.Fields.BoolField Question2
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion2];
			}
		}
		/// <summary>
		/// Q3
		/// </summary>
		public GEst.Common.Fields.BoolField Question3
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion3];
			}
		}
		/// <summary>
		/// Q4
		/// </summary>
		public GEst.Common.Fields.BoolField Question4
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion4];
			}
		}
		/// <summary>
		/// Q5
		/// </summary>
		public GEst.Common.Fields.BoolField Question5
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion5];
			}
		}
		/// <summary>
		/// Q6
		/// </summary>
		public GEst.Common.Fields.BoolField Question6
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion6];
			}
		}
		/// <summary>
		/// Q7
		/// </summary>
		public GEst.Common.Fields.BoolField Question7
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion7];
			}
		}
		/// <summary>
		/// Q8
		/// </summary>
		public GEst.Common.Fields.BoolField Question8
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion8];
			}
		}
		/// <summary>
		/// Q9
		/// </summary>
		public GEst.Common.Fields.BoolField Question9
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion9];
			}
		}
		/// <summary>
		/// Q10
		/// </summary>
		public GEst.Common.Fields.BoolField Question10
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion10];
			}
		}
		/// <summary>
		/// Q11
		/// </summary>
		public GEst.Common.Fields.BoolField Question11
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion11];
			}
		}
		/// <summary>
		/// Q12
		/// </summary>
		public GEst.Common.Fields.BoolField Question12
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion12];
			}
		}
		/// <summary>
		/// Q12.1
		/// </summary>
		public GEst.Common.Fields.BoolField Question12_1
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion12_1];
			}
		}
		/// <summary>
		/// Q12.2
		/// </summary>
		public GEst.Common.Fields.BoolField Question12_2
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion12_2];
			}
		}
		/// <summary>
		/// Q13
		/// </summary>
		public GEst.Common.Fields.BoolField Question13
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion13];
			}
		}
		/// <summary>
		/// Q14
		/// </summary>
		public GEst.Common.Fields.BoolField Question14
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion14];
			}
		}
		/// <summary>
		/// Q15
		/// </summary>
		public GEst.Common.Fields.BoolField Question15
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion15];
			}
		}
		/// <summary>
		/// Q16
		/// </summary>
		public GEst.Common.Fields.BoolField Question16
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion16];
			}
		}
		/// <summary>
		/// Q17
		/// </summary>
		public GEst.Common.Fields.BoolField Question17
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion17];
			}
		}
		/// <summary>
		/// Q18
		/// </summary>
		public GEst.Common.Fields.BoolField Question18
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion18];
			}
		}
		/// <summary>
		/// Q19
		/// </summary>
		public GEst.Common.Fields.BoolField Question19
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion19];
			}
		}
		/// <summary>
		/// Q20
		/// </summary>
		public GEst.Common.Fields.BoolField Question20
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion20];
			}
		}
		/// <summary>
		/// Q21
		/// </summary>
		public GEst.Common.Fields.BoolField Question21
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion21];
			}
		}
		/// <summary>
		/// Q22
		/// </summary>
		public GEst.Common.Fields.BoolField Question22
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion22];
			}
		}
		/// <summary>
		/// Q23
		/// </summary>
		public GEst.Common.Fields.BoolField Question23
		{
			get
			{
				return (GEst.Common.Fields.BoolField)Fields[aQuestion23];
			}
		}
		/// <summary>
		/// Q1
		/// </summary>
		public GEst.Common.Fields.ChoiceField Question1
		{
			get
			{
				return (GEst.Common.Fields.ChoiceField)Fields[chQuestion1];
			}
		}

		#endregion

		#region Pre defined internal StepInfos
		
		/// <summary>
		/// StepInfo для атрибута Question2
		/// </summary>
		public static readonly StepString siaQuestion2 = new StepString(aQuestion2);

		/// <summary>
		/// StepInfo для атрибута Question3
		/// </summary>
		public static readonly StepString siaQuestion3 = new StepString(aQuestion3);

		/// <summary>
		/// StepInfo для атрибута Question4
		/// </summary>
		public static readonly StepString siaQuestion4 = new StepString(aQuestion4);

		/// <summary>
		/// StepInfo для атрибута Question5
		/// </summary>
		public static readonly StepString siaQuestion5 = new StepString(aQuestion5);

		/// <summary>
		/// StepInfo для атрибута Question6
		/// </summary>
		public static readonly StepString siaQuestion6 = new StepString(aQuestion6);

		/// <summary>
		/// StepInfo для атрибута Question7
		/// </summary>
		public static readonly StepString siaQuestion7 = new StepString(aQuestion7);

		/// <summary>
		/// StepInfo для атрибута Question8
		/// </summary>
		public static readonly StepString siaQuestion8 = new StepString(aQuestion8);

		/// <summary>
		/// StepInfo для атрибута Question9
		/// </summary>
		public static readonly StepString siaQuestion9 = new StepString(aQuestion9);

		/// <summary>
		/// StepInfo для атрибута Question10
		/// </summary>
		public static readonly StepString siaQuestion10 = new StepString(aQuestion10);

		/// <summary>
		/// StepInfo для атрибута Question11
		/// </summary>
		public static readonly StepString siaQuestion11 = new StepString(aQuestion11);

		/// <summary>
		/// StepInfo для атрибута Question12
		/// </summary>
		public static readonly StepString siaQuestion12 = new StepString(aQuestion12);

		/// <summary>
		/// StepInfo для атрибута Question12_1
		/// </summary>
		public static readonly StepString siaQuestion12_1 = new StepString(aQuestion12_1);

		/// <summary>
		/// StepInfo для атрибута Question12_2
		/// </summary>
		public static readonly StepString siaQuestion12_2 = new StepString(aQuestion12_2);

		/// <summary>
		/// StepInfo для атрибута Question13
		/// </summary>
		public static readonly StepString siaQuestion13 = new StepString(aQuestion13);

		/// <summary>
		/// StepInfo для атрибута Question14
		/// </summary>
		public static readonly StepString siaQuestion14 = new StepString(aQuestion14);

		/// <summary>
		/// StepInfo для атрибута Question15
		/// </summary>
		public static readonly StepString siaQuestion15 = new StepString(aQuestion15);

		/// <summary>
		/// StepInfo для атрибута Question16
		/// </summary>
		public static readonly StepString siaQuestion16 = new StepString(aQuestion16);

		/// <summary>
		/// StepInfo для атрибута Question17
		/// </summary>
		public static readonly StepString siaQuestion17 = new StepString(aQuestion17);

		/// <summary>
		/// StepInfo для атрибута Question18
		/// </summary>
		public static readonly StepString siaQuestion18 = new StepString(aQuestion18);

		/// <summary>
		/// StepInfo для атрибута Question19
		/// </summary>
		public static readonly StepString siaQuestion19 = new StepString(aQuestion19);

		/// <summary>
		/// StepInfo для атрибута Question20
		/// </summary>
		public static readonly StepString siaQuestion20 = new StepString(aQuestion20);

		/// <summary>
		/// StepInfo для атрибута Question21
		/// </summary>
		public static readonly StepString siaQuestion21 = new StepString(aQuestion21);

		/// <summary>
		/// StepInfo для атрибута Question22
		/// </summary>
		public static readonly StepString siaQuestion22 = new StepString(aQuestion22);

		/// <summary>
		/// StepInfo для атрибута Question23
		/// </summary>
		public static readonly StepString siaQuestion23 = new StepString(aQuestion23);

		/// <summary>
		/// StepInfo для атрибута Question1
		/// </summary>
		public static readonly StepString sichQuestion1 = new StepString(chQuestion1);
		
		#endregion

	}
}
