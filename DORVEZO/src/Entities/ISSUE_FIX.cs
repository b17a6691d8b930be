using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Common.Collections;

using VCLib.Entities;

namespace DORVEZO.Entities
{
  /// <summary>
  /// Сущность "Исправление ошибки". 
  /// </summary>
  [Serializable]
  public class ISSUE_FIX : FILE
  {
    #region Константы

    /// <summary>
    /// Псевдоним для атрибута "Номер исправления".
    /// Тип атрибута: Целое
    /// </summary>
    public const string aFixNumber = "FixNumber";
    /// <summary>
    /// Псевдоним для атрибута "Тип исправления".
    /// Тип атрибута: Варианты выбора
    /// </summary>
    public const string chFixType = "FixType";
    /// <summary>
    /// Псевдоним для ссылки "Файл обновления".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pBuildFile = "BuildFile";
    /// <summary>
    /// Псевдоним для дочерней сущности "Известные проблемы".
    /// </summary>
    public const string cKnownIssueFixes = "KnownIssueFixes";

    /// <summary>
    /// Описание сущности
    /// </summary>
    public const string ObjectDescription = "Исправление ошибки";
    /// <summary>
    /// Сущность
    /// </summary>
    public const string _Entity = "DORVEZO.ISSUE_FIX";
    #endregion

    #region Конструкторы

    ///<summary>
    /// Конструктор без параметров
    ///</summary>
    public ISSUE_FIX()
      : base(_Entity)
    {
    }

    /// <summary>
    /// Конструктор, принимающий имя данных
    /// </summary>
    protected ISSUE_FIX(string DataName)
      : base(DataName)
    {
    }

    /// <summary>
    /// Constructor the framework uses through KernelGetObject(od, apartment, pkValue). The key may
    /// be null.
    /// </summary>
    protected ISSUE_FIX(IObjectDescription od, Apartment apartment, object pkValue)
        : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Deserialization constructor. It only delegates to FILE.
    /// </summary>
    protected ISSUE_FIX(SerializationInfo info, StreamingContext context)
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
      // Must return ISSUE_FIX so the FixType default and the command change below apply to loaded
      // objects too.
      return new ISSUE_FIX(od, apartment, pkValue);
    }

    /// <summary>
    /// Обязательно переопределить метод KernelGetObject, который должен возвращать экземпляр данного класса.
    /// В том числе - если подразумевается абстрактный класс, просто этот метод вообще не пишется.
    /// </summary>
    /// <returns>Возвращает экземпляр данного класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // Copies this instance's DataName into the new object.
      return new ISSUE_FIX(DataName);
    }


    #endregion

    #region Свойства и атрибуты
    /// <summary>
    /// Тип : Число (Целое).
    /// Псевдоним атрибута : FixNumber
    /// </summary>
    public IntField FixNumber
    {
      // The cast assumes the FixNumber field is an IntField. Changing the attribute type breaks
      // this getter.
      get { return (IntField)Fields[aFixNumber]; }
    }
    /// <summary>
    /// Тип : Варианты выбора.
    /// Псевдоним атрибута : FixType
    /// </summary>
    public ChoiceField FixType
    {
      // Holds the fix type. The named values are 1, 2 and 4; a new fix starts at 7.
      get { return (ChoiceField)Fields[chFixType]; }
    }
    /// <summary>
    /// Файл обновления библиотеки
    /// Тип : Ссылка
    /// Псевдоним : BuildFile
    /// </summary>
    public BUILD_FILE BuildFile
    {
      // Null when no build file is set. A value of another entity type fails the cast.
      get { return (BUILD_FILE)Fields[pBuildFile].Value; }
      // The change goes through the field, so it is tracked by the framework.
      set { Fields[pBuildFile].Value = value; }

    }
    /// <summary>
    /// Дочерняя сущность Известные проблемы
    /// Псевдоним : KnownIssueFixes
    /// </summary>
    public ChildList KnownIssueFixes
    {
      // Child collection linking this fix to known issues through KNOWN_ISSUE_FIX records.
      get { return (ChildList)Fields[cKnownIssueFixes]; }
    }
    #endregion

    #region Встраиваемые статические псевдонимы путей к атрибутам

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Номер исправления".
    /// Тип соответствующего атрибута: Число (Целое)
    /// </summary>
    public static readonly StepString siaFixNumber = new StepString(aFixNumber);
    /// <summary>
    /// Статический псевдоним шага к атрибуту "Тип исправления".
    /// Тип соответствующего атрибута: Варианты выбора
    /// </summary>
    public static readonly StepString sichFixType = new StepString(chFixType);
    /// <summary>
    /// Статический псевдоним шага к ссылке "Файл обновления"
    /// </summary>
    public static readonly StepString sipBuildFile = new StepString(pBuildFile);
    /// <summary>
    /// Статический псевдоним шага к дочерней сущности "Известные проблемы"
    /// </summary>
    public static readonly StepString sicKnownIssueFixes = new StepString(cKnownIssueFixes);

    /// <summary>
    /// Тип исправления. Именованные константы значений.
    /// </summary>
    public static class _FixType
    {
      /// <summary>
      /// The values are 1, 2 and 4. Initialize sets 7, which is 1 + 2 + 4, the sum of all three.
      /// </summary>
      public const int
        _1 = 1, // Ошибка
        _2 = 2, // Усовершенствование
        _4 = 4; // Бюджет
    }

    #endregion

    #region Расширение базового функционала

    /// <summary>
    /// Sets the default fix type after base initialization, so the base cannot overwrite it.
    /// </summary>
    protected override void Initialize()
    {
      // Must run before the assignment below, or base defaults could replace the fix type.
      base.Initialize();
      // 7 is not one of the named constants; it equals _1 + _2 + _4.
      FixType.Value = 7;
    }

    /// <summary>
    /// Adjusts the command list offered for this entity.
    /// </summary>
    public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
    {
      // Collects the base commands first, so the removal below has something to act on.
      base.DefineCommands(collection, bo, context, requestType);
      // Removes the standard "new object" command, so new fixes cannot be created from this
      // command list.
      collection.RemoveByName(BaseObject.NewObjectCommandName);
    }

    #endregion
  }
}
