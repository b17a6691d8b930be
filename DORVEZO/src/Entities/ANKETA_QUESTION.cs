/*
 * Describes one question of a questionnaire as a data object whose values live in the base class's
 * Fields collection and are looked up by the string constants declared here. Typed properties cast
 * those entries to scalar fields, to referenced objects (questionnaire, control and choice
 * settings, question group, a parent question) or to child lists of answers and parameters.
 * Validation first requires Number and then calls CorectBool. CorectBool sorts the answers by
 * OrderNum and signals an error unless their numbers run 1, 2, 3 and so on with no gap and no
 * blank.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Export.Data;
using GEst.Common.Collections;
using GEst.Common.Tools;

namespace DORVEZO.Entities
{
    /// <summary>
    /// Serializable together with the protected SerializationInfo constructor, which hands all
    /// state to the base class; this class adds no fields of its own beyond static constants.
    /// </summary>
    [Serializable]
    public class ANKETA_QUESTION : DORVEZODataObject
    {
        /// <summary>
        /// Each name constant is the key used both to fetch the entry from Fields and to build the
        /// matching StepString below, so renaming one changes both lookups at once.
        /// </summary>
        public const string aAnketaQuestionID = "AnketaQuestionID";//Идентификатор вопроса анкеты
        public const string aName = "Name";  //Название вопроса анкеты
        public const string aNumber = "Number";  //Номер вопроса анкеты
        public const string aNotNeed = "NotNeed";  //Не нужно заполнять
        public const string aQuestionFormula = "QuestionFormula";  //Формула вопроса на вычисления
        public const string aStart = "Start";
        public const string pAnketa = "Anketa";  //Анкета
        public const string pQuestionControl = "QuestionControl";  //Параметры вопроса	
		public const string pQuestionChoice = "QuestionChoice";  //Параметры вопроса choice
        public const string pGroupQuestion = "GroupQuestion";  //Группировочный вопрос
        public const string pAnketaQuestionGroup = "AnketaQuestionGroup";
        public const string cAnketaAnswers = "AnketaAnswers";  //Ответы вопроса
		public const string cAnketaQuestionParametrs = "AnketaQuestionParametrs";
        public const string ObjectDescription = "Вопрос анкеты";
        /// <summary>
        /// Hides the base _Entity; the public parameterless constructor passes it so a new object
        /// is created as this entity.
        /// </summary>
        public new const string _Entity = "DORVEZO.ANKETA_QUESTION";//Сущность
        public ANKETA_QUESTION() : base(_Entity) { }

        protected ANKETA_QUESTION(string DataName) : base(DataName) { }

        protected ANKETA_QUESTION(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected ANKETA_QUESTION(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Factory override that lets the base class create instances of this derived type, bound
        /// to a description, apartment and primary key.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ANKETA_QUESTION(od, apartment, pkValue);
        }

        /// <summary>
        /// Second factory override: a fresh instance that reuses this object's DataName instead of
        /// the default _Entity.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new ANKETA_QUESTION(this.DataName);
        }

        public GuidField AnketaQuestionID
        {
            get { return (GuidField)Fields[aAnketaQuestionID]; }
        }
        public StringField Name
        {
            get { return (StringField)Fields[aName]; }
        }
        public IntField Number
        {
            get { return (IntField)Fields[aNumber]; }
        }
        public BoolField NotNeed
        {
            get { return (BoolField)Fields[aNotNeed]; }
        }
        public StringField QuestionFormula
        {
            get { return (StringField)Fields[aQuestionFormula]; }
        }
        public BoolField Start
        {
            get { return (BoolField)Fields[aStart]; }
        }
        /// <summary>
        /// Reference properties store and read the related object through the field's Value, so
        /// assigning null clears the link.
        /// </summary>
        public ANKETA Anketa
        {
            get { return (ANKETA)Fields[pAnketa].Value; }
            set { Fields[pAnketa].Value = value; }
        }
        public QUESTION_CONTROL QuestionControl
        {
            get { return (QUESTION_CONTROL)Fields[pQuestionControl].Value; }
            set { Fields[pQuestionControl].Value = value; }
        }
		public QUESTION_CHOICE QuestionChoice
        {
            get { return (QUESTION_CHOICE)Fields[pQuestionChoice].Value; }
            set { Fields[pQuestionChoice].Value = value; }
        }
        /// <summary>
        /// Points at another ANKETA_QUESTION, which lets questions nest under a grouping question.
        /// </summary>
        public ANKETA_QUESTION GroupQuestion
        {
            get { return (ANKETA_QUESTION)Fields[pGroupQuestion].Value; }
            set { Fields[pGroupQuestion].Value = value; }
        }
        public ANKETA_QUESTION_GROUP AnketaQuestionGroup
        {
            get { return (ANKETA_QUESTION_GROUP)Fields[pAnketaQuestionGroup].Value; }
            set { Fields[pAnketaQuestionGroup].Value = value; }
        }
        /// <summary>
        /// Child collection read and reordered in place by CorectBool during validation.
        /// </summary>
        public ChildList AnketaAnswers
        {
            get { return (ChildList)Fields[cAnketaAnswers]; }
        }
		public ChildList AnketaQuestionParametrs
		{
			get { return (ChildList)Fields[cAnketaQuestionParametrs]; }
		}

        /// <summary>
        /// StepString copies of the names, used to build Paths and to key validation errors, as in
        /// InternalValidate and in the Path sorted on in CorectBool.
        /// </summary>
        public static readonly StepString siaAnketaQuestionID = new StepString(aAnketaQuestionID);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaNumber = new StepString(aNumber);
        public static readonly StepString siaNotNeed = new StepString(aNotNeed);
        public static readonly StepString siaQuestionFormula = new StepString(aQuestionFormula);
        public static readonly StepString siaStart = new StepString(aStart);
        public static readonly StepString sipAnketa = new StepString(pAnketa);
        public static readonly StepString sipQuestionControl = new StepString(pQuestionControl);
		public static readonly StepString sipQuestionChoice = new StepString(pQuestionChoice);
        public static readonly StepString sipGroupQuestion = new StepString(pGroupQuestion);
        public static readonly StepString sipAnketaQuestionGroup = new StepString(pAnketaQuestionGroup);
        public static readonly StepString sicAnketaAnswers = new StepString(cAnketaAnswers);
		public static readonly StepString sicAnketaQuestionParametrs = new StepString(cAnketaQuestionParametrs);

        /// <summary>
        /// Adds two rules on top of the base errors; both messages are keyed to the Number field.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            var errors = base.InternalValidate(context);
            if (Number.IsNull)
            {
                errors[this, siaNumber] = "Обязательное поле";
            }
            // A true result from CorectBool means the answer numbering is broken, so the error is
            // recorded here.
            if (CorectBool(this))
            {
                errors[this, siaNumber] = "Нарушен порядок следования ответов в этом вопросе";
            }
            return errors;
        }

        /// <summary>
        /// Returns true when the question's answers are not numbered consecutively from 1; an empty
        /// answer list returns false. As a side effect the list stays sorted by OrderNum after the
        /// call.
        /// </summary>
        public bool CorectBool(ANKETA_QUESTION aq)
        {
            bool negativeResult = false;

            // Sorting first lets a single pass compare each OrderNum with the expected counter n.
            aq.AnketaAnswers.Sort(new PathsList(new Path(ANKETA_ANSWER.siaOrderNum)));
            int n = 1;
            foreach (ANKETA_ANSWER aa in aq.AnketaAnswers)
            {
                // A blank OrderNum makes the order invalid at once.
                if (aa.OrderNum.IsNull)
                {
                    return true;
                }
                // Example: OrderNum values 1, 2, 4 pass at n = 1 and 2, then 4 differs from n = 3,
                // so the loop stops and returns true; values 1, 2, 3 return false.
                if ((aa.OrderNum.IsNull == false) && (aa.OrderNum.Value != n))
                {
                    negativeResult = true;
                    break;
                }
                n++;
            }
            return negativeResult;
        }
    }
}
