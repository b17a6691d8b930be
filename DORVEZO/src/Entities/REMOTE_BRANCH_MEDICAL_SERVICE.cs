/*
 * Defines a branch's medical service record: two flags, texts, an external GUID, two choice
 * fields, five object references and three child lists, all read and written through Fields by
 * name. The nested static classes name the integer values used for the PayType and Profile
 * choices. New objects run the base initialization and then become active and not frozen, with
 * PayType 0 and Profile _3.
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
  public class REMOTE_BRANCH_MEDICAL_SERVICE: DORVEZODataObject

  {
	/// <summary>
	/// These are keys into Fields: "a" marks value fields, "ch" choice fields, "p" object
	/// references and "c" ChildList collections.
	/// </summary>
	public const string aRemoteBranchMedicalServiceID = "RemoteBranchMedicalServiceID";
	public const string aIsActive = "IsActive";
	public const string aIsFrozen = "IsFrozen";
	public const string aServiceType = "ServiceType";
	public const string aMessageText = "MessageText";
	public const string aMedicalServiceIDRemoteBranch = "MedicalServiceIDRemoteBranch";
	public const string chProfile = "Profile";
	public const string chPayType = "PayType";
	public const string pMedicalService = "MedicalService";
	public const string pRemoteLpu = "RemoteLpu";
	public const string pRemoteBranch = "RemoteBranch";
	public const string pMedicalServiceType = "MedicalServiceType";
	public const string pMedicalServiceCategory = "MedicalServiceCategory";
	public const string cMedicalServiceCosts = "MedicalServiceCosts";
	public const string cMedicalServiceAnketas = "MedicalServiceAnketas";
	public const string cMedicalServicePersonnelLinkss = "MedicalServicePersonnelLinkss";
    public const string ObjectDescription = "Медицинские услуги филиала";
    public const string _Entity = "DORVEZO.REMOTE_BRANCH_MEDICAL_SERVICE";
/// <summary>
/// The PayType values are distinct powers of two, so any set of them OR-ed together gives a unique
/// sum; for example, _1|_4 = 5. The 0 written in Initialize sets none of these bits.
/// </summary>
public static class _PayType
{
 public const int _1 = 1;
 public const int _2 = 2;
 public const int _4 = 4;
 public const int _8 = 8;
}
/// <summary>
/// The Profile values run consecutively from 1, and Initialize uses _3 as the default.
/// </summary>
public static class _Profile
{
 public const int _1 = 1;
 public const int _2 = 2;
 public const int _3 = 3;
}
    /// <summary>
    /// The public constructor passes the name held in _Entity. The protected DataName constructor
    /// is for types that need another name.
    /// </summary>
    public REMOTE_BRANCH_MEDICAL_SERVICE() : base("DORVEZO.REMOTE_BRANCH_MEDICAL_SERVICE") { }

    protected REMOTE_BRANCH_MEDICAL_SERVICE(string DataName)
      : base(DataName)
    { }

    protected REMOTE_BRANCH_MEDICAL_SERVICE(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    { }

    protected REMOTE_BRANCH_MEDICAL_SERVICE(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }

    /// <summary>
    /// This factory override returns this class, so objects built through the base factory keep the
    /// concrete type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new REMOTE_BRANCH_MEDICAL_SERVICE(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new REMOTE_BRANCH_MEDICAL_SERVICE(DataName);
    }
    public GuidField RemoteBranchMedicalServiceID { get { return (GuidField)Fields[aRemoteBranchMedicalServiceID]; } }
    public BoolField IsActive { get { return (BoolField)Fields[aIsActive]; } }
    public BoolField IsFrozen { get { return (BoolField)Fields[aIsFrozen]; } }
    public StringField ServiceType { get { return (StringField)Fields[aServiceType]; } }
    public StringField MessageText { get { return (StringField)Fields[aMessageText]; } }
    public GuidField MedicalServiceIDRemoteBranch { get { return (GuidField)Fields[aMedicalServiceIDRemoteBranch]; } }
    /// <summary>
    /// Both choice fields are cast to ChoiceField, and Initialize sets their Value from plain
    /// integers such as the constants above.
    /// </summary>
    public ChoiceField Profile { get { return (ChoiceField)Fields[chProfile]; } }
    public ChoiceField PayType { get { return (ChoiceField)Fields[chPayType]; } }
    /// <summary>
    /// Reference getters cast the stored Value: null gives null, and a value of another type throws
    /// InvalidCastException. Setters write back to the same field.
    /// </summary>
    public MEDICAL_SERVICE MedicalService
	{
		get { return (MEDICAL_SERVICE)Fields[pMedicalService].Value; }
		set{ Fields[pMedicalService].Value = value; }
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
    public MEDICAL_SERVICE_TYPE MedicalServiceType
	{
		get { return (MEDICAL_SERVICE_TYPE)Fields[pMedicalServiceType].Value; }
		set{ Fields[pMedicalServiceType].Value = value; }
	}
    public MEDICAL_SERVICE_CATEGORY MedicalServiceCategory
	{
		get { return (MEDICAL_SERVICE_CATEGORY)Fields[pMedicalServiceCategory].Value; }
		set{ Fields[pMedicalServiceCategory].Value = value; }
	}
    /// <summary>
    /// Each getter returns the field object itself, cast to ChildList, so changes made through it
    /// act on the collection held in Fields.
    /// </summary>
    public ChildList MedicalServiceCosts { get { return (ChildList)Fields[cMedicalServiceCosts]; } }
    public ChildList MedicalServiceAnketas { get { return (ChildList)Fields[cMedicalServiceAnketas]; } }
    public ChildList MedicalServicePersonnelLinkss { get { return (ChildList)Fields[cMedicalServicePersonnelLinkss]; } }
    /// <summary>
    /// The base initialization runs first, and these four assignments come after it, so they
    /// replace anything the base set for the same fields.
    /// </summary>
    protected override void Initialize()
    {
      base.Initialize();
      IsActive.Value=true;
      IsFrozen.Value=false;
      PayType.Value=0;
      Profile.Value=_Profile._3;
    }
    /// <summary>
    /// These are StepString copies of the field names above, each with "si" added in front of the
    /// field-name prefix.
    /// </summary>
    public static readonly StepString siaRemoteBranchMedicalServiceID = new StepString("RemoteBranchMedicalServiceID");
    public static readonly StepString siaIsActive = new StepString("IsActive");
    public static readonly StepString siaIsFrozen = new StepString("IsFrozen");
    public static readonly StepString siaServiceType = new StepString("ServiceType");
    public static readonly StepString siaMessageText = new StepString("MessageText");
    public static readonly StepString siaMedicalServiceIDRemoteBranch = new StepString("MedicalServiceIDRemoteBranch");
    public static readonly StepString sichProfile = new StepString("Profile");
    public static readonly StepString sichPayType = new StepString("PayType");
    public static readonly StepString sipMedicalService = new StepString("MedicalService");
    public static readonly StepString sipRemoteLpu = new StepString("RemoteLpu");
    public static readonly StepString sipRemoteBranch = new StepString("RemoteBranch");
    public static readonly StepString sipMedicalServiceType = new StepString("MedicalServiceType");
    public static readonly StepString sipMedicalServiceCategory = new StepString("MedicalServiceCategory");
    public static readonly StepString sicMedicalServiceCosts = new StepString("MedicalServiceCosts");
    public static readonly StepString sicMedicalServiceAnketas = new StepString("MedicalServiceAnketas");
    public static readonly StepString sicMedicalServicePersonnelLinkss = new StepString("MedicalServicePersonnelLinkss");
  }
}
