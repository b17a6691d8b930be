using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;

using GEst.Expression;

namespace DORVEZO.Entities
{
  /// <summary>
  /// Сущность "Населенный пункт". 
  /// </summary>
  [Serializable]
  public class CITY : DORVEZODataObject
  {
    #region Константы

    /// <summary>
    /// Псевдоним для атрибута "CityID".
    /// Тип атрибута: Уникальный идентификатор
    /// </summary>
    public const string aCityID = "CityID";
    /// <summary>
    /// Псевдоним для атрибута "Имя".
    /// Тип атрибута: Строка 50
    /// </summary>
    public const string aName = "Name";
    /// <summary>
    /// Псевдоним для атрибута "Код КЛАДР".
    /// Тип атрибута: Строка 50
    /// </summary>
    public const string aCode = "Code";
    /// <summary>
    /// Псевдоним для атрибута "Код ОКАТО".
    /// Тип атрибута: Строка 50
    /// </summary>
    public const string aOkato = "Okato";
    /// <summary>
    /// Псевдоним для атрибута "Тип населенного пункта".
    /// Тип атрибута: Строка 50
    /// </summary>
    public const string aCityType = "CityType";
    /// <summary>
    /// Псевдоним для атрибута "Почтовый индекс".
    /// Тип атрибута: Строка 50
    /// </summary>
    public const string aZIPCode = "ZIPCode";
    /// <summary>
    /// Псевдоним для атрибута "Код статуса записи".
    /// Тип атрибута: Число (Целое).
    /// </summary>
    public const string aStatus = "Status";
    /// <summary>
    /// Псевдоним для атрибута "Код актуальности в справочнике".
    /// Тип атрибута: Число (Целое).
    /// </summary>
    public const string aActualStatus = "ActualStatus";
    /// <summary>
    /// Псевдоним для ссылки "Страна".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pCountry = "Country";
    /// <summary>
    /// Псевдоним для ссылки "Регион".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pRegion = "Region";
    /// <summary>
    /// Псевдоним для ссылки "Район".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pRajon = "Rajon";
    /// <summary>
    /// Псевдоним для дочерней сущности "Улицы".
    /// </summary>
    public const string cStreets = "Streets";
    /// <summary>
    /// Описание сущности
    /// </summary>
    public const string ObjectDescription = "Населенный пункт";
    /// <summary>
    /// Сущность
    /// </summary>
    public const string _Entity = "DORVEZO.CITY";
    #endregion

    #region Конструкторы

    ///<summary>
    /// Конструктор без параметров
    ///</summary>
    public CITY()
      : base(_Entity)
    {
    }

    /// <summary>
    /// Конструктор, принимающий имя данных
    /// </summary>
    protected CITY(string DataName)
      : base(DataName)
    {
    }

    /// <summary>
    /// Constructor the framework uses through KernelGetObject(od, apartment, pkValue). The key may
    /// be null.
    /// </summary>
    protected CITY(IObjectDescription od, Apartment apartment, object pkValue)
        : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Deserialization constructor. It only delegates to DORVEZODataObject.
    /// </summary>
    protected CITY(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    #endregion

    #region Реализация BaseObject

    /// <summary>
    /// Обязательно переопределить метод KernelGetObject, который должен возвращать экземпляр данного класса.
    /// В том числе - если подразумевается абстрактный класс, просто этот метод вообще не пишется.
    /// </summary>
    /// <param name="od">Описание помещаемого в ядерные данные объекта</param>
    /// <param name="apartment">Объект размещения</param>
    /// <param name="pkValue">Значение первичного ключа или null</param>
    /// <returns>Возвращает экземпляр данного класса</returns>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      // Returns CITY, so the ActualStatus default applies to objects the framework creates.
      return new CITY(od, apartment, pkValue);
    }

    /// <summary>
    /// Обязательно переопределить метод KernelGetObject, который должен возвращать экземпляр данного класса.
    /// В том числе - если подразумевается абстрактный класс, просто этот метод вообще не пишется.
    /// </summary>
    /// <returns>Возвращает экземпляр данного класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // Copies this instance's DataName into the new object.
      return new CITY(DataName);
    }


    #endregion

    #region Свойства и атрибуты
    #region Уникальный идентификатор
    /// <summary>
    /// Тип : Уникальный идентификатор.
    /// Псевдоним атрибута : CityID
    /// </summary>
    public GuidField CityID
    {
      // Identifier field. The cast assumes the attribute is a GuidField.
      get { return (GuidField)Fields[aCityID]; }
    }
    #endregion
    /// <summary>
    /// Тип : Строка 50.
    /// Псевдоним атрибута : Name
    /// </summary>
    public StringField Name
    {
      // Name of up to 50 characters.
      get { return (StringField)Fields[aName]; }
    }
    /// <summary>
    /// Тип : Строка 50.
    /// Псевдоним атрибута : Code
    /// </summary>
    public StringField Code
    {
      // Code of up to 50 characters. The country Code, by contrast, is limited to 2.
      get { return (StringField)Fields[aCode]; }
    }
    /// <summary>
    /// Тип : Строка 50.
    /// Псевдоним атрибута : Okato
    /// </summary>
    public StringField Okato
    {
      // Code of up to 50 characters.
      get { return (StringField)Fields[aOkato]; }
    }
    /// <summary>
    /// Тип : Строка 50.
    /// Псевдоним атрибута : CityType
    /// </summary>
    public StringField CityType
    {
      // Kept as free text of up to 50 characters, not as a choice field.
      get { return (StringField)Fields[aCityType]; }
    }
    /// <summary>
    /// Тип : Строка 50.
    /// Псевдоним атрибута : ZIPCode
    /// </summary>
    public StringField ZIPCode
    {
      // Postal code is stored as a string, so leading zeros are preserved.
      get { return (StringField)Fields[aZIPCode]; }
    }
    /// <summary>
    /// Тип : Число (Целое).
    /// Псевдоним атрибута : Status
    /// </summary>
    public IntField Status
    {
      // Integer status with no named values in this class.
      get { return (IntField)Fields[aStatus]; }
    }
    /// <summary>
    /// Тип : Число (Целое).
    /// Псевдоним атрибута : ActualStatus
    /// </summary>
    public IntField ActualStatus
    {
      // Initialize sets this to 0 for new objects.
      get { return (IntField)Fields[aActualStatus]; }
    }
    /// <summary>
    /// Страна
    /// Тип : Ссылка
    /// Псевдоним : Country
    /// </summary>
    public COUNTRY Country
    {
      // Null when not set. A value of another entity type fails the cast.
      get { return (COUNTRY)Fields[pCountry].Value; }
      // The change goes through the field, so it is tracked by the framework.
      set { Fields[pCountry].Value = value; }
    }
    /// <summary>
    /// Регион
    /// Тип : Ссылка
    /// Псевдоним : Region
    /// </summary>
    public REGION Region
    {
      // Null when not set. A value of another entity type fails the cast.
      get { return (REGION)Fields[pRegion].Value; }
      // The change goes through the field, so it is tracked by the framework.
      set { Fields[pRegion].Value = value; }
    }
    /// <summary>
    /// Район
    /// Тип : Ссылка
    /// Псевдоним : Rajon
    /// </summary>
    public RAJON Rajon
    {
      // Null when not set. A value of another entity type fails the cast.
      get { return (RAJON)Fields[pRajon].Value; }
      // The change goes through the field, so it is tracked by the framework.
      set { Fields[pRajon].Value = value; }
    }
    /// <summary>
    /// Дочерняя сущность Улицы
    /// Псевдоним : Streets
    /// </summary>
    public ChildList Streets
    {
      // Child collection of street records for this city.
      get { return (ChildList)Fields[cStreets]; }
    }
    #endregion

    #region Встраиваемые статические псевдонимы путей к атрибутам

    #region Статический псевдоним шага к атрибуту "CityID"
    /// <summary>
    /// Статический псевдоним шага к атрибуту "CityID".
    /// Тип соответствующего атрибута: Уникальный идентификатор
    /// </summary>
    public static readonly StepString siaCityID = new StepString(aCityID);
    #endregion

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Имя".
    /// Тип соответствующего атрибута: Строка 50
    /// </summary>
    public static readonly StepString siaName = new StepString(aName);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Код КЛАДР".
    /// Тип соответствующего атрибута: Строка 50
    /// </summary>
    public static readonly StepString siaCode = new StepString(aCode);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Код ОКАТО".
    /// Тип соответствующего атрибута: Строка 50
    /// </summary>
    public static readonly StepString siaOkato = new StepString(aOkato);
    /// <summary>
    /// Статический псевдоним шага к атрибуту "Тип населенного пункта".
    /// Тип соответствующего атрибута: Строка 50
    /// </summary>
    public static readonly StepString siaCityType = new StepString(aCityType);
    /// <summary>
    /// Статический псевдоним шага к атрибуту "Почтовый индекс".
    /// Тип соответствующего атрибута: Строка 50
    /// </summary>
    public static readonly StepString siaZIPCode = new StepString(aZIPCode);
    /// <summary>
    /// Статический псевдоним шага к атрибуту "Код статуса записи".
    /// Тип соответствующего атрибута: Число (Целое).
    /// </summary>
    public static readonly StepString siaStatus = new StepString(aStatus);
    /// <summary>
    /// Статический псевдоним шага к атрибуту "Код актуальности в справочнике".
    /// Тип соответствующего атрибута: Число (Целое).
    /// </summary>
    public static readonly StepString siaActualStatus = new StepString(aActualStatus);
    /// <summary>
    /// Статический псевдоним шага к ссылке "Страна"
    /// </summary>
    public static readonly StepString sipCountry = new StepString(pCountry);
    /// <summary>
    /// Статический псевдоним шага к ссылке "Регион"
    /// </summary>
    public static readonly StepString sipRegion = new StepString(pRegion);
    /// <summary>
    /// Статический псевдоним шага к ссылке "Район"
    /// </summary>
    public static readonly StepString sipRajon = new StepString(pRajon);
    /// <summary>
    /// Статический псевдоним шага к дочерней сущности "Улицы"
    /// </summary>
    public static readonly StepString sicStreets = new StepString(cStreets);

    #endregion

    #region Расширение базового функционала

    /// <summary>
    /// Sets the ActualStatus default. Here it runs before base initialization, unlike BUILD_FILE
    /// and ISSUE_FIX.
    /// </summary>
    protected override void Initialize()
    {
      // Assigned before base.Initialize, so any value the base sets for this field afterwards
      // replaces the 0.
      ActualStatus.Value = 0;
      // Runs last. Move the assignment below it if the 0 must take precedence over base defaults.
      base.Initialize();
    }

    #endregion
  }
}
