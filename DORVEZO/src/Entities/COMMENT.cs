/*
 * Represents a comment as a RATING subtype with text and a creation time. It has links to a
 * PERSONNEL entry, a QUESTION, an ANSWER and a NEWS item, and nothing here requires any of them or
 * limits a comment to one. Initialize stamps the creation time in UTC, and CalculateAttribute
 * derives the local-time attribute on request, the same way ANSWER does.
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
	public class COMMENT: RATING
	{
		public const string aText 			= "Text";
		public const string aCreationDT 			= "CreationDT";
		public const string pPersonnel 	= "Personnel";
		public const string pQuestion 	= "Question";
		public const string pAnswer 	= "Answer";
		public const string pNews 	= "News";
		public const string aLocalCreationDT 			= "LocalCreationDT";
		public const string ObjectDescription = "Комментарий";
		public const string _Entity = "DORVEZO.COMMENT";
		public COMMENT() : base("DORVEZO.COMMENT")
		{
		}

		protected COMMENT(string DataName) : base(DataName)
		{
		}
    
		protected COMMENT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		protected COMMENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

	
		/// <summary>
		/// Factory overrides return a new COMMENT so objects built through them keep this class's
		/// Initialize and CalculateAttribute.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) 
		{
			return new COMMENT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new COMMENT(DataName);
		}

		
		#region Attributes
		public StringField Text
		{
			get 
			{
				return this.Fields[aText] as StringField;
			}
		}

		public DateTimeField CreationDT
		{
			get 
			{
				return this.Fields[aCreationDT] as DateTimeField;
			}
		}
		#endregion
		#region Children		
		#endregion
		#region Associations
		/// <summary>
		/// Getters cast the stored value directly: null when the link is unset,
		/// InvalidCastException if it holds another type.
		/// </summary>
		public PERSONNEL Personnel
		{
			get { return (PERSONNEL) this.Fields[pPersonnel].Value; }
			set { this.Fields[pPersonnel].Value = value; }
		}	
		
		public QUESTION Question
		{
			get { return (QUESTION) this.Fields[pQuestion].Value; }
			set { this.Fields[pQuestion].Value = value; }
		}	
		
		public ANSWER Answer
		{
			get { return (ANSWER) this.Fields[pAnswer].Value; }
			set { this.Fields[pAnswer].Value = value; }
		}	
		
		public NEWS News
		{
			get { return (NEWS) this.Fields[pNews].Value; }
			set { this.Fields[pNews].Value = value; }
		}			
		#endregion

		/// <summary>
		/// The base runs first, so the UTC stamp written afterwards is the final CreationDT value
		/// for a new comment.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			CreationDT.Value = DateTime.UtcNow;
		}

		/// <summary>
		/// LocalCreationDT is computed on each read from CreationDT using the current time zone of
		/// the running process, e.g. 18:30 UTC becomes 21:30 at UTC+3. Every other attribute goes
		/// to the base.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			if (of.Description.Name == aLocalCreationDT)
				of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
			else
				base.CalculateAttribute(of, step);
		}

		/// <summary>
		/// Same names as the string constants, as StepString values.
		/// </summary>
		public static readonly StepString siaText = new StepString("Text");
		public static readonly StepString siaCreationDT = new StepString("CreationDT");
		public static readonly StepString sipPersonnel = new StepString("Personnel");
		public static readonly StepString sipQuestion = new StepString("Question");
		public static readonly StepString sipAnswer = new StepString("Answer");
		public static readonly StepString sipNews = new StepString("News");
		public static readonly StepString siaLocalCreationDT = new StepString("LocalCreationDT");

	}
}
