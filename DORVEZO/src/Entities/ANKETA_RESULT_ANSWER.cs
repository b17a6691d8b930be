/*
 * Stores one answer inside a questionnaire result: the value entered, its ordinal number, and a
 * flag for a skipped answer. It links to the owning ANKETA_RESULT, to the chosen ANKETA_ANSWER, to
 * the ANKETA_QUESTION answered and to an optional attached file. The link to the question lets an
 * answer be tied to its question even when AnketaAnswer is left empty. Like the other entities it
 * keeps all values in the base Fields collection under the name constants declared here.
 */
using System;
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
    [Serializable]
    public class ANKETA_RESULT_ANSWER : DORVEZODataObject
    {
        public const string aAnketaResultAnswerID = "AnketaResultAnswerID";//Идентификатор ответа анкеты пользователя
        /// <summary>
        /// Stored as a string whatever type of question was answered.
        /// </summary>
        public const string aAnswerValue = "AnswerValue";  //Значение ответа пользователя
        /// <summary>
        /// Integer ordinal of this answer, kept separately from the OrderNum of the ANKETA_ANSWER
        /// it links to.
        /// </summary>
        public const string aOrderNumber = "OrderNumber";  //Порядковый номер ответа пользователя
        /// <summary>
        /// Boolean flag separate from AnswerValue, so an answer row can exist while marked as
        /// skipped.
        /// </summary>
        public const string aIsMissing = "IsMissing";  //Ответ пропущен
        public const string pAnketaResult = "AnketaResult";  //Анкетные ответы
        public const string pAnketaAnswer = "AnketaAnswer";  //Ответ анкеты
        public const string pAnketaQuestion = "AnketaQuestion";
        public const string lAnketaResultAnswerFile = "AnketaResultAnswerFile";
        public const string ObjectDescription = "Ответы пользователя на анкету";
        /// <summary>
        /// _Entity hides the base constant; the public constructor passes it so new objects are
        /// created as this entity.
        /// </summary>
        public new const string _Entity = "DORVEZO.ANKETA_RESULT_ANSWER";//Сущность
        public ANKETA_RESULT_ANSWER() : base(_Entity) { }

        protected ANKETA_RESULT_ANSWER(string DataName) : base(DataName) { }

        protected ANKETA_RESULT_ANSWER(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected ANKETA_RESULT_ANSWER(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Factory overrides that let the base class create ANKETA_RESULT_ANSWER objects, either
        /// bound to a key or reusing this DataName.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ANKETA_RESULT_ANSWER(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new ANKETA_RESULT_ANSWER(this.DataName);
        }

        public GuidField AnketaResultAnswerID
        {
            get { return (GuidField)Fields[aAnketaResultAnswerID]; }
        }
        public StringField AnswerValue
        {
            get { return (StringField)Fields[aAnswerValue]; }
        }
        public IntField OrderNumber
        {
            get { return (IntField)Fields[aOrderNumber]; }
        }
        public BoolField IsMissing
        {
            get { return (BoolField)Fields[aIsMissing]; }
        }
        /// <summary>
        /// Owning result; this answer appears in that result's AnketaResultAnswers child list.
        /// </summary>
        public ANKETA_RESULT AnketaResult
        {
            get { return (ANKETA_RESULT)Fields[pAnketaResult].Value; }
            set { Fields[pAnketaResult].Value = value; }
        }
        /// <summary>
        /// Answer option chosen from the question's AnketaAnswers list.
        /// </summary>
        public ANKETA_ANSWER AnketaAnswer
        {
            get { return (ANKETA_ANSWER)Fields[pAnketaAnswer].Value; }
            set { Fields[pAnketaAnswer].Value = value; }
        }
        public ANKETA_QUESTION AnketaQuestion
        {
            get { return (ANKETA_QUESTION)Fields[pAnketaQuestion].Value; }
            set { Fields[pAnketaQuestion].Value = value; }
        }
        /// <summary>
        /// Accessed through Value like the other references, and it returns the file object that
        /// points back here through its own AnketaResultAnswer property.
        /// </summary>
        public ANKETA_RESULT_ANSWER_FILE AnketaResultAnswerFile
        {
            get { return (ANKETA_RESULT_ANSWER_FILE)Fields[lAnketaResultAnswerFile].Value; }
            set { Fields[lAnketaResultAnswerFile].Value = value; }
        }
        /// <summary>
        /// StepString copies for building paths, including silAnketaResultAnswerFile for the file
        /// link.
        /// </summary>
        public static readonly StepString siaAnketaResultAnswerID = new StepString(aAnketaResultAnswerID);
        public static readonly StepString siaAnswerValue = new StepString(aAnswerValue);
        public static readonly StepString siaOrderNumber = new StepString(aOrderNumber);
        public static readonly StepString siaIsMissing = new StepString(aIsMissing);
        public static readonly StepString sipAnketaResult = new StepString(pAnketaResult);
        public static readonly StepString sipAnketaAnswer = new StepString(pAnketaAnswer);
        public static readonly StepString sipAnketaQuestion = new StepString(pAnketaQuestion);
        public static readonly StepString silAnketaResultAnswerFile = new StepString(lAnketaResultAnswerFile);
    }
}
