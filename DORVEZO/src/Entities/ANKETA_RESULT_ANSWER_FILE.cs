/*
 * Defines the file attached to a questionnaire answer by extending the library FILE entity rather
 * than DORVEZODataObject, so all file content comes from that base. It adds only a back-reference
 * to the owning ANKETA_RESULT_ANSWER and the usual factory overrides.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Export.Data;
using VCLib.Entities;

namespace DORVEZO.Entities
{
    [Serializable]
    public class ANKETA_RESULT_ANSWER_FILE : FILE
    {
        /// <summary>
        /// Name of the reference to the answer; the answer reaches this file through its
        /// AnketaResultAnswerFile entry.
        /// </summary>
        public const string pAnketaResultAnswer = "AnketaResultAnswer";
        public const string ObjectDescription = "Прикрепленный к ответу файл";
        public new const string _Entity = "DORVEZO.ANKETA_RESULT_ANSWER_FILE";
        public ANKETA_RESULT_ANSWER_FILE() : base(_Entity) { }

        protected ANKETA_RESULT_ANSWER_FILE(string DataName) : base(DataName) { }

        protected ANKETA_RESULT_ANSWER_FILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected ANKETA_RESULT_ANSWER_FILE(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Factory overrides so the FILE base creates this derived type when loading.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ANKETA_RESULT_ANSWER_FILE(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new ANKETA_RESULT_ANSWER_FILE(this.DataName);
        }

        /// <summary>
        /// Reads and writes the owning answer through the field's Value.
        /// </summary>
        public ANKETA_RESULT_ANSWER AnketaResultAnswer
        {
            get { return (ANKETA_RESULT_ANSWER)Fields[pAnketaResultAnswer].Value; }
            set { Fields[pAnketaResultAnswer].Value = value; }
        }

        public static readonly StepString sipAnketaResultAnswer = new StepString(pAnketaResultAnswer);
    }
}
