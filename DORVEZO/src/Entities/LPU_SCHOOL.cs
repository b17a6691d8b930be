using System;
using System.Runtime.Serialization;

using PriteTra.Common;
using PriteTra.Common.Fields;
using PriteTra.Enums;
using PriteTra.Description;
using PriteTra.Expression;
namespace DORVEZO.Entities
{
    /// <summary>
    /// Generated data-access class for the clinic-to-school link; School is a reference field, the
    /// rest are plain values.
    /// </summary>
    [Serializable]
	public class LPU_SCHOOL : DORVEZODataObject
	{
		public LPU_SCHOOL() : 
			base(_Entity)
		{
		}

		protected LPU_SCHOOL(string DataName) : base(DataName)
		{
		}

		protected LPU_SCHOOL(IObjectDescription od, Apartment apartment, Object pkValue) : 
			base(od, apartment, pkValue)
		{
		}

		protected LPU_SCHOOL(SerializationInfo info, StreamingContext context) :  
			base(info, context)
		{
		}
		/// <summary>
		/// Must return LPU_SCHOOL so objects created by the base class keep the typed accessors.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new LPU_SCHOOL(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new LPU_SCHOOL(DataName);
		}
		
		public const string ObjectDescription = @"Связка ЛПУ со школой";
		public const string _Entity = @"DORVEZO.LPU_SCHOOL";
		

		#region Имена полей для доступа к ним

		/// <summary>
		/// Имя поля для быстрого доступа к полю LpuSchoolID
		/// </summary>
		public const string aLpuSchoolID = "LpuSchoolID";
		/// <summary>
		/// Имя поля для быстрого доступа к полю BeginDate
		/// </summary>
		public const string aBeginDate = "BeginDate";
		/// <summary>
		/// Имя поля для быстрого доступа к полю EndDate
		/// </summary>
		public const string aEndDate = "EndDate";
		/// <summary>
		/// Имя поля для быстрого доступа к полю LpuCode
		/// </summary>
		public const string aLpuCode = "LpuCode";
		/// <summary>
		/// Имя поля для быстрого доступа к полю School
		/// </summary>
		public const string pSchool = "School";
		#endregion
		
		#region Доступ к полям

		/// <summary>
		/// Поле LpuSchoolID - 
		/// </summary>
		public GuidField LpuSchoolID
		{
			// The casts throw if the stored field type differs from the declared one.
			get {return (GuidField) Fields[aLpuSchoolID]; }
		}
		/// <summary>
		/// Поле BeginDate - 
		/// </summary>
		public DateTimeField BeginDate
		{
			get {return (DateTimeField) Fields[aBeginDate]; }
		}
		/// <summary>
		/// Поле EndDate - 
		/// </summary>
		public DateTimeField EndDate
		{
			get {return (DateTimeField) Fields[aEndDate]; }
		}
		/// <summary>
		/// Поле LpuCode - 
		/// </summary>
		public StringField LpuCode
		{
			get {return (StringField) Fields[aLpuCode]; }
		}
		/// <summary>
		/// Связка со школой - 
		/// </summary>
		public DORVEZO.Entities.SCHOOL School
		{
			// Reference field: the getter casts the linked object from Value, so it yields null
			// when nothing is linked and throws if a different entity type was stored.
			get {return (DORVEZO.Entities.SCHOOL) Fields[pSchool].Value; }
			// The setter writes the object to Value without any type check of its own.
			set {Fields[pSchool].Value = value; }
		}
		#endregion

		#region Статические данные для поиска

		public static readonly StepString siaLpuSchoolID = new StepString(aLpuSchoolID);
		public static readonly StepString siaBeginDate = new StepString(aBeginDate);
		public static readonly StepString siaEndDate = new StepString(aEndDate);
		public static readonly StepString siaLpuCode = new StepString(aLpuCode);
		/// <summary>
		/// Reference-field keys use the sip prefix to match the p name constant.
		/// </summary>
		public static readonly StepString sipSchool = new StepString(pSchool);
		#endregion
	}
}
