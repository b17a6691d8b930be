/*
 * Holds a kind of medical service with a Guid identifier, a name and a code, plus a ParentID
 * reference to another MEDICAL_SERVICE_TYPE, so kinds can be nested under one another. Children
 * and RemoteBranchMedicalServices are exposed as ChildList fields for related records. Properties
 * look up the base Fields collection by the string constants, and the StepString members repeat
 * those names for queries, so all three sets of names must stay equal. Instances are produced
 * through the KernelGetObject overrides.
 */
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
  /// Виды медицинских услуг
  /// </summary>
  [Serializable()]
  public class MEDICAL_SERVICE_TYPE : DORVEZODataObject
  {
    /// <summary>
    /// Виды медицинских услуг
    /// </summary>
    public const string ObjectDescription = "Виды медицинских услуг";

    public new const string _Entity = "DORVEZO.MEDICAL_SERVICE_TYPE";
    
    /// <summary>
    /// Идентификатор типа услуги
    /// </summary>
    public const string aMedicalServiceTypeID = "MedicalServiceTypeID";
    /// <summary>
    /// Наименование
    /// </summary>
    public const string aName = "Name";
    /// <summary>
    /// Код услуги
    /// </summary>
    public const string aCode = "Code";
    /// <summary>
    /// The ParentID property returns a MEDICAL_SERVICE_TYPE object, not a Guid, through
    /// Fields[pParentID].Value.
    /// </summary>
    public const string pParentID = "ParentID";
    public const string cChildren = "Children";
    /// <summary>
    /// Удаленные медицинские услуги
    /// </summary>
    public const string cRemoteBranchMedicalServices = "RemoteBranchMedicalServices";
    
    #region properties
    
    /// <summary>
    /// Идентификатор типа услуги
    /// </summary>
    public GuidField MedicalServiceTypeID
    {
      get
      {
        // Scalar properties hand back the field object itself, so callers read or assign its Value
        // and can check its state. The cast throws InvalidCastException if the stored field is of
        // another type.
        return (GuidField)Fields[aMedicalServiceTypeID];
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
    /// Код услуги
    /// </summary>
    public StringField Code
    {
      get
      {
        return (StringField)Fields[aCode];
      }
    }
    
    /// <summary>
    /// Reads and writes the parent object through the field's Value rather than returning the
    /// field. A null Value comes back as null from the cast.
    /// </summary>
    public MEDICAL_SERVICE_TYPE ParentID
    {
      get
      {
        return (MEDICAL_SERVICE_TYPE)Fields[pParentID].Value;
      }
      
      set
      {
        Fields[pParentID].Value = value;
      }
    }
    
    /// <summary>
    /// Children and RemoteBranchMedicalServices have getters only. The lists are reached and
    /// changed through the returned ChildList, never by assigning a new list to the property.
    /// </summary>
    public ChildList Children
    {
      get
      {
        return (ChildList)Fields[cChildren];
      }
    }
    
    /// <summary>
    /// Удаленные медицинские услуги
    /// </summary>
    public ChildList RemoteBranchMedicalServices
    {
      get
      {
        return (ChildList)Fields[cRemoteBranchMedicalServices];
      }
    }
    
    #endregion
    
    #region Search steps
    
    /// <summary>
    /// Идентификатор типа услуги
    /// </summary>
    public static readonly StepString siaMedicalServiceTypeID = new StepString("MedicalServiceTypeID");
    /// <summary>
    /// Наименование
    /// </summary>
    public static readonly StepString siaName = new StepString("Name");
    /// <summary>
    /// Код услуги
    /// </summary>
    public static readonly StepString siaCode = new StepString("Code");
    /// <summary>
    /// These two steps use the same strings as pParentID and cChildren, so queries can follow the
    /// parent link and the child list.
    /// </summary>
    public static readonly StepString sipParentID = new StepString("ParentID");
    public static readonly StepString sicChildren = new StepString("Children");
    /// <summary>
    /// Удаленные медицинские услуги
    /// </summary>
    public static readonly StepString sicRemoteBranchMedicalServices = new StepString("RemoteBranchMedicalServices");
    
    #endregion
    
    public MEDICAL_SERVICE_TYPE() : base("DORVEZO.MEDICAL_SERVICE_TYPE")
    {
    }
    
    protected MEDICAL_SERVICE_TYPE(string DataName) : base(DataName)
    {
    }
    
    protected MEDICAL_SERVICE_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }
    
    protected MEDICAL_SERVICE_TYPE(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
    
    /// <summary>
    /// Both factory overrides create MEDICAL_SERVICE_TYPE objects. The parameterless one passes on
    /// the current DataName rather than the fixed entity string.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new MEDICAL_SERVICE_TYPE(od, apartment, pkValue);
    }
    
    protected override BaseObject KernelGetObject()
    {
      return new MEDICAL_SERVICE_TYPE(DataName);
    }
  }
}
