/*
 * Defines a record that holds a reason text tied to an entry time, a doctor text, a remote
 * resource ID, a text copy of deleted card data, and references to a branch and a card file. New
 * objects get a UTC creation stamp, and LocalCreationDT converts that stamp to the server's zone
 * on request. DefineCommands takes the generic new and delete commands out of whatever the base
 * offers, so that command list never carries them for this record.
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
  public class REASON_DELETE_ENTRY: DORVEZODataObject

  {
	/// <summary>
	/// These are keys into Fields: "a" marks value fields and "p" marks object references.
	/// </summary>
	public const string aReasonDeleteEntryID = "ReasonDeleteEntryID";
	public const string aCreationDT = "CreationDT";
	public const string aEntryDT = "EntryDT";
	public const string aDoctorFIOSpec = "DoctorFIOSpec";
	public const string aReasonDeleteEntry = "ReasonDeleteEntry";
	public const string aRemoteResourceID = "RemoteResourceID";
	public const string aCardFileDeletedData = "CardFileDeletedData";
	public const string pRemoteBranch = "RemoteBranch";
	public const string pCardFile = "CardFile";
	public const string aLocalCreationDT = "LocalCreationDT";
    public const string ObjectDescription = "Причина, по которой пациент не пришел на прием";
    public const string _Entity = "DORVEZO.REASON_DELETE_ENTRY";
    /// <summary>
    /// The public constructor passes the entity name held in _Entity.
    /// </summary>
    public REASON_DELETE_ENTRY() : base("DORVEZO.REASON_DELETE_ENTRY") { }

    protected REASON_DELETE_ENTRY(string DataName)
      : base(DataName)
    { }

    protected REASON_DELETE_ENTRY(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    { }

    protected REASON_DELETE_ENTRY(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }

    /// <summary>
    /// This factory override returns this class for the given description, apartment and key.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new REASON_DELETE_ENTRY(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new REASON_DELETE_ENTRY(DataName);
    }
    public GuidField ReasonDeleteEntryID { get { return (GuidField)Fields[aReasonDeleteEntryID]; } }
    public DateTimeField CreationDT { get { return (DateTimeField)Fields[aCreationDT]; } }
    public DateTimeField EntryDT { get { return (DateTimeField)Fields[aEntryDT]; } }
    public StringField DoctorFIOSpec { get { return (StringField)Fields[aDoctorFIOSpec]; } }
    public StringField ReasonDeleteEntry { get { return (StringField)Fields[aReasonDeleteEntry]; } }
    public GuidField RemoteResourceID { get { return (GuidField)Fields[aRemoteResourceID]; } }
    public StringField CardFileDeletedData { get { return (StringField)Fields[aCardFileDeletedData]; } }
    /// <summary>
    /// Reference getters cast the stored Value: null gives null, and a value of the wrong type
    /// throws InvalidCastException. Setters write to the same field.
    /// </summary>
    public REMOTE_BRANCH RemoteBranch
	{
		get { return (REMOTE_BRANCH)Fields[pRemoteBranch].Value; }
		set{ Fields[pRemoteBranch].Value = value; }
	}
    public CARD_FILE CardFile
	{
		get { return (CARD_FILE)Fields[pCardFile].Value; }
		set{ Fields[pCardFile].Value = value; }
	}
    /// <summary>
    /// The UTC stamp is written before base.Initialize runs, so any base defaults are applied after
    /// it. Moving this line below the base call would reverse that order.
    /// </summary>
    protected override void Initialize()
    {
	CreationDT.Value = DateTime.UtcNow;
      base.Initialize();
    }

    /// <summary>
    /// The base builds the command list first. The two removals must follow it, because removing
    /// them earlier would leave the base free to add the commands back.
    /// </summary>
    public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
    {
      base.DefineCommands(collection, bo, context, requestType);
      collection.RemoveByName(NewObjectCommandName);
      collection.RemoveByName(DeleteObjectCommandName);
    }
    /// <summary>
    /// Only LocalCreationDT is computed here, and other names go to the base. It uses the server's
    /// current zone, so a CreationDT of 08:00 UTC reads 11:00 on a UTC+3 host.
    /// </summary>
    protected override void CalculateAttribute(IObjectField of, StepString step)
    {
      switch(of.Description.Name)
      {
        case aLocalCreationDT:
          of.Value=System.TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
          return;
        default:
          base.CalculateAttribute(of,step);
          return;
      }
    }
    /// <summary>
    /// These are StepString copies of the field names above, each with "si" added in front of the
    /// field-name prefix.
    /// </summary>
    public static readonly StepString siaReasonDeleteEntryID = new StepString("ReasonDeleteEntryID");
    public static readonly StepString siaCreationDT = new StepString("CreationDT");
    public static readonly StepString siaEntryDT = new StepString("EntryDT");
    public static readonly StepString siaDoctorFIOSpec = new StepString("DoctorFIOSpec");
    public static readonly StepString siaReasonDeleteEntry = new StepString("ReasonDeleteEntry");
    public static readonly StepString siaRemoteResourceID = new StepString("RemoteResourceID");
    public static readonly StepString siaCardFileDeletedData = new StepString("CardFileDeletedData");
    public static readonly StepString sipRemoteBranch = new StepString("RemoteBranch");
    public static readonly StepString sipCardFile = new StepString("CardFile");
    public static readonly StepString siaLocalCreationDT = new StepString("LocalCreationDT");
  }
}
