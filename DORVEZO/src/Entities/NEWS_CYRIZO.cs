using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Collections;

namespace DORVEZO.Entities
{
  /// <summary>
  /// Новости Raltavio
  /// </summary>
  [Serializable()]
  public class NEWS_CYRIZO : DORVEZODataObject
  {
    /// <summary>
    /// Новости Raltavio
    /// </summary>
    public const string ObjectDescription = "Новости Raltavio";

    /// <summary>
    /// Entity name for the framework. It must match the public constructor's argument.
    /// </summary>
    public new const string _Entity = "DORVEZO.NEWS_CYRIZO";
    
    /// <summary>
    /// Идентификатор новости
    /// </summary>
    public const string aNewsCyrizoID = "NewsCyrizoID";
    /// <summary>
    /// Время добавления
    /// </summary>
    public const string aCreationDT = "CreationDT";
    /// <summary>
    /// Текст статьи/новости
    /// </summary>
    public const string aText = "Text";
    /// <summary>
    /// Краткий текст
    /// </summary>
    public const string aShortText = "ShortText";
    /// <summary>
    /// Идентификатор для ссылки http
    /// </summary>
    public const string aHrefId = "HrefId";
    /// <summary>
    /// Заголовок
    /// </summary>
    public const string aTitle = "Title";
    /// <summary>
    /// Link to the picture for this news item.
    /// </summary>
    public const string lNewsCyrizoPicture = "NewsCyrizoPicture";
    
    #region properties
    
    /// <summary>
    /// Идентификатор новости
    /// </summary>
    public GuidField NewsCyrizoID
    {
      get
      {
        return (GuidField)Fields[aNewsCyrizoID];
      }
    }
    
    /// <summary>
    /// Время добавления
    /// </summary>
    public DateTimeField CreationDT
    {
      // Unlike NEWS, this class sets no default, so CreationDT stays unset until a caller assigns
      // it.
      get
      {
        return (DateTimeField)Fields[aCreationDT];
      }
    }
    
    /// <summary>
    /// Текст статьи/новости
    /// </summary>
    public StringField Text
    {
      get
      {
        return (StringField)Fields[aText];
      }
    }
    
    /// <summary>
    /// Краткий текст
    /// </summary>
    public StringField ShortText
    {
      get
      {
        return (StringField)Fields[aShortText];
      }
    }
    
    /// <summary>
    /// Идентификатор для ссылки http
    /// </summary>
    public StringField HrefId
    {
      get
      {
        // Unlike NEWS, no default value and no uniqueness check exist for this field in this
        // class.
        return (StringField)Fields[aHrefId];
      }
    }
    
    /// <summary>
    /// Заголовок
    /// </summary>
    public StringField Title
    {
      get
      {
        // No HTML bracket check is applied here, unlike NEWS.Title.
        return (StringField)Fields[aTitle];
      }
    }
    
    /// <summary>
    /// The value is null when no picture is linked.
    /// </summary>
    public NEWS_CYRIZO_PICTURE NewsCyrizoPicture
    {
      get
      {
        return (NEWS_CYRIZO_PICTURE)Fields[lNewsCyrizoPicture].Value;
      }
      
      set
      {
        Fields[lNewsCyrizoPicture].Value = value;
      }
    }
    #endregion
    
    #region Search steps
    
    /// <summary>
    /// Идентификатор новости
    /// </summary>
    public static readonly StepString siaNewsCyrizoID = new StepString("NewsCyrizoID");
    /// <summary>
    /// Время добавления
    /// </summary>
    public static readonly StepString siaCreationDT = new StepString("CreationDT");
    /// <summary>
    /// Текст статьи/новости
    /// </summary>
    public static readonly StepString siaText = new StepString("Text");
    /// <summary>
    /// Краткий текст
    /// </summary>
    public static readonly StepString siaShortText = new StepString("ShortText");
    /// <summary>
    /// Идентификатор для ссылки http
    /// </summary>
    public static readonly StepString siaHrefId = new StepString("HrefId");
    /// <summary>
    /// Заголовок
    /// </summary>
    public static readonly StepString siaTitle = new StepString("Title");
    public static readonly StepString silNewsCyrizoPicture = new StepString("NewsCyrizoPicture");
    
    #endregion
    
    /// <summary>
    /// Public constructor for new items, bound to the entity name in _Entity.
    /// </summary>
    public NEWS_CYRIZO() : base("DORVEZO.NEWS_CYRIZO")
    {
    }
    
    /// <summary>
    /// Used by KernelGetObject() so that the copy keeps the same data name.
    /// </summary>
    protected NEWS_CYRIZO(string DataName) : base(DataName)
    {
    }
    
    /// <summary>
    /// Framework hook for loading an existing item by primary key.
    /// </summary>
    protected NEWS_CYRIZO(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }
    
    /// <summary>
    /// Needed by [Serializable].
    /// </summary>
    protected NEWS_CYRIZO(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
    
    /// <summary>
    /// Factory override so that the framework creates NEWS_CYRIZO instances.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new NEWS_CYRIZO(od, apartment, pkValue);
    }
    
    protected override BaseObject KernelGetObject()
    {
      return new NEWS_CYRIZO(DataName);
    }
  }
}
