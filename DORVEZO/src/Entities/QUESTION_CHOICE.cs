/*
 * Describes a question type record with a Guid key, a Name string and an integer Code, stored in
 * the inherited Fields collection under the name constants, plus a child list exposed as
 * QuestionControls. The KernelGetObject overrides return fresh QUESTION_CHOICE instances, and the
 * StepString statics wrap each name.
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
	public class QUESTION_CHOICE: DORVEZODataObject
	{
		#region Attributes name
		public const string aQuestionChoiceID = "QuestionChoiceID";
		public const string aName = "Name";
		public const string aCode = "Code";
		#endregion // Attributes name

		#region Links name
		#endregion // Links name

		#region Collections name
		/// <summary>
		/// Only a collection name is declared here. The links region above is empty, so this entity
		/// has no single-object link properties.
		/// </summary>
		public const string cQuestionControls = "QuestionControls";
		#endregion // Collections name
		public const string ObjectDescription = "Тип вопроса";
		public const string _Entity = "DORVEZO.QUESTION_CHOICE";

		#region Constructors
		public QUESTION_CHOICE() : base("DORVEZO.QUESTION_CHOICE") {}

		protected QUESTION_CHOICE(string DataName):base(DataName){}

		protected QUESTION_CHOICE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) {}
		
		#endregion // Constructors

		#region Serialization

		protected QUESTION_CHOICE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		#endregion

		#region Kernel methods

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new QUESTION_CHOICE(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new QUESTION_CHOICE(base.DataName);
		}
	
		#endregion // Kernel methods

		public GuidField QuestionChoiceID
		{
			get
			{
				return (GuidField)Fields[aQuestionChoiceID];
			}
		}

		public StringField Name
		{
			get
			{
				return (StringField)Fields[aName];
			}
		}

		/// <summary>
		/// Code is read as an IntField, separate from the Name string; nothing here keeps either
		/// value unique.
		/// </summary>
		public IntField Code
		{
			get
			{
				return (IntField)Fields[aCode];
			}
		}

		/// <summary>
		/// Returns the ChildList field itself rather than a Value, unlike single-object link
		/// properties in the other entities.
		/// </summary>
		public ChildList QuestionControls
		{
			get
			{
				return (ChildList)Fields[cQuestionControls];
			}
		}

		#region StepField
		/// <summary>
		/// One StepString per name constant, the collection name included.
		/// </summary>
		public static readonly StepString siaQuestionChoiceID = new StepString(aQuestionChoiceID);
		public static readonly StepString siaName = new StepString(aName);
		public static readonly StepString siaCode = new StepString(aCode);
		public static readonly StepString sicQuestionControls = new StepString(cQuestionControls);
		#endregion // StepField

	}
}
