/*
 * Defines the data object for the DORVEZO.ANKETA_ANSWER_QUESTION entity, a record holding two
 * references, one to an ANKETA_ANSWER and one to an ANKETA_QUESTION, plus its own ID and OrderNum.
 * It uses the same field-access and KernelGetObject pattern as the other entities. It declares no
 * choice fields and no child lists.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Description;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Связанные с ответом вопросы
	/// </summary>
 	[Serializable]
	public class ANKETA_ANSWER_QUESTION : DORVEZODataObject
    {
		/// <summary>
		/// Parameterless constructor binds the instance to the data name
		/// "DORVEZO.ANKETA_ANSWER_QUESTION", which must match _Entity below.
		/// </summary>
		public ANKETA_ANSWER_QUESTION()
			: base("DORVEZO.ANKETA_ANSWER_QUESTION") 
		{
		}

        protected ANKETA_ANSWER_QUESTION(string DataName) : base(DataName)
        {
        }

        protected ANKETA_ANSWER_QUESTION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected ANKETA_ANSWER_QUESTION(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Produces an ANKETA_ANSWER_QUESTION, so both typed reference properties are available on
        /// objects created by key.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ANKETA_ANSWER_QUESTION(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
           return  new ANKETA_ANSWER_QUESTION(DataName);
        }

        /// <summary>
        /// OrderNum is an int column that this class only exposes; it applies no ordering itself.
        /// </summary>
        public const string aAnketaAnswerQuestionID ="AnketaAnswerQuestionID";
		public const string aOrderNum ="OrderNum";
        public GuidField AnketaAnswerQuestionID { get { return (GuidField)this.Fields[aAnketaAnswerQuestionID]; } }
		public IntField OrderNum { get { return (IntField)this.Fields[aOrderNum]; } }

		public const string ObjectDescription ="Связанные с ответом вопросы";
		public const string _Entity ="DORVEZO.ANKETA_ANSWER_QUESTION";


		/// <summary>
		/// ANKETA_ANSWER is also the type that exposes the AnketaAnswerQuestions child list.
		/// </summary>
		public const string pAnketaAnswer ="AnketaAnswer";
		public const string pAnketaQuestion ="AnketaQuestion";
        /// <summary>
        /// Both getters cast Fields[...].Value and return null for an unset reference; the setters
        /// store the given object as the field value.
        /// </summary>
        public ANKETA_ANSWER AnketaAnswer { get { return (ANKETA_ANSWER)this.Fields[pAnketaAnswer].Value; } set { this.Fields[pAnketaAnswer].Value = value; } }
        public ANKETA_QUESTION AnketaQuestion { get { return (ANKETA_QUESTION)this.Fields[pAnketaQuestion].Value; } set { this.Fields[pAnketaQuestion].Value = value; } }

        
        /// <summary>
        /// Unlike the other entities, this class defines no ch or c constants, so only a and p
        /// wrappers exist.
        /// </summary>
        public static readonly StepString siaAnketaAnswerQuestionID = new StepString(aAnketaAnswerQuestionID);
        public static readonly StepString siaOrderNum = new StepString(aOrderNum);





        public static readonly StepString sipAnketaAnswer = new StepString(pAnketaAnswer);

        public static readonly StepString sipAnketaQuestion = new StepString(pAnketaQuestion);
    }

}
