/*
 * Typed access to the DORVEZO.ACCOUNT entity. Each property looks its value up in the inherited
 * Fields collection by a string key and casts it to the matching field, parent object or child
 * list type. The KernelGetObject overrides let the base create more objects of this same class.
 * Initialize fills in a generated Number after the base setup has run.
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
using RaldaVia.Entities;

namespace DORVEZO.Entities
{
  [Serializable()]
  public class ACCOUNT : DORVEZODataObject
  {
    /// <summary>
    /// These are the keys the properties below use to index Fields, so each must equal a name in
    /// the entity description. A key whose field has a different type makes the property's cast
    /// throw InvalidCastException.
    /// </summary>
    public const string aAccountID = "AccountID";
    public const string aNumber = "Number";
    public const string aAmount = "Amount";
    public const string pLoginInfo = "LoginInfo";
    public const string cAccountDiscountCategorys = "AccountDiscountCategorys";
// remarks
    public const string ObjectDescription = "Счет";
    /// <summary>
    /// Initialize also passes this as the first argument to GenerateNumber, so renaming it changes
    /// what the generator is keyed on.
    /// </summary>
    public const string _Entity = "DORVEZO.ACCOUNT";

    /// <summary>
    /// Binds to the "DORVEZO.ACCOUNT" description. Keep this string equal to _Entity.
    /// </summary>
    public ACCOUNT() : base("DORVEZO.ACCOUNT")  {  }
    protected  ACCOUNT(string DataName) : base(DataName)  {  }
    protected  ACCOUNT(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue)  {  }
    /// <summary>
    /// This has the (SerializationInfo, StreamingContext) signature that runtime serialization
    /// looks for, and passes both arguments straight to the base. The class declares no instance
    /// fields of its own to stream.
    /// </summary>
    protected  ACCOUNT(SerializationInfo info, StreamingContext context) : base(info,context)  {  }

    /// <summary>
    /// Factory hook: each overload returns a new ACCOUNT built through the matching protected
    /// constructor, so objects the base creates through it keep this type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {	return(new ACCOUNT(od,apartment,pkValue));  }
    protected override BaseObject KernelGetObject()
    {	return(new ACCOUNT(this.DataName));  }
    //************************** Fields *****************************
    public GuidField AccountID
    {	get{ return(((GuidField)Fields[aAccountID]));  }   }
    public IntField Number
    {	get{ return(((IntField)Fields[aNumber]));  }   }
    public DecimalField Amount
    {	get{ return(((DecimalField)Fields[aAmount]));  }   }
    // properties
    public static readonly  StepString siaAccountID = new StepString("AccountID");// idAttribute Name:AccountID
    public static readonly  StepString siaNumber = new StepString("Number");// idAttribute Name:Number
    public static readonly  StepString siaAmount = new StepString("Amount");// idAttribute Name:Amount
    //***************************************************************
    
    //************************** Parents ****************************
    public LOGIN_INFO LoginInfo
    {
    	// A C# reference cast lets a null Value through, so the getter returns null rather than
    	// throwing when nothing is stored.
    	get { return((LOGIN_INFO)Fields[pLoginInfo].Value); }
    	set { Fields[pLoginInfo].Value = value; }
    }
    public static readonly  StepString sipLoginInfo = new StepString("LoginInfo");// idParent LoginInfo
    
    //******************** Collections ******************************
    public ChildList AccountDiscountCategorys
    {	get{ return(((ChildList)Fields[cAccountDiscountCategorys]));  }   }
    public static readonly  StepString sicAccountDiscountCategorys = new StepString("AccountDiscountCategorys");// idChild AccountDiscountCategorys
    //******************** Link Collections *************************
    //******************** LookUp Properties ************************
    //******************** Rule *************************************
    //******************** Calculate ********************************
    protected override void Initialize()
    {
      // The base setup runs first. A new Number is then drawn from COMMON_GEN_NUMBERS each time
      // Initialize runs, keyed by _Entity and the literal "AccountNumber".
      base.Initialize();
      // заполнить номер
      Number.Value = COMMON_GEN_NUMBERS.GenerateNumber(ACCOUNT._Entity, "AccountNumber");
    }
  }
}
