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
  /// Сущность "Исправленная проблема".
  /// </summary>
  [Serializable]
  public class KNOWN_ISSUE_FIX : DORVEZODataObject
  {
    #region Константы

    /// <summary>
    /// Псевдоним для атрибута "KnownIssueFixID".
    /// Тип атрибута: GUID
    /// </summary>
    public const string aKnownIssueFixID = "KnownIssueFixID";
    /// <summary>
    /// Псевдоним для ссылки "Номер исправления".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pIssueFix = "IssueFix";
    /// <summary>
    /// Псевдоним для ссылки "Известная проблема".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pKnownIssue = "KnownIssue";

    /// <summary>
    /// Описание сущности
    /// </summary>
    public const string ObjectDescription = "Исправленная проблема";
    /// <summary>
    /// Сущность
    /// </summary>
    public const string _Entity = "DORVEZO.KNOWN_ISSUE_FIX";
    #endregion

    #region Конструкторы

    ///<summary>
    /// Конструктор без параметров
    ///</summary>
    public KNOWN_ISSUE_FIX()
      : base(_Entity)
    {
    }

    /// <summary>
    /// Конструктор, принимающий имя данных
    /// </summary>
    protected KNOWN_ISSUE_FIX(string DataName)
      : base(DataName)
    {
    }

    /// <summary>
    /// Constructor the framework uses through KernelGetObject(od, apartment, pkValue). The key may
    /// be null.
    /// </summary>
    protected KNOWN_ISSUE_FIX(IObjectDescription od, Apartment apartment, object pkValue)
        : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Deserialization constructor. It only delegates to DORVEZODataObject.
    /// </summary>
    protected KNOWN_ISSUE_FIX(SerializationInfo info, StreamingContext context)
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
      // Returns KNOWN_ISSUE_FIX, so objects created for this description have this type.
      return new KNOWN_ISSUE_FIX(od, apartment, pkValue);
    }

    /// <summary>
    /// Обязательно переопределить метод KernelGetObject, который должен возвращать экземпляр данного класса.
    /// В том числе - если подразумевается абстрактный класс, просто этот метод вообще не пишется.
    /// </summary>
    /// <returns>Возвращает экземпляр данного класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // Copies this instance's DataName into the new object.
      return new KNOWN_ISSUE_FIX(DataName);
    }


    #endregion

    #region Свойства и атрибуты
    /// <summary>
    /// Тип : Уникальный идентификатор.
    /// Псевдоним атрибута : KnownIssueFixID
    /// </summary>
    public GuidField KnownIssueFixID
    {
      // Identifier field. The cast assumes the attribute is a GuidField.
      get { return (GuidField)Fields[aKnownIssueFixID]; }
    }

    #region Ссылка на сущность 

    /// <summary>
    /// Номер исправления
    /// Тип : Ссылка
    /// Псевдоним : IssueFix
    /// </summary>
    public ISSUE_FIX IssueFix
    {
      // One side of the link between a fix and a known issue. It is null when not set.
      get { return (ISSUE_FIX)Fields[pIssueFix].Value; }
      // The change goes through the field, so it is tracked by the framework.
      set { Fields[pIssueFix].Value = value; }
    }

    /// <summary>
    /// Известная проблема
    /// Тип : Ссылка
    /// Псевдоним : KnownIssue
    /// </summary>
    public KNOWN_ISSUE KnownIssue
    {
      // Other side of the link. It is null when not set, and a value of another type fails the
      // cast.
      get { return (KNOWN_ISSUE)Fields[pKnownIssue].Value; }
      // The change goes through the field, so it is tracked by the framework.
      set { Fields[pKnownIssue].Value = value; }
    }


    #endregion
    #endregion

    #region Встраиваемые статические псевдонимы путей к атрибутам

    /// <summary>
    /// Статический псевдоним шага к атрибуту "KnownIssueFixID".
    /// Тип соответствующего атрибута: GUID
    /// </summary>
    public static readonly StepString siaKnownIssueFixID = new StepString(aKnownIssueFixID);
    /// <summary>
    /// Статический псевдоним шага к ссылке "Номер исправления"
    /// </summary>
    public static readonly StepString sipIssueFix = new StepString(pIssueFix);
    /// <summary>
    /// Статический псевдоним шага к ссылке "Известная проблема"
    /// </summary>
    public static readonly StepString sipKnownIssue = new StepString(pKnownIssue);

    #endregion
  }
}
