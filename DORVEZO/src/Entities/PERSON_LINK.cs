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
    /// Generated data-access class for a dated link to a PERSON record.
    /// </summary>
    [Serializable]
	public class PERSON_LINK : DORVEZODataObject
	{
		public PERSON_LINK() : 
			base(_Entity)
		{
		}

		protected PERSON_LINK(string DataName) : base(DataName)
		{
		}

		protected PERSON_LINK(IObjectDescription od, Apartment apartment, Object pkValue) : 
			base(od, apartment, pkValue)
		{
		}

		protected PERSON_LINK(SerializationInfo info, StreamingContext context) :  
			base(info, context)
		{
		}
		/// <summary>
		/// Must return PERSON_LINK so objects created by the base class keep the typed accessors.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new PERSON_LINK(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new PERSON_LINK(DataName);
		}
		
		public const string ObjectDescription = @"Связка персоны";
		public const string _Entity = @"DORVEZO.PERSON_LINK";
		

		#region Имена полей для доступа к ним

		/// <summary>
		/// Имя поля для быстрого доступа к полю PersonLinkID
		/// </summary>
		public const string aPersonLinkID = "PersonLinkID";
		/// <summary>
		/// Имя поля для быстрого доступа к полю BeginDate
		/// </summary>
		public const string aBeginDate = "BeginDate";
		/// <summary>
		/// Имя поля для быстрого доступа к полю EndDate
		/// </summary>
		public const string aEndDate = "EndDate";
		/// <summary>
		/// Имя поля для быстрого доступа к полю Person
		/// </summary>
		public const string pPerson = "Person";
		#endregion
		
		#region Доступ к полям

		/// <summary>
		/// Поле PersonLinkID - 
		/// </summary>
		public GuidField PersonLinkID
		{
			get {return (GuidField) Fields[aPersonLinkID]; }
		}
		/// <summary>
		/// Поле BeginDate - 
		/// </summary>
		public DateTimeField BeginDate
		{
			// BeginDate and EndDate are separate fields; nothing in this class checks their order.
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
		/// Связка с персоной - 
		/// </summary>
		public PERSON Person
		{
			// The getter casts the linked object to PERSON; it yields null when no person is
			// linked and throws if another entity type was stored.
			get {return (PERSON) Fields[pPerson].Value; }
			// The setter stores the given object as is, including null.
			set {Fields[pPerson].Value = value; }
		}
		#endregion

		#region Статические данные для поиска

		public static readonly StepString siaPersonLinkID = new StepString(aPersonLinkID);
		public static readonly StepString siaBeginDate = new StepString(aBeginDate);
		public static readonly StepString siaEndDate = new StepString(aEndDate);
		/// <summary>
		/// The reference-field key uses the sip prefix to match pPerson.
		/// </summary>
		public static readonly StepString sipPerson = new StepString(pPerson);
		#endregion
	}
}
