using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;

using GEst.Expression;
using VCLib.Entities;

namespace DORVEZO.Entities
{
  /// <summary>
  /// Сущность "Файл обновления".
  /// </summary>
  [Serializable]
  public class BUILD_FILE : FILE
  {
    #region Константы

    /// <summary>
    /// Псевдоним для атрибута "Версия сборки".
    /// Тип атрибута: Строка(100)
    /// </summary>
    public const string aBuildVersion = "BuildVersion";

    /// <summary>
    /// Псевдоним для атрибута "Описание сборки".
    /// Тип атрибута: Строка(2048)
    /// </summary>
    public const string aBuildDescription = "BuildDescription";

    /// <summary>
    /// Псевдоним для атрибута "Необходимая версия для установки".
    /// Тип атрибута: Строка(100)
    /// </summary>
    public const string aRequiredVersion = "RequiredVersion";

    /// <summary>
    /// Псевдоним для атрибута "Версия обновлятора".
    /// Тип атрибута: Строка(100)
    /// </summary>
    public const string aUpdaterVersion = "UpdaterVersion";

    /// <summary>
    /// Псевдоним для атрибута "Дата сборки".
    /// Тип атрибута: Строки (ДатаВремя)
    /// </summary>
    public const string aBuildDate = "BuildDate";
    
    /// <summary>
    /// Псевдоним для атрибута "Тип выпуска".
    /// Тип атрибута: Варианты выбора
    /// </summary>
    public const string chBuildType = "BuildType";

    /// <summary>
    /// Псевдоним для ссылки "Модуль продукта CYRIZO".
    /// Тип атрибута: Ссылка
    /// </summary>
    public const string pCyrizoProduct = "CyrizoProduct";

    /// <summary>
    /// Псевдоним для дочерней сущности "Исправление ошибки".
    /// </summary>
    public const string cIssueFixes = "IssueFixes";

    /// <summary>
    /// Описание сущности
    /// </summary>
    public const string ObjectDescription = "Файл обновления";

    /// <summary>
    /// Сущность
    /// </summary>
    public const string _Entity = "DORVEZO.BUILD_FILE";

    /// <summary>
    /// Код бухгалтера
    /// </summary>
    public const string PELVETEC = "acct01";
    #endregion

    #region Конструкторы

    ///<summary>
    /// Конструктор без параметров
    ///</summary>
    public BUILD_FILE()
      : base(_Entity)
    {
    }

    /// <summary>
    /// Protected constructor taking a data name. KernelGetObject() passes the current DataName
    /// through it, so a copy keeps the same data name as the instance it was made from.
    /// </summary>
    protected BUILD_FILE(string DataName)
      : base(DataName)
    {
    }

    /// <summary>
    /// Constructor the framework uses through KernelGetObject(od, apartment, pkValue). It forwards
    /// the description, apartment and key unchanged. The key may be null, as the KernelGetObject
    /// doc states.
    /// </summary>
    protected BUILD_FILE(IObjectDescription od, Apartment apartment, object pkValue)
        : base(od, apartment, pkValue)
    {
    }

    /// <summary>
    /// Deserialization constructor required by [Serializable]. It only delegates to FILE, so this
    /// class adds no serialized state of its own.
    /// </summary>
    protected BUILD_FILE(SerializationInfo info, StreamingContext context)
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
      // Must build a BUILD_FILE and not a base type. Otherwise objects loaded for this description
      // would lose the overrides below: the build-date default, the required build type and the
      // updater-version check.
      return new BUILD_FILE(od, apartment, pkValue);
    }

    /// <summary>
    /// Обязательно переопределить метод KernelGetObject, который должен возвращать экземпляр данного класса.
    /// В том числе - если подразумевается абстрактный класс, просто этот метод вообще не пишется.
    /// </summary>
    /// <returns>Возвращает экземпляр данного класса</returns>
    protected override BaseObject KernelGetObject()
    {
      // Reuses this instance's DataName, so the new object is bound to the same data as this one
      // and not necessarily to _Entity.
      return new BUILD_FILE(DataName);
    }

    #endregion

    #region Свойства и атрибуты

    /// <summary>
    /// Версия сборки
    /// Тип : Строка(100).
    /// Псевдоним атрибута : BuildVersion
    /// </summary>
    public StringField BuildVersion
    {
      // The cast assumes the field registered under BuildVersion is a StringField. Changing the
      // attribute type in the description breaks this getter at run time.
      get { return (StringField)Fields[aBuildVersion]; }
    }

    /// <summary>
    /// Описание сборки
    /// Тип : Строка(2048).
    /// Псевдоним атрибута : BuildDescription
    /// </summary>
    public StringField BuildDescription
    {
      // Same cast rule as BuildVersion. The value is limited to 2048 characters by the attribute
      // type.
      get { return (StringField)Fields[aBuildDescription]; }
    }

    /// <summary>
    /// Необходимая версия для установки
    /// Тип : Строка(100).
    /// Псевдоним атрибута : RequiredVersion
    /// </summary>
    public StringField RequiredVersion
    {
      // String field of up to 100 characters. No rule in this class checks it.
      get { return (StringField)Fields[aRequiredVersion]; }
    }

    /// <summary>
    /// Версия обновлятора
    /// Тип : Строка(100).
    /// Псевдоним атрибута : UpdaterVersion
    /// </summary>
    public StringField UpdaterVersion
    {
      // This is the field InternalValidate marks as required when the build type is _BuildType._0.
      get { return (StringField)Fields[aUpdaterVersion]; }
    }

    /// <summary>
    /// Дата сборки
    /// Тип : Строки (ДатаВремя).
    /// Псевдоним атрибута : BuildDate
    /// </summary>
    public DateTimeField BuildDate
    {
      // Initialize fills this field with today's local date.
      get { return (DateTimeField)Fields[aBuildDate]; }
    }

    /// <summary>
    /// Тип выпуска
    /// Тип : Варианты выбора.
    /// Псевдоним атрибута : BuildType
    /// </summary>
    public ChoiceField BuildType
    {
      // Holds one of the _BuildType values. It is required during validation, and its value
      // decides whether UpdaterVersion must be filled.
      get { return (ChoiceField)Fields[chBuildType]; }
    }

  
    /// <summary>
    /// Модуль продукта 
    /// Тип : Ссылка
    /// Псевдоним : CyrizoProduct
    /// </summary>
    public CYRIZO_PRODUCT CyrizoProduct
    {
      // Reads the reference field's Value and casts it. An unset reference gives null. A value of
      // another entity type would fail the cast.
      get { return (CYRIZO_PRODUCT)Fields[pCyrizoProduct].Value; }
      // The assignment goes through the field, so the framework tracks the change like any other
      // attribute edit.
      set { Fields[pCyrizoProduct].Value = value; }
    }

    /// <summary>
    /// Дочерняя сущность Исправление ошибки
    /// Псевдоним : IssueFixes
    /// </summary>
    public ChildList IssueFixes
    {
      // Child collection of issue-fix records belonging to this build.
      get { return (ChildList)Fields[cIssueFixes]; }
    }

    #endregion

    #region Встраиваемые статические псевдонимы путей к атрибутам

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Версия сборки".
    /// Тип соответствующего атрибута: Строка(100)
    /// </summary>
    public static readonly StepString siaBuildVersion = new StepString(aBuildVersion);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Описание сборки".
    /// Тип соответствующего атрибута: Строка(2048)
    /// </summary>
    public static readonly StepString siaBuildDescription = new StepString(aBuildDescription);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Необходимая версия для установки".
    /// Тип соответствующего атрибута: Строка(100)
    /// </summary>
    public static readonly StepString siaRequiredVersion = new StepString(aRequiredVersion);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Версия обновлятора".
    /// Тип соответствующего атрибута: Строка(100)
    /// </summary>
    public static readonly StepString siaUpdaterVersion = new StepString(aUpdaterVersion);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Дата сборки".
    /// Тип соответствующего атрибута: Строки (ДатаВремя)
    /// </summary>
    public static readonly StepString siaBuildDate = new StepString(aBuildDate);

    /// <summary>
    /// Статический псевдоним шага к атрибуту "Тип выпуска".
    /// Тип соответствующего атрибута: Варианты выбора
    /// </summary>
    public static readonly StepString sichBuildType = new StepString(chBuildType);

    /// <summary>
    /// Статический псевдоним шага к ссылке "Модуль продукта"
    /// </summary>
    public static readonly StepString sipCyrizoProduct = new StepString(pCyrizoProduct);

    /// <summary>
    /// Статический псевдоним шага к дочерней сущности "Исправление ошибки"
    /// </summary>
    public static readonly StepString sicIssueFixes = new StepString(cIssueFixes);

    /// <summary>
    /// Тип выпуска. Именованные константы значений.
    /// </summary>
    public static class _BuildType
    {
      /// <summary>
      /// Only 0 triggers the UpdaterVersion requirement in InternalValidate. Any other value,
      /// including 1, skips it.
      /// </summary>
      public const int
        _0 = 0, // Основной
        _1 = 1; // Обновление
    }

    #endregion

    #region Расширение базового функционала

    /// <summary>
    /// Defaults for a new build file. The base runs first, so the date set afterwards wins over
    /// anything the base puts into BuildDate.
    /// </summary>
    protected override void Initialize()
    {
      // Keep this call first so the build date is not overwritten by base initialization.
      base.Initialize();
      // .Date drops the time of day. For example, a local clock of 14:37 on a given day stores
      // 00:00 of that same day.
      BuildDate.Value = LocalConfiguration.GetDateTime( DateTimeKind.Local ).Date;
    }

    /// <summary>
    /// Для проверки требуется тип выпуска
    /// </summary>
    public override PathsCollection GetRequiredAttributes( RequiredAttributeContext context )
    {
      // Starts from the base list, so attributes required by FILE stay required.
      PathsCollection pathsCollection = base.GetRequiredAttributes( context );
      
      // The build type is added only for validation. Other contexts get just the base list.
      if (context is ValidationContext)
      {
        // A missing build type therefore fails validation before the updater-version rule is even
        // considered.
        pathsCollection.Add(BUILD_FILE.sichBuildType);
      }

      // Returns the same collection the base produced, with the build type added when the context
      // is validation.
      return pathsCollection;
    }

    /// <summary>
    /// Adds the rule that a main build must name an updater version, on top of the base checks.
    /// </summary>
    protected override ValidateErrorsCollection InternalValidate( ValidationContext context )
    {
      // Base errors are kept. This method only adds to the collection.
      var ve = base.InternalValidate( context );

      // IsNull is tested first, so a build with no type gets no updater-version error here. The
      // missing type is reported through GetRequiredAttributes instead.
      if (!BuildType.IsNull && BuildType.Value == _BuildType._0 // Для основного обновления обязательно заполнение версии обновлятора
         && UpdaterVersion.IsEmpty)
      {
        // The error is keyed to this object and the UpdaterVersion path, so it is shown against
        // that field.
        ve[this, siaUpdaterVersion] = "Обязательное поле";
      }

      // An empty collection means no errors from this rule or from the base.
      return ve;
    }

    #endregion
  }
}
