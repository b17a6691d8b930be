/*
 * An entity recording a SERVICE_ITEM attached to an ACCOUNT, with an activation time and an
 * IsActiveTo time held as DateTimeFields. It reads and writes everything through the inherited
 * Fields collection, using its string key constants and casting each result. Its KernelGetObject
 * overrides give the base new ACTIVE_SERVICE objects. The class sets no defaults and does not
 * relate the two times to each other, so whatever values they hold come from callers.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using PriteTra.Common;
using PriteTra.Common.Collections;
using PriteTra.Common.Fields;
using PriteTra.Description;
using PriteTra.Description.Collections;
using PriteTra.Expression;

namespace DORVEZO.Entities
{
  [Serializable()]
  public class ACTIVE_SERVICE : DORVEZODataObject
  {
    /// <summary>
    /// These keys index Fields in the properties below. Each must match a name in the entity
    /// description and hold a field of the type its property casts to.
    /// </summary>
    public const string aActiveServiceID = "ActiveServiceID";
    public const string aActivationTime = "ActivationTime";
    public const string aIsActiveTo = "IsActiveTo";
    public const string pAccount = "Account";
    public const string pServiceItem = "ServiceItem";
// remarks
    public const string ObjectDescription = "Подключенные услуги";
    public const string _Entity = "DORVEZO.ACTIVE_SERVICE";

    /// <summary>
    /// Binds to the "DORVEZO.ACTIVE_SERVICE" description; keep it equal to _Entity.
    /// </summary>
    public ACTIVE_SERVICE() : base("DORVEZO.ACTIVE_SERVICE")  {  }
    /// <summary>
    /// Creates an object for a given description name. The parameterless KernelGetObject passes
    /// this object's DataName here, so the new object uses the same description.
    /// </summary>
    protected  ACTIVE_SERVICE(string DataName) : base(DataName)  {  }
    protected  ACTIVE_SERVICE(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue)  {  }
    /// <summary>
    /// This is the serialization constructor shape. It forwards both arguments unchanged to the
    /// base.
    /// </summary>
    protected  ACTIVE_SERVICE(SerializationInfo info, StreamingContext context) : base(info,context)  {  }

    /// <summary>
    /// Both overloads return new ACTIVE_SERVICE objects through the matching constructors, so
    /// anything the base builds through this hook keeps this type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {	return(new ACTIVE_SERVICE(od,apartment,pkValue));  }
    protected override BaseObject KernelGetObject()
    {	return(new ACTIVE_SERVICE(this.DataName));  }
    //************************** Fields *****************************
    public GuidField ActiveServiceID
    {	get{ return(((GuidField)Fields[aActiveServiceID]));  }   }
    /// <summary>
    /// ActivationTime and IsActiveTo are both cast to DateTimeField, so Fields must hold
    /// DateTimeField objects under both keys or these getters throw.
    /// </summary>
    public DateTimeField ActivationTime
    {	get{ return(((DateTimeField)Fields[aActivationTime]));  }   }
    public DateTimeField IsActiveTo
    {	get{ return(((DateTimeField)Fields[aIsActiveTo]));  }   }
    // properties
    public static readonly  StepString siaActiveServiceID = new StepString("ActiveServiceID");// idAttribute Name:ActiveServiceID
    public static readonly  StepString siaActivationTime = new StepString("ActivationTime");// idAttribute Name:ActivationTime
    public static readonly  StepString siaIsActiveTo = new StepString("IsActiveTo");// idAttribute Name:IsActiveTo
    //***************************************************************
    
    //************************** Parents ****************************
    public ACCOUNT Account
    {
    	// A null Value is returned as null by the reference cast. A stored object of another type
    	// throws InvalidCastException.
    	get { return((ACCOUNT)Fields[pAccount].Value); }
    	set { Fields[pAccount].Value = value; }
    }
    public static readonly  StepString sipAccount = new StepString("Account");// idParent Account
    public SERVICE_ITEM ServiceItem
    {
    	get { return((SERVICE_ITEM)Fields[pServiceItem].Value); }
    	// The setter writes the given object into the field's Value, and this class adds no check
    	// on what is assigned.
    	set { Fields[pServiceItem].Value = value; }
    }
    public static readonly  StepString sipServiceItem = new StepString("ServiceItem");// idParent ServiceItem
    
    //******************** Collections ******************************
    //******************** Link Collections *************************
    //******************** LookUp Properties ************************
    //******************** Rule *************************************
    //******************** Calculate ********************************
  }
}
