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
  /// Сущность "Страна". 
  /// </summary>
  [Serializable]
  public class COUNTRY : DORVEZODataObject
  {
    #region Константы

    /// <summary>
    /// Псевдоним для атрибута "CountryID".
    /// Тип атрибута: Уникальный идентификатор
    /// </summary>
    public const string aCountryID = "CountryID";
    /// <summary>
    /// Псевдоним для атрибута "Имя".
    /// Тип атрибута: Строка 100
    /// </summary>
    public const string aName = "Name";
    /// <summary>
    /// Псевдоним для атрибута "Код КЛАДР".
    /// Тип атрибута: Строка 2
    /// </summary>
    public const string aCode = "Code";
    /// <summary>
    /// Псевдоним для атрибута "Код ОКАТО".
    /// Тип атрибута: Строка 50
    /// </summary>
    public const string aOkato = "Okato";
    /// <summary>
    /// Псевдоним для атрибута "Полное наименование страны".
    /// Тип атрибута: Строка 50
    /// </summary>
    public const string aFullName = "FullName";
    /// <summary>
    /// Псевдоним для атрибута "Код ISO альфа-2".
    /// Тип атрибута: Строка 50
    /// </summary>
    public const string aAlpha2 = "Alpha2";
    /// <summary>
    /// Псевдоним для атрибута "Код ISO альфа-3".
    /// Тип атрибута: Строка 50
    /// </summary>
    public const string aAlpha3 = "Alpha3";
    /// <summary>
    /// Описание сущности
    /// </summary>
    public const string ObjectDescription = "Страна";
    /// <summary>
    /// Сущность
    /// </summary>
    public const string _Entity = "DORVEZO.COUNTRY";
    #endregion

    #region Конструкторы

    ///<summary>
    /// Конструктор без параметров
    ///</summary>
    public COUNTRY()
      : base(_Entity)
    {
    }

    /// <summary>
    /// Конструктор, принимающий имя данных
    /// </summary>
    protected COUNTRY(string DataName)
      : base(DataName)
    {
    }

    /// <summary>
    /// Constructor the framework uses through KernelGetObject(od, apartment, pkValue). The key may
    /// be null.
    /// </summary>
    protected COUNTRY(IObjectDescription od, Apartment apartment, object pkValue)
        : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Deserialization constructor. It only delegates to DORVEZODataObject.
    /// </summary>
    protected COUNTRY(SerializationInfo info, StreamingContext context)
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
      // Returns COUNTRY, so objects created for this description have this type.
      return new COUNTRY(od, apartment, pkValue);
    }

    /// <summary>
    /// Обязательно переопределить метод KernelGetObject, который должен возвращать экземпляр данного класса.
    /// В том числе - если подразумевается абстрактный класс, просто этот метод вообще не пишется.
    /// </summary>
    /// <returns>Возвращает экземпляр данного класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // Copies this instance's DataName into the new object.
      return new COUNTRY(DataName);
    }


    #endregion

    #region Свойства и атрибуты
    #region Уникальный идентификатор
    /// <summary>
    /// Тип : Уникальный идентификатор.
    /// Псевдоним атрибута : CountryID
    /// </summary>
    public GuidField CountryID
    {
      // Identifier field. The cast assumes the attribute is a GuidField.
      get { return (GuidField)Fields[aCountryID]; }
    }
    #endregion
    /// <summary>
    /// Тип : Строка 100.
    /// Псевдоним атрибута : Name
    /// </summary>
    public StringField Name
    {
      // Name of up to 100 characters, twice the 50 allowed for city names.
      get { return (StringField)Fields[aName]; }
    }
    /// <summary>
    /// Тип : Строка 2.
    /// Псевдоним атрибута : Code
    /// </summary>
    public StringField Code
    {
      // Limited to 2 characters by the attribute type. Longer values do not fit this field.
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
    /// Псевдоним атрибута : FullName
    /// </summary>
    public StringField FullName
    {
      // Full name of up to 50 characters, shorter than the 100 allowed for Name.
      get { return (StringField)Fields[aFullName]; }
    }
    /// <summary>
    /// Тип : Строка 50.
    /// Псевдоним атрибута : Alpha2
    /// </summary>
    public StringField Alpha2
    {
      // Stored as a string of up to 50 characters. No length rule is checked in this class.
      get { return (StringField)Fields[aAlpha2]; }
    }
    /// <summary>
    /// Тип : Строка 50.
    /// Псевдоним атрибута : Alpha3
    /// </summary>
    public StringField Alpha3
    {
      // Stored as a string of up to 50 characters. No length rule is checked in this class.
      get { return (StringField)Fields[aAlpha3]; }
    }
    #endregion

    #region Встраиваемые статические псевдонимы путей к атрибутам

    #region Статический псевдоним шага к атрибуту "CountryID"
    /// <summary>
    /// Статический псевдоним шага к атрибуту "CountryID".
    /// Тип соответствующего атрибута: Уникальный идентификатор
    /// </summary>
    public static readonly StepString siaCountryID = new StepString(aCountryID);
    #endregion

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Имя".
    /// Тип соответствующего атрибута: Строка 100
    /// </summary>
    public static readonly StepString siaName = new StepString(aName);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Код КЛАДР".
    /// Тип соответствующего атрибута: Строка 2
    /// </summary>
    public static readonly StepString siaCode = new StepString(aCode);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Код ОКАТО".
    /// Тип соответствующего атрибута: Строка 50
    /// </summary>
    public static readonly StepString siaOkato = new StepString(aOkato);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Полное наименование страны".
    /// Тип соответствующего атрибута: Строка 50
    /// </summary>
    public static readonly StepString siaFullName = new StepString(aFullName);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Код ISO альфа-2".
    /// Тип соответствующего атрибута: Строка 50
    /// </summary>
    public static readonly StepString siaAlpha2 = new StepString(aAlpha2);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Код ISO альфа-3".
    /// Тип соответствующего атрибута: Строка 50
    /// </summary>
    public static readonly StepString siaAlpha3 = new StepString(aAlpha3);
    #endregion
  }
}
