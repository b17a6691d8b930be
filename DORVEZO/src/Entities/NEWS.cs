/*
 * Extends RATING with the data of a news item or article: text, title, short text, an HTTP
 * identifier, a picture, a view count, two choice fields, references to region, area, LPU and
 * branch records, and a child list of comments. Initialize sets defaults and derives HrefId from
 * the creation time. CalculateAttribute computes LocalCreationDT on request from CreationDT, which
 * Initialize sets in UTC. InternalValidate adds rules on top of the base ones: HrefId must not
 * match another news record, and Title and ShortText may not contain angle brackets.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Collections;
using GEst.Common.Interface;
using GEst;

namespace DORVEZO.Entities
{
  /// <summary>
  /// Новости
  /// </summary>
  [Serializable()]
  public class NEWS : RATING
  {
    /// <summary>
    /// Новости
    /// </summary>
    public const string ObjectDescription = "Новости";

    /// <summary>
    /// Hides the inherited entity name. InternalValidate reads _Entity, so its duplicate query runs
    /// against this entity rather than the base one.
    /// </summary>
    public new const string _Entity = "DORVEZO.NEWS";
    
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
    /// D16 вариант картинки
    /// </summary>
    public const string aPictureD16 = "PictureD16";
    /// <summary>
    /// Заголовок
    /// </summary>
    public const string aTitle = "Title";
    /// <summary>
    /// Количество просмотров
    /// </summary>
    public const string aViewsCount = "ViewsCount";
    public const string chCategory = "Category";
    public const string chSettings = "Settings";
    public const string pSiteRegion = "SiteRegion";
    public const string pSiteArea = "SiteArea";
    public const string pRemoteLpu = "RemoteLpu";
    public const string pRemoteBranch = "RemoteBranch";
    public const string lNewsPicture = "NewsPicture";
    public const string cComments = "Comments";

    /// <summary>
    /// Местное время добавления
    /// </summary>
    public const string aLocalCreationDT = "LocalCreationDT";
    
    #region properties
    
    /// <summary>
    /// Время добавления
    /// </summary>
    public DateTimeField CreationDT
    {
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
        return (StringField)Fields[aHrefId];
      }
    }
    
    /// <summary>
    /// D16 вариант картинки
    /// </summary>
    public StringField PictureD16
    {
      get
      {
        return (StringField)Fields[aPictureD16];
      }
    }
    
    /// <summary>
    /// Заголовок
    /// </summary>
    public StringField Title
    {
      get
      {
        return (StringField)Fields[aTitle];
      }
    }
    
    /// <summary>
    /// Количество просмотров
    /// </summary>
    public IntField ViewsCount
    {
      get
      {
        return (IntField)Fields[aViewsCount];
      }
    }
    
    /// <summary>
    /// Category and Settings are ChoiceField values; the numbers they take are listed in the nested
    /// _Category and _Settings classes.
    /// </summary>
    public ChoiceField Category
    {
      get
      {
        return (ChoiceField)Fields[chCategory];
      }
    }
    
    public ChoiceField Settings
    {
      get
      {
        return (ChoiceField)Fields[chSettings];
      }
    }
    
    /// <summary>
    /// Reference properties return the related object by casting the field's Value and replace it
    /// through the setter. A null Value comes back as null.
    /// </summary>
    public SITE_REGION SiteRegion
    {
      get
      {
        return (SITE_REGION)Fields[pSiteRegion].Value;
      }
      
      set
      {
        Fields[pSiteRegion].Value = value;
      }
    }
    
    public SITE_AREA SiteArea
    {
      get
      {
        return (SITE_AREA)Fields[pSiteArea].Value;
      }
      
      set
      {
        Fields[pSiteArea].Value = value;
      }
    }
    
    public REMOTE_LPU RemoteLpu
    {
      get
      {
        return (REMOTE_LPU)Fields[pRemoteLpu].Value;
      }
      
      set
      {
        Fields[pRemoteLpu].Value = value;
      }
    }
    
    public REMOTE_BRANCH RemoteBranch
    {
      get
      {
        return (REMOTE_BRANCH)Fields[pRemoteBranch].Value;
      }
      
      set
      {
        Fields[pRemoteBranch].Value = value;
      }
    }
    
    public NEWS_PICTURE NewsPicture
    {
      get
      {
        return (NEWS_PICTURE)Fields[lNewsPicture].Value;
      }
      
      set
      {
        Fields[lNewsPicture].Value = value;
      }
    }
    
    public ChildList Comments
    {
      get
      {
        return (ChildList)Fields[cComments];
      }
    }
    #endregion
    
    #region Search steps
    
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
    /// D16 вариант картинки
    /// </summary>
    public static readonly StepString siaPictureD16 = new StepString("PictureD16");
    /// <summary>
    /// Заголовок
    /// </summary>
    public static readonly StepString siaTitle = new StepString("Title");
    /// <summary>
    /// Количество просмотров
    /// </summary>
    public static readonly StepString siaViewsCount = new StepString("ViewsCount");
    public static readonly StepString sichCategory = new StepString("Category");
    public static readonly StepString sichSettings = new StepString("Settings");
    public static readonly StepString sipSiteRegion = new StepString("SiteRegion");
    public static readonly StepString sipSiteArea = new StepString("SiteArea");
    public static readonly StepString sipRemoteLpu = new StepString("RemoteLpu");
    public static readonly StepString sipRemoteBranch = new StepString("RemoteBranch");
    public static readonly StepString silNewsPicture = new StepString("NewsPicture");
    public static readonly StepString sicComments = new StepString("Comments");

    /// <summary>
    /// Местное время добавления
    /// </summary>
    public static readonly StepString siaLocalCreationDT = new StepString("LocalCreationDT");

    #endregion
    
    public NEWS() : base("DORVEZO.NEWS")
    {
    }
    
    protected NEWS(string DataName) : base(DataName)
    {
    }
    
    protected NEWS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }
    
    protected NEWS(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
    
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new NEWS(od, apartment, pkValue);
    }
    
    protected override BaseObject KernelGetObject()
    {
      return new NEWS(DataName);
    }

    /// <summary>
    /// Sets defaults after the base initialisation: creation time in UTC, Category 1
    /// (_Category._1), no views and Settings 0.
    /// </summary>
    protected override void Initialize()
    {
      base.Initialize();

      CreationDT.Value = DateTime.UtcNow;
      Category.Value = 1;
      ViewsCount.Value = 0;
      // HrefId is built from CreationDT, so this line must stay after that assignment. The format
      // gives 16 digits: four for the year, then two each for month, day, hour, minute, second and
      // hundredths of a second. Two items initialised within the same hundredth get equal values,
      // and InternalValidate then reports the later one if the other is already stored.
      HrefId.Value = CreationDT.Value.ToString("yyyyMMddHHmmssff");
      Settings.Value = 0;
    }

    /// <summary>
    /// Вычисляет атрибутивное поле
    /// </summary>
    /// <param name="of">IObjectField атрибут</param>
    /// <param name="step">шаг запроса</param>
    protected override void CalculateAttribute(IObjectField of, StepString step)
    {
      // LocalCreationDT has no stored field property. When this method is called for it, the value
      // is computed here and the method returns early, so the base does not also handle it. Every
      // other attribute falls through to the base.
      if (of.Description.Name == aLocalCreationDT)
      {
        // Converts using the time zone of the machine running the code, so the same CreationDT can
        // give different local times on different hosts.
        of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
        return;
      }

      base.CalculateAttribute(of, step);
    }
    
    protected override GEst.Common.ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
    {
      // Starts from the base errors so RATING's checks are kept and this method only adds entries.
      GEst.Common.ValidateErrorsCollection errors = base.InternalValidate(context);
      // The uniqueness check is skipped for a null or empty HrefId and, through the inner test,
      // for stored objects whose HrefId was not edited, so the query runs only when the value
      // could have changed.
      if ((!HrefId.IsNull) && (!String.IsNullOrEmpty(HrefId.Value)))
      {
        if ((IsNew) || (HrefId.WasEdited))
        {
          // Queries NEWS for a record with the same HrefId, with a second criterion on this
          // object's RatingID. Only whether any row exists matters, so Top is 1 and only HrefId is
          // selected.
          QueryValue q = new QueryValue();
          q.EntityName = _Entity;
          Criteria c = new Criteria();
          c.Add(new Criterion(NEWS.siaHrefId, new ConstOperand(HrefId.Value)));
          c.Add(new Criterion(NEWS.siaRatingID, new ConstOperand(RatingID.Value), true));
          q.Condition = c;
          q.Top = 1;
          q.Value = NEWS.siaHrefId;
          // Any returned row means another item already uses this identifier; the message is keyed
          // by this object and the HrefId step.
          if (q.Run().Count > 0)
          {
            errors[this, NEWS.siaHrefId] = "Новость или статья с таким идентификатором для HTTP уже существует.";
          }
        }
      }
      // Title and ShortText follow the same rule: any '<' or '>' character is rejected, not only
      // whole tags, so a title such as "a < b" fails too. Text is not checked here.
      if ((!Title.IsNull) && (!String.IsNullOrEmpty(Title.Value)))
      {
        if ((IsNew) || (Title.WasEdited))
        {
          if ((Title.Value.Contains("<")) || (Title.Value.Contains(">")))
          {
            errors[this, NEWS.siaTitle] = "Заголовок не может содержать HTML тегов.";
          }
        }
      }
      if ((!ShortText.IsNull) && (!String.IsNullOrEmpty(ShortText.Value)))
      {
        if ((IsNew) || (ShortText.WasEdited))
        {
          if ((ShortText.Value.Contains("<")) || (ShortText.Value.Contains(">")))
          {
            errors[this, NEWS.siaShortText] = "Короткий текст не может содержать HTML тегов.";
          }
        }
      }
      return errors;
    }

    /// <summary>
    /// Numeric values for the Category choice; Initialize starts every item at _1.
    /// </summary>
    public static class _Category
    {
      public const Int32 _0 = 0;
      public const Int32 _1 = 1;
    }

    public static class _Settings
    {
      public const Int32 _1 = 1;
      public const Int32 _2 = 2;
    }
  }
}
