/*
 * Describes a control record: a Guid key, a Control choice and a QuestionChoice link to a
 * QUESTION_CHOICE, all kept in the inherited Fields collection and reached through typed
 * properties keyed by the name constants. The KernelGetObject overrides return new
 * QUESTION_CONTROL instances, and the nested _Control class lists int codes named after the
 * Control choice.
 */
using System;
using GEst.Common;
using GEst.Exceptions;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace DORVEZO.Entities
{
	[Serializable]
	public class QUESTION_CONTROL: DORVEZODataObject
	{
		#region Attributes name
		public const string aQuestionControlID = "QuestionControlID";
		public const string chControl = "Control";
		#endregion // Attributes name

		#region Links name
		public const string pQuestionChoice = "QuestionChoice";
		#endregion // Links name
		public const string ObjectDescription = "Контрол";
		public const string _Entity = "DORVEZO.QUESTION_CONTROL";

		#region Constructors
		public QUESTION_CONTROL() : base("DORVEZO.QUESTION_CONTROL") {}

		protected QUESTION_CONTROL(string DataName):base(DataName){}

		protected QUESTION_CONTROL(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) {}
		
		#endregion // Constructors

		#region Serialization

		protected QUESTION_CONTROL(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		#endregion

		#region Kernel methods

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new QUESTION_CONTROL(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new QUESTION_CONTROL(base.DataName);
		}
	
		#endregion // Kernel methods

		public GuidField QuestionControlID
		{
			get
			{
				return (GuidField)Fields[aQuestionControlID];
			}
		}

		/// <summary>
		/// Control is read as a ChoiceField, and nothing in this class assigns it a default.
		/// </summary>
		public ChoiceField Control
		{
			get
			{
				return (ChoiceField)Fields[chControl];
			}
		}

		/// <summary>
		/// The getter returns null when the field's Value is null; a stored object of any other
		/// type makes the cast throw InvalidCastException.
		/// </summary>
		public QUESTION_CHOICE QuestionChoice
		{
			get
			{
				return ((QUESTION_CHOICE)(Fields[pQuestionChoice].Value));
			}
			set
			{
				Fields[pQuestionChoice].Value = value;
			}
		}

		#region StepField
		public static readonly StepString siaQuestionControlID = new StepString(aQuestionControlID);
		public static readonly StepString sichControl = new StepString(chControl);
		public static readonly StepString sipQuestionChoice = new StepString(pQuestionChoice);
		#endregion // StepField

		#region Перечисления значений свойств
		/// <summary>
		/// Ten consecutive codes from 0 to 9. Unlike _VisitProblems in DOCTOR_VISIT_REVIEW, they
		/// are not powers of two, so sums are ambiguous: 1 + 2 = 3 equals _3.
		/// </summary>
		public static class _Control
		{
			public const int _0 = 0; // Актуальные
			public const int _1 = 1; // Будущие
			public const int _2 = 2; // Прошедшие
			public const int _3 = 3; // Запланированные
			public const int _4 = 4; // Пропущенные
			public const int _5 = 5; // Специалист
			public const int _6 = 6; // Подразделение
			public const int _7 = 7; // МО
			public const int _8 = 8; // Начало регистрации
			public const int _9 = 9; // Конец регистрации
		}

		#endregion // Перечисления
	}
}
