using System;
using DORVEZO;
using GEst;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Удаленное ЛПУ.
	/// </summary>
	[System.Serializable()]
	public class REMOTE_LPU: DORVEZODataObject
	{
		#region Имена полей.
		public const string aRemoteLpuID = "RemoteLpuID";
		public const string aIsActive = "IsActive";
		public const string aRegistryPhone = "RegistryPhone";
		public const string aName = "Name";
		public const string aAddressString = "AddressString";
		public const string aCode = "Code";
		public const string aLpuCode = "LpuCode";
		public const string aAboutHtml = "AboutHtml";
		public const string aSettlementAccountHtml = "SettlementAccountHtml";
		public const string aPictureD16 = "PictureD16";
		public const string aOrderNum = "OrderNum";
		public const string aShortName = "ShortName";
		public const string aMOCode = "MOCode";
		public const string aOMSFlag = "OMSFlag";
		public const string aDMSFlag = "DMSFlag";
		public const string aMoneyFlag = "MoneyFlag";
		public const string aContactsHtml = "ContactsHtml";
		public const string aINNCode = "INNCode";
		public const string aKppCode = "KppCode";
		public const string aOGRNCode = "OGRNCode";
		public const string aRemoteLpuHash = "RemoteLpuHash";
		public const string aSyncProcessAutoRun = "SyncProcessAutoRun";
		public const string aDeFactoAndLegalAddressEqual = "DeFactoAndLegalAddressEqual";
		public const string aWithoutBranches = "WithoutBranches";
		public const string aRating = "Rating";
		public const string aRatingCountVotes = "RatingCountVotes";
		public const string aIsEnableRepeatEntry = "IsEnableRepeatEntry";
		public const string aRestrictRecord = "RestrictRecord";
		public const string aIsInformingCitizens = "IsInformingCitizens";
		public const string aContractTemplateID = "ContractTemplateID";
		public const string aWidgetCode = "WidgetCode";
		public const string chLpuType = "LpuType";
		public const string chCategory = "Category";
		public const string chAccessFlag = "AccessFlag";
		public const string chOptions = "Options";
		public const string pPoliticalDistrict = "PoliticalDistrict";
		public const string pRemoteServers = "RemoteServers";
		public const string pSiteArea = "SiteArea";
		public const string pLegalAddress = "LegalAddress";
		public const string pDeFactoAddress = "DeFactoAddress";
		public const string pHeadDoctor = "HeadDoctor";
		public const string pGeneralAccountan = "GeneralAccountan";
		public const string pDirector = "Director";
		public const string lRemoteLpuPicture = "RemoteLpuPicture";
		public const string lRemoteLpuPicturePreview = "RemoteLpuPicturePreview";
		public const string lEstimate = "Estimate";
		public const string cRemoteBranchs = "RemoteBranchs";
		public const string cRemoteLpuEmails = "RemoteLpuEmails";
		public const string cLpuContacts = "LpuContacts";
		public const string cRemoteLpuCertificates = "RemoteLpuCertificates";
		public const string cNews = "News";
		public const string cQuestions = "Questions";
		public const string cRemoteLpuDocuments = "RemoteLpuDocuments";
		public const string cComplaints = "Complaints";
		public const string cReviews = "Reviews";
		public const string cCommentators = "Commentators";
		public const string cCardFileRemoteLpus = "CardFileRemoteLpus";
		public const string cWorkHolidays = "WorkHolidays";
		public const string cVacancy = "Vacancy";
		public const string cInformingCitizensSettingss = "InformingCitizensSettingss";
		#endregion

		public const string ObjectDescription = "Удаленное ЛПУ";

		public const string _Entity = "DORVEZO.REMOTE_LPU";

		#region Конструктор объекта, метод получения объекта.
		/// <summary>
		/// Конструктор объекта.
		/// </summary>
		public REMOTE_LPU(): base("DORVEZO.REMOTE_LPU")
		{
		}

		protected REMOTE_LPU(string DataName): base(DataName)
		{
		}

		protected REMOTE_LPU(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		protected REMOTE_LPU(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REMOTE_LPU(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new REMOTE_LPU(DataName); 
		}
		#endregion

		#region Названия ключевых колонок
		public static readonly StepString siaRemoteLpuID = new StepString("RemoteLpuID");
		public static readonly StepString siaIsActive = new StepString("IsActive");
		public static readonly StepString siaRegistryPhone = new StepString("RegistryPhone");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaAddressString = new StepString("AddressString");
		public static readonly StepString siaCode = new StepString("Code");
		public static readonly StepString siaLpuCode = new StepString("LpuCode");
		public static readonly StepString siaAboutHtml = new StepString("AboutHtml");
		public static readonly StepString siaSettlementAccountHtml = new StepString("SettlementAccountHtml");
		public static readonly StepString siaPictureD16 = new StepString("PictureD16");
		public static readonly StepString siaOrderNum = new StepString("OrderNum");
		public static readonly StepString siaShortName = new StepString("ShortName");
		public static readonly StepString siaMOCode = new StepString("MOCode");
		public static readonly StepString siaOMSFlag = new StepString("OMSFlag");
		public static readonly StepString siaDMSFlag = new StepString("DMSFlag");
		public static readonly StepString siaMoneyFlag = new StepString("MoneyFlag");
		public static readonly StepString siaContactsHtml = new StepString("ContactsHtml");
		public static readonly StepString siaINNCode = new StepString("INNCode");
		public static readonly StepString siaKppCode = new StepString("KppCode");
		public static readonly StepString siaOGRNCode = new StepString("OGRNCode");
		public static readonly StepString siaRemoteLpuHash = new StepString("RemoteLpuHash");
		public static readonly StepString siaSyncProcessAutoRun = new StepString("SyncProcessAutoRun");
		public static readonly StepString siaDeFactoAndLegalAddressEqual = new StepString("DeFactoAndLegalAddressEqual");
		public static readonly StepString siaWithoutBranches = new StepString("WithoutBranches");
		public static readonly StepString siaRating = new StepString("Rating");
		public static readonly StepString siaRatingCountVotes = new StepString("RatingCountVotes");
		public static readonly StepString siaIsEnableRepeatEntry = new StepString("IsEnableRepeatEntry");
		public static readonly StepString siaRestrictRecord = new StepString("RestrictRecord");
		public static readonly StepString siaIsInformingCitizens = new StepString("IsInformingCitizens");
		public static readonly StepString siaContractTemplateID = new StepString("ContractTemplateID");
		public static readonly StepString siaWidgetCode = new StepString("WidgetCode");
		public static readonly StepString sichLpuType = new StepString("LpuType");
		public static readonly StepString sichCategory = new StepString("Category");
		public static readonly StepString sichAccessFlag = new StepString("AccessFlag");
		public static readonly StepString sichOptions = new StepString("Options");
		public static readonly StepString sipPoliticalDistrict = new StepString("PoliticalDistrict");
		public static readonly StepString sipRemoteServers = new StepString("RemoteServers");
		public static readonly StepString sipSiteArea = new StepString("SiteArea");
		public static readonly StepString sipLegalAddress = new StepString("LegalAddress");
		public static readonly StepString sipDeFactoAddress = new StepString("DeFactoAddress");
		public static readonly StepString sipHeadDoctor = new StepString("HeadDoctor");
		public static readonly StepString sipGeneralAccountan = new StepString("GeneralAccountan");
		public static readonly StepString sipDirector = new StepString("Director");
		public static readonly StepString silRemoteLpuPicture = new StepString("RemoteLpuPicture");
		public static readonly StepString silRemoteLpuPicturePreview = new StepString("RemoteLpuPicturePreview");
		public static readonly StepString silEstimate = new StepString("Estimate");
		public static readonly StepString sicRemoteBranchs = new StepString("RemoteBranchs");
		public static readonly StepString sicRemoteLpuEmails = new StepString("RemoteLpuEmails");
		public static readonly StepString sicLpuContacts = new StepString("LpuContacts");
		public static readonly StepString sicRemoteLpuCertificates = new StepString("RemoteLpuCertificates");
		public static readonly StepString sicNews = new StepString("News");
		public static readonly StepString sicQuestions = new StepString("Questions");
		public static readonly StepString sicRemoteLpuDocuments = new StepString("RemoteLpuDocuments");
		public static readonly StepString sicComplaints = new StepString("Complaints");
		public static readonly StepString sicReviews = new StepString("Reviews");
		public static readonly StepString sicCommentators = new StepString("Commentators");
		public static readonly StepString sicCardFileRemoteLpus = new StepString("CardFileRemoteLpus");
		public static readonly StepString sicWorkHolidays = new StepString("WorkHolidays");
		public static readonly StepString sicVacancy = new StepString("Vacancy");
		public static readonly StepString sicInformingCitizensSettingss = new StepString("InformingCitizensSettingss");
		#endregion

		#region Описания кодовых значений
		public static class _AccessFlag
		{
			public const int _2 = 2;	// В регистратуре записываются на все прикрепленные участки
			public const int _4 = 4;	// На дом записывают на все прикрепленные участки
			public const int _8 = 8;	// В регистратуре записывают только по участкам в зоне обслуживания пациента
			public const int _16 = 16;	// На дом записывают только по участкам в зоне обслуживания пациента
			public const int _32 = 32;	// Взаимодействие с БД ИМПЛАН XXI в части участков, рекомендуемых для записи
			public const int _64 = 64;	// Может записывать в любое ЛПУ свой участок
			public const int _128 = 128;	// Может записывать в любое ЛПУ на дом
			public const int _256 = 256;	// Взаимодействие с БД ИМПЛАН XXI в части графика приема
		}
		public static class _Category
		{
			public const int _1 = 1;	// Лечебно-профилактические учреждения, 1 уровень
			public const int _2 = 2;	// Лечебно-профилактические учреждения, 2 уровень
			public const int _3 = 3;	// Лечебно-профилактические учреждения, 3 уровень
			public const int _4 = 4;	// Специализированные учреждения
			public const int _5 = 5;	// Фармацевтические учреждения
		}
		public static class _LpuType
		{
			public const int _1 = 1;	// Государственное учреждение
			public const int _2 = 2;	// Муниципальное учреждение
			public const int _3 = 3;	// Частное учреждение
			public const int _4 = 4;	// Другое
		}
		public static class _Options
		{
			public const int _2 = 2;	// Доступ к версии для пациентов
			public const int _4 = 4;	// Виртуальная регистратура
			public const int _8 = 8;	// Телемедицинские консультации
			public const int _16 = 16;	// Скрыть ПП на главной странице
			public const int _32 = 32;	// Блокировка сообщений от пользователя, не вошедшего по ЕСИА
		}
		#endregion



		#region Установка начальных значений
		protected override void Initialize()
		{
			base.Initialize();
			OrderNum.Value = 0;
			IsActive.Value = true;
			LpuType.Value = 1;
			Category.Value = 1;
			AccessFlag.Value = 0;
			OMSFlag.Value = false;
			DMSFlag.Value = false;
			MoneyFlag.Value = false;
			WithoutBranches.Value = false;
			SyncProcessAutoRun.Value = false;
			IsEnableRepeatEntry.Value = true;
			RatingCountVotes.Value = 0;
			Rating.Value = 0;
			DeFactoAndLegalAddressEqual.Value = false;
			Options.Value = 0;
			DeFactoAddress = (ADDRESS)Apartment.GetInstance("DORVEZO.ADDRESS", true);
			LegalAddress = (ADDRESS)Apartment.GetInstance("DORVEZO.ADDRESS", true);
			IsInformingCitizens.Value = false;
		}
		#endregion

#if !CodeBase
		#region Свойства объекта
		/// <summary>
		/// Первичный ключ.
		/// </summary>
		public GuidField RemoteLpuID
		{
			get
			{
				return (GuidField)Fields[aRemoteLpuID];
			}
		}

		/// <summary>
		/// Действующий.
		/// </summary>
		public BoolField IsActive
		{
			get
			{
				return (BoolField)Fields[aIsActive];
			}
		}

		/// <summary>
		/// Телефоны регистратуры для записи.
		/// </summary>
		public StringField RegistryPhone
		{
			get
			{
				return (StringField)Fields[aRegistryPhone];
			}
		}

		/// <summary>
		/// Полное наименование удаленного ЛПУ.
		/// </summary>
		public StringField Name
		{
			get
			{
				return (StringField)Fields[aName];
			}
		}

		/// <summary>
		/// Адрес местонахождения.
		/// </summary>
		public StringField AddressString
		{
			get
			{
				return (StringField)Fields[aAddressString];
			}
		}

		/// <summary>
		/// Код.
		/// </summary>
		public StringField Code
		{
			get
			{
				return (StringField)Fields[aCode];
			}
		}

		/// <summary>
		/// Код ЛПУ на удаленном сервере.
		/// </summary>
		public StringField LpuCode
		{
			get
			{
				return (StringField)Fields[aLpuCode];
			}
		}

		/// <summary>
		/// Информация об удаленном ЛПУ (формат HTML).
		/// </summary>
		public StringField AboutHtml
		{
			get
			{
				return (StringField)Fields[aAboutHtml];
			}
		}

		/// <summary>
		/// Расчетный счет и прочая информация для заключения договоров в удаленном ЛПУ (формат HTML).
		/// </summary>
		public StringField SettlementAccountHtml
		{
			get
			{
				return (StringField)Fields[aSettlementAccountHtml];
			}
		}

		/// <summary>
		/// Изображение.
		/// </summary>
		public StringField PictureD16
		{
			get
			{
				return (StringField)Fields[aPictureD16];
			}
		}

		/// <summary>
		/// Порядковый номер.
		/// </summary>
		public IntField OrderNum
		{
			get
			{
				return (IntField)Fields[aOrderNum];
			}
		}

		/// <summary>
		/// Краткое наименование.
		/// </summary>
		public StringField ShortName
		{
			get
			{
				return (StringField)Fields[aShortName];
			}
		}

		/// <summary>
		/// TFOMS и CMIS.
		/// </summary>
		public StringField MOCode
		{
			get
			{
				return (StringField)Fields[aMOCode];
			}
		}

		/// <summary>
		/// ОМС.
		/// </summary>
		public BoolField OMSFlag
		{
			get
			{
				return (BoolField)Fields[aOMSFlag];
			}
		}

		/// <summary>
		/// ДМС.
		/// </summary>
		public BoolField DMSFlag
		{
			get
			{
				return (BoolField)Fields[aDMSFlag];
			}
		}

		/// <summary>
		/// Платные.
		/// </summary>
		public BoolField MoneyFlag
		{
			get
			{
				return (BoolField)Fields[aMoneyFlag];
			}
		}

		/// <summary>
		/// Телефоны и часы работы регистратур (формат HTML).
		/// </summary>
		public StringField ContactsHtml
		{
			get
			{
				return (StringField)Fields[aContactsHtml];
			}
		}

		/// <summary>
		/// Код ИНН.
		/// </summary>
		public StringField INNCode
		{
			get
			{
				return (StringField)Fields[aINNCode];
			}
		}

		/// <summary>
		/// Код КПП.
		/// </summary>
		public StringField KppCode
		{
			get
			{
				return (StringField)Fields[aKppCode];
			}
		}

		/// <summary>
		/// Код ОГРН
		/// </summary>
		public StringField OGRNCode
		{
			get
			{
				return (StringField)Fields[aOGRNCode];
			}
		}

		/// <summary>
		/// MD5-хэш от названия и идентификатора (в БД удаленного сервера) удаленного ЛПУ.
		/// </summary>
		public StringField RemoteLpuHash
		{
			get
			{
				return (StringField)Fields[aRemoteLpuHash];
			}
		}

		/// <summary>
		/// Периодически запускать синхронизацию данных.
		/// </summary>
		public BoolField SyncProcessAutoRun
		{
			get
			{
				return (BoolField)Fields[aSyncProcessAutoRun];
			}
		}

		/// <summary>
		/// Фактический адрес совпадает с юридическим.
		/// </summary>
		public BoolField DeFactoAndLegalAddressEqual
		{
			get
			{
				return (BoolField)Fields[aDeFactoAndLegalAddressEqual];
			}
		}

		/// <summary>
		/// ЛПУ работает без филиалов.
		/// </summary>
		public BoolField WithoutBranches
		{
			get
			{
				return (BoolField)Fields[aWithoutBranches];
			}
		}

		/// <summary>
		/// Рейтинг.
		/// </summary>
		public DecimalField Rating
		{
			get
			{
				return (DecimalField)Fields[aRating];
			}
		}

		/// <summary>
		/// Количество проголосовавших людей при простановке рейтинга.
		/// </summary>
		public IntField RatingCountVotes
		{
			get
			{
				return (IntField)Fields[aRatingCountVotes];
			}
		}

		/// <summary>
		/// Разрешить многократные заявки к врачу.
		/// </summary>
		public BoolField IsEnableRepeatEntry
		{
			get
			{
				return (BoolField)Fields[aIsEnableRepeatEntry];
			}
		}

		/// <summary>
		/// Ограничить запись.
		/// </summary>
		public BoolField RestrictRecord
		{
			get
			{
				return (BoolField)Fields[aRestrictRecord];
			}
		}

		/// <summary>
		/// Информирует пациентов.
		/// </summary>
		public BoolField IsInformingCitizens
		{
			get
			{
				return (BoolField)Fields[aIsInformingCitizens];
			}
		}

		/// <summary>
		/// Идентификатор шаблона договора плавающий.
		/// </summary>
		public StringField ContractTemplateID
		{
			get
			{
				return (StringField)Fields[aContractTemplateID];
			}
		}

		/// <summary>
		/// Код виджета для отправки номера очереди.
		/// </summary>
		public StringField WidgetCode
		{
			get
			{
				return (StringField)Fields[aWidgetCode];
			}
		}

		/// <summary>
		/// Тип учреждения.
		/// </summary>
		public ChoiceField LpuType
		{
			get
			{
				return (ChoiceField)Fields[chLpuType];
			}
		}

		/// <summary>
		/// Категория учреждения.
		/// </summary>
		public ChoiceField Category
		{
			get
			{
				return (ChoiceField)Fields[chCategory];
			}
		}

		/// <summary>
		/// Доступ записи.
		/// </summary>
		public ChoiceField AccessFlag
		{
			get
			{
				return (ChoiceField)Fields[chAccessFlag];
			}
		}

		/// <summary>
		/// Флаги.
		/// </summary>
		public ChoiceField Options
		{
			get
			{
				return (ChoiceField)Fields[chOptions];
			}
		}
		#endregion

		#region Методы доступа к объектам pointer-ов и lookup-ов
		/// <summary>
		/// Политико-административный район.
		/// </summary>
		public POLITICAL_DISTRICT PoliticalDistrict
		{
			get
			{
				return (POLITICAL_DISTRICT)Fields[pPoliticalDistrict].Value;
			}
			set
			{
				Fields[pPoliticalDistrict].Value = value;
			}
		}

		/// <summary>
		/// Удаленый сервер.
		/// </summary>
		public REMOTE_SERVERS RemoteServers
		{
			get
			{
				return (REMOTE_SERVERS)Fields[pRemoteServers].Value;
			}
			set
			{
				Fields[pRemoteServers].Value = value;
			}
		}

		/// <summary>
		/// Район обслуживания.
		/// </summary>
		public SITE_AREA SiteArea
		{
			get
			{
				return (SITE_AREA)Fields[pSiteArea].Value;
			}
			set
			{
				Fields[pSiteArea].Value = value;
			}
		}

		/// <summary>
		/// Юридический адрес удаленного ЛПУ.
		/// </summary>
		public ADDRESS LegalAddress
		{
			get
			{
				return (ADDRESS)Fields[pLegalAddress].Value;
			}
			set
			{
				Fields[pLegalAddress].Value = value;
			}
		}

		/// <summary>
		/// Фактический адрес.
		/// </summary>
		public ADDRESS DeFactoAddress
		{
			get
			{
				return (ADDRESS)Fields[pDeFactoAddress].Value;
			}
			set
			{
				Fields[pDeFactoAddress].Value = value;
			}
		}

		/// <summary>
		/// Главный врач.
		/// </summary>
		public PERSONNEL HeadDoctor
		{
			get
			{
				return (PERSONNEL)Fields[pHeadDoctor].Value;
			}
			set
			{
				Fields[pHeadDoctor].Value = value;
			}
		}

		/// <summary>
		/// Главный бухгалтер.
		/// </summary>
		public PERSONNEL GeneralAccountan
		{
			get
			{
				return (PERSONNEL)Fields[pGeneralAccountan].Value;
			}
			set
			{
				Fields[pGeneralAccountan].Value = value;
			}
		}

		/// <summary>
		/// Директор.
		/// </summary>
		public PERSONNEL Director
		{
			get
			{
				return (PERSONNEL)Fields[pDirector].Value;
			}
			set
			{
				Fields[pDirector].Value = value;
			}
		}

		/// <summary>
		/// Фотография.
		/// </summary>
		public REMOTE_LPU_PICTURE RemoteLpuPicture
		{
			get
			{
				return (REMOTE_LPU_PICTURE)Fields[lRemoteLpuPicture].Value;
			}
			set
			{
				Fields[lRemoteLpuPicture].Value = value;
			}
		}

		/// <summary>
		/// Превью фотографии.
		/// </summary>
		public REMOTE_LPU_PICTURE_PREVIEW RemoteLpuPicturePreview
		{
			get
			{
				return (REMOTE_LPU_PICTURE_PREVIEW)Fields[lRemoteLpuPicturePreview].Value;
			}
			set
			{
				Fields[lRemoteLpuPicturePreview].Value = value;
			}
		}

		/// <summary>
		/// Оценки удаленного ЛПУ.
		/// </summary>
		public ESTIMATE_LPU Estimate
		{
			get
			{
				return (ESTIMATE_LPU)Fields[lEstimate].Value;
			}
			set
			{
				Fields[lEstimate].Value = value;
			}
		}
		#endregion

		#region Методы доступа к объектам коллекций (детай)
		public ChildList RemoteBranchs
		{
			get
			{
				return (ChildList)Fields[cRemoteBranchs];
			}
		}

		public ChildList RemoteLpuEmails
		{
			get
			{
				return (ChildList)Fields[cRemoteLpuEmails];
			}
		}

		public ChildList LpuContacts
		{
			get
			{
				return (ChildList)Fields[cLpuContacts];
			}
		}

		public ChildList RemoteLpuCertificates
		{
			get
			{
				return (ChildList)Fields[cRemoteLpuCertificates];
			}
		}

		public ChildList News
		{
			get
			{
				return (ChildList)Fields[cNews];
			}
		}

		public ChildList Questions
		{
			get
			{
				return (ChildList)Fields[cQuestions];
			}
		}

		public ChildList RemoteLpuDocuments
		{
			get
			{
				return (ChildList)Fields[cRemoteLpuDocuments];
			}
		}

		public ChildList Complaints
		{
			get
			{
				return (ChildList)Fields[cComplaints];
			}
		}

		public ChildList Reviews
		{
			get
			{
				return (ChildList)Fields[cReviews];
			}
		}

		public ChildList Commentators
		{
			get
			{
				return (ChildList)Fields[cCommentators];
			}
		}

		public ChildList CardFileRemoteLpus
		{
			get
			{
				return (ChildList)Fields[cCardFileRemoteLpus];
			}
		}

		public ChildList WorkHolidays
		{
			get
			{
				return (ChildList)Fields[cWorkHolidays];
			}
		}

		public ChildList Vacancy
		{
			get
			{
				return (ChildList)Fields[cVacancy];
			}
		}

		public ChildList InformingCitizensSettingss
		{
			get
			{
				return (ChildList)Fields[cInformingCitizensSettingss];
			}
		}
		#endregion

		#region Метод, возвращающий полный список обязательных атрибутов
		/// <summary>
		/// Метод, возвращающий полный список обязательных полей 
		/// с учетом сценария работы с объектом.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection rev = base.GetRequiredAttributes(context);
			if(context is ValidationContext)
			{
				rev.GetCollection(sipLegalAddress).Add(ADDRESS.GetRequiredAttributes("DORVEZO.ADDRESS", context));
				rev.GetCollection(sipDeFactoAddress).Add(ADDRESS.GetRequiredAttributes("DORVEZO.ADDRESS", context));
			}
			return rev;
		}
		#endregion

		#region Метод, производящий проверку
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection rev = base.InternalValidate(context);
			rev.Join(LegalAddress.Validate(context));
			rev.Join(DeFactoAddress.Validate(context));
			if (IsNew)
			{
				if (!string.IsNullOrEmpty(Code.Value))
				{
					QueryValue sql = new QueryValue
					{
						EntityName = _Entity,
						Condition = new Criterion(siaCode, new ConstOperand(Code.Value)),
						Top = 1
					};
					sql.Value = siaCode;
					if (sql.Run().Count > 0)
					{
						rev[this, siaCode] = "ЛПУ с таким кодом уже существует.";
					}
				}
				if (!string.IsNullOrEmpty(LpuCode.Value))
				{
					QueryValue sql = new QueryValue
					{
						EntityName = _Entity
					};
					Criteria criteria = new Criteria();
					criteria.Add(new Criterion(siaLpuCode, new ConstOperand(LpuCode.Value)));
					if (RemoteServers != null)
					{
						criteria.Add(new Criterion(sipRemoteServers, new BaseObjectOperand(RemoteServers, null)));
					}
					sql.Condition = criteria;
					sql.Top = 1;
					sql.Value = siaLpuCode;
					if (sql.Run().Count > 0)
					{
						rev[this, siaLpuCode] = "ЛПУ с таким кодом ЛПУ уже существует на выбранном сервере.";
					}
				}
			}
			if(!WithoutBranches.Value && RemoteBranchs.Count==0)
			{
				rev[this, sicRemoteBranchs] =  "Необходимо иметь хотя бы один филиал в ЛПУ.";
			}
			return rev;
		}
		#endregion
#endif
	}
}
