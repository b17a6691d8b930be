/*
 * Defines persisted record types. Each is a thin subclass of a data-object base and reaches its
 * values through a name-keyed Fields collection. For each field, a class declares a string
 * constant and a StepString built from the same text, and the property getters use that constant
 * as the Fields key. Each class passes its entity name to the base and overrides two
 * KernelGetObject factories, so base code that calls them gets the concrete type back. Value
 * properties return the field object itself, read and written through Value. Reference properties
 * unwrap Value into another entity, and collection properties return a ChildList. CYRIZO_REVIEW
 * and DISCUSSION override Initialize to fill starting values, and nested static classes hold the
 * integer codes for choice fields.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;

using GEst.Expression;
using GEst.Expression.Machine;
using VCLib.DataConnector;
using GEst.Util;
using DORVEZO;
using VCLib.Entities;
using VCLib.Common;


namespace DORVEZO.Entities {
// Тип сервиса на удаленном сервере
[Serializable]
public class REMOTE_SERVER_SERVICE_TYPE: DORVEZODataObject {
    // Идентификатор записи
    public const string aRemoteServerServiceTypeID = "RemoteServerServiceTypeID";
    /// <summary>
    /// Every field in these classes is declared as this pair: a constant whose text is the key the
    /// property getter uses to index Fields, and a static read-only StepString built once from that
    /// same text. Renaming the constant changes both the lookup key and the wrapper together.
    /// </summary>
    public static readonly StepString siaRemoteServerServiceTypeID = new StepString(aRemoteServerServiceTypeID);
    // Наименование
    public const string aName = "Name";
    public static readonly StepString siaName = new StepString(aName);
    // Продукт
    public const string pProduct = "Product";
    /// <summary>
    /// The p prefix marks a reference field. Its property reads Fields[pProduct].Value and casts it
    /// to PRODUCT, and its setter stores the entity straight into Value. The a-prefixed fields
    /// instead return the field object and have no setter.
    /// </summary>
    public static readonly StepString sipProduct = new StepString(pProduct);
    public const string ObjectDescription = "Сервис на удаленном сервере";
    /// <summary>
    /// _Entity is the data name that the public constructor hands to the base. ObjectDescription is
    /// only a label constant, and nothing in this class reads it.
    /// </summary>
    public const string _Entity = "DORVEZO.REMOTE_SERVER_SERVICE_TYPE";

	/// <summary>
	/// The parameterless constructor always binds the new object to _Entity. The protected string
	/// overload lets a subclass or factory supply a different data name.
	/// </summary>
	public REMOTE_SERVER_SERVICE_TYPE() : base(_Entity) { }
    protected REMOTE_SERVER_SERVICE_TYPE(string DataName) : base(DataName) { }
    /// <summary>
    /// Used by the three-argument KernelGetObject override below to build an instance for a given
    /// description, apartment and primary-key value; it only forwards those to the base.
    /// </summary>
    protected REMOTE_SERVER_SERVICE_TYPE(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
    /// <summary>
    /// This is the constructor signature .NET serialization looks for when rebuilding an object
    /// whose type implements ISerializable. Here it passes all state to the base.
    /// </summary>
    protected REMOTE_SERVER_SERVICE_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) { }

    /// <summary>
    /// Overriding this factory means base code that calls it receives a REMOTE_SERVER_SERVICE_TYPE
    /// rather than a plain base object. Every class in this file repeats the pattern with its own
    /// protected constructor.
    /// </summary>
    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) {
	    return new REMOTE_SERVER_SERVICE_TYPE(od, apartment, pkValue);
	}
    /// <summary>
    /// The parameterless factory passes this instance's DataName, not _Entity. An object created
    /// through the string constructor with another name therefore yields copies carrying that same
    /// name.
    /// </summary>
    protected override BaseObject KernelGetObject() {
	    return new REMOTE_SERVER_SERVICE_TYPE(DataName);
	}
    /// <summary>Идентификатор записи</summary>
    public GEst.Common.Fields.GuidField RemoteServerServiceTypeID { get { return (GEst.Common.Fields.GuidField)Fields[aRemoteServerServiceTypeID]; } }
    /// <summary>Наименование</summary>
    public GEst.Common.Fields.StringField Name { get { return (GEst.Common.Fields.StringField)Fields[aName]; } }
    /// <summary>Продукт</summary>
    public DORVEZO.Entities.PRODUCT Product { get { return (DORVEZO.Entities.PRODUCT)Fields[pProduct].Value; } set {Fields[pProduct].Value = value;} }
}


// Законодательные акты
[Serializable]
public class CYRIZO_LAW: VCLib.Entities.FILE {
    /// <summary>
    /// No field constants are declared: the class adds no fields of its own and relies on what its
    /// FILE base exposes. It changes only the entity name and the two factories.
    /// </summary>
    public const string ObjectDescription = "Законодательные акты";
    public const string _Entity = "DORVEZO.CYRIZO_LAW";

	/// <summary>
	/// Passing _Entity to the FILE base gives new instances this entity name instead of the one the
	/// base would use on its own.
	/// </summary>
	public CYRIZO_LAW() : base(_Entity) { }
    protected CYRIZO_LAW(string DataName) : base(DataName) { }
    protected CYRIZO_LAW(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
    protected CYRIZO_LAW(SerializationInfo info, StreamingContext context) : base(info, context) { }

    /// <summary>
    /// Returns this concrete type so loaded objects stay CYRIZO_LAW and are not built as plain
    /// FILE records.
    /// </summary>
    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) {
	    return new CYRIZO_LAW(od, apartment, pkValue);
	}
    /// <summary>
    /// Like the overload above, this returns a CYRIZO_LAW and carries over the current DataName.
    /// </summary>
    protected override BaseObject KernelGetObject() {
	    return new CYRIZO_LAW(DataName);
	}
}


// Продукты Raltavio
[Serializable]
public class CYRIZO_PRODUCT: DORVEZODataObject {
    // Идентификатор записи
    public const string aCyrizoProductID = "CyrizoProductID";
    /// <summary>
    /// The record identifier is a GuidField. Its getter returns the field object, so callers read
    /// or assign it through Value.
    /// </summary>
    public static readonly StepString siaCyrizoProductID = new StepString(aCyrizoProductID);
    // Наименование
    public const string aName = "Name";
    public static readonly StepString siaName = new StepString(aName);
    // Версия
    public const string aVersion = "Version";
    public static readonly StepString siaVersion = new StepString(aVersion);
    // Описание
    public const string aDescription = "Description";
    public static readonly StepString siaDescription = new StepString(aDescription);
    // Мажорная версия
    public const string aMajorVersion = "MajorVersion";
    /// <summary>
    /// MajorVersion is an IntField kept apart from the string Version field. Nothing in this class
    /// derives one from the other, so each is written on its own.
    /// </summary>
    public static readonly StepString siaMajorVersion = new StepString(aMajorVersion);
    // Порядок вывода
    public const string aOrderNum = "OrderNum";
    /// <summary>
    /// OrderNum is a plain IntField; this class sets no default for it, unlike DISCUSSION, whose
    /// Initialize puts 10 in its own OrderNum.
    /// </summary>
    public static readonly StepString siaOrderNum = new StepString(aOrderNum);
    // Отображать на сайте
    public const string aShowOnSite = "ShowOnSite";
    /// <summary>
    /// ShowOnSite is a BoolField exposed as a field object; no starting value is assigned here.
    /// </summary>
    public static readonly StepString siaShowOnSite = new StepString(aShowOnSite);
    // Код продукта для Cyrizo
    public const string aCode = "Code";
    /// <summary>
    /// Code is a string field separate from Name and from the Guid identifier, and no uniqueness
    /// rule for it is applied in this class.
    /// </summary>
    public static readonly StepString siaCode = new StepString(aCode);
    public const string ObjectDescription = "Продукты Raltavio";
    public const string _Entity = "DORVEZO.CYRIZO_PRODUCT";

	/// <summary>
	/// A new product starts with only the entity name set; this class has no Initialize override,
	/// so no field gets a starting value here.
	/// </summary>
	public CYRIZO_PRODUCT() : base(_Entity) { }
    protected CYRIZO_PRODUCT(string DataName) : base(DataName) { }
    protected CYRIZO_PRODUCT(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
    protected CYRIZO_PRODUCT(SerializationInfo info, StreamingContext context) : base(info, context) { }

    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) {
	    return new CYRIZO_PRODUCT(od, apartment, pkValue);
	}
    protected override BaseObject KernelGetObject() {
	    return new CYRIZO_PRODUCT(DataName);
	}
    /// <summary>Идентификатор записи</summary>
    public GEst.Common.Fields.GuidField CyrizoProductID { get { return (GEst.Common.Fields.GuidField)Fields[aCyrizoProductID]; } }
    /// <summary>Наименование</summary>
    public GEst.Common.Fields.StringField Name { get { return (GEst.Common.Fields.StringField)Fields[aName]; } }
    /// <summary>Версия</summary>
    public GEst.Common.Fields.StringField Version { get { return (GEst.Common.Fields.StringField)Fields[aVersion]; } }
    /// <summary>Описание</summary>
    public GEst.Common.Fields.StringField Description { get { return (GEst.Common.Fields.StringField)Fields[aDescription]; } }
    /// <summary>Мажорная версия</summary>
    public GEst.Common.Fields.IntField MajorVersion { get { return (GEst.Common.Fields.IntField)Fields[aMajorVersion]; } }
    /// <summary>Порядок вывода</summary>
    public GEst.Common.Fields.IntField OrderNum { get { return (GEst.Common.Fields.IntField)Fields[aOrderNum]; } }
    /// <summary>Отображать на сайте</summary>
    public GEst.Common.Fields.BoolField ShowOnSite { get { return (GEst.Common.Fields.BoolField)Fields[aShowOnSite]; } }
    /// <summary>Код продукта для Cyrizo</summary>
    public GEst.Common.Fields.StringField Code { get { return (GEst.Common.Fields.StringField)Fields[aCode]; } }
}


// Доступ для продажи продуктов Cyrizo
[Serializable]
public class CYRIZO_PRODUCT_LOGIN_INFO: DORVEZODataObject {
    // Идентификатор записи
    public const string aCyrizoProductLoginInfoID = "CyrizoProductLoginInfoID";
    public static readonly StepString siaCyrizoProductLoginInfoID = new StepString(aCyrizoProductLoginInfoID);
    // Продукт
    public const string pCyrizoProduct = "CyrizoProduct";
    /// <summary>
    /// Both links are reference fields. Each getter casts Fields[...].Value, so a null Value comes
    /// back as null, while a Value of another type throws InvalidCastException at the cast.
    /// </summary>
    public static readonly StepString sipCyrizoProduct = new StepString(pCyrizoProduct);
    // Учетные данные
    public const string pLoginInfo = "LoginInfo";
    /// <summary>
    /// LoginInfo points to a LOGIN_INFO entity. Together with CyrizoProduct, each record ties one
    /// product to one set of login data.
    /// </summary>
    public static readonly StepString sipLoginInfo = new StepString(pLoginInfo);
    public const string ObjectDescription = "Доступ к продукту Raltavio";
    public const string _Entity = "DORVEZO.CYRIZO_PRODUCT_LOGIN_INFO";

	/// <summary>
	/// The record carries no own values besides its identifier. Its meaning lies in the two
	/// references, which callers assign through the property setters.
	/// </summary>
	public CYRIZO_PRODUCT_LOGIN_INFO() : base(_Entity) { }
    protected CYRIZO_PRODUCT_LOGIN_INFO(string DataName) : base(DataName) { }
    protected CYRIZO_PRODUCT_LOGIN_INFO(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
    protected CYRIZO_PRODUCT_LOGIN_INFO(SerializationInfo info, StreamingContext context) : base(info, context) { }

    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) {
	    return new CYRIZO_PRODUCT_LOGIN_INFO(od, apartment, pkValue);
	}
    protected override BaseObject KernelGetObject() {
	    return new CYRIZO_PRODUCT_LOGIN_INFO(DataName);
	}
    /// <summary>Идентификатор записи</summary>
    public GEst.Common.Fields.GuidField CyrizoProductLoginInfoID { get { return (GEst.Common.Fields.GuidField)Fields[aCyrizoProductLoginInfoID]; } }
    /// <summary>Продукт</summary>
    public DORVEZO.Entities.CYRIZO_PRODUCT CyrizoProduct { get { return (DORVEZO.Entities.CYRIZO_PRODUCT)Fields[pCyrizoProduct].Value; } set {Fields[pCyrizoProduct].Value = value;} }
    /// <summary>Учетные данные</summary>
    public DORVEZO.Entities.LOGIN_INFO LoginInfo { get { return (DORVEZO.Entities.LOGIN_INFO)Fields[pLoginInfo].Value; } set {Fields[pLoginInfo].Value = value;} }
}


// Регион внедрения
[Serializable]
public class CYRIZO_REGION: DORVEZODataObject {
    // Идентификатор записи
    public const string aCyrizoRegionID = "CyrizoRegionID";
    public static readonly StepString siaCyrizoRegionID = new StepString(aCyrizoRegionID);
    // Код региона
    public const string aRegionCode = "RegionCode";
    /// <summary>
    /// RegionCode is an IntField distinct from the Guid identifier, so two records can be compared
    /// by code without touching the key.
    /// </summary>
    public static readonly StepString siaRegionCode = new StepString(aRegionCode);
    // Наименование
    public const string aName = "Name";
    public static readonly StepString siaName = new StepString(aName);
    // Координаты точек
    public const string aCoords = "Coords";
    /// <summary>
    /// The coordinate points are held in one string field. This class neither parses nor checks
    /// that string.
    /// </summary>
    public static readonly StepString siaCoords = new StepString(aCoords);
    // Регионы объектов
    public const string cRegionObjects = "RegionObjects";
    /// <summary>
    /// The c prefix marks a collection field. The property casts the Fields entry to ChildList and
    /// has no setter, so members are changed through the list itself.
    /// </summary>
    public static readonly StepString sicRegionObjects = new StepString(cRegionObjects);
    public const string ObjectDescription = "Регион внедрения";
    public const string _Entity = "DORVEZO.CYRIZO_REGION";

	/// <summary>
	/// Region records have no Initialize override; all five fields start as the base leaves them.
	/// </summary>
	public CYRIZO_REGION() : base(_Entity) { }
    protected CYRIZO_REGION(string DataName) : base(DataName) { }
    protected CYRIZO_REGION(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
    protected CYRIZO_REGION(SerializationInfo info, StreamingContext context) : base(info, context) { }

    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) {
	    return new CYRIZO_REGION(od, apartment, pkValue);
	}
    protected override BaseObject KernelGetObject() {
	    return new CYRIZO_REGION(DataName);
	}
    /// <summary>Идентификатор записи</summary>
    public GEst.Common.Fields.GuidField CyrizoRegionID { get { return (GEst.Common.Fields.GuidField)Fields[aCyrizoRegionID]; } }
    /// <summary>Код региона</summary>
    public GEst.Common.Fields.IntField RegionCode { get { return (GEst.Common.Fields.IntField)Fields[aRegionCode]; } }
    /// <summary>Наименование</summary>
    public GEst.Common.Fields.StringField Name { get { return (GEst.Common.Fields.StringField)Fields[aName]; } }
    /// <summary>Координаты точек</summary>
    public GEst.Common.Fields.StringField Coords { get { return (GEst.Common.Fields.StringField)Fields[aCoords]; } }
    /// <summary>Регионы объектов</summary>
    public GEst.Common.Collections.ChildList RegionObjects { get { return (GEst.Common.Collections.ChildList)Fields[cRegionObjects]; } }
}


// Отзывы к компании
[Serializable]
public class CYRIZO_REVIEW: DORVEZODataObject {
    // Идентификатор записи
    public const string aCyrizoReviewID = "CyrizoReviewID";
    public static readonly StepString siaCyrizoReviewID = new StepString(aCyrizoReviewID);
    // Фамилия и имя
    public const string aLastAndName = "LastAndName";
    public static readonly StepString siaLastAndName = new StepString(aLastAndName);
    // Должность, Учреждение
    public const string aPlaceAndOffice = "PlaceAndOffice";
    public static readonly StepString siaPlaceAndOffice = new StepString(aPlaceAndOffice);
    // Отзыв компании
    public const string aReview_text = "Review_text";
    /// <summary>
    /// The review body is one string field. Its getter returns the field object, as for the name
    /// and position fields above.
    /// </summary>
    public static readonly StepString siaReview_text = new StepString(aReview_text);
    // Порядковый номер
    public const string aNumber = "Number";
    /// <summary>
    /// Number is the field Initialize fills from the generated sequence. With a counter that counts
    /// up, reviews created one after another get increasing numbers, which suits ordering.
    /// </summary>
    public static readonly StepString siaNumber = new StepString(aNumber);
    public const string ObjectDescription = "Отзывы на компанию.";
    public const string _Entity = "DORVEZO.CYRIZO_REVIEW";

	/// <summary>
	/// Creating a review through this constructor ends in Initialize, provided the base calls it;
	/// that is where Number is assigned.
	/// </summary>
	public CYRIZO_REVIEW() : base(_Entity) { }
    protected CYRIZO_REVIEW(string DataName) : base(DataName) { }
    protected CYRIZO_REVIEW(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
    protected CYRIZO_REVIEW(SerializationInfo info, StreamingContext context) : base(info, context) { }

    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) {
	    return new CYRIZO_REVIEW(od, apartment, pkValue);
	}
    protected override BaseObject KernelGetObject() {
	    return new CYRIZO_REVIEW(DataName);
	}
    /// <summary>Идентификатор записи</summary>
    public GEst.Common.Fields.GuidField CyrizoReviewID { get { return (GEst.Common.Fields.GuidField)Fields[aCyrizoReviewID]; } }
    /// <summary>Фамилия и имя</summary>
    public GEst.Common.Fields.StringField LastAndName { get { return (GEst.Common.Fields.StringField)Fields[aLastAndName]; } }
    /// <summary>Должность, Учреждение</summary>
    public GEst.Common.Fields.StringField PlaceAndOffice { get { return (GEst.Common.Fields.StringField)Fields[aPlaceAndOffice]; } }
    /// <summary>Отзыв компании</summary>
    public GEst.Common.Fields.StringField Review_text { get { return (GEst.Common.Fields.StringField)Fields[aReview_text]; } }
    /// <summary>Порядковый номер</summary>
    public GEst.Common.Fields.IntField Number { get { return (GEst.Common.Fields.IntField)Fields[aNumber]; } }
/// <summary>
/// Инициализация объекта
/// </summary>
    protected override void Initialize() { 
      // A number is drawn for every new review before the base initialization runs, so the base
      // step already sees Number filled in; each creation consumes one value from the counter
      // keyed by this entity name and "cyrizo_review_num".
      Number.Value = VCLib.Entities.COMMON_GEN_NUMBERS.GenerateNumber(_Entity, "cyrizo_review_num");
      // Number is assigned before this call here, while DISCUSSION below sets its values after
      // base.Initialize. Keep each order if either method changes.
      base.Initialize();
    }
}


// Сервер Cyrizo
[Serializable]
public class CYRIZO_SERVER: DORVEZODataObject {
    // Идентификатор записи
    public const string aCyrizoServerID = "CyrizoServerID";
    public static readonly StepString siaCyrizoServerID = new StepString(aCyrizoServerID);
    // Действующий
    public const string aIsActive = "IsActive";
    public static readonly StepString siaIsActive = new StepString(aIsActive);
    // IP адрес
    public const string aIP = "IP";
    /// <summary>
    /// IP is a plain string field. No address format check is made in this class.
    /// </summary>
    public static readonly StepString siaIP = new StepString(aIP);
    // Контрагент
    public const string pClient = "Client";
    /// <summary>
    /// Client and Address are reference fields to CLIENT and ADDRESS entities. Assigning through
    /// the setters stores the entity object into the field's Value.
    /// </summary>
    public static readonly StepString sipClient = new StepString(pClient);
    // Физический адрес
    public const string pAddress = "Address";
    public static readonly StepString sipAddress = new StepString(pAddress);
    public const string ObjectDescription = "Сервер Cyrizo";
    public const string _Entity = "DORVEZO.CYRIZO_SERVER";

	/// <summary>
	/// A server record gets no default for IsActive here, because this class has no Initialize
	/// override.
	/// </summary>
	public CYRIZO_SERVER() : base(_Entity) { }
    protected CYRIZO_SERVER(string DataName) : base(DataName) { }
    protected CYRIZO_SERVER(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
    protected CYRIZO_SERVER(SerializationInfo info, StreamingContext context) : base(info, context) { }

    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) {
	    return new CYRIZO_SERVER(od, apartment, pkValue);
	}
    protected override BaseObject KernelGetObject() {
	    return new CYRIZO_SERVER(DataName);
	}
    /// <summary>Идентификатор записи</summary>
    public GEst.Common.Fields.GuidField CyrizoServerID { get { return (GEst.Common.Fields.GuidField)Fields[aCyrizoServerID]; } }
    /// <summary>Действующий</summary>
    public GEst.Common.Fields.BoolField IsActive { get { return (GEst.Common.Fields.BoolField)Fields[aIsActive]; } }
    /// <summary>IP адрес</summary>
    public GEst.Common.Fields.StringField IP { get { return (GEst.Common.Fields.StringField)Fields[aIP]; } }
    /// <summary>Контрагент</summary>
    public DORVEZO.Entities.CLIENT Client { get { return (DORVEZO.Entities.CLIENT)Fields[pClient].Value; } set {Fields[pClient].Value = value;} }
    /// <summary>Физический адрес</summary>
    public DORVEZO.Entities.ADDRESS Address { get { return (DORVEZO.Entities.ADDRESS)Fields[pAddress].Value; } set {Fields[pAddress].Value = value;} }
}


// Вакансии персонала
[Serializable]
public class CYRIZO_VACANCY: DORVEZODataObject {
    // Идентификатор записи
    public const string aCyrizoVacancyID = "CyrizoVacancyID";
    public static readonly StepString siaCyrizoVacancyID = new StepString(aCyrizoVacancyID);
    // Название вакансии
    public const string aName = "Name";
    public static readonly StepString siaName = new StepString(aName);
    // Требования к кандидатам
    public const string aKnowledge = "Knowledge";
    public static readonly StepString siaKnowledge = new StepString(aKnowledge);
    // Мы предлагаем
    public const string aWelcome = "Welcome";
    public static readonly StepString siaWelcome = new StepString(aWelcome);
    // Обязаннонсти
    public const string aCircs = "Circs";
    public static readonly StepString siaCircs = new StepString(aCircs);
    // Тип трудоустройства
    public const string chWorkType = "WorkType";
    /// <summary>
    /// The ch prefix marks a ChoiceField. The integers it accepts in this class are the constants
    /// in _WorkType below.
    /// </summary>
    public static readonly StepString sichWorkType = new StepString(chWorkType);
    public const string ObjectDescription = "Вакансии Raltavio";
    public const string _Entity = "DORVEZO.CYRIZO_VACANCY";

	public CYRIZO_VACANCY() : base(_Entity) { }
    protected CYRIZO_VACANCY(string DataName) : base(DataName) { }
    protected CYRIZO_VACANCY(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
    protected CYRIZO_VACANCY(SerializationInfo info, StreamingContext context) : base(info, context) { }

    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) {
	    return new CYRIZO_VACANCY(od, apartment, pkValue);
	}
    protected override BaseObject KernelGetObject() {
	    return new CYRIZO_VACANCY(DataName);
	}
    /// <summary>Идентификатор записи</summary>
    public GEst.Common.Fields.GuidField CyrizoVacancyID { get { return (GEst.Common.Fields.GuidField)Fields[aCyrizoVacancyID]; } }
    /// <summary>Название вакансии</summary>
    public GEst.Common.Fields.StringField Name { get { return (GEst.Common.Fields.StringField)Fields[aName]; } }
    /// <summary>Требования к кандидатам</summary>
    public GEst.Common.Fields.StringField Knowledge { get { return (GEst.Common.Fields.StringField)Fields[aKnowledge]; } }
    /// <summary>Мы предлагаем</summary>
    public GEst.Common.Fields.StringField Welcome { get { return (GEst.Common.Fields.StringField)Fields[aWelcome]; } }
    /// <summary>Обязаннонсти</summary>
    public GEst.Common.Fields.StringField Circs { get { return (GEst.Common.Fields.StringField)Fields[aCircs]; } }
    /// <summary>Тип трудоустройства</summary>
    public GEst.Common.Fields.ChoiceField WorkType { get { return (GEst.Common.Fields.ChoiceField)Fields[chWorkType]; } }
    /// <summary>
    /// These codes are what WorkType stores: 0 full time, 1 part time as an employee, 2 part time
    /// as self-employed, 3 remote. For example, a remote position would have WorkType.Value set to
    /// _WorkType._3. Keep these numbers unchanged, because stored records hold the integers, not
    /// the names.
    /// </summary>
    public static  class _WorkType {
	  // Полный рабочий день
      public const int _0 = 0; 
	  // Неполный рабочий день-Сотрудник
      public const int _1 = 1; 
	  // Неполный рабочий день-Самозанятый
      public const int _2 = 2; 
	  // Удаленная работа
      public const int _3 = 3; 
    }
}


// Госпитализация МСЭ
[Serializable]
public class HOSPITALIZATION: DORVEZODataObject {
    // Идентификатор записи
    public const string aHospitalizationID = "HospitalizationID";
    /// <summary>
    /// The primary key is a GuidField like the other classes; this type has no reference or
    /// collection fields at all.
    /// </summary>
    public static readonly StepString siaHospitalizationID = new StepString(aHospitalizationID);
    // Номер документа
    public const string aReferralNumber = "ReferralNumber";
    public static readonly StepString siaReferralNumber = new StepString(aReferralNumber);
    // Дата направления
    public const string aReferralDate = "ReferralDate";
    /// <summary>
    /// ReferralDate, PlannedDate and HospitalisationDate are three independent DateTimeFields.
    /// Nothing here checks their order, for example that admission is not before the referral.
    /// </summary>
    public static readonly StepString siaReferralDate = new StepString(aReferralDate);
    // Код МКБ
    public const string aMkbCode = "MkbCode";
    /// <summary>
    /// MkbCode is a string field held next to the free-text Diagnosis field. No link between the
    /// two is enforced in this class.
    /// </summary>
    public static readonly StepString siaMkbCode = new StepString(aMkbCode);
    // Ориентировочная дата
    public const string aPlannedDate = "PlannedDate";
    public static readonly StepString siaPlannedDate = new StepString(aPlannedDate);
    // Пациент
    public const string aPatientID = "PatientID";
    /// <summary>
    /// PatientID is a GuidField, not a p-prefixed reference. Its getter returns the field holding
    /// an identifier and casts nothing to an entity type.
    /// </summary>
    public static readonly StepString siaPatientID = new StepString(aPatientID);
    // Дата поступления
    public const string aHospitalisationDate = "HospitalisationDate";
    public static readonly StepString siaHospitalisationDate = new StepString(aHospitalisationDate);
    // Диагноз
    public const string aDiagnosis = "Diagnosis";
    public static readonly StepString siaDiagnosis = new StepString(aDiagnosis);
    // В отделение
    public const string aDivisionTo = "DivisionTo";
    /// <summary>
    /// DivisionTo, BranchFrom and StructureBed are plain strings rather than references, so
    /// whatever is written there is stored as text.
    /// </summary>
    public static readonly StepString siaDivisionTo = new StepString(aDivisionTo);
    // Из филиала
    public const string aBranchFrom = "BranchFrom";
    public static readonly StepString siaBranchFrom = new StepString(aBranchFrom);
    // Структура Кровати
    public const string aStructureBed = "StructureBed";
    public static readonly StepString siaStructureBed = new StepString(aStructureBed);
    public const string ObjectDescription = "Направление на госпитализацию";
    public const string _Entity = "DORVEZO.HOSPITALIZATION";

	/// <summary>
	/// No Initialize override exists here, so every date and text field starts as the base leaves
	/// it.
	/// </summary>
	public HOSPITALIZATION() : base(_Entity) { }
    protected HOSPITALIZATION(string DataName) : base(DataName) { }
    protected HOSPITALIZATION(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
    protected HOSPITALIZATION(SerializationInfo info, StreamingContext context) : base(info, context) { }

    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) {
	    return new HOSPITALIZATION(od, apartment, pkValue);
	}
    protected override BaseObject KernelGetObject() {
	    return new HOSPITALIZATION(DataName);
	}
    /// <summary>Идентификатор записи</summary>
    public GEst.Common.Fields.GuidField HospitalizationID { get { return (GEst.Common.Fields.GuidField)Fields[aHospitalizationID]; } }
    /// <summary>Номер документа</summary>
    public GEst.Common.Fields.StringField ReferralNumber { get { return (GEst.Common.Fields.StringField)Fields[aReferralNumber]; } }
    /// <summary>Дата направления</summary>
    public GEst.Common.Fields.DateTimeField ReferralDate { get { return (GEst.Common.Fields.DateTimeField)Fields[aReferralDate]; } }
    /// <summary>Код МКБ</summary>
    public GEst.Common.Fields.StringField MkbCode { get { return (GEst.Common.Fields.StringField)Fields[aMkbCode]; } }
    /// <summary>Ориентировочная дата</summary>
    public GEst.Common.Fields.DateTimeField PlannedDate { get { return (GEst.Common.Fields.DateTimeField)Fields[aPlannedDate]; } }
    /// <summary>Пациент</summary>
    public GEst.Common.Fields.GuidField PatientID { get { return (GEst.Common.Fields.GuidField)Fields[aPatientID]; } }
    /// <summary>Дата поступления</summary>
    public GEst.Common.Fields.DateTimeField HospitalisationDate { get { return (GEst.Common.Fields.DateTimeField)Fields[aHospitalisationDate]; } }
    /// <summary>Диагноз</summary>
    public GEst.Common.Fields.StringField Diagnosis { get { return (GEst.Common.Fields.StringField)Fields[aDiagnosis]; } }
    /// <summary>В отделение</summary>
    public GEst.Common.Fields.StringField DivisionTo { get { return (GEst.Common.Fields.StringField)Fields[aDivisionTo]; } }
    /// <summary>Из филиала</summary>
    public GEst.Common.Fields.StringField BranchFrom { get { return (GEst.Common.Fields.StringField)Fields[aBranchFrom]; } }
    /// <summary>Структура Кровати</summary>
    public GEst.Common.Fields.StringField StructureBed { get { return (GEst.Common.Fields.StringField)Fields[aStructureBed]; } }
}


// Обсуждения
[Serializable]
public class DISCUSSION: DORVEZODataObject {
    // Идентификатор записи
    public const string aDiscussionID = "DiscussionID";
    public static readonly StepString siaDiscussionID = new StepString(aDiscussionID);
    // Тема обсуждения
    public const string aTheme = "Theme";
    public static readonly StepString siaTheme = new StepString(aTheme);
    // Описание
    public const string aDescr = "Descr";
    public static readonly StepString siaDescr = new StepString(aDescr);
    // Порядок вывода
    public const string aOrderNum = "OrderNum";
    public static readonly StepString siaOrderNum = new StepString(aOrderNum);
    // Доступность
    public const string aIsActive = "IsActive";
    public static readonly StepString siaIsActive = new StepString(aIsActive);
    // Дата начала
    public const string aCreationDT = "CreationDT";
    /// <summary>
    /// CreationDT gets the current UTC time in Initialize. EndDT gets no value there and stays as
    /// the base leaves it.
    /// </summary>
    public static readonly StepString siaCreationDT = new StepString(aCreationDT);
    // Дата окончания
    public const string aEndDT = "EndDT";
    public static readonly StepString siaEndDT = new StepString(aEndDT);
    // Результат обсуждения
    public const string aDiscussionResult = "DiscussionResult";
    public static readonly StepString siaDiscussionResult = new StepString(aDiscussionResult);
    // Статус обсуждения
    public const string chStatus = "Status";
    /// <summary>
    /// Status is a ChoiceField whose codes are listed in _Status. Initialize starts it at
    /// _Status._0.
    /// </summary>
    public static readonly StepString sichStatus = new StepString(chStatus);
    // Регион внедрения
    public const string pSiteRegion = "SiteRegion";
    /// <summary>
    /// SiteRegion is a reference to SITE_REGION, not to CYRIZO_REGION, even though the comment
    /// above names the same kind of region.
    /// </summary>
    public static readonly StepString sipSiteRegion = new StepString(pSiteRegion);
    // Сообщения обсуждения
    public const string cDiscussionMessages = "DiscussionMessages";
    /// <summary>
    /// DiscussionMessages and DiscussionMemberLinks are two child lists reached through getter-only
    /// properties, so their contents change only through the returned ChildList.
    /// </summary>
    public static readonly StepString sicDiscussionMessages = new StepString(cDiscussionMessages);
    // Участники обсуления
    public const string cDiscussionMemberLinks = "DiscussionMemberLinks";
    public static readonly StepString sicDiscussionMemberLinks = new StepString(cDiscussionMemberLinks);
    public const string ObjectDescription = "Обсуждение";
    public const string _Entity = "DORVEZO.DISCUSSION";

	/// <summary>
	/// A discussion built here gets its starting values in the Initialize override below, provided
	/// the base runs it.
	/// </summary>
	public DISCUSSION() : base(_Entity) { }
    protected DISCUSSION(string DataName) : base(DataName) { }
    protected DISCUSSION(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
    protected DISCUSSION(SerializationInfo info, StreamingContext context) : base(info, context) { }

    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, Object pkValue) {
	    return new DISCUSSION(od, apartment, pkValue);
	}
    protected override BaseObject KernelGetObject() {
	    return new DISCUSSION(DataName);
	}
    /// <summary>Идентификатор записи</summary>
    public GEst.Common.Fields.GuidField DiscussionID { get { return (GEst.Common.Fields.GuidField)Fields[aDiscussionID]; } }
    /// <summary>Тема обсуждения</summary>
    public GEst.Common.Fields.StringField Theme { get { return (GEst.Common.Fields.StringField)Fields[aTheme]; } }
    /// <summary>Описание</summary>
    public GEst.Common.Fields.StringField Descr { get { return (GEst.Common.Fields.StringField)Fields[aDescr]; } }
    /// <summary>Порядок вывода</summary>
    public GEst.Common.Fields.IntField OrderNum { get { return (GEst.Common.Fields.IntField)Fields[aOrderNum]; } }
    /// <summary>Доступность</summary>
    public GEst.Common.Fields.BoolField IsActive { get { return (GEst.Common.Fields.BoolField)Fields[aIsActive]; } }
    /// <summary>Дата начала</summary>
    public GEst.Common.Fields.DateTimeField CreationDT { get { return (GEst.Common.Fields.DateTimeField)Fields[aCreationDT]; } }
    /// <summary>Дата окончания</summary>
    public GEst.Common.Fields.DateTimeField EndDT { get { return (GEst.Common.Fields.DateTimeField)Fields[aEndDT]; } }
    /// <summary>Результат обсуждения</summary>
    public GEst.Common.Fields.StringField DiscussionResult { get { return (GEst.Common.Fields.StringField)Fields[aDiscussionResult]; } }
    /// <summary>Статус обсуждения</summary>
    public GEst.Common.Fields.ChoiceField Status { get { return (GEst.Common.Fields.ChoiceField)Fields[chStatus]; } }
    /// <summary>Регион внедрения</summary>
    public DORVEZO.Entities.SITE_REGION SiteRegion { get { return (DORVEZO.Entities.SITE_REGION)Fields[pSiteRegion].Value; } set {Fields[pSiteRegion].Value = value;} }
    /// <summary>Сообщения обсуждения</summary>
    public GEst.Common.Collections.ChildList DiscussionMessages { get { return (GEst.Common.Collections.ChildList)Fields[cDiscussionMessages]; } }
    /// <summary>Участники обсуления</summary>
    public GEst.Common.Collections.ChildList DiscussionMemberLinks { get { return (GEst.Common.Collections.ChildList)Fields[cDiscussionMemberLinks]; } }
/// <summary>
/// Инициализация объекта
/// </summary>
    protected override void Initialize() { 
      // base.Initialize runs first, so the values below are written after it. If the base
      // initialization touches these fields, these assignments win. The timestamp is taken in UTC,
      // not local time.
      base.Initialize();
      //нач значения
      CreationDT.Value = DateTime.UtcNow;
      // A new discussion is available at once.
      IsActive.Value = true;
      // A new discussion starts at code 0 of _Status.
      Status.Value = _Status._0;
      // The starting display order is 10; for example, a record saved without changing OrderNum
      // keeps 10.
      OrderNum.Value = 10;
    }
    /// <summary>
    /// Status codes: 0 means planned and 1 means open. The code shown here only ever sets 0, so the
    /// move to 1 has to be done by a caller through Status.Value.
    /// </summary>
    public static  class _Status {
	  // Запланировано
      public const int _0 = 0; 
	  // Открыто
      public const int _1 = 1; 
    }
}
} // namespace DORVEZO.Entities
