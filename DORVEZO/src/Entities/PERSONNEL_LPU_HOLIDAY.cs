/*
 * Defines the entity for a staff member's days off at an LPU as a typed wrapper over the GEst
 * Fields collection. The name constants key the entries, and the StartDate and EndDate properties
 * return the date field objects. Personnel and RemoteLpu read and write the referenced objects
 * through the field's Value. The class declares no defaults, calculated fields or validation of
 * its own, so any such behaviour is inherited from DORVEZODataObject.
 */
using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Common.Search;
using GEst.Expression;
using GEst.Kernels;
using GEst.Description;
namespace DORVEZO.Entities
{
	[global::System.Serializable()]
	public class PERSONNEL_LPU_HOLIDAY : DORVEZODataObject
	{
		/// <summary>
		/// These names must match the fields of the DORVEZO.PERSONNEL_LPU_HOLIDAY description,
		/// since every property looks its field up by them.
		/// </summary>
		public const string aPersonnelLpuHolidayID = "PersonnelLpuHolidayID";
		/// <summary>
		/// The period is kept as two separate DateTimeField entries, StartDate and EndDate.
		/// </summary>
		public const string aStartDate = "StartDate";
		public const string aEndDate = "EndDate";
		/// <summary>
		/// Uses the same "Personnel" string as the other entities, but each lookup is made in this
		/// object's own Fields.
		/// </summary>
		public const string pPersonnel = "Personnel";
		public const string pRemoteLpu = "RemoteLpu";
		/// <summary>Объект</summary>
		public const string ObjectDescription = "Выходные дни работников ЛПУ";
		/// <summary>Объект</summary>
		public const string _Entity = "DORVEZO.PERSONNEL_LPU_HOLIDAY";
		/// <summary>
		/// Bound to the DORVEZO.PERSONNEL_LPU_HOLIDAY description. Must match _Entity.
		/// </summary>
		public PERSONNEL_LPU_HOLIDAY() : base("DORVEZO.PERSONNEL_LPU_HOLIDAY")
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL_LPU_HOLIDAY(string DataName) : base(DataName)
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL_LPU_HOLIDAY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL_LPU_HOLIDAY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>создание нового объекта напрямую (без фабрики)</summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Returns the concrete type so the created object can be cast back to
			// PERSONNEL_LPU_HOLIDAY.
			return new DORVEZO.Entities.PERSONNEL_LPU_HOLIDAY(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Builds a fresh instance bound to this object's DataName.
			return new DORVEZO.Entities.PERSONNEL_LPU_HOLIDAY(DataName);
		}
		#region Свойства
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// PersonnelLpuHolidayID</summary>
		public GuidField PersonnelLpuHolidayID
		{
			get
			{
				// The cast requires the key field to be declared as a Guid field, or it throws
				// InvalidCastException.
				return ((GuidField)(Fields[aPersonnelLpuHolidayID]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Начальная дата</summary>
		public DateTimeField StartDate
		{
			get
			{
				return ((DateTimeField)(Fields[aStartDate]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Конечная дата</summary>
		public DateTimeField EndDate
		{
			get
			{
				return ((DateTimeField)(Fields[aEndDate]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Персонал ЛПУ и филиалов</summary>
		public DORVEZO.Entities.PERSONNEL Personnel
		{
			get
			{
				// Casts the field's Value to PERSONNEL. Assigning stores the given object into the
				// same field.
				return ((DORVEZO.Entities.PERSONNEL)(Fields[pPersonnel].Value));
			}
			set
			{
				Fields[pPersonnel].Value = value;
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Лечебно-профилактическое учреждение</summary>
		public DORVEZO.Entities.REMOTE_LPU RemoteLpu
		{
			get
			{
				// Casts the field's Value to REMOTE_LPU, and the setter writes it back into the
				// same field.
				return ((DORVEZO.Entities.REMOTE_LPU)(Fields[pRemoteLpu].Value));
			}
			set
			{
				Fields[pRemoteLpu].Value = value;
			}
		}
		#endregion
		#region Шаги
		/// <summary>
		/// Step strings wrap the same names, for use where GEst identifies a field by step, as
		/// PERSONNEL does for its validation error.
		/// </summary>
		public static readonly GEst.Expression.StepString siaPersonnelLpuHolidayID = new GEst.Expression.StepString(aPersonnelLpuHolidayID);
        public static readonly GEst.Expression.StepString siaStartDate = new GEst.Expression.StepString(aStartDate);
        public static readonly GEst.Expression.StepString siaEndDate = new GEst.Expression.StepString(aEndDate);
        public static readonly GEst.Expression.StepString sipPersonnel = new GEst.Expression.StepString(pPersonnel);
        public static readonly GEst.Expression.StepString sipRemoteLpu = new GEst.Expression.StepString(pRemoteLpu);
		#endregion
	}
}
