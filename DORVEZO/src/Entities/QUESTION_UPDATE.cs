/*
 * Defines a question-update entity that holds an ID, a creation time, the update text and a link
 * to its parent QUESTION. Typed accessors read named entries from the base Fields collection,
 * Initialize stamps the creation time, and CalculateAttribute derives LocalCreationDT from that
 * stamp, passing every other attribute to the base.
 */
using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst;
using GEst.Description;
using GEst.Expression;
using System.Runtime.Serialization;
namespace DORVEZO.Entities
{
  /// <summary>
  /// A timestamped text update attached to a single question.
  /// </summary>
  [Serializable]
  public class QUESTION_UPDATE: DORVEZODataObject

  {
	/// <summary>
	/// These names key the Fields collection, so each one must match a field name in the entity
	/// description.
	/// </summary>
	public const string aQuestionUpdateID = "QuestionUpdateID";
	public const string aCreationDT = "CreationDT";
	public const string aTextUpdate = "TextUpdate";
	public const string pQuestion = "Question";
	public const string aLocalCreationDT = "LocalCreationDT";
    public const string ObjectDescription = "Обновление вопроса";
    public const string _Entity = "DORVEZO.QUESTION_UPDATE";
    /// <summary>
    /// The entity name given to the base is the same string as _Entity.
    /// </summary>
    public QUESTION_UPDATE() : base("DORVEZO.QUESTION_UPDATE") { }

    protected QUESTION_UPDATE(string DataName)
      : base(DataName)
    { }

    protected QUESTION_UPDATE(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    { }

    protected QUESTION_UPDATE(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }

    /// <summary>
    /// The base calls this to build an instance of this exact type for a loaded key.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new QUESTION_UPDATE(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new QUESTION_UPDATE(DataName);
    }
    public GuidField QuestionUpdateID { get { return (GuidField)Fields[aQuestionUpdateID]; } }
    public DateTimeField CreationDT { get { return (DateTimeField)Fields[aCreationDT]; } }
    public StringField TextUpdate { get { return (StringField)Fields[aTextUpdate]; } }
    /// <summary>
    /// The parent link is stored as the field's Value. The cast throws InvalidCastException if that
    /// value is some other object type.
    /// </summary>
    public QUESTION Question
	{
		get { return (QUESTION)Fields[pQuestion].Value; }
		set{ Fields[pQuestion].Value = value; }
	}
    /// <summary>
    /// CreationDT holds UTC and is set only when a new object is initialized.
    /// </summary>
    protected override void Initialize()
    {
      // The base initializes first, so the UTC stamp is written after any base defaults.
      base.Initialize();
      CreationDT.Value = DateTime.UtcNow;
    }
    protected override void CalculateAttribute(IObjectField of, StepString step)
    {
      switch(of.Description.Name)
      {
        case aLocalCreationDT:
          // Local time is derived from the server's time zone, so two servers in different zones
          // show different values for the same record.
          of.Value=System.TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
          return;
        // Every other calculated attribute is passed to the base.
        default:
          base.CalculateAttribute(of,step);
          return;
      }
    }
    /// <summary>
    /// Step names repeat the attribute constants above and must stay in step with them.
    /// </summary>
    public static readonly StepString siaQuestionUpdateID = new StepString("QuestionUpdateID");
    public static readonly StepString siaCreationDT = new StepString("CreationDT");
    public static readonly StepString siaTextUpdate = new StepString("TextUpdate");
    public static readonly StepString sipQuestion = new StepString("Question");
    public static readonly StepString siaLocalCreationDT = new StepString("LocalCreationDT");
  }
}
