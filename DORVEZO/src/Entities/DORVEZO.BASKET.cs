/*
 * An entity for a basket entry that ties a LOGIN_INFO to a MEDICAL_SERVICE_COST, with its own Guid
 * identifier and a creation time. Its properties read and write the inherited Fields collection by
 * string key and cast the result. The KernelGetObject overrides return new BASKET objects to the
 * base. This class has no Initialize override, so CreationDT is not filled here.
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
  public class BASKET : DORVEZODataObject
  {
    /// <summary>
    /// The properties below use these as keys into Fields. Each must match a name in the entity
    /// description, and the field under it must have the type the property casts to.
    /// </summary>
    public const string aBasketID = "BasketID";
    public const string aCreationDT = "CreationDT";
    public const string pMedicalServiceCost = "MedicalServiceCost";
    public const string pLoginInfo = "LoginInfo";
// remarks
    public const string ObjectDescription = "Корзина";
    public const string _Entity = "DORVEZO.BASKET";

    /// <summary>
    /// Binds to the "DORVEZO.BASKET" description; keep it equal to _Entity.
    /// </summary>
    public BASKET() : base("DORVEZO.BASKET")  {  }
    protected  BASKET(string DataName) : base(DataName)  {  }
    protected  BASKET(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue)  {  }
    /// <summary>
    /// This is the serialization constructor signature. Both arguments go unchanged to the base,
    /// since the class has no instance fields of its own.
    /// </summary>
    protected  BASKET(SerializationInfo info, StreamingContext context) : base(info,context)  {  }

    /// <summary>
    /// Both overloads return a new BASKET through the matching constructor, so objects the base
    /// creates through this hook keep this type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {	return(new BASKET(od,apartment,pkValue));  }
    protected override BaseObject KernelGetObject()
    {	return(new BASKET(this.DataName));  }
    //************************** Fields *****************************
    public GuidField BasketID
    {	get{ return(((GuidField)Fields[aBasketID]));  }   }
    /// <summary>
    /// Nothing in this class sets this value. It stays whatever the base or the caller puts there.
    /// </summary>
    public DateTimeField CreationDT
    {	get{ return(((DateTimeField)Fields[aCreationDT]));  }   }
    // properties
    public static readonly  StepString siaBasketID = new StepString("BasketID");// idAttribute Name:BasketID
    public static readonly  StepString siaCreationDT = new StepString("CreationDT");// idAttribute Name:CreationDT
    //***************************************************************
    
    //************************** Parents ****************************
    public MEDICAL_SERVICE_COST MedicalServiceCost
    {
    	// The getter casts the stored Value to MEDICAL_SERVICE_COST. A null Value comes back as
    	// null, while an object of another type throws InvalidCastException.
    	get { return((MEDICAL_SERVICE_COST)Fields[pMedicalServiceCost].Value); }
    	set { Fields[pMedicalServiceCost].Value = value; }
    }
    public static readonly  StepString sipMedicalServiceCost = new StepString("MedicalServiceCost");// idParent MedicalServiceCost
    public LOGIN_INFO LoginInfo
    {
    	get { return((LOGIN_INFO)Fields[pLoginInfo].Value); }
    	// The setter writes the object into the field's Value with no checks of its own.
    	set { Fields[pLoginInfo].Value = value; }
    }
    public static readonly  StepString sipLoginInfo = new StepString("LoginInfo");// idParent LoginInfo
    
    //******************** Collections ******************************
    //******************** Link Collections *************************
    //******************** LookUp Properties ************************
    //******************** Rule *************************************
    //******************** Calculate ********************************
  }
}
