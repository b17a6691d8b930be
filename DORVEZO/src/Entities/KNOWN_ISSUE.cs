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
  /// Сущность "Известная проблема".
  /// </summary>
  [Serializable]
  public class KNOWN_ISSUE : DORVEZODataObject
  {
    #region Константы

    /// <summary>
    /// Псевдоним для атрибута "KnownIssueID".
    /// Тип атрибута: Уникальный идентификатор
    /// </summary>
    public const string aKnownIssueID = "KnownIssueID";
    /// <summary>
    /// Псевдоним для атрибута "Сборка 'до'".
    /// Тип атрибута: Строка(50)
    /// </summary>
    public const string aBuildTo = "BuildTo";
    /// <summary>
    /// Псевдоним для атрибута "Описание проблемы".
    /// Тип атрибута: Строка(2048)
    /// </summary>
    public const string aIssueDescription = "IssueDescription";
    /// <summary>
    /// Псевдоним для ссылки "Файл обновления 'от'".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pBuildFileFrom = "BuildFileFrom";

    /// <summary>
    /// Описание сущности
    /// </summary>
    public const string ObjectDescription = "Известная проблема";
    /// <summary>
    /// Сущность
    /// </summary>
    public const string _Entity = "DORVEZO.KNOWN_ISSUE";
    #endregion

    #region Конструкторы

    ///<summary>
    /// Конструктор без параметров
    ///</summary>
    public KNOWN_ISSUE()
      : base(_Entity)
    {
    }

    /// <summary>
    /// Конструктор, принимающий имя данных
    /// </summary>
    protected KNOWN_ISSUE(string DataName)
      : base(DataName)
    {
    }

    /// <summary>
    /// Constructor the framework uses through KernelGetObject(od, apartment, pkValue). The key may
    /// be null.
    /// </summary>
    protected KNOWN_ISSUE(IObjectDescription od, Apartment apartment, object pkValue)
        : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Deserialization constructor. It only delegates to DORVEZODataObject.
    /// </summary>
    protected KNOWN_ISSUE(SerializationInfo info, StreamingContext context)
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
      // Returns KNOWN_ISSUE, so objects created for this description have this type.
      return new KNOWN_ISSUE(od, apartment, pkValue);
    }

    /// <summary>
    /// Обязательно переопределить метод KernelGetObject, который должен возвращать экземпляр данного класса.
    /// В том числе - если подразумевается абстрактный класс, просто этот метод вообще не пишется.
    /// </summary>
    /// <returns>Возвращает экземпляр данного класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // Copies this instance's DataName into the new object.
      return new KNOWN_ISSUE(DataName);
    }

    #endregion

    #region Свойства и атрибуты

    #region Уникальный идентификатор
    /// <summary>
    /// Тип : Уникальный идентификатор.
    /// Псевдоним атрибута : KnownIssueID
    /// </summary>
    public GuidField KnownIssueID
    {
      // Identifier field. The cast assumes the attribute is a GuidField.
      get { return (GuidField)Fields[aKnownIssueID]; }
    }
    #endregion
    /// <summary>
    /// Тип : Строка(50).
    /// Псевдоним атрибута : BuildTo
    /// </summary>
    public StringField BuildTo
    {
      // Limited to 50 characters, half the 100 allowed for build versions in BUILD_FILE.
      get { return (StringField)Fields[aBuildTo]; }
    }
    /// <summary>
    /// Тип : Строка(2048).
    /// Псевдоним атрибута : IssueDescription
    /// </summary>
    public StringField IssueDescription
    {
      // Up to 2048 characters. No check is made in this class.
      get { return (StringField)Fields[aIssueDescription]; }
    }

    #region Ссылка на сущность 
    /// <summary>
    /// Базовая сборка библиотеки
    /// Тип : Ссылка
    /// Псевдоним : BuildFileFrom
    /// </summary>
    public BUILD_FILE BuildFileFrom
    {
      // Base build the issue starts from. It is null when not set, and a value of another type
      // fails the cast.
      get { return (BUILD_FILE)Fields[pBuildFileFrom].Value; }
      // The change goes through the field, so it is tracked by the framework.
      set { Fields[pBuildFileFrom].Value = value; }
    }
    #endregion
    #endregion

    #region Встраиваемые статические псевдонимы путей к атрибутам

    #region Статический псевдоним шага к атрибуту "KnownIssueID"
    /// <summary>
    /// Статический псевдоним шага к атрибуту "KnownIssueID".
    /// Тип соответствующего атрибута: Уникальный идентификатор
    /// </summary>
    public static readonly StepString siaKnownIssueID = new StepString(aKnownIssueID);
    #endregion

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Сборка 'до'".
    /// Тип соответствующего атрибута: Строка(50)
    /// </summary>
    public static readonly StepString siaBuildTo = new StepString(aBuildTo);
    /// <summary>
    /// Статический псевдоним шага к атрибуту "Описание проблемы".
    /// Тип соответствующего атрибута: Строка(2048)
    /// </summary>
    public static readonly StepString siaIssueDescription = new StepString(aIssueDescription);
    /// <summary>
    /// Статический псевдоним шага к ссылке "Базовая сборка библиотеки"
    /// </summary>
    public static readonly StepString sipBuildFileFrom = new StepString(pBuildFileFrom);

    #endregion
  }
}
