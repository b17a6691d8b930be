/*
 * Defines a bed stock record for a remote branch: an ID, male and female free counts, a profile
 * text, a total, a restriction number and the branch reference, each read through Fields by name.
 * It overrides neither Initialize nor CalculateAttribute. New objects therefore get only the base
 * defaults, and this class computes no field on request.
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
  public class REMOTE_BRANCH_BED: DORVEZODataObject

  {
	/// <summary>
	/// These are keys into Fields: "a" marks value fields and "p" marks the branch reference.
	/// </summary>
	public const string aRemoteBranchBedID = "RemoteBranchBedID";
	public const string aMaleFree = "MaleFree";
	public const string aFemaleFree = "FemaleFree";
	public const string aProfile = "Profile";
	public const string aAllBeds = "AllBeds";
	public const string aRestriction = "Restriction";
	public const string pRemoteBranch = "RemoteBranch";
    public const string ObjectDescription = "Коечный фонд";
    public const string _Entity = "DORVEZO.REMOTE_BRANCH_BED";
    /// <summary>
    /// The public constructor passes the entity name held in _Entity.
    /// </summary>
    public REMOTE_BRANCH_BED() : base("DORVEZO.REMOTE_BRANCH_BED") { }

    protected REMOTE_BRANCH_BED(string DataName)
      : base(DataName)
    { }

    protected REMOTE_BRANCH_BED(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    { }

    protected REMOTE_BRANCH_BED(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }

    /// <summary>
    /// This factory override returns this class, so objects built through the base factory keep the
    /// concrete type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new REMOTE_BRANCH_BED(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new REMOTE_BRANCH_BED(DataName);
    }
    public GuidField RemoteBranchBedID { get { return (GuidField)Fields[aRemoteBranchBedID]; } }
    /// <summary>
    /// The counts are plain integer fields. This class does no range checks and does not relate
    /// MaleFree and FemaleFree to AllBeds.
    /// </summary>
    public IntField MaleFree { get { return (IntField)Fields[aMaleFree]; } }
    public IntField FemaleFree { get { return (IntField)Fields[aFemaleFree]; } }
    public StringField Profile { get { return (StringField)Fields[aProfile]; } }
    public IntField AllBeds { get { return (IntField)Fields[aAllBeds]; } }
    public IntField Restriction { get { return (IntField)Fields[aRestriction]; } }
    /// <summary>
    /// The getter casts the stored Value, so a null Value returns null. The setter writes to the
    /// same field.
    /// </summary>
    public REMOTE_BRANCH RemoteBranch
	{
		get { return (REMOTE_BRANCH)Fields[pRemoteBranch].Value; }
		set{ Fields[pRemoteBranch].Value = value; }
	}
    /// <summary>
    /// These are StepString copies of the field names above, each with "si" added in front of the
    /// field-name prefix.
    /// </summary>
    public static readonly StepString siaRemoteBranchBedID = new StepString("RemoteBranchBedID");
    public static readonly StepString siaMaleFree = new StepString("MaleFree");
    public static readonly StepString siaFemaleFree = new StepString("FemaleFree");
    public static readonly StepString siaProfile = new StepString("Profile");
    public static readonly StepString siaAllBeds = new StepString("AllBeds");
    public static readonly StepString siaRestriction = new StepString("Restriction");
    public static readonly StepString sipRemoteBranch = new StepString("RemoteBranch");
  }
}
