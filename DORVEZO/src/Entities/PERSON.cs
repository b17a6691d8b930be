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
    /// Generated data-access class for a person with names, birthday, identity document data and
    /// sex.
    /// </summary>
    [Serializable]
	public class PERSON : DORVEZODataObject
	{
		public PERSON() : 
			base(_Entity)
		{
		}

		protected PERSON(string DataName) : base(DataName)
		{
		}

		protected PERSON(IObjectDescription od, Apartment apartment, Object pkValue) : 
			base(od, apartment, pkValue)
		{
		}

		protected PERSON(SerializationInfo info, StreamingContext context) :  
			base(info, context)
		{
		}
		/// <summary>
		/// Must return PERSON so objects created by the base class keep the typed accessors,
		/// including for PERSON_LINK.Person.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new PERSON(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new PERSON(DataName);
		}
		
		public const string ObjectDescription = @"Персона";
		/// <summary>
		/// Entity key passed to the base class; renaming it detaches this class from its stored
		/// data.
		/// </summary>
		public const string _Entity = @"DORVEZO.PERSON";
		

		// Полные названия колонок
		
		public static class _Sex
		{
			/// <summary>
			/// Allowed stored values for the Sex choice field: only 1 and 2 are declared, so 0 is
			/// not a listed value.
			/// </summary>
			public const int _1 = 1;
			public const int _2 = 2;
		}

		#region Имена полей для доступа к ним

		/// <summary>
		/// Имя поля для быстрого доступа к полю PersonID
		/// </summary>
		public const string aPersonID = "PersonID";
		/// <summary>
		/// Имя поля для быстрого доступа к полю LastName
		/// </summary>
		public const string aLastName = "LastName";
		/// <summary>
		/// Имя поля для быстрого доступа к полю FirstName
		/// </summary>
		public const string aFirstName = "FirstName";
		/// <summary>
		/// Имя поля для быстрого доступа к полю MiddleName
		/// </summary>
		public const string aMiddleName = "MiddleName";
		/// <summary>
		/// Имя поля для быстрого доступа к полю Birthday
		/// </summary>
		public const string aBirthday = "Birthday";
		/// <summary>
		/// Имя поля для быстрого доступа к полю DocSeries
		/// </summary>
		public const string aDocSeries = "DocSeries";
		/// <summary>
		/// Имя поля для быстрого доступа к полю DocNumber
		/// </summary>
		public const string aDocNumber = "DocNumber";
		/// <summary>
		/// Имя поля для быстрого доступа к полю DocIssueDate
		/// </summary>
		public const string aDocIssueDate = "DocIssueDate";
		/// <summary>
		/// Имя поля для быстрого доступа к полю Sex
		/// </summary>
		public const string chSex = "Sex";
		#endregion
		
		#region Доступ к полям

		/// <summary>
		/// Поле PersonID - 
		/// </summary>
		public GuidField PersonID
		{
			get {return (GuidField) Fields[aPersonID]; }
		}
		/// <summary>
		/// Поле LastName - 
		/// </summary>
		public StringField LastName
		{
			// Each getter casts the stored field object; a schema type mismatch throws on first
			// access.
			get {return (StringField) Fields[aLastName]; }
		}
		/// <summary>
		/// Поле FirstName - 
		/// </summary>
		public StringField FirstName
		{
			get {return (StringField) Fields[aFirstName]; }
		}
		/// <summary>
		/// Поле MiddleName - 
		/// </summary>
		public StringField MiddleName
		{
			get {return (StringField) Fields[aMiddleName]; }
		}
		/// <summary>
		/// Поле Birthday - 
		/// </summary>
		public DateTimeField Birthday
		{
			get {return (DateTimeField) Fields[aBirthday]; }
		}
		/// <summary>
		/// Поле DocSeries - 
		/// </summary>
		public StringField DocSeries
		{
			// Document series, number and issue date are three separate fields, so a search on one
			// does not match the others.
			get {return (StringField) Fields[aDocSeries]; }
		}
		/// <summary>
		/// Поле DocNumber - 
		/// </summary>
		public StringField DocNumber
		{
			get {return (StringField) Fields[aDocNumber]; }
		}
		/// <summary>
		/// Поле DocIssueDate - 
		/// </summary>
		public DateTimeField DocIssueDate
		{
			get {return (DateTimeField) Fields[aDocIssueDate]; }
		}
		/// <summary>
		/// Поле Sex - 
		/// </summary>
		public ChoiceField Sex
		{
			// Sex is a choice field, hence the ch name constant; compare its value against the
			// _Sex constants.
			get {return (ChoiceField) Fields[chSex]; }
		}
		#endregion

		#region Статические данные для поиска

		/// <summary>
		/// Search keys reuse the name constants, so searches and accessors always refer to the same
		/// columns.
		/// </summary>
		public static readonly StepString siaPersonID = new StepString(aPersonID);
		public static readonly StepString siaLastName = new StepString(aLastName);
		public static readonly StepString siaFirstName = new StepString(aFirstName);
		public static readonly StepString siaMiddleName = new StepString(aMiddleName);
		public static readonly StepString siaBirthday = new StepString(aBirthday);
		public static readonly StepString siaDocSeries = new StepString(aDocSeries);
		public static readonly StepString siaDocNumber = new StepString(aDocNumber);
		public static readonly StepString siaDocIssueDate = new StepString(aDocIssueDate);
		/// <summary>
		/// The choice-field key uses the sich prefix to match chSex.
		/// </summary>
		public static readonly StepString sichSex = new StepString(chSex);
		#endregion
	}
}
