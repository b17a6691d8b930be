/*
 * Describes a named group of questions that belongs to one questionnaire, using the same pattern
 * as the other entities: string constants name entries in Fields, typed properties cast them, and
 * StepString copies let paths and errors refer to them.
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
    public class ANKETA_QUESTION_GROUP : DORVEZODataObject
    {
        public const string aAnketaQuestionGroupID = "AnketaQuestionGroupID";//Идентификатор группы вопросов анкеты
        public const string aName = "Name";  //Название группы вопросов анкеты
        public const string pAnketa = "Anketa";  //Анкета
        public const string ObjectDescription = "Группа вопросов";
        public new const string _Entity = "DORVEZO.ANKETA_QUESTION_GROUP";//Сущность
        /// <summary>
        /// The public constructor creates the object under the _Entity name declared above.
        /// </summary>
        public ANKETA_QUESTION_GROUP() : base(_Entity) { }

        protected ANKETA_QUESTION_GROUP(string DataName) : base(DataName) { }

        protected ANKETA_QUESTION_GROUP(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected ANKETA_QUESTION_GROUP(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Factory overrides that let the base class create this derived type, either bound to a
        /// description, apartment and key or reusing this DataName.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ANKETA_QUESTION_GROUP(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new ANKETA_QUESTION_GROUP(this.DataName);
        }

        public GuidField AnketaQuestionGroupID
        {
            get { return (GuidField)Fields[aAnketaQuestionGroupID]; }
        }
        public StringField Name
        {
            get { return (StringField)Fields[aName]; }
        }
        /// <summary>
        /// Questionnaire that owns the group; ANKETA_QUESTION points back here through its
        /// AnketaQuestionGroup reference.
        /// </summary>
        public ANKETA Anketa
        {
            get { return (ANKETA)Fields[pAnketa].Value; }
            set { Fields[pAnketa].Value = value; }
        }

        /// <summary>
        /// Path fragments for the three entries, in the same order as the name constants.
        /// </summary>
        public static readonly StepString siaAnketaQuestionGroupID = new StepString(aAnketaQuestionGroupID);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString sipAnketa = new StepString(pAnketa);
    }
}
