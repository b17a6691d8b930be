/*
 * Defines a named score band with a Code, a MinResult and an optional MaxResult, owned either by a
 * whole questionnaire (Anketa) or by one question's settings (AnketaQuestionParametr). Validation
 * rejects a band whose minimum exceeds its maximum. When no error has been found, it compares
 * every pair of bands in the owner's list and reports overlaps. GetRequiredAttributes names the
 * sibling MinResult and MaxResult paths during validation, which are the values the overlap loops
 * read. When Anketa is set, the question settings are not checked.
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
    public class ANKETA_RESULT_DESCRIPTION : DORVEZODataObject
    {
        /// <summary>
        /// String code attached to the band; the shown code neither sets nor checks it.
        /// </summary>
        public const string aCode = "Code";  //Для обработки результатов
        public const string aAnketaResultDescriptionID = "AnketaResultDescriptionID";//Идентификатор описания результата анкеты
        public const string aName = "Name";  //Название описания результата анкеты
        public const string aMinResult = "MinResult";  //Минимальный результат анкетирования по указанным баллам
        public const string aMaxResult = "MaxResult";  //Максимальный результат анкетирования по указанным баллам
        public const string pAnketa = "Anketa";  //Анкета
        public const string pAnketaQuestionParametr = "AnketaQuestionParametr";  //Параметры вопроса
        public const string ObjectDescription = "Описание результата анкеты";
        public new const string _Entity = "DORVEZO.ANKETA_RESULT_DESCRIPTION";//Сущность
        public ANKETA_RESULT_DESCRIPTION() : base(_Entity) { }

        protected ANKETA_RESULT_DESCRIPTION(string DataName) : base(DataName) { }

        protected ANKETA_RESULT_DESCRIPTION(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected ANKETA_RESULT_DESCRIPTION(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ANKETA_RESULT_DESCRIPTION(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new ANKETA_RESULT_DESCRIPTION(this.DataName);
        }

        public StringField Code
        {
            get { return (StringField)Fields[aCode]; }
        }
        public GuidField AnketaResultDescriptionID
        {
            get { return (GuidField)Fields[aAnketaResultDescriptionID]; }
        }
        public StringField Name
        {
            get { return (StringField)Fields[aName]; }
        }
        public DecimalField MinResult
        {
            get { return (DecimalField)Fields[aMinResult]; }
        }
        public DecimalField MaxResult
        {
            get { return (DecimalField)Fields[aMaxResult]; }
        }
        public ANKETA Anketa
        {
            get { return (ANKETA)Fields[pAnketa].Value; }
            set { Fields[pAnketa].Value = value; }
        }
        public ANKETA_QUESTION_PARAMETR AnketaQuestionParametr
        {
            get { return (ANKETA_QUESTION_PARAMETR)Fields[pAnketaQuestionParametr].Value; }
            set { Fields[pAnketaQuestionParametr].Value = value; }
        }
        public static readonly StepString siaCode = new StepString(aCode);
        public static readonly StepString siaAnketaResultDescriptionID = new StepString(aAnketaResultDescriptionID);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaMinResult = new StepString(aMinResult);
        public static readonly StepString siaMaxResult = new StepString(aMaxResult);
        public static readonly StepString sipAnketa = new StepString(pAnketa);
        public static readonly StepString sipAnketaQuestionParametr = new StepString(pAnketaQuestionParametr);

        /// <summary>
        /// Adds, only when called with a ValidationContext, paths from this object's owner through
        /// its result-description list to MinResult and MaxResult, which are the values the
        /// pairwise loops in InternalValidate read. Other contexts get the base paths unchanged.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            GEst.Expression.PathsCollection prc = base.GetRequiredAttributes(context);
            if (context is ValidationContext)
            {
                // The first two paths go through the questionnaire, the next two through the
                // question settings, matching the two branches of InternalValidate.
                prc.Add(new Path(new ILexem[] { sipAnketa, ANKETA.sicAnketaResultDescriptions, siaMinResult }));
                prc.Add(new Path(new ILexem[] { sipAnketa, ANKETA.sicAnketaResultDescriptions, siaMaxResult }));
                prc.Add(new Path(new ILexem[] { sipAnketaQuestionParametr, ANKETA_QUESTION_PARAMETR.sicAnketaResultDescriptions, siaMinResult }));
                prc.Add(new Path(new ILexem[] { sipAnketaQuestionParametr, ANKETA_QUESTION_PARAMETR.sicAnketaResultDescriptions, siaMaxResult }));
            }
            return prc;
        }

        /// <summary>
        /// Runs the base checks, then its own range checks, returning all errors found in one
        /// collection.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            ValidateErrorsCollection errors = base.InternalValidate(context);

            // A blank MaxResult means no upper bound, so the comparison runs only when both ends
            // exist. Example: Min 10, Max 5 gives an error.
            if (MaxResult.IsNull == false && MinResult.Value > MaxResult.Value)
            {
                errors[this, siaMinResult] = "Минимальное значение не может быть больше максимального";
            }

            // The overlap search is skipped once any error exists, including one from the base
            // class, so it only ever sees bands with sane bounds.
            if (errors.Count == 0)
            {
                // The questionnaire-level list wins; the question settings are checked only when
                // Anketa is null.
                if (Anketa != null)
                {
                    // Checks the whole sibling list, not just this object, and attaches any
                    // overlap found to this object. The break only leaves the inner loop, so later
                    // outer passes may write the same message again.
                    foreach (ANKETA_RESULT_DESCRIPTION ard1 in Anketa.AnketaResultDescriptions)
                    {
                        foreach (ANKETA_RESULT_DESCRIPTION ard2 in Anketa.AnketaResultDescriptions)
                        {
                            // Each ordered pair of distinct bands is tested with ard1 as the
                            // lower-or-equal start; equal minimums are therefore tested both ways.
                            // Example: ranges 0–10 and 5–20 give ard1 = first, 5 ≥ 0 and 5 < 10,
                            // so they overlap.
                            if (!object.ReferenceEquals(ard1, ard2) && ard2.MinResult.Value >= ard1.MinResult.Value)
                            {
                                // Strict less-than lets bands touch: 0–10 and 10–20 pass because
                                // 10 < 10 is false.
                                if (ard1.MaxResult.IsNull == false && ard2.MinResult.Value < ard1.MaxResult.Value)
                                {
                                    errors[this, siaMinResult] = "Границы не должны пересекаться!";
                                    break;
                                }
                                else
                                    if (ard1.MaxResult.IsNull)
                                {
                                    // A band with no MaxResult is open-ended, so any other band
                                    // starting at or above its minimum conflicts with it; that
                                    // message is keyed to MaxResult.
                                    errors[this, siaMaxResult] = "Границы не должны пересекаться!";
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                    if (AnketaQuestionParametr != null)
                {
                    // Same pairwise test as above, applied to the bands of the question settings.
                    foreach (ANKETA_RESULT_DESCRIPTION arq1 in AnketaQuestionParametr.AnketaResultDescriptions)
                    {
                        foreach (ANKETA_RESULT_DESCRIPTION arq2 in AnketaQuestionParametr.AnketaResultDescriptions)
                        {
                            if (!object.ReferenceEquals(arq1, arq2) && arq2.MinResult.Value >= arq1.MinResult.Value)
                            {
                                if (arq1.MaxResult.IsNull == false && arq2.MinResult.Value < arq1.MaxResult.Value)
                                {
                                    errors[this, siaMinResult] = "Границы не должны пересекаться!";
                                    break;
                                }
                                else
                                {
                                    // Open-ended band in the question settings: any band starting
                                    // at or above its minimum conflicts, reported on MaxResult.
                                    if (arq1.MaxResult.IsNull)
                                    {
                                        errors[this, siaMaxResult] = "Границы не должны пересекаться!";
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return errors;
        }
    }
}
