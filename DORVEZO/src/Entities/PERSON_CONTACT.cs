/*
 * Defines the contact entry for a staff member as a subclass of CONTACTS. It inherits that type's
 * fields and adds one reference, Personnel, which is read and written through the field's Value.
 * The object is bound to the DORVEZO.PERSON_CONTACT description.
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
	/// <summary>
	/// Serializable, with a protected SerializationInfo constructor that forwards to CONTACTS.
	/// </summary>
	[global::System.Serializable()]
	public class PERSON_CONTACT : DORVEZO.Entities.CONTACTS
	{
		/// <summary>
		/// This name must match the reference field in the DORVEZO.PERSON_CONTACT description.
		/// </summary>
		public const string pPersonnel = "Personnel";
		/// <summary>Объект</summary>
		public const string ObjectDescription = "Контакт работников филиала ЛПУ";
		/// <summary>Объект</summary>
		public const string _Entity = "DORVEZO.PERSON_CONTACT";
		/// <summary>
		/// Bound to the DORVEZO.PERSON_CONTACT description. Must match _Entity.
		/// </summary>
		public PERSON_CONTACT() : base("DORVEZO.PERSON_CONTACT")
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSON_CONTACT(string DataName) : base(DataName)
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSON_CONTACT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSON_CONTACT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>создание нового объекта напрямую (без фабрики)</summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Returns the concrete subclass so the created object can be cast to PERSON_CONTACT as
			// well as to CONTACTS.
			return new DORVEZO.Entities.PERSON_CONTACT(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Builds a fresh instance bound to this object's DataName.
			return new DORVEZO.Entities.PERSON_CONTACT(DataName);
		}
		#region Свойства
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Ссылка на работника филиала ЛПУ</summary>
		public DORVEZO.Entities.PERSONNEL Personnel
		{
			get
			{
				// Casts the field's Value to PERSONNEL. The setter stores the given object into
				// the same field.
				return ((DORVEZO.Entities.PERSONNEL)(Fields[pPersonnel].Value));
			}
			set
			{
				Fields[pPersonnel].Value = value;
			}
		}
		#endregion
		#region Шаги
		/// <summary>
		/// Step string for the Personnel reference.
		/// </summary>
		public static readonly GEst.Expression.StepString sipPersonnel = new GEst.Expression.StepString(pPersonnel);
		#endregion
	}
}
