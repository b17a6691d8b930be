/*
 * An entity placing one PERSONNEL entry under a SPECIALITY_GROUP and a SITE_AREA, with its own
 * Guid identifier and no other data. The three parent properties read and write the inherited
 * Fields collection by string key and cast the stored objects. The KernelGetObject overrides give
 * the base new SPEC_DOCTOR objects. This class sets no defaults and does not check the combination
 * of parents.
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
  public class SPEC_DOCTOR : DORVEZODataObject
  {
    /// <summary>
    /// The properties below use these as keys into Fields. Each must equal a name in the entity
    /// description, and the object under it must have the type its property casts to.
    /// </summary>
    public const string aSpecDoctorID = "SpecDoctorID";
    public const string pSpecialityGroup = "SpecialityGroup";
    public const string pPersonnel = "Personnel";
    public const string pSiteArea = "SiteArea";
// remarks
    public const string ObjectDescription = "Лучшие доктора одной специальности в городе";
    public const string _Entity = "DORVEZO.SPEC_DOCTOR";

    /// <summary>
    /// The public constructor binds the object to the "DORVEZO.SPEC_DOCTOR" description; keep this
    /// string equal to _Entity.
    /// </summary>
    public SPEC_DOCTOR() : base("DORVEZO.SPEC_DOCTOR")  {  }
    /// <summary>
    /// Creates an object for a given description name. The parameterless KernelGetObject passes
    /// this object's DataName here, so the new object keeps the same description.
    /// </summary>
    protected  SPEC_DOCTOR(string DataName) : base(DataName)  {  }
    protected  SPEC_DOCTOR(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue)  {  }
    protected  SPEC_DOCTOR(SerializationInfo info, StreamingContext context) : base(info,context)  {  }

    /// <summary>
    /// Both overloads return a new SPEC_DOCTOR through the matching constructor, so objects the
    /// base creates through this hook keep this type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {	return(new SPEC_DOCTOR(od,apartment,pkValue));  }
    protected override BaseObject KernelGetObject()
    {	return(new SPEC_DOCTOR(this.DataName));  }
    //************************** Fields *****************************
    public GuidField SpecDoctorID
    {	get{ return(((GuidField)Fields[aSpecDoctorID]));  }   }
    // properties
    public static readonly  StepString siaSpecDoctorID = new StepString("SpecDoctorID");// idAttribute Name:SpecDoctorID
    //***************************************************************
    
    //************************** Parents ****************************
    public SPECIALITY_GROUP SpecialityGroup
    {
    	// The getter casts the stored Value to SPECIALITY_GROUP. A null Value is returned as null,
    	// while an object of another type throws InvalidCastException.
    	get { return((SPECIALITY_GROUP)Fields[pSpecialityGroup].Value); }
    	set { Fields[pSpecialityGroup].Value = value; }
    }
    public static readonly  StepString sipSpecialityGroup = new StepString("SpecialityGroup");// idParent SpecialityGroup
    public PERSONNEL Personnel
    {
    	// This works the same way for the PERSONNEL parent. The setter stores the object in the
    	// field's Value with no checks here.
    	get { return((PERSONNEL)Fields[pPersonnel].Value); }
    	set { Fields[pPersonnel].Value = value; }
    }
    public static readonly  StepString sipPersonnel = new StepString("Personnel");// idParent Personnel
    public SITE_AREA SiteArea
    {
    	get { return((SITE_AREA)Fields[pSiteArea].Value); }
    	set { Fields[pSiteArea].Value = value; }
    }
    /// <summary>
    /// This wraps the same name as pSiteArea, alongside sipSpecialityGroup and sipPersonnel for the
    /// other two parents.
    /// </summary>
    public static readonly  StepString sipSiteArea = new StepString("SiteArea");// idParent SiteArea
    
    //******************** Collections ******************************
    //******************** Link Collections *************************
    //******************** LookUp Properties ************************
    //******************** Rule *************************************
    //******************** Calculate ********************************
  }
}
