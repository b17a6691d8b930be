/*
 * Defines typed entity classes for the GEst object framework: user accounts (LOGIN_INFO), service
 * packages and their items, message queue settings, and reactivation requests tied to a user. Each
 * class passes its entity name to the base constructor and overrides the two KernelGetObject
 * factories, so the framework creates instances of the concrete type. Typed properties look fields
 * up in the inherited Fields collection by name constants. Reference properties read and write the
 * referenced entity through the field's Value, and child lists are returned as ChildList fields.
 * LOGIN_INFO and REACTIVATION_LOGIN_INFO stamp CreationDT with UTC time in Initialize, and
 * LOGIN_INFO also computes LocalCreationDT and FIO on request in CalculateAttribute.
 */
namespace DORVEZO.Entities {
using System;
using GEst;
using GEst.Utils;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Common.Serializable;
using GEst.Expression;
using GEst.Description;
using GEst.EntityServices;
using GEst.EntityServices.ExportData;
using DORVEZO.ObjectRightsManager;
    	


//	Описание структуры LOGIN_INFO
		

[System.Serializable]
public class LOGIN_INFO : DORVEZODataObject {
// Имена полей
	public const string aLoginInfoID = "LoginInfoID";
	/// <summary>
	/// Each name constant must match a field name in the entity's description, because the typed
	/// properties below look fields up by these exact strings; if a constant is renamed without the
	/// description changing, its property no longer finds its field.
	/// </summary>
	public const string aLogin = "Login";
	public const string aPassword = "Password";
	public const string aEmail = "Email";
	public const string aLastName = "LastName";
	public const string aFirstName = "FirstName";
	public const string aFatherName = "FatherName";
	public const string aCreationDT = "CreationDT";
	public const string aTelNumber = "TelNumber";
	public const string aRating = "Rating";
	public const string aPictureD16 = "PictureD16";
	public const string aDescr = "Descr";
	public const string aIsEmailActivated = "IsEmailActivated";
	public const string aIsTelephoneActivated = "IsTelephoneActivated";
	public const string aEsiaID = "EsiaID";
	public const string aBirthday = "Birthday";
	public const string aSnils = "Snils";
	/// <summary>
	/// The ch-prefixed names are read as ChoiceField, and their integer values are listed in the
	/// nested _Status, _PasswordSetter and _NotificationRecordDoctor classes.
	/// </summary>
	public const string chStatus = "Status";
	public const string chPasswordSetter = "PasswordSetter";
	public const string chNotificationRecordDoctor = "NotificationRecordDoctor";
	/// <summary>
	/// The p- and l-prefixed names back reference properties that have setters, while the
	/// c-prefixed names back read-only ChildList properties.
	/// </summary>
	public const string pLoginInfoAs = "LoginInfoAs";
	public const string pSiteGroup = "SiteGroup";
	public const string lAccount = "Account";
	public const string lUserPicture = "UserPicture";
	public const string lUserPicturePreview = "UserPicturePreview";
	public const string cCardFiles = "CardFiles";
	public const string cAcls = "Acls";
	public const string cComplaints = "Complaints";
	public const string cUserDialogsAuthor = "UserDialogsAuthor";
	public const string cUserDialogInterlocutors = "UserDialogInterlocutors";
	public const string cHttpRequests = "HttpRequests";
	public const string cVotes = "Votes";
	public const string cCyrizoProductLoginInfos = "CyrizoProductLoginInfos";
	public const string cMobileAuthenticationInfos = "MobileAuthenticationInfos";
	public const string cUserNotifications = "UserNotifications";
	public const string cAutomaticalNotifications = "AutomaticalNotifications";
	public const string cSendingSmsInfos = "SendingSmsInfos";
	public const string cCodeTickets = "CodeTickets";
	public const string cBaskets = "Baskets";
// Варианты значений для выпадающих и множественных полей
	public static class _Status 
	{
		/// <summary>
		/// Each constant equals its own suffix, so code can write LOGIN_INFO._Status._2 instead of
		/// a bare 2 when setting or comparing Status.Value; Initialize starts a new user at 0, the
		/// value of _0.
		/// </summary>
		public const int _0 = 0; 
		public const int _1 = 1; 
		public const int _2 = 2; 
		public const int _3 = 3; 
	}
	/// <summary>
	/// Named values for PasswordSetter; Initialize sets a new object to 0, the value of _0.
	/// </summary>
	public static class _PasswordSetter 
	{
		public const int _0 = 0; 
		public const int _1 = 1; 
		public const int _2 = 2; 
	}
	public static class _NotificationRecordDoctor 
	{
		public const int _1 = 1; 
		public const int _2 = 2; 
	}
// Строковые значения для структуры
	public LOGIN_INFO() : base("DORVEZO.LOGIN_INFO") {}
	public const string ObjectDescription = "Пользователи портала";
	/// <summary>
	/// ObjectDescription is a readable label, while _Entity holds the same entity name that the
	/// public constructor passes to the base as a separate literal, so both literals must change
	/// together.
	/// </summary>
	public const string _Entity = "DORVEZO.LOGIN_INFO";
// Конструкторы класса
	protected LOGIN_INFO(string DataName) : base(DataName) {}
	/// <summary>
	/// Binds a new instance to a given description, apartment and primary key value; the matching
	/// KernelGetObject override below calls it.
	/// </summary>
	protected LOGIN_INFO(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
	/// <summary>
	/// Deserialization constructor for the [Serializable] class; it passes the serialization data
	/// straight to the base class.
	/// </summary>
	protected LOGIN_INFO(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	/// <summary>
	/// Factory override that returns a LOGIN_INFO rather than the base type; a subclass that does
	/// not override it would get LOGIN_INFO instances from this method through virtual dispatch.
	/// </summary>
	protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{ return new LOGIN_INFO(od, apartment, pkValue); }
	/// <summary>
	/// The parameterless factory reuses this object's DataName, so the new instance gets the same
	/// entity name as the one creating it.
	/// </summary>
	protected override BaseObject KernelGetObject()
		{ return new LOGIN_INFO(DataName); }
// Получение полей по имени
	public GuidField LoginInfoID {
		// Each accessor indexes Fields by its name constant and casts the result; if a different
		// field type sits under that name, the cast throws InvalidCastException.
		get { return (GuidField) Fields[ aLoginInfoID ]; }
	}
	public StringField Login {
		get { return (StringField) Fields[ aLogin ]; }
	}
	public StringField Password {
		get { return (StringField) Fields[ aPassword ]; }
	}
	public StringField Email {
		get { return (StringField) Fields[ aEmail ]; }
	}
	public StringField LastName {
		get { return (StringField) Fields[ aLastName ]; }
	}
	public StringField FirstName {
		get { return (StringField) Fields[ aFirstName ]; }
	}
	public StringField FatherName {
		get { return (StringField) Fields[ aFatherName ]; }
	}
	public DateTimeField CreationDT {
		get { return (DateTimeField) Fields[ aCreationDT ]; }
	}
	public StringField TelNumber {
		get { return (StringField) Fields[ aTelNumber ]; }
	}
	public DecimalField Rating {
		get { return (DecimalField) Fields[ aRating ]; }
	}
	public StringField PictureD16 {
		get { return (StringField) Fields[ aPictureD16 ]; }
	}
	public StringField Descr {
		get { return (StringField) Fields[ aDescr ]; }
	}
	public BoolField IsEmailActivated {
		get { return (BoolField) Fields[ aIsEmailActivated ]; }
	}
	public BoolField IsTelephoneActivated {
		get { return (BoolField) Fields[ aIsTelephoneActivated ]; }
	}
	public IntField EsiaID {
		get { return (IntField) Fields[ aEsiaID ]; }
	}
	public DateTimeField Birthday {
		get { return (DateTimeField) Fields[ aBirthday ]; }
	}
	public StringField Snils {
		get { return (StringField) Fields[ aSnils ]; }
	}
	/// <summary>
	/// The ChoiceField holds one of the integer values named in _Status.
	/// </summary>
	public ChoiceField Status {
		get { return (ChoiceField) Fields[ chStatus ]; }
	}
	public ChoiceField PasswordSetter {
		get { return (ChoiceField) Fields[ chPasswordSetter ]; }
	}
	public ChoiceField NotificationRecordDoctor {
		get { return (ChoiceField) Fields[ chNotificationRecordDoctor ]; }
	}
// Получение ссылок по имени
	public LOGIN_INFO LoginInfoAs { 
		// Casts the field's Value to LOGIN_INFO; when Value is null the property returns null, and
		// an object of another type makes the cast throw.
		get { return (LOGIN_INFO) Fields[ pLoginInfoAs ].Value; }
		// Assigns the entity object itself to the field's Value, not a key value.
		set { Fields[ pLoginInfoAs ].Value = value; }
	}
	public SITE_GROUP SiteGroup { 
		get { return (SITE_GROUP) Fields[ pSiteGroup ].Value; }
		set { Fields[ pSiteGroup ].Value = value; }
	}
// Доступ к локальным атрибутам
	public ACCOUNT Account {
		// Account, UserPicture and UserPicturePreview follow the same get/set pattern as the
		// p-prefixed references, under l-prefixed names.
		get { return (ACCOUNT) Fields[ lAccount ].Value; }
		set { Fields[ lAccount ].Value = value; }
	}
	public USER_PICTURE UserPicture {
		get { return (USER_PICTURE) Fields[ lUserPicture ].Value; }
		set { Fields[ lUserPicture ].Value = value; }
	}
	public USER_PICTURE_PREVIEW UserPicturePreview {
		get { return (USER_PICTURE_PREVIEW) Fields[ lUserPicturePreview ].Value; }
		set { Fields[ lUserPicturePreview ].Value = value; }
	}
// Получение подчиненных списков
	public ChildList CardFiles {
		// Each child list property returns the field object itself and has no setter, so this
		// class gives no way to replace the list object.
		get { return (ChildList) Fields[ cCardFiles ]; }
	}
	public ChildList Acls {
		get { return (ChildList) Fields[ cAcls ]; }
	}
	public ChildList Complaints {
		get { return (ChildList) Fields[ cComplaints ]; }
	}
	public ChildList UserDialogsAuthor {
		get { return (ChildList) Fields[ cUserDialogsAuthor ]; }
	}
	public ChildList UserDialogInterlocutors {
		get { return (ChildList) Fields[ cUserDialogInterlocutors ]; }
	}
	public ChildList HttpRequests {
		get { return (ChildList) Fields[ cHttpRequests ]; }
	}
	public ChildList Votes {
		get { return (ChildList) Fields[ cVotes ]; }
	}
	public ChildList CyrizoProductLoginInfos {
		get { return (ChildList) Fields[ cCyrizoProductLoginInfos ]; }
	}
	public ChildList MobileAuthenticationInfos {
		get { return (ChildList) Fields[ cMobileAuthenticationInfos ]; }
	}
	public ChildList UserNotifications {
		get { return (ChildList) Fields[ cUserNotifications ]; }
	}
	public ChildList AutomaticalNotifications {
		get { return (ChildList) Fields[ cAutomaticalNotifications ]; }
	}
	public ChildList SendingSmsInfos {
		get { return (ChildList) Fields[ cSendingSmsInfos ]; }
	}
	public ChildList CodeTickets {
		get { return (ChildList) Fields[ cCodeTickets ]; }
	}
	public ChildList Baskets {
		get { return (ChildList) Fields[ cBaskets ]; }
	}
// Константы для STEP
	public static readonly StepString siaLoginInfoID = new StepString("LoginInfoID");
	/// <summary>
	/// Each StepString repeats a field name and is built once per type as static readonly; the sia,
	/// sip, sil, sic and sich prefixes mirror the a, p, l, c and ch name constants, and their texts
	/// must stay identical to them.
	/// </summary>
	public static readonly StepString siaLogin = new StepString("Login");
	public static readonly StepString siaPassword = new StepString("Password");
	public static readonly StepString siaEmail = new StepString("Email");
	public static readonly StepString siaLastName = new StepString("LastName");
	public static readonly StepString siaFirstName = new StepString("FirstName");
	public static readonly StepString siaFatherName = new StepString("FatherName");
	public static readonly StepString siaCreationDT = new StepString("CreationDT");
	public static readonly StepString siaTelNumber = new StepString("TelNumber");
	public static readonly StepString siaRating = new StepString("Rating");
	public static readonly StepString siaPictureD16 = new StepString("PictureD16");
	public static readonly StepString siaDescr = new StepString("Descr");
	public static readonly StepString siaIsEmailActivated = new StepString("IsEmailActivated");
	public static readonly StepString siaIsTelephoneActivated = new StepString("IsTelephoneActivated");
	public static readonly StepString siaEsiaID = new StepString("EsiaID");
	public static readonly StepString siaBirthday = new StepString("Birthday");
	public static readonly StepString siaSnils = new StepString("Snils");
	public static readonly StepString sipLoginInfoAs = new StepString("LoginInfoAs");
	public static readonly StepString sipSiteGroup = new StepString("SiteGroup");
	public static readonly StepString silAccount = new StepString("Account");
	public static readonly StepString silUserPicture = new StepString("UserPicture");
	public static readonly StepString silUserPicturePreview = new StepString("UserPicturePreview");
	public static readonly StepString sicCardFiles = new StepString("CardFiles");
	public static readonly StepString sicAcls = new StepString("Acls");
	public static readonly StepString sicComplaints = new StepString("Complaints");
	public static readonly StepString sicUserDialogsAuthor = new StepString("UserDialogsAuthor");
	public static readonly StepString sicUserDialogInterlocutors = new StepString("UserDialogInterlocutors");
	public static readonly StepString sicHttpRequests = new StepString("HttpRequests");
	public static readonly StepString sicVotes = new StepString("Votes");
	public static readonly StepString sicCyrizoProductLoginInfos = new StepString("CyrizoProductLoginInfos");
	public static readonly StepString sicMobileAuthenticationInfos = new StepString("MobileAuthenticationInfos");
	public static readonly StepString sicUserNotifications = new StepString("UserNotifications");
	public static readonly StepString sicAutomaticalNotifications = new StepString("AutomaticalNotifications");
	public static readonly StepString sicSendingSmsInfos = new StepString("SendingSmsInfos");
	public static readonly StepString sicCodeTickets = new StepString("CodeTickets");
	public static readonly StepString sicBaskets = new StepString("Baskets");
	/// <summary>
	/// The sich constants cover the three choice fields, matching chStatus, chPasswordSetter and
	/// chNotificationRecordDoctor.
	/// </summary>
	public static readonly StepString sichStatus = new StepString("Status");
	public static readonly StepString sichPasswordSetter = new StepString("PasswordSetter");
	public static readonly StepString sichNotificationRecordDoctor = new StepString("NotificationRecordDoctor");
// Константы для вычисляемых полей
	public const string aLocalCreationDT = "LocalCreationDT";
	/// <summary>
	/// LocalCreationDT and FIO name calculated fields that have no typed property here; their
	/// values come only from CalculateAttribute below.
	/// </summary>
	public const string aFIO = "FIO";
	public static readonly StepString siaLocalCreationDT = new StepString("LocalCreationDT");
	public static readonly StepString siaFIO = new StepString("FIO");
// Обработчик создания нового объекта
	override protected void Initialize() {
		// The base initialization runs first and the defaults follow, so these assignments are the
		// values a freshly created user starts with.
		base.Initialize();
		Status.Value = 0;
		// CreationDT is stored in UTC; LocalCreationDT converts it to local time when requested.
		CreationDT.Value = DateTime.UtcNow;
		PasswordSetter.Value = 0;
		// Rating starts at zero as a decimal literal, matching the DecimalField type.
		Rating.Value = 0M;
		// Both activation flags start false, and nothing in this class sets them true.
		IsEmailActivated.Value = false;
		IsTelephoneActivated.Value = false;
		NotificationRecordDoctor.Value = 0;
	}
// Обработчик вычисляемых полей
		override protected void CalculateAttribute(IObjectField of, StepString step) {
			// Dispatches on the requested field's description name; the case labels are the
			// constants declared above, so renaming one changes which field is computed here.
			switch (of.Description.Name) {
				case aLocalCreationDT:
					// TimeZone.ToLocalTime treats a UTC or unspecified value as UTC and shifts it
					// by the process's current time zone, so the result depends on the server's
					// zone: 10:00 UTC becomes 13:00 on a server at UTC+3, and a value already
					// marked Local is returned unchanged.
					of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
					break;
				case aFIO:
					// Builds "LastName FirstName FatherName": with Doe, Jane and an empty
					// FatherName the result is "Doe Jane", and with FatherName Marie it is "Doe
					// Jane Marie".
					System.Text.StringBuilder builder = new System.Text.StringBuilder();
					builder.Append(LastName.Value);
					builder.Append(" ");
					builder.Append(FirstName.Value);
					// Only the FatherName part is optional: a null or empty value adds neither the
					// space nor the text, while an empty FirstName still leaves the separator, so
					// Doe with an empty FirstName gives "Doe ".
					if(!string.IsNullOrEmpty(FatherName.Value)){
						builder.Append(" ");
						builder.Append(FatherName.Value);
					}
					of.Value = builder.ToString();
					break;
				default:
					// Any other calculated field goes to the base class, so a new calculated field
					// on this entity needs its own case here or it falls through to the base.
					base.CalculateAttribute(of, step);
					break;
			}
		}
}


}
namespace DORVEZO.Entities {

using System;
using GEst;
using GEst.Utils;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Common.Serializable;
using GEst.Expression;
using GEst.Description;
using GEst.EntityServices;
using GEst.EntityServices.ExportData;
using DORVEZO.ObjectRightsManager;
    	


//	Описание структуры PACKAGE_SERVICE
		

[System.Serializable]
public class PACKAGE_SERVICE : SERVICE {
// Имена полей
	public const string cPackageServiceItems = "PackageServiceItems";
// Строковые значения для структуры
	public PACKAGE_SERVICE() : base("DORVEZO.PACKAGE_SERVICE") {}
	/// <summary>
	/// PACKAGE_SERVICE extends SERVICE and adds only the PackageServiceItems child list; its own
	/// entity name travels up through SERVICE's constructor.
	/// </summary>
	public const string ObjectDescription = "Пакет услуг";
	public const string _Entity = "DORVEZO.PACKAGE_SERVICE";
// Конструкторы класса
	protected PACKAGE_SERVICE(string DataName) : base(DataName) {}
	protected PACKAGE_SERVICE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
	/// <summary>
	/// Deserialization constructor that passes the data on to SERVICE.
	/// </summary>
	protected PACKAGE_SERVICE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	/// <summary>
	/// Both factories are overridden so the framework creates PACKAGE_SERVICE, not the parent type,
	/// when it instantiates this entity.
	/// </summary>
	protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{ return new PACKAGE_SERVICE(od, apartment, pkValue); }
	protected override BaseObject KernelGetObject()
		{ return new PACKAGE_SERVICE(DataName); }
// Получение подчиненных списков
	public ChildList PackageServiceItems {
		// Returns the child list field itself; there is no setter.
		get { return (ChildList) Fields[ cPackageServiceItems ]; }
	}
// Константы для STEP
	public static readonly StepString sicPackageServiceItems = new StepString("PackageServiceItems");
}


}
namespace DORVEZO.Entities {

using System;
using GEst;
using GEst.Utils;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Common.Serializable;
using GEst.Expression;
using GEst.Description;
using GEst.EntityServices;
using GEst.EntityServices.ExportData;
using DORVEZO.ObjectRightsManager;
    	


//	Описание структуры PACKAGE_SERVICE_ITEM
		

[System.Serializable]
public class PACKAGE_SERVICE_ITEM : DORVEZODataObject {
// Имена полей
	public const string aPackageServiceItemID = "PackageServiceItemID";
	/// <summary>
	/// Price is a DecimalField, Amount an IntField and Term a DateTimeField; none gets a default,
	/// because this class does not override Initialize.
	/// </summary>
	public const string aPrice = "Price";
	public const string aAmount = "Amount";
	public const string aTerm = "Term";
	/// <summary>
	/// pPackageService links the item to a PACKAGE_SERVICE and pServiceItem links it to a
	/// SERVICE_ITEM, both stored as entity objects through the reference properties below.
	/// </summary>
	public const string pPackageService = "PackageService";
	public const string pServiceItem = "ServiceItem";
// Строковые значения для структуры
	public PACKAGE_SERVICE_ITEM() : base("DORVEZO.PACKAGE_SERVICE_ITEM") {}
	public const string ObjectDescription = "Услуги в пакете";
	public const string _Entity = "DORVEZO.PACKAGE_SERVICE_ITEM";
// Конструкторы класса
	protected PACKAGE_SERVICE_ITEM(string DataName) : base(DataName) {}
	protected PACKAGE_SERVICE_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
	protected PACKAGE_SERVICE_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	/// <summary>
	/// Factories that create PACKAGE_SERVICE_ITEM instances for the framework, either bound to a
	/// description, apartment and key or with this object's DataName.
	/// </summary>
	protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{ return new PACKAGE_SERVICE_ITEM(od, apartment, pkValue); }
	protected override BaseObject KernelGetObject()
		{ return new PACKAGE_SERVICE_ITEM(DataName); }
// Получение полей по имени
	public GuidField PackageServiceItemID {
		get { return (GuidField) Fields[ aPackageServiceItemID ]; }
	}
	public DecimalField Price {
		get { return (DecimalField) Fields[ aPrice ]; }
	}
	public IntField Amount {
		get { return (IntField) Fields[ aAmount ]; }
	}
	public DateTimeField Term {
		get { return (DateTimeField) Fields[ aTerm ]; }
	}
// Получение ссылок по имени
	public PACKAGE_SERVICE PackageService { 
		// When the reference is empty, the cast of a null Value returns null; a non-null object of
		// another type makes the cast throw.
		get { return (PACKAGE_SERVICE) Fields[ pPackageService ].Value; }
		set { Fields[ pPackageService ].Value = value; }
	}
	public SERVICE_ITEM ServiceItem { 
		get { return (SERVICE_ITEM) Fields[ pServiceItem ].Value; }
		set { Fields[ pServiceItem ].Value = value; }
	}
// Константы для STEP
	public static readonly StepString siaPackageServiceItemID = new StepString("PackageServiceItemID");
	/// <summary>
	/// STEP constants mirror the name constants one to one and must keep the same texts.
	/// </summary>
	public static readonly StepString siaPrice = new StepString("Price");
	public static readonly StepString siaAmount = new StepString("Amount");
	public static readonly StepString siaTerm = new StepString("Term");
	public static readonly StepString sipPackageService = new StepString("PackageService");
	public static readonly StepString sipServiceItem = new StepString("ServiceItem");
}


}
namespace DORVEZO.Entities {

using System;
using GEst;
using GEst.Utils;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Common.Serializable;
using GEst.Expression;
using GEst.Description;
using GEst.EntityServices;
using GEst.EntityServices.ExportData;
using DORVEZO.ObjectRightsManager;
    	


//	Описание структуры QUEUE
		

[System.Serializable]
public class QUEUE : DORVEZODataObject {
// Имена полей
	public const string aQueueID = "QueueID";
	/// <summary>
	/// All connection settings are plain string fields, and this class sets no defaults for any of
	/// them, since it has no Initialize override.
	/// </summary>
	public const string aQueueName = "QueueName";
	public const string aExchange = "Exchange";
	public const string aRoutingKey = "RoutingKey";
	public const string aUserName = "UserName";
	public const string aPassword = "Password";
	public const string aHost = "Host";
// Строковые значения для структуры
	public QUEUE() : base("DORVEZO.QUEUE") {}
	public const string ObjectDescription = "Очередь сообщений";
	/// <summary>
	/// The same entity name is passed to the base by the public constructor.
	/// </summary>
	public const string _Entity = "DORVEZO.QUEUE";
// Конструкторы класса
	protected QUEUE(string DataName) : base(DataName) {}
	protected QUEUE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
	protected QUEUE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	/// <summary>
	/// Factory overrides so the framework creates QUEUE instances rather than the base type.
	/// </summary>
	protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{ return new QUEUE(od, apartment, pkValue); }
	protected override BaseObject KernelGetObject()
		{ return new QUEUE(DataName); }
// Получение полей по имени
	public GuidField QueueID {
		get { return (GuidField) Fields[ aQueueID ]; }
	}
	public StringField QueueName {
		get { return (StringField) Fields[ aQueueName ]; }
	}
	public StringField Exchange {
		get { return (StringField) Fields[ aExchange ]; }
	}
	public StringField RoutingKey {
		get { return (StringField) Fields[ aRoutingKey ]; }
	}
	public StringField UserName {
		get { return (StringField) Fields[ aUserName ]; }
	}
	public StringField Password {
		get { return (StringField) Fields[ aPassword ]; }
	}
	public StringField Host {
		get { return (StringField) Fields[ aHost ]; }
	}
// Константы для STEP
	public static readonly StepString siaQueueID = new StepString("QueueID");
	/// <summary>
	/// STEP constants for the seven QUEUE fields, one per name constant, with identical texts.
	/// </summary>
	public static readonly StepString siaQueueName = new StepString("QueueName");
	public static readonly StepString siaExchange = new StepString("Exchange");
	public static readonly StepString siaRoutingKey = new StepString("RoutingKey");
	public static readonly StepString siaUserName = new StepString("UserName");
	public static readonly StepString siaPassword = new StepString("Password");
	public static readonly StepString siaHost = new StepString("Host");
}


}
namespace DORVEZO.Entities {

using System;
using GEst;
using GEst.Utils;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Common.Serializable;
using GEst.Expression;
using GEst.Description;
using GEst.EntityServices;
using GEst.EntityServices.ExportData;
using DORVEZO.ObjectRightsManager;
    	


//	Описание структуры REACTIVATION_LOGIN_INFO
		

[System.Serializable]
public class REACTIVATION_LOGIN_INFO : DORVEZODataObject {
// Имена полей
	public const string aReactivationLoginInfoID = "ReactivationLoginInfoID";
	/// <summary>
	/// CreationDT is stamped with UTC time in Initialize, as in LOGIN_INFO, but this entity has no
	/// LocalCreationDT calculation, so readers get the UTC value.
	/// </summary>
	public const string aCreationDT = "CreationDT";
	/// <summary>
	/// The reference to the user this request concerns; the property below stores the LOGIN_INFO
	/// object in the field's Value.
	/// </summary>
	public const string pLoginInfo = "LoginInfo";
// Строковые значения для структуры
	public REACTIVATION_LOGIN_INFO() : base("DORVEZO.REACTIVATION_LOGIN_INFO") {}
	public const string ObjectDescription = "Запрос на реактивацию пользователя";
	public const string _Entity = "DORVEZO.REACTIVATION_LOGIN_INFO";
// Конструкторы класса
	protected REACTIVATION_LOGIN_INFO(string DataName) : base(DataName) {}
	protected REACTIVATION_LOGIN_INFO(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
	protected REACTIVATION_LOGIN_INFO(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	/// <summary>
	/// Factory overrides that create REACTIVATION_LOGIN_INFO instances for the framework.
	/// </summary>
	protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{ return new REACTIVATION_LOGIN_INFO(od, apartment, pkValue); }
	protected override BaseObject KernelGetObject()
		{ return new REACTIVATION_LOGIN_INFO(DataName); }
// Получение полей по имени
	public GuidField ReactivationLoginInfoID {
		get { return (GuidField) Fields[ aReactivationLoginInfoID ]; }
	}
	public DateTimeField CreationDT {
		get { return (DateTimeField) Fields[ aCreationDT ]; }
	}
// Получение ссылок по имени
	public LOGIN_INFO LoginInfo { 
		// Returns null when the field's Value is null; an object of another type makes the cast
		// throw.
		get { return (LOGIN_INFO) Fields[ pLoginInfo ].Value; }
		set { Fields[ pLoginInfo ].Value = value; }
	}
// Константы для STEP
	public static readonly StepString siaReactivationLoginInfoID = new StepString("ReactivationLoginInfoID");
	public static readonly StepString siaCreationDT = new StepString("CreationDT");
	/// <summary>
	/// Mirrors pLoginInfo; keep both texts identical.
	/// </summary>
	public static readonly StepString sipLoginInfo = new StepString("LoginInfo");
// Обработчик создания нового объекта
	override protected void Initialize() {
		// The base initialization runs before the timestamp, so the UTC creation time is the last
		// value written for a new request.
		base.Initialize();
		CreationDT.Value = DateTime.UtcNow;
	}
}


}
