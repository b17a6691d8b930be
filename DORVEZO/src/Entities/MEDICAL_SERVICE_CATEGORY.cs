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
  /// Категория медицинских услуг
  /// </summary>
  [Serializable()]
  public class MEDICAL_SERVICE_CATEGORY : DORVEZODataObject
  {
    /// <summary>
    /// Категория медицинских услуг
    /// </summary>
    public const string ObjectDescription = "Категория медицинских услуг";

    /// <summary>
    /// Entity name the framework uses to resolve this type. It must equal the name passed to the
    /// public constructor below.
    /// </summary>
    public new const string _Entity = "DORVEZO.MEDICAL_SERVICE_CATEGORY";
    
    /// <summary>
    /// Идентификатор категории медицинской услуги
    /// </summary>
    public const string aMedicalServiceCategoryId = "MedicalServiceCategoryId";
    /// <summary>
    /// Наименование
    /// </summary>
    public const string aName = "Name";
    /// <summary>
    /// Код категории медицинской услуги
    /// </summary>
    public const string aCode = "Code";
    /// <summary>
    /// Удаленные медицинские услуги
    /// </summary>
    public const string cRemoteBranchMedicalServices = "RemoteBranchMedicalServices";
    
    #region properties
    
    /// <summary>
    /// Идентификатор категории медицинской услуги
    /// </summary>
    public GuidField MedicalServiceCategoryId
    {
      get
      {
        // The cast assumes the entity description declares this attribute as a Guid field. A type
        // mismatch fails at runtime, not at compile time.
        return (GuidField)Fields[aMedicalServiceCategoryId];
      }
    }
    
    /// <summary>
    /// Наименование
    /// </summary>
    public StringField Name
    {
      get
      {
        return (StringField)Fields[aName];
      }
    }
    
    /// <summary>
    /// Код категории медицинской услуги
    /// </summary>
    public StringField Code
    {
      get
      {
        return (StringField)Fields[aCode];
      }
    }
    
    /// <summary>
    /// Удаленные медицинские услуги
    /// </summary>
    public ChildList RemoteBranchMedicalServices
    {
      get
      {
        // A child collection, not a scalar field. Items are the remote branch medical services
        // that point back to this category.
        return (ChildList)Fields[cRemoteBranchMedicalServices];
      }
    }
    
    #endregion
    
    #region Search steps
    
    /// <summary>
    /// Идентификатор категории медицинской услуги
    /// </summary>
    public static readonly StepString siaMedicalServiceCategoryId = new StepString("MedicalServiceCategoryId");
    /// <summary>
    /// Наименование
    /// </summary>
    public static readonly StepString siaName = new StepString("Name");
    /// <summary>
    /// Код категории медицинской услуги
    /// </summary>
    public static readonly StepString siaCode = new StepString("Code");
    /// <summary>
    /// Удаленные медицинские услуги
    /// </summary>
    public static readonly StepString sicRemoteBranchMedicalServices = new StepString("RemoteBranchMedicalServices");
    
    #endregion

    /// <summary>
    /// Public constructor for new instances, bound to the entity name in _Entity.
    /// </summary>
    public MEDICAL_SERVICE_CATEGORY() : base("DORVEZO.MEDICAL_SERVICE_CATEGORY")
    {
    }
    
    /// <summary>
    /// Used by KernelGetObject() so that subclasses created under another data name keep that name.
    /// </summary>
    protected MEDICAL_SERVICE_CATEGORY(string DataName) : base(DataName)
    {
    }
    
    /// <summary>
    /// Framework hook for loading an existing object by primary key within an apartment.
    /// </summary>
    protected MEDICAL_SERVICE_CATEGORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }
    
    /// <summary>
    /// Needed by [Serializable] so that deserialization rebuilds the fields through the base class.
    /// </summary>
    protected MEDICAL_SERVICE_CATEGORY(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
    
    /// <summary>
    /// Factory override that lets the framework create this concrete type rather than the base
    /// type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new MEDICAL_SERVICE_CATEGORY(od, apartment, pkValue);
    }
    
    protected override BaseObject KernelGetObject()
    {
      // Reuses the current DataName so the copy maps to the same entity as this instance.
      return new MEDICAL_SERVICE_CATEGORY(DataName);
    }
  }
}
