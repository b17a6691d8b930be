/*
 * An entity holding a CountDoctors integer for one pair of SITE_AREA and SPECIALITY_GROUP parents,
 * plus a Guid identifier. It uses the same two parent types as SPEC_DOCTOR, but nothing here
 * computes the count from SPEC_DOCTOR rows: it is a plain IntField that callers set. Properties go
 * through the inherited Fields collection by string key, and the KernelGetObject overrides produce
 * new SPEC_DOCTOR_COUNT objects for the base.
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
  public class SPEC_DOCTOR_COUNT : DORVEZODataObject
  {
    /// <summary>
    /// These keys index Fields in the properties below. Each must match a name in the entity
    /// description, and the field under it must have the type its property casts to.
    /// </summary>
    public const string aSpecDoctorCountID = "SpecDoctorCountID";
    public const string aCountDoctors = "CountDoctors";
    public const string pSiteArea = "SiteArea";
    public const string pSpecialityGroup = "SpecialityGroup";
// remarks
    public const string ObjectDescription = "Количество докторов по специальности в городе";
    public const string _Entity = "DORVEZO.SPEC_DOCTOR_COUNT";

    /// <summary>
    /// Binds to the "DORVEZO.SPEC_DOCTOR_COUNT" description; keep it equal to _Entity.
    /// </summary>
    public SPEC_DOCTOR_COUNT() : base("DORVEZO.SPEC_DOCTOR_COUNT")  {  }
    protected  SPEC_DOCTOR_COUNT(string DataName) : base(DataName)  {  }
    protected  SPEC_DOCTOR_COUNT(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue)  {  }
    /// <summary>
    /// This is the serialization constructor signature. Both arguments go straight to the base,
    /// since the class declares no instance fields.
    /// </summary>
    protected  SPEC_DOCTOR_COUNT(SerializationInfo info, StreamingContext context) : base(info,context)  {  }

    /// <summary>
    /// Both overloads return new SPEC_DOCTOR_COUNT objects through the matching constructors, so
    /// anything the base builds through this hook keeps this type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {	return(new SPEC_DOCTOR_COUNT(od,apartment,pkValue));  }
    protected override BaseObject KernelGetObject()
    {	return(new SPEC_DOCTOR_COUNT(this.DataName));  }
    //************************** Fields *****************************
    public GuidField SpecDoctorCountID
    {	get{ return(((GuidField)Fields[aSpecDoctorCountID]));  }   }
    /// <summary>
    /// No default, range or sign is enforced on this count in this class.
    /// </summary>
    public IntField CountDoctors
    {	get{ return(((IntField)Fields[aCountDoctors]));  }   }
    // properties
    public static readonly  StepString siaSpecDoctorCountID = new StepString("SpecDoctorCountID");// idAttribute Name:SpecDoctorCountID
    public static readonly  StepString siaCountDoctors = new StepString("CountDoctors");// idAttribute Name:CountDoctors
    //***************************************************************
    
    //************************** Parents ****************************
    public SITE_AREA SiteArea
    {
    	// The getter casts the stored Value to SITE_AREA. A null Value passes through as null, and
    	// an object of another type throws InvalidCastException.
    	get { return((SITE_AREA)Fields[pSiteArea].Value); }
    	set { Fields[pSiteArea].Value = value; }
    }
    public static readonly  StepString sipSiteArea = new StepString("SiteArea");// idParent SiteArea
    public SPECIALITY_GROUP SpecialityGroup
    {
    	// This uses the same cast rule for SPECIALITY_GROUP. The setter writes into the field's
    	// Value with no checks here.
    	get { return((SPECIALITY_GROUP)Fields[pSpecialityGroup].Value); }
    	set { Fields[pSpecialityGroup].Value = value; }
    }
    public static readonly  StepString sipSpecialityGroup = new StepString("SpecialityGroup");// idParent SpecialityGroup
    
    //******************** Collections ******************************
    //******************** Link Collections *************************
    //******************** LookUp Properties ************************
    //******************** Rule *************************************
    //******************** Calculate ********************************
  }
}
