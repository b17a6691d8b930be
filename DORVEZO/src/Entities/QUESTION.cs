/*
 * Defines the question record, a RATING subtype that adds a text, a UTC creation time, three
 * object references and three child lists, each read and written through the base Fields
 * collection by name. Creating an object runs RATING's initialization first and then stamps
 * CreationDT with the current UTC time. Two further values are filled on request in
 * CalculateAttribute: the creation time in the server's local zone and the number of answers.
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
  [Serializable]
  public class QUESTION: RATING

  {
	/// <summary>
	/// These names are keys into Fields, and the prefix follows the accessor that uses it below:
	/// "a" for value fields, "p" for object references read through Value, and "c" for ChildList
	/// collections.
	/// </summary>
	public const string aText = "Text";
	public const string aCreationDT = "CreationDT";
	public const string pSiteArea = "SiteArea";
	public const string pRemoteLpu = "RemoteLpu";
	public const string pRemoteBranch = "RemoteBranch";
	public const string cAnswers = "Answers";
	public const string cQuestionUpdates = "QuestionUpdates";
	public const string cComments = "Comments";
	public const string aLocalCreationDT = "LocalCreationDT";
	public const string aAnswersCount = "AnswersCount";
    public const string ObjectDescription = "Вопрос";
    public const string _Entity = "DORVEZO.QUESTION";
    /// <summary>
    /// Passes the same entity name as _Entity to RATING's protected DataName constructor, so the
    /// base sees "DORVEZO.QUESTION" rather than "DORVEZO.RATING".
    /// </summary>
    public QUESTION() : base("DORVEZO.QUESTION") { }

    protected QUESTION(string DataName)
      : base(DataName)
    { }

    protected QUESTION(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    { }

    protected QUESTION(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }

    /// <summary>
    /// Overrides RATING's factory so that objects produced through this path are QUESTION instances
    /// and not RATING instances.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new QUESTION(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new QUESTION(DataName);
    }
    public StringField Text { get { return (StringField)Fields[aText]; } }
    public DateTimeField CreationDT { get { return (DateTimeField)Fields[aCreationDT]; } }
    /// <summary>
    /// Reference getters cast the stored Value: a null Value gives null, and a value of another
    /// type throws InvalidCastException. Setters write back to the same field.
    /// </summary>
    public SITE_AREA SiteArea
	{
		get { return (SITE_AREA)Fields[pSiteArea].Value; }
		set{ Fields[pSiteArea].Value = value; }
	}
    public REMOTE_LPU RemoteLpu
	{
		get { return (REMOTE_LPU)Fields[pRemoteLpu].Value; }
		set{ Fields[pRemoteLpu].Value = value; }
	}
    public REMOTE_BRANCH RemoteBranch
	{
		get { return (REMOTE_BRANCH)Fields[pRemoteBranch].Value; }
		set{ Fields[pRemoteBranch].Value = value; }
	}
    public ChildList Answers { get { return (ChildList)Fields[cAnswers]; } }
    public ChildList QuestionUpdates { get { return (ChildList)Fields[cQuestionUpdates]; } }
    public ChildList Comments { get { return (ChildList)Fields[cComments]; } }
    /// <summary>
    /// The base runs first, so RATING's counter and flag defaults are in place before the stamp is
    /// written. The stamp is in UTC, so a question made at 13:00 in a UTC+3 zone is stored as
    /// 10:00.
    /// </summary>
    protected override void Initialize()
    {
      base.Initialize();
      CreationDT.Value = DateTime.UtcNow;
    }
    protected override void CalculateAttribute(IObjectField of, StepString step)
    {
      // Matches on the field's description name. Only the two names below are computed here; every
      // other name goes to the base.
      switch(of.Description.Name)
      {
        case aLocalCreationDT:
          // Converts using the server's current time zone, so a CreationDT of 10:00 UTC reads
          // 13:00 on a UTC+3 host.
          of.Value=System.TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
          return;
        case aAnswersCount:
          // Counts the Answers children when the value is requested, so the figure follows answers
          // as they are added or removed.
          of.Value=Answers.Count;
          return;
        default:
          base.CalculateAttribute(of,step);
          return;
      }
    }
    /// <summary>
    /// These hold the same names as StepString values; StepString is the type that
    /// CalculateAttribute receives as its step argument.
    /// </summary>
    public static readonly StepString siaText = new StepString("Text");
    public static readonly StepString siaCreationDT = new StepString("CreationDT");
    public static readonly StepString sipSiteArea = new StepString("SiteArea");
    public static readonly StepString sipRemoteLpu = new StepString("RemoteLpu");
    public static readonly StepString sipRemoteBranch = new StepString("RemoteBranch");
    public static readonly StepString sicAnswers = new StepString("Answers");
    public static readonly StepString sicQuestionUpdates = new StepString("QuestionUpdates");
    public static readonly StepString sicComments = new StepString("Comments");
    public static readonly StepString siaLocalCreationDT = new StepString("LocalCreationDT");
    public static readonly StepString siaAnswersCount = new StepString("AnswersCount");
  }
}
