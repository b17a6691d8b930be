/*
 * Defines the data object for one answer option of the DORVEZO.ANKETA_ANSWER entity. It follows
 * the same pattern as the other entities: typed accessors over Fields, keyed by name constants and
 * mirrored by static StepStrings. It adds a parent reference to ANKETA_QUESTION and a child list.
 * Condition turns the XML text in RecomdationFilter into an ILexem, parses it on first use and
 * keeps the result.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Common.Linq;
using GEst.Expression;
using GEst.Description;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Вариант ответа на вопрос
	/// </summary>
 	[Serializable]
	public class ANKETA_ANSWER : DORVEZODataObject
    {
		/// <summary>
		/// Parameterless constructor binds the instance to the data name "DORVEZO.ANKETA_ANSWER",
		/// which must match _Entity below.
		/// </summary>
		public ANKETA_ANSWER()
			: base("DORVEZO.ANKETA_ANSWER") 
		{
		}

        protected ANKETA_ANSWER(string DataName) : base(DataName)
        {
        }

        protected ANKETA_ANSWER(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected ANKETA_ANSWER(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Returns an ANKETA_ANSWER, so objects created through the key-based path keep the typed
        /// accessors and the Condition property.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ANKETA_ANSWER(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
           return  new ANKETA_ANSWER(DataName);
        }

        /// <summary>
        /// Column names; DoubleValueR is read as a DecimalField even though its name mentions
        /// double.
        /// </summary>
        public const string aAnketaAnswerID ="AnketaAnswerID";
		public const string aAnswerText ="AnswerText";
		public const string aValueR ="ValueR";
		public const string aOrderNum ="OrderNum";
		public const string aRecomdation ="Recomdation";
		public const string aDoubleValueR ="DoubleValueR";
		public const string aRecomdationFilter ="RecomdationFilter";
        public GuidField AnketaAnswerID { get { return (GuidField)this.Fields[aAnketaAnswerID]; } }
		public StringField AnswerText { get { return (StringField)this.Fields[aAnswerText]; } }
		public StringField ValueR { get { return (StringField)this.Fields[aValueR]; } }
		public IntField OrderNum { get { return (IntField)this.Fields[aOrderNum]; } }
		public StringField Recomdation { get { return (StringField)this.Fields[aRecomdation]; } }
		public DecimalField DoubleValueR { get { return (DecimalField)this.Fields[aDoubleValueR]; } }
		public StringField RecomdationFilter { get { return (StringField)this.Fields[aRecomdationFilter]; } }

		public const string ObjectDescription ="Вариант ответа на вопрос";
		public const string _Entity ="DORVEZO.ANKETA_ANSWER";


		/// <summary>
		/// The single choice column; its values are listed in _AnswerChoice at the end of the
		/// class.
		/// </summary>
		public const string chAnswerChoice ="AnswerChoice";
        public ChoiceField AnswerChoice { get { return (ChoiceField)this.Fields[chAnswerChoice]; } }


		/// <summary>
		/// The p prefix marks a reference whose Value is another entity, and the c prefix marks a
		/// child list.
		/// </summary>
		public const string pAnketaQuestion ="AnketaQuestion";
		public const string cAnketaAnswerQuestions ="AnketaAnswerQuestions";
        /// <summary>
        /// The getter casts Fields[...].Value, so an unset reference gives null; the setter writes
        /// Value directly.
        /// </summary>
        public ANKETA_QUESTION AnketaQuestion { get { return (ANKETA_QUESTION)this.Fields[pAnketaQuestion].Value; } set { this.Fields[pAnketaQuestion].Value = value; } }
		/// <summary>
		/// The ChildList itself is returned, not a copy, so changes made through it act on this
		/// object's field.
		/// </summary>
		public ChildList AnketaAnswerQuestions { get { return (ChildList)this.Fields[cAnketaAnswerQuestions]; } }

		/// <summary>
		/// Cache for Condition; it starts null and is filled on the first read that parses to a
		/// non-null result.
		/// </summary>
		private ILexem condition;

		/// <summary>
		/// After the first successful parse the stored ILexem is returned as it is, so a later
		/// change to RecomdationFilter is not picked up by this instance. A parse that yields null
		/// is retried on every get.
		/// </summary>
		public ILexem Condition
		{
			get
            {
                if (condition == null)
                {
                    // The cast to ILexem throws InvalidCastException if the deserialized object is
                    // of another type.
                    condition = (ILexem)XmlHRSerializer.ReadString(RecomdationFilter.Value);
                }

                return condition;
            }
		}

        
        public static readonly StepString siaAnketaAnswerID = new StepString(aAnketaAnswerID);
        public static readonly StepString siaAnswerText = new StepString(aAnswerText);
        public static readonly StepString siaValueR = new StepString(aValueR);
        public static readonly StepString siaOrderNum = new StepString(aOrderNum);
        public static readonly StepString siaRecomdation = new StepString(aRecomdation);
        public static readonly StepString siaDoubleValueR = new StepString(aDoubleValueR);
        public static readonly StepString siaRecomdationFilter = new StepString(aRecomdationFilter);


        public static readonly StepString sichAnswerChoice = new StepString(chAnswerChoice);


        public static readonly StepString sipAnketaQuestion = new StepString(pAnketaQuestion);


        public static readonly StepString sicAnketaAnswerQuestions = new StepString(cAnketaAnswerQuestions);

		/// <summary>
		/// Unlike the power-of-two sets in the ANKETA810 classes, this choice has only the values 0
		/// and 1.
		/// </summary>
		public static class _AnswerChoice 
        {
            #region values
			public const int _0 =0;
			public const int _1 =1;
            #endregion values
        }
    }

}
