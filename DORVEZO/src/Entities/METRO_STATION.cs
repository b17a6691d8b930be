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
  /// Сущность "Станция метро". 
  /// </summary>
  [Serializable]
  public class METRO_STATION : DORVEZODataObject
  {
    #region Константы

    /// <summary>
    /// Псевдоним для атрибута "MetroStationID".
    /// Тип атрибута: Уникальный идентификатор
    /// </summary>
    public const string aMetroStationID = "MetroStationID";
    /// <summary>
    /// Псевдоним для атрибута "Имя".
    /// Тип атрибута: Строка 50
    /// </summary>
    public const string aName = "Name";
    /// <summary>
    /// Псевдоним для ссылки "Местоположение".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pSiteArea = "SiteArea";
    /// <summary>
    /// Псевдоним для ссылки "Код КЛАДР для административных единиц".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pCityKLADR = "CityKLADR";
    /// <summary>
    /// Описание сущности
    /// </summary>
    public const string ObjectDescription = "Станция метро";
    /// <summary>
    /// Сущность
    /// </summary>
    public const string _Entity = "DORVEZO.METRO_STATION";
    #endregion

    #region Конструкторы

    ///<summary>
    /// Конструктор без параметров
    ///</summary>
    public METRO_STATION()
      : base(_Entity)
    {
    }

    /// <summary>
    /// Конструктор, принимающий имя данных
    /// </summary>
    protected METRO_STATION(string DataName)
      : base(DataName)
    {
    }

    /// <summary>
    /// Constructor the framework uses through KernelGetObject(od, apartment, pkValue). The key may
    /// be null.
    /// </summary>
    protected METRO_STATION(IObjectDescription od, Apartment apartment, object pkValue)
        : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Deserialization constructor. It only delegates to DORVEZODataObject.
    /// </summary>
    protected METRO_STATION(SerializationInfo info, StreamingContext context)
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
      // Returns METRO_STATION, so objects created for this description have this type.
      return new METRO_STATION(od, apartment, pkValue);
    }

    /// <summary>
    /// Обязательно переопределить метод KernelGetObject, который должен возвращать экземпляр данного класса.
    /// В том числе - если подразумевается абстрактный класс, просто этот метод вообще не пишется.
    /// </summary>
    /// <returns>Возвращает экземпляр данного класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // Copies this instance's DataName into the new object.
      return new METRO_STATION(DataName);
    }


    #endregion

    #region Свойства и атрибуты
    #region Уникальный идентификатор
    /// <summary>
    /// Тип : Уникальный идентификатор.
    /// Псевдоним атрибута : MetroStationID
    /// </summary>
    public GuidField MetroStationID
    {
      // Identifier field. The cast assumes the attribute is a GuidField.
      get { return (GuidField)Fields[aMetroStationID]; }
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
    /// Местоположение
    /// Тип : Ссылка
    /// Псевдоним : SiteArea
    /// </summary>
    public SITE_AREA SiteArea
    {
      // Null when not set. A value of another entity type fails the cast.
      get { return (SITE_AREA)Fields[pSiteArea].Value; }
      // The change goes through the field, so it is tracked by the framework.
      set { Fields[pSiteArea].Value = value; }
    }
    /// <summary>
    /// Код КЛАДР для административных единиц
    /// Тип : Ссылка
    /// Псевдоним : CityKLADR
    /// </summary>
    public CITY CityKLADR
    {
      // Reference to a CITY record, not a stored code string. It is null when not set.
      get { return (CITY)Fields[pCityKLADR].Value; }
      // The change goes through the field, so it is tracked by the framework.
      set { Fields[pCityKLADR].Value = value; }
    }
    #endregion

    #region Встраиваемые статические псевдонимы путей к атрибутам

    #region Статический псевдоним шага к атрибуту "MetroStationID"
    /// <summary>
    /// Статический псевдоним шага к атрибуту "MetroStationID".
    /// Тип соответствующего атрибута: Уникальный идентификатор
    /// </summary>
    public static readonly StepString siaMetroStationID = new StepString(aMetroStationID);
    #endregion

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Имя".
    /// Тип соответствующего атрибута: Строка 50
    /// </summary>
    public static readonly StepString siaName = new StepString(aName);

    /// <summary>
    /// Статический псевдоним шага к ссылке "Местоположение"
    /// </summary>
    public static readonly StepString sipSiteArea = new StepString(pSiteArea);
    /// <summary>
    /// Статический псевдоним шага к ссылке "Код КЛАДР для административных единиц"
    /// </summary>
    public static readonly StepString sipCityKLADR = new StepString(pCityKLADR);

    #endregion

    #region Расширение базового функционала

    /// <summary>
    /// Adds no defaults of its own; the behaviour is the same as the base.
    /// </summary>
    protected override void Initialize()
    {
      // Only delegates. Any default added here should follow this call so the base cannot
      // overwrite it.
      base.Initialize();
    }

    #endregion
  }
}
