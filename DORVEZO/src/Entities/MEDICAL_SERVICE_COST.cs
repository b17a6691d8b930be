using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Collections;

namespace DORVEZO.Entities
{
  /// <summary>
  /// Цена услуги
  /// </summary>
  [Serializable()]
  public class MEDICAL_SERVICE_COST : DORVEZODataObject
  {
    /// <summary>
    /// Цена услуги
    /// </summary>
    public const string ObjectDescription = "Цена услуги";

    /// <summary>
    /// Entity name for the framework. It must match the string passed to the public constructor.
    /// </summary>
    public new const string _Entity = "DORVEZO.MEDICAL_SERVICE_COST";

    /// <summary>
    /// Идентификатор цены мед. услуги
    /// </summary>
    public const string aMedicalServiceCostID = "MedicalServiceCostID";
    /// <summary>
    /// Стоимость
    /// </summary>
    public const string aCost = "Cost";
    /// <summary>
    /// Возлраст пациента, для которого действует эта цена
    /// </summary>
    public const string aAgeGroup = "AgeGroup";
    /// <summary>
    /// Активна цена или нет
    /// </summary>
    public const string aIsActive = "IsActive";
    /// <summary>
    /// Отключена (неактивна)
    /// </summary>
    public const string aIsFrozen = "IsFrozen";
    /// <summary>
    /// Виртуальный ключ извне
    /// </summary>
    public const string aServiceCostID = "ServiceCostID";
    /// <summary>
    /// Choice field whose allowed values are listed in _Permission.
    /// </summary>
    public const string chPermission = "Permission";
    /// <summary>
    /// Reference to the owning remote branch medical service. One service can have several prices,
    /// for example by age group.
    /// </summary>
    public const string pRemoteBranchMedicalService = "RemoteBranchMedicalService";
    
    #region properties
    
    /// <summary>
    /// Идентификатор цены мед. услуги
    /// </summary>
    public GuidField MedicalServiceCostID
    {
      get
      {
        return (GuidField)Fields[aMedicalServiceCostID];
      }
    }
    
    /// <summary>
    /// Стоимость
    /// </summary>
    public DecimalField Cost
    {
      get
      {
        // Decimal keeps price amounts exact, so no binary rounding occurs.
        return (DecimalField)Fields[aCost];
      }
    }
    
    /// <summary>
    /// Возлраст пациента, для которого действует эта цена
    /// </summary>
    public StringField AgeGroup
    {
      get
      {
        // Stored as free text, so age ranges are not checked as numbers here.
        return (StringField)Fields[aAgeGroup];
      }
    }
    
    /// <summary>
    /// Активна цена или нет
    /// </summary>
    public BoolField IsActive
    {
      get
      {
        return (BoolField)Fields[aIsActive];
      }
    }
    
    /// <summary>
    /// Отключена (неактивна)
    /// </summary>
    public BoolField IsFrozen
    {
      get
      {
        return (BoolField)Fields[aIsFrozen];
      }
    }
    
    /// <summary>
    /// Виртуальный ключ извне
    /// </summary>
    public GuidField ServiceCostID
    {
      get
      {
        return (GuidField)Fields[aServiceCostID];
      }
    }
    
    public ChoiceField Permission
    {
      get
      {
        // Holds one of the _Permission values. Nothing in this class checks the value against that
        // list.
        return (ChoiceField)Fields[chPermission];
      }
    }
    
    /// <summary>
    /// The new modifier hides a member of the same name in the base class. Code that reaches this
    /// object through a base-class reference does not get this typed accessor.
    /// </summary>
    public new REMOTE_BRANCH_MEDICAL_SERVICE RemoteBranchMedicalService
    {
      get
      {
        // Returns null when no service is linked, if the field value is null. The cast fails if
        // the field holds another type.
        return (REMOTE_BRANCH_MEDICAL_SERVICE)Fields[pRemoteBranchMedicalService].Value;
      }
      
      set
      {
        Fields[pRemoteBranchMedicalService].Value = value;
      }
    }
    #endregion
    
    #region Search steps
    
    /// <summary>
    /// Идентификатор цены мед. услуги
    /// </summary>
    public static readonly StepString siaMedicalServiceCostID = new StepString("MedicalServiceCostID");
    /// <summary>
    /// Стоимость
    /// </summary>
    public static readonly StepString siaCost = new StepString("Cost");
    /// <summary>
    /// Возлраст пациента, для которого действует эта цена
    /// </summary>
    public static readonly StepString siaAgeGroup = new StepString("AgeGroup");
    /// <summary>
    /// Активна цена или нет
    /// </summary>
    public static readonly StepString siaIsActive = new StepString("IsActive");
    /// <summary>
    /// Отключена (неактивна)
    /// </summary>
    public static readonly StepString siaIsFrozen = new StepString("IsFrozen");
    /// <summary>
    /// Виртуальный ключ извне
    /// </summary>
    public static readonly StepString siaServiceCostID = new StepString("ServiceCostID");
    public static readonly StepString sichPermission = new StepString("Permission");
    public static readonly StepString sipRemoteBranchMedicalService = new StepString("RemoteBranchMedicalService");
    
    #endregion
    
    public MEDICAL_SERVICE_COST() : base("DORVEZO.MEDICAL_SERVICE_COST")
    {
    }
    
    protected MEDICAL_SERVICE_COST(string DataName) : base(DataName)
    {
    }
    
    /// <summary>
    /// Framework hook for loading an existing price by primary key.
    /// </summary>
    protected MEDICAL_SERVICE_COST(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }
    
    /// <summary>
    /// Needed by [Serializable].
    /// </summary>
    protected MEDICAL_SERVICE_COST(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
    
    /// <summary>
    /// Factory override so that the framework creates MEDICAL_SERVICE_COST instances.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new MEDICAL_SERVICE_COST(od, apartment, pkValue);
    }
    
    protected override BaseObject KernelGetObject()
    {
      return new MEDICAL_SERVICE_COST(DataName);
    }

    /// <summary>
    /// Defaults applied to each newly initialized price.
    /// </summary>
    protected override void Initialize()
    {
      // The base class must run first so the fields exist before they are assigned.
      base.Initialize();

      // A new price starts active and not frozen. The two flags are stored separately and are not
      // kept consistent with each other here.
      IsActive.Value = true;
      IsFrozen.Value = false;
    }
    /// <summary>
    /// Values for the Permission choice field: 2 for the registry desk and 4 for the doctor. Each
    /// value is a power of two.
    /// </summary>
    public static class _Permission
    {
      /// <summary>
      /// Регистратура
      /// </summary>
      public const Int32 _2 = 2;
      /// <summary>
      /// Врач
      /// </summary>
      public const Int32 _4 = 4;
    }
  }
}
