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
  /// Сущность "Данные периода". 
  /// </summary>
  [Serializable]
  public class PERIOD_DATA : DORVEZODataObject
  {
    #region Константы

    /// <summary>
    /// Псевдоним для атрибута "PeriodDataID".
    /// Тип атрибута: Уникальный идентификатор
    /// </summary>
    public const string aPeriodDataID = "PeriodDataID";
    /// <summary>
    /// Псевдоним для атрибута "Дата (с)".
    /// Тип атрибута: Дата
    /// </summary>
    public const string aBeginDate = "BeginDate";
    /// <summary>
    /// Псевдоним для атрибута "Дата (по)".
    /// Тип атрибута: Дата
    /// </summary>
    public const string aEndDate = "EndDate";
    /// <summary>
    /// Псевдоним для атрибута "Количество".
    /// Тип атрибута: Число (Целое).
    /// </summary>
    public const string aCountData = "CountData";
    /// <summary>
    /// Псевдоним для атрибута "Категория объекта".
    /// Тип атрибута: Варианты выбора
    /// </summary>
    public const string chPeriodDataCategory = "PeriodDataCategory";
    /// <summary>
    /// Псевдоним для атрибута "Тип объекта".
    /// Тип атрибута: Варианты выбора
    /// </summary>
    public const string chPeriodDataType = "PeriodDataType";
    /// <summary>
    /// Псевдоним для ссылки "Районы".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pPoliticalDistrict = "PoliticalDistrict";
    /// <summary>
    /// Описание сущности
    /// </summary>
    public const string ObjectDescription = "Данные периода";
    /// <summary>
    /// Сущность
    /// </summary>
    public const string _Entity = "DORVEZO.PERIOD_DATA";
    #endregion

    #region Конструкторы

    ///<summary>
    /// Конструктор без параметров
    ///</summary>
    public PERIOD_DATA()
      : base(_Entity)
    {
    }

    /// <summary>
    /// Конструктор, принимающий имя данных
    /// </summary>
    protected PERIOD_DATA(string DataName)
      : base(DataName)
    {
    }

    /// <summary>
    /// Constructor the framework uses through KernelGetObject(od, apartment, pkValue). The key may
    /// be null.
    /// </summary>
    protected PERIOD_DATA(IObjectDescription od, Apartment apartment, object pkValue)
        : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Deserialization constructor. It only delegates to DORVEZODataObject.
    /// </summary>
    protected PERIOD_DATA(SerializationInfo info, StreamingContext context)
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
      // Returns PERIOD_DATA, so objects created for this description have this type.
      return new PERIOD_DATA(od, apartment, pkValue);
    }

    /// <summary>
    /// Обязательно переопределить метод KernelGetObject, который должен возвращать экземпляр данного класса.
    /// В том числе - если подразумевается абстрактный класс, просто этот метод вообще не пишется.
    /// </summary>
    /// <returns>Возвращает экземпляр данного класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // Copies this instance's DataName into the new object.
      return new PERIOD_DATA(DataName);
    }


    #endregion

    #region Свойства и атрибуты
    #region Уникальный идентификатор
    /// <summary>
    /// Тип : Уникальный идентификатор.
    /// Псевдоним атрибута : PeriodDataID
    /// </summary>
    public GuidField PeriodDataID
    {
      // Identifier field. The cast assumes the attribute is a GuidField.
      get { return (GuidField)Fields[aPeriodDataID]; }
    }
    #endregion
    /// <summary>
    /// Тип : Дата.
    /// Псевдоним атрибута : BeginDate
    /// </summary>
    public DateTimeField BeginDate
    {
      // Start of the period. No ordering against EndDate is checked in this class.
      get { return (DateTimeField)Fields[aBeginDate]; }
    }
    /// <summary>
    /// Тип : Дата.
    /// Псевдоним атрибута : EndDate
    /// </summary>
    public DateTimeField EndDate
    {
      // End of the period. Nothing here requires it to be on or after BeginDate.
      get { return (DateTimeField)Fields[aEndDate]; }
    }
    /// <summary>
    /// Тип : Число (Целое).
    /// Псевдоним атрибута : CountData
    /// </summary>
    public IntField CountData
    {
      // Integer count for the period. No range check is made in this class.
      get { return (IntField)Fields[aCountData]; }
    }
    /// <summary>
    /// Тип : Варианты выбора.
    /// Псевдоним атрибута : PeriodDataCategory
    /// </summary>
    public ChoiceField PeriodDataCategory
    {
      // Choice field. Only the value 1 is named, in _PeriodDataCategory.
      get { return (ChoiceField)Fields[chPeriodDataCategory]; }
    }
    /// <summary>
    /// Тип : Варианты выбора.
    /// Псевдоним атрибута : PeriodDataType
    /// </summary>
    public ChoiceField PeriodDataType
    {
      // Choice field. Only the value 1 is named, in _PeriodDataType.
      get { return (ChoiceField)Fields[chPeriodDataType]; }
    }
    /// <summary>
    /// Районы
    /// Тип : Ссылка
    /// Псевдоним : PoliticalDistrict
    /// </summary>
    public POLITICAL_DISTRICT PoliticalDistrict
    {
      // Null when not set. A value of another entity type fails the cast.
      get { return (POLITICAL_DISTRICT)Fields[pPoliticalDistrict].Value; }
      // The change goes through the field, so it is tracked by the framework.
      set { Fields[pPoliticalDistrict].Value = value; }
    }
    #endregion

    #region Встраиваемые статические псевдонимы путей к атрибутам

    #region Статический псевдоним шага к атрибуту "PeriodDataID"
    /// <summary>
    /// Статический псевдоним шага к атрибуту "PeriodDataID".
    /// Тип соответствующего атрибута: Уникальный идентификатор
    /// </summary>
    public static readonly StepString siaPeriodDataID = new StepString(aPeriodDataID);
    #endregion

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Дата (с)".
    /// Тип соответствующего атрибута: Дата
    /// </summary>
    public static readonly StepString siaBeginDate = new StepString(aBeginDate);
    /// <summary>
    /// Статический псевдоним шага к атрибуту "Дата (по)".
    /// Тип соответствующего атрибута: Дата
    /// </summary>
    public static readonly StepString siaEndDate = new StepString(aEndDate);
    /// <summary>
    /// Статический псевдоним шага к атрибуту "Количество".
    /// Тип соответствующего атрибута: Число (Целое).
    /// </summary>
    public static readonly StepString siaCountData = new StepString(aCountData);
    /// <summary>
    /// Статический псевдоним шага к атрибуту "Категория объекта".
    /// Тип соответствующего атрибута: Варианты выбора
    /// </summary>
    public static readonly StepString sichPeriodDataCategory = new StepString(chPeriodDataCategory);
    /// <summary>
    /// Статический псевдоним шага к атрибуту "Тип объекта".
    /// Тип соответствующего атрибута: Варианты выбора
    /// </summary>
    public static readonly StepString sichPeriodDataType = new StepString(chPeriodDataType);
    /// <summary>
    /// Статический псевдоним шага к ссылке "Районы"
    /// </summary>
    public static readonly StepString sipPoliticalDistrict = new StepString(pPoliticalDistrict);

    /// <summary>
    /// Категория объекта. Именованные константы значений.
    /// </summary>
    public static class _PeriodDataCategory
    {
      /// <summary>
      /// Only value 1 is named. Other stored values have no constant here.
      /// </summary>
      public const int
        _1 = 1;
    }

    /// <summary>
    /// Тип объекта. Именованные константы значений.
    /// </summary>
    public static class _PeriodDataType
    {
      /// <summary>
      /// Only value 1 is named. Other stored values have no constant here.
      /// </summary>
      public const int
        _1 = 1;
    }

    #endregion
  }
}
