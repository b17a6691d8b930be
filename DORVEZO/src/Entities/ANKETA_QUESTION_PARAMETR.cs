/*
 * Holds the settings of one questionnaire question: whether several options may be chosen, scale
 * values, automatic scoring and a decimal Criteria, plus a link back to the question. It also owns
 * a child list of result descriptions. ANKETA_RESULT_DESCRIPTION reads that list when this object
 * is its AnketaQuestionParametr, checking that score ranges within it do not overlap. Values are
 * kept in the base Fields collection and reached through the name constants and typed properties.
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
    public class ANKETA_QUESTION_PARAMETR : DORVEZODataObject
    {
        public const string aAnketaQuestionParametrID = "AnketaQuestionParametrID";//Идентификатор параметров вопроса
        public const string aMultiple = "Multiple";  //Несколько вариантов из списка
        public const string aPriorascale = "Priorascale";  //Приоритетоная шкала
        public const string aMaxtextscale = "Maxtextscale";  //Максимальная текстовая шкала
        public const string aAutoBalance = "AutoBalance";  //Автобалы
        public const string aCriteria = "Criteria";  //Критерий групп
        public const string pAnketaQuestion = "AnketaQuestion";  //Вопрос
        public const string cAnketaResultDescriptions = "AnketaResultDescriptions";
        public const string ObjectDescription = "Параметры вопроса";
        public new const string _Entity = "DORVEZO.ANKETA_QUESTION_PARAMETR";//Сущность
        /// <summary>
        /// The public constructor uses _Entity; the protected ones serve the factory overrides and
        /// deserialization.
        /// </summary>
        public ANKETA_QUESTION_PARAMETR() : base(_Entity) { }

        protected ANKETA_QUESTION_PARAMETR(string DataName) : base(DataName) { }

        protected ANKETA_QUESTION_PARAMETR(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected ANKETA_QUESTION_PARAMETR(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Factory override so the base class builds ANKETA_QUESTION_PARAMETR objects, not the base
        /// type, when loading by key.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ANKETA_QUESTION_PARAMETR(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new ANKETA_QUESTION_PARAMETR(this.DataName);
        }

        public GuidField AnketaQuestionParametrID
        {
            get { return (GuidField)Fields[aAnketaQuestionParametrID]; }
        }
        public BoolField Multiple
        {
            get { return (BoolField)Fields[aMultiple]; }
        }
        /// <summary>
        /// Integer field, unlike Maxtextscale which is stored as a string.
        /// </summary>
        public IntField Priorascale
        {
            get { return (IntField)Fields[aPriorascale]; }
        }
        public StringField Maxtextscale
        {
            get { return (StringField)Fields[aMaxtextscale]; }
        }
        public BoolField AutoBalance
        {
            get { return (BoolField)Fields[aAutoBalance]; }
        }
        /// <summary>
        /// Decimal field, so fractional values are kept.
        /// </summary>
        public DecimalField Criteria
        {
            get { return (DecimalField)Fields[aCriteria]; }
        }
        /// <summary>
        /// Link to the question these settings belong to; ANKETA_QUESTION exposes the opposite side
        /// as its AnketaQuestionParametrs child list.
        /// </summary>
        public ANKETA_QUESTION AnketaQuestion
        {
            get { return (ANKETA_QUESTION)Fields[pAnketaQuestion].Value; }
            set { Fields[pAnketaQuestion].Value = value; }
        }
        /// <summary>
        /// Child list walked pairwise by ANKETA_RESULT_DESCRIPTION.InternalValidate when the
        /// description has no Anketa, and named in its GetRequiredAttributes paths through
        /// sicAnketaResultDescriptions.
        /// </summary>
        public ChildList AnketaResultDescriptions
        {
            get { return (ChildList)Fields[cAnketaResultDescriptions]; }
        }
        /// <summary>
        /// StepString copies used to build paths into this entity, such as the one
        /// ANKETA_RESULT_DESCRIPTION forms through sicAnketaResultDescriptions.
        /// </summary>
        public static readonly StepString siaAnketaQuestionParametrID = new StepString(aAnketaQuestionParametrID);
        public static readonly StepString siaMultiple = new StepString(aMultiple);
        public static readonly StepString siaPriorascale = new StepString(aPriorascale);
        public static readonly StepString siaMaxtextscale = new StepString(aMaxtextscale);
        public static readonly StepString siaAutoBalance = new StepString(aAutoBalance);
        public static readonly StepString siaCriteria = new StepString(aCriteria);
        public static readonly StepString sipAnketaQuestion = new StepString(pAnketaQuestion);
        public static readonly StepString sicAnketaResultDescriptions = new StepString(cAnketaResultDescriptions);
    }
}
