using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;

using GEst.Expression;

namespace DORVEZO.Entities
{
  /// <summary>
  /// Сущность "Район города". 
  /// </summary>
  [Serializable]
  public class DISTRICT : DORVEZODataObject
  {
    #region Константы

    /// <summary>
    /// Псевдоним для атрибута "DistrictID".
    /// Тип атрибута: Уникальный идентификатор
    /// </summary>
    public const string aDistrictID = "DistrictID";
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
    /// Псевдоним для атрибута "Код актуальности в справочнике".
    /// Тип атрибута: Число (Целое).
    /// </summary>
    public const string aActualStatus = "ActualStatus";
    /// <summary>
    /// Псевдоним для атрибута "Тип района города".
    /// Тип атрибута: Строка 50
    /// </summary>
    public const string aDistrictType = "DistrictType";
    /// <summary>
    /// Псевдоним для ссылки "Город".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pCity = "City";
    /// <summary>
    /// Описание сущности
    /// </summary>
    public const string ObjectDescription = "Район города";
    /// <summary>
    /// Сущность
    /// </summary>
    public const string _Entity = "DORVEZO.DISTRICT";
    #endregion

    #region Конструкторы

    ///<summary>
    /// Конструктор без параметров
    ///</summary>
    public DISTRICT()
      : base(_Entity)
    {
    }

    /// <summary>
    /// Конструктор, принимающий имя данных
    /// </summary>
    protected DISTRICT(string DataName)
      : base(DataName)
    {
    }

    /// <summary>
    /// Constructor the framework uses through KernelGetObject(od, apartment, pkValue). The key may
    /// be null.
    /// </summary>
    protected DISTRICT(IObjectDescription od, Apartment apartment, object pkValue)
        : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Deserialization constructor. It only delegates to DORVEZODataObject.
    /// </summary>
    protected DISTRICT(SerializationInfo info, StreamingContext context)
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
      // Returns DISTRICT, so the ActualStatus default applies to objects the framework creates.
      return new DISTRICT(od, apartment, pkValue);
    }

    /// <summary>
    /// Обязательно переопределить метод KernelGetObject, который должен возвращать экземпляр данного класса.
    /// В том числе - если подразумевается абстрактный класс, просто этот метод вообще не пишется.
    /// </summary>
    /// <returns>Возвращает экземпляр данного класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // Copies this instance's DataName into the new object.
      return new DISTRICT(DataName);
    }


    #endregion

    #region Свойства и атрибуты
    #region Уникальный идентификатор
    /// <summary>
    /// Тип : Уникальный идентификатор.
    /// Псевдоним атрибута : DistrictID
    /// </summary>
    public GuidField DistrictID
    {
      // Identifier field. The cast assumes the attribute is a GuidField.
      get { return (GuidField)Fields[aDistrictID]; }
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
      // Code of up to 50 characters.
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
    /// Тип : Число (Целое).
    /// Псевдоним атрибута : ActualStatus
    /// </summary>
    public IntField ActualStatus
    {
      // Initialize sets this to 0 for new objects, the same as in CITY.
      get { return (IntField)Fields[aActualStatus]; }
    }
    /// <summary>
    /// Тип : Строка 50.
    /// Псевдоним атрибута : DistrictType
    /// </summary>
    public StringField DistrictType
    {
      // Kept as free text of up to 50 characters, not as a choice field.
      get { return (StringField)Fields[aDistrictType]; }
    }
    /// <summary>
    /// Город
    /// Тип : Ссылка
    /// Псевдоним : City
    /// </summary>
    public CITY City
    {
      // City this district belongs to. It is null when not set.
      get { return (CITY)Fields[pCity].Value; }
      // The change goes through the field, so it is tracked by the framework.
      set { Fields[pCity].Value = value; }
    }
    #endregion

    #region Встраиваемые статические псевдонимы путей к атрибутам

    #region Статический псевдоним шага к атрибуту "DistrictID"
    /// <summary>
    /// Статический псевдоним шага к атрибуту "DistrictID".
    /// Тип соответствующего атрибута: Уникальный идентификатор
    /// </summary>
    public static readonly StepString siaDistrictID = new StepString(aDistrictID);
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
    /// Статический псевдоним шага к атрибуту "Код актуальности в справочнике".
    /// Тип соответствующего атрибута: Число (Целое).
    /// </summary>
    public static readonly StepString siaActualStatus = new StepString(aActualStatus);
    /// <summary>
    /// Статический псевдоним шага к атрибуту "Тип района города".
    /// Тип соответствующего атрибута: Строка 50
    /// </summary>
    public static readonly StepString siaDistrictType = new StepString(aDistrictType);
    /// <summary>
    /// Статический псевдоним шага к ссылке "Город"
    /// </summary>
    public static readonly StepString sipCity = new StepString(pCity);

    #endregion

    #region Расширение базового функционала

    /// <summary>
    /// Same pattern as CITY: the default is assigned before base initialization.
    /// </summary>
    protected override void Initialize()
    {
      // Assigned before base.Initialize, so any value the base sets for this field afterwards
      // replaces the 0.
      ActualStatus.Value = 0;
      // Runs last, after the ActualStatus assignment.
      base.Initialize();
    }

    #endregion
  }
}
