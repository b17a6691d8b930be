/*
 * Defines the entity for a review of a doctor as a typed wrapper over the GEst Fields collection.
 * It holds the creation time, the review text and an Anonymous flag, plus references to the
 * reviewed PERSONNEL and to a LOGIN_INFO. Those references are read and written through the
 * field's Value. CalculateAttribute adds one computed field, LocalCreationDT, which it derives
 * from CreationDT on each request, and hands every other field to the base.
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
	public class PERSONNEL_REVIEW : DORVEZODataObject
	{
		/// <summary>
		/// These names must match the fields of the DORVEZO.PERSONNEL_REVIEW description. The key
		/// field name begins with a T, both here and in its property.
		/// </summary>
		public const string aTPersonnelReviewID = "TPersonnelReviewID";
		public const string aCreationDT = "CreationDT";
		public const string aReviewText = "ReviewText";
		public const string aAnonymous = "Anonymous";
		public const string pPersonnel = "Personnel";
		public const string pLoginInfo = "LoginInfo";
		/// <summary>
		/// LocalCreationDT has no typed property. Its value comes only from CalculateAttribute.
		/// </summary>
		public const string aLocalCreationDT = "LocalCreationDT";
		/// <summary>Объект</summary>
		public const string ObjectDescription = "Отзыв о враче";
		/// <summary>Объект</summary>
		public const string _Entity = "DORVEZO.PERSONNEL_REVIEW";
		/// <summary>
		/// Bound to the DORVEZO.PERSONNEL_REVIEW description. Must match _Entity.
		/// </summary>
		public PERSONNEL_REVIEW() : base("DORVEZO.PERSONNEL_REVIEW")
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL_REVIEW(string DataName) : base(DataName)
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL_REVIEW(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL_REVIEW(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>создание нового объекта напрямую (без фабрики)</summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Returns the concrete type so the created object can be cast back to
			// PERSONNEL_REVIEW.
			return new DORVEZO.Entities.PERSONNEL_REVIEW(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// Builds a fresh instance bound to this object's DataName.
			return new DORVEZO.Entities.PERSONNEL_REVIEW(DataName);
		}
		#region Свойства
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// TPersonnelReviewID</summary>
		public GuidField TPersonnelReviewID
		{
			get
			{
				return ((GuidField)(Fields[aTPersonnelReviewID]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Дата создания записи</summary>
		public DateTimeField CreationDT
		{
			get
			{
				return ((DateTimeField)(Fields[aCreationDT]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Текст отзыва</summary>
		public StringField ReviewText
		{
			get
			{
				return ((StringField)(Fields[aReviewText]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Анонимный</summary>
		public BoolField Anonymous
		{
			get
			{
				// Returns the flag field itself. Callers read or set its Value.
				return ((BoolField)(Fields[aAnonymous]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// ссылка на Врача</summary>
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
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// ссылка на отправителя отзыва</summary>
		public DORVEZO.Entities.LOGIN_INFO LoginInfo
		{
			get
			{
				// Casts the field's Value to LOGIN_INFO, and the setter writes it back into the
				// same field.
				return ((DORVEZO.Entities.LOGIN_INFO)(Fields[pLoginInfo].Value));
			}
			set
			{
				Fields[pLoginInfo].Value = value;
			}
		}
		#endregion
		#region Шаги
		public static readonly GEst.Expression.StepString siaTPersonnelReviewID = new GEst.Expression.StepString(aTPersonnelReviewID);
        public static readonly GEst.Expression.StepString siaCreationDT = new GEst.Expression.StepString(aCreationDT);
        public static readonly GEst.Expression.StepString siaReviewText = new GEst.Expression.StepString(aReviewText);
        public static readonly GEst.Expression.StepString siaAnonymous = new GEst.Expression.StepString(aAnonymous);
        public static readonly GEst.Expression.StepString sipPersonnel = new GEst.Expression.StepString(pPersonnel);
        public static readonly GEst.Expression.StepString sipLoginInfo = new GEst.Expression.StepString(pLoginInfo);
		/// <summary>
		/// Step for the computed local-time field.
		/// </summary>
		public static readonly GEst.Expression.StepString siaLocalCreationDT = new GEst.Expression.StepString(aLocalCreationDT);
		#endregion

		/// <summary>
		/// Only LocalCreationDT is handled here, and it returns early. Every other field is
		/// calculated by the base.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			if (of.Description.Name == aLocalCreationDT)
			{
				// Converts CreationDT from UTC to the time zone of the machine running the code,
				// using that zone's offset at the stored moment. The result is recomputed on each
				// request rather than stored.
				of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
				return;
			}
			// Any field other than LocalCreationDT goes to the base calculation.
			base.CalculateAttribute(of, step);
		}
	}
}
