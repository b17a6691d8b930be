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
    /// Generated data-access class for a pupil's school enrolment with class number, class letter
    /// and dated range.
    /// </summary>
    [Serializable]
	public class PATIENT_SCHOOL : DORVEZODataObject
	{
		public PATIENT_SCHOOL() : 
			base(_Entity)
		{
		}

		protected PATIENT_SCHOOL(string DataName) : base(DataName)
		{
		}

		protected PATIENT_SCHOOL(IObjectDescription od, Apartment apartment, Object pkValue) : 
			base(od, apartment, pkValue)
		{
		}

		protected PATIENT_SCHOOL(SerializationInfo info, StreamingContext context) :  
			base(info, context)
		{
		}
		/// <summary>
		/// Must return PATIENT_SCHOOL so objects created by the base class keep the typed
		/// accessors.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new PATIENT_SCHOOL(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new PATIENT_SCHOOL(DataName);
		}
		
		public const string ObjectDescription = @"Пациенты и школы";
		public const string _Entity = @"DORVEZO.PATIENT_SCHOOL";
		

		#region Имена полей для доступа к ним

		/// <summary>
		/// Имя поля для быстрого доступа к полю PatientSchoolID
		/// </summary>
		public const string aPatientSchoolID = "PatientSchoolID";
		/// <summary>
		/// Имя поля для быстрого доступа к полю BeginDate
		/// </summary>
		public const string aBeginDate = "BeginDate";
		/// <summary>
		/// Имя поля для быстрого доступа к полю EndDate
		/// </summary>
		public const string aEndDate = "EndDate";
		/// <summary>
		/// Имя поля для быстрого доступа к полю ClassNumber
		/// </summary>
		public const string aClassNumber = "ClassNumber";
		/// <summary>
		/// Имя поля для быстрого доступа к полю ClassLetter
		/// </summary>
		public const string aClassLetter = "ClassLetter";
		/// <summary>
		/// Имя поля для быстрого доступа к полю School
		/// </summary>
		public const string pSchool = "School";
		#endregion
		
		#region Доступ к полям

		/// <summary>
		/// Поле PatientSchoolID - 
		/// </summary>
		public GuidField PatientSchoolID
		{
			get {return (GuidField) Fields[aPatientSchoolID]; }
		}
		/// <summary>
		/// Поле BeginDate - 
		/// </summary>
		public DateTimeField BeginDate
		{
			// BeginDate and EndDate are separate fields; nothing in this class checks that one
			// precedes the other.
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
		/// Поле ClassNumber - 
		/// </summary>
		public IntField ClassNumber
		{
			// ClassNumber is stored as an integer and ClassLetter as a string, so a class is read
			// from two fields.
			get {return (IntField) Fields[aClassNumber]; }
		}
		/// <summary>
		/// Поле ClassLetter - 
		/// </summary>
		public StringField ClassLetter
		{
			get {return (StringField) Fields[aClassLetter]; }
		}
		/// <summary>
		/// Связка со школой - 
		/// </summary>
		public DORVEZO.Entities.SCHOOL School
		{
			// The getter casts the linked object; it yields null when no school is set and throws
			// if a different entity type was stored.
			get {return (DORVEZO.Entities.SCHOOL) Fields[pSchool].Value; }
			// The setter stores the given object as is, including null.
			set {Fields[pSchool].Value = value; }
		}
		#endregion

		#region Статические данные для поиска

		/// <summary>
		/// Search keys reuse the name constants, so searches and accessors always refer to the same
		/// columns.
		/// </summary>
		public static readonly StepString siaPatientSchoolID = new StepString(aPatientSchoolID);
		public static readonly StepString siaBeginDate = new StepString(aBeginDate);
		public static readonly StepString siaEndDate = new StepString(aEndDate);
		public static readonly StepString siaClassNumber = new StepString(aClassNumber);
		public static readonly StepString siaClassLetter = new StepString(aClassLetter);
		public static readonly StepString sipSchool = new StepString(pSchool);
		#endregion
	}
}
