/*
 * An entity that pairs one ACCOUNT with one DISCOUNT_CATEGORY through two parent references, plus
 * its own Guid identifier. Each property indexes the inherited Fields collection by a key constant
 * and casts the result. The KernelGetObject overrides hand the base new objects of this class. The
 * class sets no defaults and checks nothing about the pair it holds.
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
  public class ACCOUNT_DISCOUNT_CATEGORY : DORVEZODataObject
  {
    /// <summary>
    /// The properties below use these as keys into Fields, so each must equal a name in the entity
    /// description exactly. A key holding a field of another type makes the property's cast throw.
    /// </summary>
    public const string aAccountDiscountCategoryID = "AccountDiscountCategoryID";
    public const string pAccount = "Account";
    public const string pDiscountCategory = "DiscountCategory";
// remarks
    public const string ObjectDescription = "Счета и категории";
    public const string _Entity = "DORVEZO.ACCOUNT_DISCOUNT_CATEGORY";

    /// <summary>
    /// Binds to the "DORVEZO.ACCOUNT_DISCOUNT_CATEGORY" description; keep it equal to _Entity.
    /// </summary>
    public ACCOUNT_DISCOUNT_CATEGORY() : base("DORVEZO.ACCOUNT_DISCOUNT_CATEGORY")  {  }
    /// <summary>
    /// Builds an object for a given description name. The parameterless KernelGetObject uses it to
    /// carry this object's DataName into the new one.
    /// </summary>
    protected  ACCOUNT_DISCOUNT_CATEGORY(string DataName) : base(DataName)  {  }
    protected  ACCOUNT_DISCOUNT_CATEGORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue)  {  }
    /// <summary>
    /// This has the signature that runtime serialization calls. Both arguments go straight to the
    /// base, and this class has no instance fields of its own to restore.
    /// </summary>
    protected  ACCOUNT_DISCOUNT_CATEGORY(SerializationInfo info, StreamingContext context) : base(info,context)  {  }

    /// <summary>
    /// Both overloads return a new ACCOUNT_DISCOUNT_CATEGORY through the matching constructor, so
    /// objects the base makes through this hook keep this type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {	return(new ACCOUNT_DISCOUNT_CATEGORY(od,apartment,pkValue));  }
    protected override BaseObject KernelGetObject()
    {	return(new ACCOUNT_DISCOUNT_CATEGORY(this.DataName));  }
    //************************** Fields *****************************
    public GuidField AccountDiscountCategoryID
    {	get{ return(((GuidField)Fields[aAccountDiscountCategoryID]));  }   }
    // properties
    public static readonly  StepString siaAccountDiscountCategoryID = new StepString("AccountDiscountCategoryID");// idAttribute Name:AccountDiscountCategoryID
    //***************************************************************
    
    //************************** Parents ****************************
    public ACCOUNT Account
    {
    	// The getter casts the stored Value to ACCOUNT. A null Value comes back as null, while an
    	// object of another type throws InvalidCastException.
    	get { return((ACCOUNT)Fields[pAccount].Value); }
    	set { Fields[pAccount].Value = value; }
    }
    public static readonly  StepString sipAccount = new StepString("Account");// idParent Account
    public DISCOUNT_CATEGORY DiscountCategory
    {
    	get { return((DISCOUNT_CATEGORY)Fields[pDiscountCategory].Value); }
    	set { Fields[pDiscountCategory].Value = value; }
    }
    /// <summary>
    /// This wraps the same name as pDiscountCategory, just as sipAccount does for the other parent.
    /// </summary>
    public static readonly  StepString sipDiscountCategory = new StepString("DiscountCategory");// idParent DiscountCategory
    
    //******************** Collections ******************************
    //******************** Link Collections *************************
    //******************** LookUp Properties ************************
    //******************** Rule *************************************
    //******************** Calculate ********************************
  }
}
