/*
 * An entity for a card-file record holding name parts, birthday, document and phone numbers, three
 * flags, a sex value, a login, a clinical-examination-base link and nine child lists. All of these
 * are reached through the inherited Fields collection by string key. The static GetInstance
 * overloads create or fetch a CARD_FILE, either through BaseObject or inside a given Apartment.
 * Initialize stamps CreationDT in UTC and clears the three flags. CalculateAttribute derives
 * LocalCreationDT from that UTC time when asked and passes every other calculated attribute on to
 * the base.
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
  public class CARD_FILE : DORVEZODataObject
  {
    /// <summary>
    /// These keys index Fields in the properties below. Each must equal a name in the entity
    /// description exactly, including the trailing "s" spellings of the child-list keys.
    /// </summary>
    public const string aCardFileID = "CardFileID";
    public const string aLastName = "LastName";
    public const string aFirstName = "FirstName";
    public const string aFatherName = "FatherName";
    public const string aBirthday = "Birthday";
    public const string aCreationDT = "CreationDT";
    public const string aSnilsNumber = "SnilsNumber";
    public const string aPolicyNumber = "PolicyNumber";
    public const string aShowOnlyEnableForRecord = "ShowOnlyEnableForRecord";
    public const string aTelNumber = "TelNumber";
    public const string aIsCardFileUser = "IsCardFileUser";
    public const string aIsTelephoneActivated = "IsTelephoneActivated";
    /// <summary>
    /// Sex and LoginInfo are parent references. ClinicalExaminationBase has its own kind of key but
    /// is exposed the same way, as a settable object.
    /// </summary>
    public const string pSex = "Sex";
    public const string pLoginInfo = "LoginInfo";
    public const string lClinicalExaminationBase = "ClinicalExaminationBase";
    public const string cCardFileAddresss = "CardFileAddresss";
    public const string cCardFileRemoteServers = "CardFileRemoteServers";
    public const string cCardFileRemoteLpus = "CardFileRemoteLpus";
    public const string cAnketaResults = "AnketaResults";
    public const string cDoctorVisitReviews = "DoctorVisitReviews";
    public const string cReasonDeleteEntrys = "ReasonDeleteEntrys";
    public const string cDoctorVisitNotifys = "DoctorVisitNotifys";
    public const string cLpuRequests = "LpuRequests";
    public const string cRegistrationApplications = "RegistrationApplications";
    /// <summary>
    /// LocalCreationDT has a key and a StepString but no typed property. Its value is computed in
    /// CalculateAttribute from CreationDT.
    /// </summary>
    public const string aLocalCreationDT = "LocalCreationDT";
// remarks
    public const string ObjectDescription = "Файл картотеки";
    public const string _Entity = "DORVEZO.CARD_FILE";

    /// <summary>
    /// Binds to the "DORVEZO.CARD_FILE" description; keep it equal to _Entity.
    /// </summary>
    public CARD_FILE() : base("DORVEZO.CARD_FILE")  {  }
    protected  CARD_FILE(string DataName) : base(DataName)  {  }
    protected  CARD_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue)  {  }
    /// <summary>
    /// This is the serialization constructor signature. It forwards both arguments to the base, and
    /// the class has no instance fields to restore.
    /// </summary>
    protected  CARD_FILE(SerializationInfo info, StreamingContext context) : base(info,context)  {  }

    /// <summary>
    /// Both overloads return a new CARD_FILE through the matching constructor. The GetInstance
    /// methods below cast the factory result to CARD_FILE, so they rely on this type being kept.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {	return(new CARD_FILE(od,apartment,pkValue));  }
    protected override BaseObject KernelGetObject()
    {	return(new CARD_FILE(this.DataName));  }
    //************************** Fields *****************************
    public GuidField CardFileID
    {	get{ return(((GuidField)Fields[aCardFileID]));  }   }
    public StringField LastName
    {	get{ return(((StringField)Fields[aLastName]));  }   }
    public StringField FirstName
    {	get{ return(((StringField)Fields[aFirstName]));  }   }
    public StringField FatherName
    {	get{ return(((StringField)Fields[aFatherName]));  }   }
    public DateTimeField Birthday
    {	get{ return(((DateTimeField)Fields[aBirthday]));  }   }
    /// <summary>
    /// Holds UTC. Initialize sets it from DateTime.UtcNow, and LocalCreationDT converts from it.
    /// </summary>
    public DateTimeField CreationDT
    {	get{ return(((DateTimeField)Fields[aCreationDT]));  }   }
    /// <summary>
    /// Nothing in this class checks the format of SnilsNumber, PolicyNumber or TelNumber. Any
    /// string the field accepts is kept as given.
    /// </summary>
    public StringField SnilsNumber
    {	get{ return(((StringField)Fields[aSnilsNumber]));  }   }
    public StringField PolicyNumber
    {	get{ return(((StringField)Fields[aPolicyNumber]));  }   }
    public BoolField ShowOnlyEnableForRecord
    {	get{ return(((BoolField)Fields[aShowOnlyEnableForRecord]));  }   }
    public StringField TelNumber
    {	get{ return(((StringField)Fields[aTelNumber]));  }   }
    public BoolField IsCardFileUser
    {	get{ return(((BoolField)Fields[aIsCardFileUser]));  }   }
    public BoolField IsTelephoneActivated
    {	get{ return(((BoolField)Fields[aIsTelephoneActivated]));  }   }
    // properties
    public static readonly  StepString siaCardFileID = new StepString("CardFileID");// idAttribute Name:CardFileID
    public static readonly  StepString siaLastName = new StepString("LastName");// idAttribute Name:LastName
    public static readonly  StepString siaFirstName = new StepString("FirstName");// idAttribute Name:FirstName
    public static readonly  StepString siaFatherName = new StepString("FatherName");// idAttribute Name:FatherName
    public static readonly  StepString siaBirthday = new StepString("Birthday");// idAttribute Name:Birthday
    public static readonly  StepString siaCreationDT = new StepString("CreationDT");// idAttribute Name:CreationDT
    public static readonly  StepString siaSnilsNumber = new StepString("SnilsNumber");// idAttribute Name:SnilsNumber
    public static readonly  StepString siaPolicyNumber = new StepString("PolicyNumber");// idAttribute Name:PolicyNumber
    public static readonly  StepString siaShowOnlyEnableForRecord = new StepString("ShowOnlyEnableForRecord");// idAttribute Name:ShowOnlyEnableForRecord
    public static readonly  StepString siaTelNumber = new StepString("TelNumber");// idAttribute Name:TelNumber
    public static readonly  StepString siaIsCardFileUser = new StepString("IsCardFileUser");// idAttribute Name:IsCardFileUser
    public static readonly  StepString siaIsTelephoneActivated = new StepString("IsTelephoneActivated");// idAttribute Name:IsTelephoneActivated
    //***************************************************************
    
    //************************** Parents ****************************
    public ENUMS Sex
    {
    	// The getter casts the stored Value to ENUMS. A null Value passes through as null, and an
    	// object of another type throws InvalidCastException.
    	get { return((ENUMS)Fields[pSex].Value); }
    	set { Fields[pSex].Value = value; }
    }
    public static readonly  StepString sipSex = new StepString("Sex");// idParent Sex
    public LOGIN_INFO LoginInfo
    {
    	get { return((LOGIN_INFO)Fields[pLoginInfo].Value); }
    	set { Fields[pLoginInfo].Value = value; }
    }
    public static readonly  StepString sipLoginInfo = new StepString("LoginInfo");// idParent LoginInfo
    public CLINICAL_EXAMINATION_BASE ClinicalExaminationBase
    {
    	// This works the same way as the parent properties, but through the
    	// lClinicalExaminationBase key. A null Value is returned as null.
    	get { return((CLINICAL_EXAMINATION_BASE)Fields[lClinicalExaminationBase].Value); }
    	set { Fields[lClinicalExaminationBase].Value = value; }
    }
    public static readonly  StepString silClinicalExaminationBase = new StepString("ClinicalExaminationBase");// idLink ClinicalExaminationBase
    
    //******************** Collections ******************************
    public ChildList CardFileAddresss
    {	get{ return(((ChildList)Fields[cCardFileAddresss]));  }   }
    /// <summary>
    /// Each collection getter casts the field under its key to ChildList. The key strings keep
    /// spellings such as "CardFileAddresss" and "ReasonDeleteEntrys", which must match the
    /// description exactly.
    /// </summary>
    public static readonly  StepString sicCardFileAddresss = new StepString("CardFileAddresss");// idChild CardFileAddresss
    public ChildList CardFileRemoteServers
    {	get{ return(((ChildList)Fields[cCardFileRemoteServers]));  }   }
    public static readonly  StepString sicCardFileRemoteServers = new StepString("CardFileRemoteServers");// idChild CardFileRemoteServers
    public ChildList CardFileRemoteLpus
    {	get{ return(((ChildList)Fields[cCardFileRemoteLpus]));  }   }
    public static readonly  StepString sicCardFileRemoteLpus = new StepString("CardFileRemoteLpus");// idChild CardFileRemoteLpus
    public ChildList AnketaResults
    {	get{ return(((ChildList)Fields[cAnketaResults]));  }   }
    public static readonly  StepString sicAnketaResults = new StepString("AnketaResults");// idChild AnketaResults
    public ChildList DoctorVisitReviews
    {	get{ return(((ChildList)Fields[cDoctorVisitReviews]));  }   }
    public static readonly  StepString sicDoctorVisitReviews = new StepString("DoctorVisitReviews");// idChild DoctorVisitReviews
    public ChildList ReasonDeleteEntrys
    {	get{ return(((ChildList)Fields[cReasonDeleteEntrys]));  }   }
    public static readonly  StepString sicReasonDeleteEntrys = new StepString("ReasonDeleteEntrys");// idChild ReasonDeleteEntrys
    public ChildList DoctorVisitNotifys
    {	get{ return(((ChildList)Fields[cDoctorVisitNotifys]));  }   }
    public static readonly  StepString sicDoctorVisitNotifys = new StepString("DoctorVisitNotifys");// idChild DoctorVisitNotifys
    public ChildList LpuRequests
    {	get{ return(((ChildList)Fields[cLpuRequests]));  }   }
    public static readonly  StepString sicLpuRequests = new StepString("LpuRequests");// idChild LpuRequests
    public ChildList RegistrationApplications
    {	get{ return(((ChildList)Fields[cRegistrationApplications]));  }   }
    public static readonly  StepString sicRegistrationApplications = new StepString("RegistrationApplications");// idChild RegistrationApplications
    //******************** Link Collections *************************
    //******************** LookUp Properties ************************
// Local Properties
    public static readonly  StepString siaLocalCreationDT = new StepString("LocalCreationDT");
    
    //******************** Rule *************************************
    //******************** Calculate ********************************
    
    public static CARD_FILE GetInstance( bool isNew = true, Apartment apartment = null )
    {
      // With apartment left null the static BaseObject.GetInstance is used; otherwise the given
      // Apartment creates the object. isNew is passed through unchanged. The result is cast to
      // CARD_FILE, so a factory returning another type throws InvalidCastException.
      if(apartment == null)
        return((CARD_FILE) BaseObject.GetInstance(CARD_FILE._Entity, isNew));
      else
        return((CARD_FILE) apartment.GetInstance(CARD_FILE._Entity, isNew));
    }

    /// <summary>
    /// Overload choice: GetInstance() and GetInstance(true) bind to the bool overload above, while
    /// GetInstance(someGuid) binds here with the key boxed as object. A primary key that is itself
    /// a bool would go to the bool overload instead.
    /// </summary>
    public static CARD_FILE GetInstance( object primaryKey, Apartment apartment = null )
    {
      // This uses the same apartment rule as the overload above, but asks the factory for the
      // object with this primary key.
      if(apartment == null)
        return((CARD_FILE) BaseObject.GetInstance(CARD_FILE._Entity, primaryKey));
      else
        return((CARD_FILE) apartment.GetInstance(CARD_FILE._Entity, primaryKey));
    }
    
    protected override void Initialize()
    {
      // The base setup runs first, so the four assignments below are the values the object holds
      // once Initialize returns.
      base.Initialize();
      // This uses UtcNow rather than Now because LocalCreationDT treats this value as UTC when
      // converting.
      CreationDT.Value = DateTime.UtcNow; // заполнить поле Дата создания
      ShowOnlyEnableForRecord.Value = false; // не показывать только доступное для записи
      IsCardFileUser.Value = false; // не пользователь с отдельным доступом
      IsTelephoneActivated.Value = false; // телефон не активирован
    }
    
    
    /// <summary>
    /// Only the LocalCreationDT attribute is handled here. Any other field falls through to the
    /// base implementation unchanged.
    /// </summary>
    protected override void CalculateAttribute( IObjectField of, GEst.Expression.StepString step )
    {
      // This compares the field's description name with the constant using C# string equality,
      // which is ordinal and case-sensitive.
      if(of.Description.Name == aLocalCreationDT)
      {
        // TimeZone.CurrentTimeZone is the zone of the machine running this code. For example, a
        // CreationDT of 10:00 UTC on a machine at UTC+3 yields 13:00. A value whose Kind is
        // already Local is returned unchanged.
        of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
        // Returning here skips base.CalculateAttribute, so the base never recomputes or overwrites
        // this value.
        return;
      }
      
      base.CalculateAttribute(of, step);
    }
  }
}
