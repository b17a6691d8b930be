/*
 * Defines the rating base record: an ID, plus and minus counters, visibility and moderation flags,
 * and a login reference, each read through Fields by name. Initialize gives every new object zero
 * counts, Visible set to true and IsModerated set to false. QUESTION inherits these defaults
 * through its own call to base.Initialize.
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
  public class RATING: DORVEZODataObject

  {
	/// <summary>
	/// These are keys into Fields: "a" marks value fields and "p" marks the object reference.
	/// </summary>
	public const string aRatingID = "RatingID";
	public const string aRatePlus = "RatePlus";
	public const string aRateMinus = "RateMinus";
	public const string aVisible = "Visible";
	public const string aIsModerated = "IsModerated";
	public const string pLoginInfo = "LoginInfo";
    public const string ObjectDescription = "Рейтинг";
    public const string _Entity = "DORVEZO.RATING";
    /// <summary>
    /// The public constructor fixes the entity name. Subclasses use the protected DataName
    /// constructor instead, to pass their own name.
    /// </summary>
    public RATING() : base("DORVEZO.RATING") { }

    protected RATING(string DataName)
      : base(DataName)
    { }

    protected RATING(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    { }

    protected RATING(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }

    /// <summary>
    /// This factory override returns this class. Subclasses override it again to keep their own
    /// type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new RATING(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new RATING(DataName);
    }
    public GuidField RatingID { get { return (GuidField)Fields[aRatingID]; } }
    public IntField RatePlus { get { return (IntField)Fields[aRatePlus]; } }
    public IntField RateMinus { get { return (IntField)Fields[aRateMinus]; } }
    public BoolField Visible { get { return (BoolField)Fields[aVisible]; } }
    public BoolField IsModerated { get { return (BoolField)Fields[aIsModerated]; } }
    /// <summary>
    /// The getter casts the stored Value, so a null Value returns null. The setter writes to the
    /// same field.
    /// </summary>
    public LOGIN_INFO LoginInfo
	{
		get { return (LOGIN_INFO)Fields[pLoginInfo].Value; }
		set{ Fields[pLoginInfo].Value = value; }
	}
    /// <summary>
    /// Runs the base first and then sets the defaults, so a new rating starts at 0 plus, 0 minus,
    /// visible and not moderated.
    /// </summary>
    protected override void Initialize()
    {
      base.Initialize();
      RateMinus.Value=0;
      RatePlus.Value=0;
      Visible.Value=true;
      IsModerated.Value=false;
    }
    public static readonly StepString siaRatingID = new StepString("RatingID");
    public static readonly StepString siaRatePlus = new StepString("RatePlus");
    public static readonly StepString siaRateMinus = new StepString("RateMinus");
    public static readonly StepString siaVisible = new StepString("Visible");
    public static readonly StepString siaIsModerated = new StepString("IsModerated");
    public static readonly StepString sipLoginInfo = new StepString("LoginInfo");
  }
}
