/*
 * An entity that joins a CARD_FILE to an ADDRESS, with a Guid identifier and a flag marking the
 * registration address. Its properties go through the inherited Fields collection by string key
 * and cast their results. The KernelGetObject overrides give the base new CARD_FILE_ADDRESS
 * objects. No default is set for IsRegistrationAddress here, and nothing in this class limits how
 * many rows for one card file carry that flag.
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
  public class CARD_FILE_ADDRESS : DORVEZODataObject
  {
    /// <summary>
    /// These keys index Fields in the properties below. Each must match a name in the entity
    /// description and hold the field type its property casts to.
    /// </summary>
    public const string aCardFileAddressID = "CardFileAddressID";
    public const string aIsRegistrationAddress = "IsRegistrationAddress";
    public const string pCardFile = "CardFile";
    public const string pAddress = "Address";
// remarks
    public const string ObjectDescription = "Адрес пациента";
    public const string _Entity = "DORVEZO.CARD_FILE_ADDRESS";

    /// <summary>
    /// Binds to the "DORVEZO.CARD_FILE_ADDRESS" description; keep it equal to _Entity.
    /// </summary>
    public CARD_FILE_ADDRESS() : base("DORVEZO.CARD_FILE_ADDRESS")  {  }
    protected  CARD_FILE_ADDRESS(string DataName) : base(DataName)  {  }
    protected  CARD_FILE_ADDRESS(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue)  {  }
    /// <summary>
    /// This is the serialization constructor shape. It forwards both arguments to the base, and the
    /// class has no instance fields of its own.
    /// </summary>
    protected  CARD_FILE_ADDRESS(SerializationInfo info, StreamingContext context) : base(info,context)  {  }

    /// <summary>
    /// Both overloads return a new CARD_FILE_ADDRESS through the matching constructor, so objects
    /// the base creates through this hook keep this type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {	return(new CARD_FILE_ADDRESS(od,apartment,pkValue));  }
    protected override BaseObject KernelGetObject()
    {	return(new CARD_FILE_ADDRESS(this.DataName));  }
    //************************** Fields *****************************
    public GuidField CardFileAddressID
    {	get{ return(((GuidField)Fields[aCardFileAddressID]));  }   }
    /// <summary>
    /// This class never assigns the flag. Its value comes from the base setup or from callers.
    /// </summary>
    public BoolField IsRegistrationAddress
    {	get{ return(((BoolField)Fields[aIsRegistrationAddress]));  }   }
    // properties
    public static readonly  StepString siaCardFileAddressID = new StepString("CardFileAddressID");// idAttribute Name:CardFileAddressID
    public static readonly  StepString siaIsRegistrationAddress = new StepString("IsRegistrationAddress");// idAttribute Name:IsRegistrationAddress
    //***************************************************************
    
    //************************** Parents ****************************
    public CARD_FILE CardFile
    {
    	// The getter casts the stored Value to CARD_FILE. A null Value is returned as null, while
    	// an object of another type throws InvalidCastException.
    	get { return((CARD_FILE)Fields[pCardFile].Value); }
    	set { Fields[pCardFile].Value = value; }
    }
    public static readonly  StepString sipCardFile = new StepString("CardFile");// idParent CardFile
    public ADDRESS Address
    {
    	get { return((ADDRESS)Fields[pAddress].Value); }
    	// The setter stores the given ADDRESS in the field's Value, and this class adds no check
    	// on the assignment.
    	set { Fields[pAddress].Value = value; }
    }
    public static readonly  StepString sipAddress = new StepString("Address");// idParent Address
    
    //******************** Collections ******************************
    //******************** Link Collections *************************
    //******************** LookUp Properties ************************
    //******************** Rule *************************************
    //******************** Calculate ********************************
  }
}
