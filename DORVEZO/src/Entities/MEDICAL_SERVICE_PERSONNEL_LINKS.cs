/*
 * Ties one PERSONNEL_LPU employee to one REMOTE_BRANCH_MEDICAL_SERVICE as a link record with its
 * own Guid identifier. The string constants name the fields held in the base Fields collection,
 * the properties look fields up by those names, and the StepString members repeat the same names
 * for building queries, so a rename must change all three together. Instances are produced through
 * the two KernelGetObject overrides.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
  /// <summary>
  /// Связи услуг врача
  /// </summary>
  [Serializable()]
  public class MEDICAL_SERVICE_PERSONNEL_LINKS : DORVEZODataObject
  {
    /// <summary>
    /// Связи услуг врача
    /// </summary>
    public const string ObjectDescription = "Связи услуг врача";

    /// <summary>
    /// The new modifier hides the inherited entity name, so code in this class that reads _Entity
    /// gets this link entity's name, the same string the public constructor passes to the base.
    /// </summary>
    public new const string _Entity = "DORVEZO.MEDICAL_SERVICE_PERSONNEL_LINKS";
    
    /// <summary>
    /// Идентификатор связи
    /// </summary>
    public const string aMedicalServicePersonnelLinksId = "MedicalServicePersonnelLinksId";
    /// <summary>
    /// Сотрудник ЛПУ
    /// </summary>
    public const string pPersonnelLpu = "PersonnelLpu";
    public const string pRemoteBranchMedicalService = "RemoteBranchMedicalService";
    
    #region properties
    
    /// <summary>
    /// Идентификатор связи
    /// </summary>
    public GuidField MedicalServicePersonnelLinksId
    {
      get
      {
        return (GuidField)Fields[aMedicalServicePersonnelLinksId];
      }
    }
    
    /// <summary>
    /// Returns the related employee object itself rather than a field wrapper by casting the
    /// field's Value. The cast throws InvalidCastException if the field holds another type, and a
    /// null Value comes back as null.
    /// </summary>
    public PERSONNEL_LPU PersonnelLpu
    {
      get
      {
        return (PERSONNEL_LPU)Fields[pPersonnelLpu].Value;
      }
      
      set
      {
        Fields[pPersonnelLpu].Value = value;
      }
    }
    
    public new REMOTE_BRANCH_MEDICAL_SERVICE RemoteBranchMedicalService
    {
      get
      {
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
    /// Идентификатор связи
    /// </summary>
    public static readonly StepString siaMedicalServicePersonnelLinksId = new StepString("MedicalServicePersonnelLinksId");
    /// <summary>
    /// Сотрудник ЛПУ
    /// </summary>
    public static readonly StepString sipPersonnelLpu = new StepString("PersonnelLpu");
    public static readonly StepString sipRemoteBranchMedicalService = new StepString("RemoteBranchMedicalService");
    
    #endregion
    
    public MEDICAL_SERVICE_PERSONNEL_LINKS() : base("DORVEZO.MEDICAL_SERVICE_PERSONNEL_LINKS")
    {
    }
    
    protected MEDICAL_SERVICE_PERSONNEL_LINKS(string DataName) : base(DataName)
    {
    }
    
    protected MEDICAL_SERVICE_PERSONNEL_LINKS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }
    
    protected MEDICAL_SERVICE_PERSONNEL_LINKS(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
    
    /// <summary>
    /// Both factory overrides build a MEDICAL_SERVICE_PERSONNEL_LINKS, so objects produced through
    /// them can be cast to this class. The parameterless one passes on the current DataName rather
    /// than the fixed entity string.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new MEDICAL_SERVICE_PERSONNEL_LINKS(od, apartment, pkValue);
    }
    
    protected override BaseObject KernelGetObject()
    {
      return new MEDICAL_SERVICE_PERSONNEL_LINKS(DataName);
    }
  }
}
