/*
 * Represents an answer to a patient's question as a RATING subtype with text, a creation time, a
 * link to its QUESTION and a child list of comments. Initialize stamps the creation time in UTC,
 * and CalculateAttribute derives a local-time attribute from that stamp each time it is asked for.
 */
using System;
using GEst.Expression;
using GEst.Expression.Tokens;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Common.Filters;
using GEst.Connector;
using GEst.Descriptions;
using GEst.Description;



namespace DORVEZO.Entities
{
	[Serializable]
	public class ANSWER: RATING
	{
		public const string aCreationDT 			= "CreationDT";
		public const string aText 			= "Text";
		public const string pQuestion 	= "Question";
		public const string cComments 	= "Comments";
		public const string aLocalCreationDT 			= "LocalCreationDT";
		public const string ObjectDescription = "Ответ на вопрос пациента";
		public const string _Entity = "DORVEZO.ANSWER";
		public ANSWER() : base("DORVEZO.ANSWER")
		{
		}

		protected ANSWER(string DataName) : base(DataName)
		{
		}
    
		protected ANSWER(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		protected ANSWER(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

	
		/// <summary>
		/// Factory overrides return a new ANSWER so built objects keep this class's Initialize and
		/// CalculateAttribute.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) 
		{
			return new ANSWER(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new ANSWER(DataName);
		}

		
		#region Attributes
		public DateTimeField CreationDT
		{
			get 
			{
				return this.Fields[aCreationDT] as DateTimeField;
			}
		}

		public StringField Text
		{
			get 
			{
				return this.Fields[aText] as StringField;
			}
		}
		#endregion
		#region Children		
		/// <summary>
		/// Casts the field itself, not its Value, to ChildList; a field of another type throws
		/// InvalidCastException.
		/// </summary>
		public ChildList Comments
		{
			get { return (ChildList) this.Fields[cComments]; }
		}			
		#endregion
		#region Associations
		public QUESTION Question
		{
			get { return (QUESTION) this.Fields[pQuestion].Value; }
			set { this.Fields[pQuestion].Value = value; }
		}			
		#endregion

		/// <summary>
		/// Base initialization runs first, then CreationDT is set to the current UTC time, so this
		/// stamp is the last write.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			CreationDT.Value = DateTime.UtcNow;
		}

		/// <summary>
		/// LocalCreationDT is not stored: each read converts CreationDT with the current time zone
		/// of the running process, e.g. 09:00 UTC becomes 12:00 on a host at UTC+3. All other
		/// attributes go to the base.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			if (of.Description.Name == aLocalCreationDT)
				of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
			else
				base.CalculateAttribute(of, step);
		}

		public static readonly StepString siaCreationDT = new StepString("CreationDT");
		public static readonly StepString siaText = new StepString("Text");
		public static readonly StepString sipQuestion = new StepString("Question");
		public static readonly StepString sicComments = new StepString("Comments");
		public static readonly StepString siaLocalCreationDT = new StepString("LocalCreationDT");

	}
}
