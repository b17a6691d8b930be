/*
 * Recomputes stored ratings when the UpdateUserRating process is prepared. For active REMOTE_LPU,
 * REMOTE_BRANCH and PERSONNEL_LPU records with at least one visible review, it averages each
 * review's overall Rating and the per-criterion scores packed into its RatingComplex text. A last
 * pass rolls the PERSONNEL_LPU estimates up into each active PERSONNEL record. Every changed
 * entity and every created or changed estimate record is queued on one subprocess, which runs
 * after all four passes and is followed by the stored procedure sp_UpdateUserRating. PostExecute
 * then refreshes the cached holders and sends a dictionary update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VCLib.Common;
using GEst.Common;
using GEst.Expression;
using GEst.Processes.LowLevel;
using DORVEZO.Entities;
using GEst.Processes;
using VCLib.Extensions.BaseObject;
using Path = GEst.Expression.Path;

#nullable enable

namespace DORVEZO.Server
{
    /// <summary>
    /// Handles the single process name "UpdateUserRating". Prepare does the whole recalculation,
    /// and PostExecute only refreshes caches afterwards.
    /// </summary>
    class UpdateUserRatingProcessHandler : GEst.Common.BaseHandler
    {
        /// <summary>
        /// Component identity built from the module name "DORVEZO" and this class's name.
        /// </summary>
        public static readonly ComponentKey Key = new("DORVEZO", nameof(UpdateUserRatingProcessHandler));

        #region GEst.Common.BaseHandler members

        /// <summary>
        /// Keeps every key the base class reports and adds "UpdateUserRating". Prepare and
        /// PostExecute compare process.Name against the same literal, so the three strings must
        /// stay identical.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey("UpdateUserRating"));
            return keys;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "UpdateUserRating")
            {
                // Collects the kernel insert and update processes from all four passes. None of
                // them is executed until subprocess.Run near the end of this method.
                Process subprocess = new Process("BLANK_PROCESS");

                // Criterion names for the REMOTE_LPU and REMOTE_BRANCH passes. Index 0 is always
                // "Rating", the overall score. The names from RemoteLpuHolder.ComplexEstimates
                // follow from index 1, and Union drops duplicates, including a second "Rating".
                // The per-criterion arrays below are parallel to this array.
                string[] estimateFields = new string[] { "Rating" }.Union(RemoteLpuHolder.ComplexEstimates.Select(t => t.Item1)).ToArray();

                // A single criterion object is shared by the first three queries. Only its Path is
                // changed before each one, and each query has already run before the next
                // reassignment.
                CriterionChildExists checkReviewExists = new CriterionChildExists
                {
                    EntityName = "DORVEZO.REVIEW",
                    Condition = new Criterion(REVIEW.siaVisible, new ConstOperand(true))
                };

                #region RemoteLpu

                // Selects active REMOTE_LPU rows that have at least one review with Visible set to
                // true.
                Criteria criteriaRemoteLpu = new Criteria();
                criteriaRemoteLpu.Add(new Criterion(REMOTE_LPU.siaIsActive, new ConstOperand(true)));
                checkReviewExists.Path = REMOTE_LPU.sicReviews;
                criteriaRemoteLpu.Add(checkReviewExists);

                Query queryRemoteLpu = new Query("DORVEZO.REMOTE_LPU", criteriaRemoteLpu);
                queryRemoteLpu.ReturnAttributes.Add(new Path(REMOTE_LPU.siaRating));
                queryRemoteLpu.ReturnAttributes.Add(new Path(REMOTE_LPU.siaRatingCountVotes));
                // Step.All loads the whole linked estimate record, so its existing criterion
                // values and CountVotes are present when it is updated in place below.
                queryRemoteLpu.ReturnAttributes.Add(new Path(REMOTE_LPU.silEstimate, Step.All));
                queryRemoteLpu.ReturnAttributes.Add(new Path(REMOTE_LPU.sicReviews, REVIEW.siaVisible));
                queryRemoteLpu.ReturnAttributes.Add(new Path(REMOTE_LPU.sicReviews, REVIEW.siaRatingComplex));
                queryRemoteLpu.ReturnAttributes.Add(new Path(REMOTE_LPU.sicReviews, REVIEW.siaRating));
                queryRemoteLpu.ReturnAttributes.Add(new Path(REMOTE_LPU.sicReviews, REVIEW.sipRemoteBranch));
                queryRemoteLpu.ReturnAttributes.Add(new Path(REMOTE_LPU.sicReviews, REVIEW.silHelpful, HELPFUL.siaCount));
                queryRemoteLpu.ReturnAttributes.Add(new Path(REMOTE_LPU.sicReviews, REVIEW.silHelpful, HELPFUL.siaPlus));
                queryRemoteLpu.TempTableMode = true;

                var listRemoteLpu = queryRemoteLpu.Run();
                // Each record is processed on its own, and all sums start again at zero for the
                // next record.
                foreach (REMOTE_LPU remoteLpu in listRemoteLpu)
                {
                    // Slot 0 sums the overall Rating and the other slots sum the criterion scores.
                    // ratingsCount holds the matching weight totals, so each average is ratings[i]
                    // / ratingsCount[i].
                    decimal[] ratings = new decimal[estimateFields.Length];
                    decimal[] ratingsCount = new decimal[estimateFields.Length];
                    // Number of reviews that passed the filter below, even those that contribute
                    // no criterion score.
                    int count = 0;

                    foreach (var review in remoteLpu.Reviews)
                    {
                        // Only visible reviews with a non-null RatingComplex count. A visible
                        // review without RatingComplex adds nothing, not even to the overall
                        // Rating.
                        if (review.Visible.Value && !review.RatingComplex.IsNull)
                        {
                            count++;
                            // Every counted review weighs 1, so each result below is a plain mean.
                            var modifier = 1.0m;

                            ratings[0] += review.Rating.Value * modifier;
                            ratingsCount[0] += modifier;

                            // RatingComplex is read as "name:value" pairs separated by ';'. For
                            // example, "CarefulExamination:4;AttitudeToPatient:0" yields two
                            // pairs. A segment without ':' has no item[1] and throws, which ends
                            // Prepare before anything queued is run.
                            var complexEstimates = review.RatingComplex.Value.Split(';');

                            foreach (var complexEstimate in complexEstimates)
                            {
                                var item = complexEstimate.Split(':');
                                // decimal.Parse uses the current culture, so the decimal separator
                                // in stored values must match it.
                                decimal value = decimal.Parse(item[1]);
                                // Scores below 0.0001, such as 0, are taken as not rated and add
                                // neither value nor weight. In the example, only
                                // CarefulExamination gets 4 with weight 1.
                                if (value >= new decimal(0.0001d))
                                {
                                    // The search starts at 1 so a pair named "Rating" can't land
                                    // in the overall slot. A name that is not in estimateFields is
                                    // ignored.
                                    for (int i = 1; i < estimateFields.Length; i++)
                                    {
                                        if (estimateFields[i] == item[0])
                                        {
                                            ratings[i] += value * modifier;
                                            ratingsCount[i] += modifier;

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Total weight over the criterion slots only. It is zero when no counted
                    // review scored any known criterion, and in that case the estimate record is
                    // left untouched.
                    decimal estimatesCount = 0;
                    for (int i = 1; i < estimateFields.Length; i++)
                    {
                        estimatesCount += ratingsCount[i];
                    }

                    if (estimatesCount > new decimal(0.0001d))
                    {
                        ESTIMATE_LPU estimateLpu;

                        // No linked estimate yet, so a new ESTIMATE_LPU is created and attached to
                        // this REMOTE_LPU. Its IsNew flag then selects an insert below.
                        if (remoteLpu.Estimate == null)
                        {
                            estimateLpu = (ESTIMATE_LPU)BaseObject.GetInstance("DORVEZO.ESTIMATE_LPU");
                            estimateLpu.ParentObject = remoteLpu.GetTheSame();
                        }
                        else
                        {
                            estimateLpu = remoteLpu.Estimate;
                        }

                        // CountVotes is stored as text and holds the number of counted reviews,
                        // not a per-criterion count.
                        estimateLpu.CountVotes.Value = count.ToString();

                        for (int i = 1; i < estimateFields.Length; i++)
                        {
                            // Mean per criterion, or 0 when no review scored it. For example,
                            // scores of 4 and 5 give 9 / 2 = 4.5.
                            if (ratingsCount[i] > new decimal(0.0001d))
                            {
                                estimateLpu.SetAttribute(new Path(new StepString(estimateFields[i])), ratings[i] / ratingsCount[i]);
                            }
                            else
                            {
                                estimateLpu.SetAttribute(new Path(new StepString(estimateFields[i])), 0);
                            }
                        }

                        // A new record is inserted and an existing one is updated. Both only
                        // happen when subprocess.Run executes.
                        if (estimateLpu.IsNew)
                        {
                            subprocess.Add(KernelInsertProcess.Create(estimateLpu));
                        }
                        else
                        {
                            subprocess.Add(KernelUpdateProcess.Create(estimateLpu));
                        }
                    }

                    // The weight is above zero only if at least one review was counted. Otherwise
                    // the stored Rating and RatingCountVotes keep their old values.
                    if (ratingsCount[0] > new decimal(0.0001d))
                    {
                        var rating = ratings[0] / ratingsCount[0];

                        // The record is queued only if the mean moved by more than 0.0001 or the
                        // vote count changed. For example, a stored 4.50 against a new 4.50 with
                        // the same count queues nothing.
                        if (Math.Abs(remoteLpu.Rating.Value - rating) > new decimal(0.0001d) || remoteLpu.RatingCountVotes.Value != count)
                        {
                            remoteLpu.RatingCountVotes.Value = count;
                            remoteLpu.Rating.Value = rating;

                            subprocess.Add(KernelUpdateProcess.Create(remoteLpu));
                        }
                    }
                }

                #endregion

                #region RemoteBranch

                // Same selection as the REMOTE_LPU pass. The shared existence criterion is
                // re-pointed at the branch reviews collection, which is safe because the
                // REMOTE_LPU query has already run.
                Criteria criteriaRemoteBranch = new Criteria();
                criteriaRemoteBranch.Add(new Criterion(REMOTE_BRANCH.siaIsActive, new ConstOperand(true)));
                checkReviewExists.Path = REMOTE_BRANCH.sicReviews;
                criteriaRemoteBranch.Add(checkReviewExists);

                Query queryRemoteBranch = new Query("DORVEZO.REMOTE_BRANCH", criteriaRemoteBranch);
                queryRemoteBranch.ReturnAttributes.Add(new Path(REMOTE_BRANCH.sicReviews));
                queryRemoteBranch.ReturnAttributes.Add(new Path(REMOTE_BRANCH.siaRating));
                queryRemoteBranch.ReturnAttributes.Add(new Path(REMOTE_BRANCH.siaRatingCountVotes));
                queryRemoteBranch.ReturnAttributes.Add(new Path(REMOTE_BRANCH.silEstimate, Step.All));
                queryRemoteBranch.ReturnAttributes.Add(new Path(REMOTE_BRANCH.sicReviews, REVIEW.siaVisible));
                queryRemoteBranch.ReturnAttributes.Add(new Path(REMOTE_BRANCH.sicReviews, REVIEW.siaRatingComplex));
                queryRemoteBranch.ReturnAttributes.Add(new Path(REMOTE_BRANCH.sicReviews, REVIEW.siaRating));
                queryRemoteBranch.ReturnAttributes.Add(new Path(REMOTE_BRANCH.sicReviews, REVIEW.silHelpful, HELPFUL.siaCount));
                queryRemoteBranch.ReturnAttributes.Add(new Path(REMOTE_BRANCH.sicReviews, REVIEW.silHelpful, HELPFUL.siaPlus));
                queryRemoteBranch.TempTableMode = true;

                var listRemoteBranch = queryRemoteBranch.Run();
                // Uses the same averaging rules, thresholds and estimateFields as the REMOTE_LPU
                // pass, with ESTIMATE_BRANCH as the estimate entity.
                foreach (REMOTE_BRANCH remoteBranch in listRemoteBranch)
                {
                    decimal[] ratings = new decimal[estimateFields.Length];
                    decimal[] ratingsCount = new decimal[estimateFields.Length];
                    int count = 0;

                    // Each branch's counted reviews, criterion sums and weights start from zero
                    // here.
                    foreach (var review in remoteBranch.Reviews)
                    {
                        if (review.Visible.Value && !review.RatingComplex.IsNull)
                        {
                            count++;
                            var modifier = 1.0m;

                            ratings[0] += review.Rating.Value * modifier;
                            ratingsCount[0] += modifier;

                            // Same "name:value;" format and parsing rules as in the REMOTE_LPU
                            // pass.
                            var complexEstimates = review.RatingComplex.Value.Split(';');

                            foreach (var complexEstimate in complexEstimates)
                            {
                                var item = complexEstimate.Split(':');
                                decimal value = decimal.Parse(item[1]);
                                if (value >= new decimal(0.0001d))
                                {
                                    for (int i = 1; i < estimateFields.Length; i++)
                                    {
                                        if (estimateFields[i] == item[0])
                                        {
                                            ratings[i] += value * modifier;
                                            ratingsCount[i] += modifier;

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    decimal estimatesCount = 0;
                    for (int i = 1; i < estimateFields.Length; i++)
                    {
                        estimatesCount += ratingsCount[i];
                    }

                    if (estimatesCount > new decimal(0.0001d))
                    {
                        ESTIMATE_BRANCH estimateBranch;

                        // A branch without an estimate gets a new ESTIMATE_BRANCH attached through
                        // ParentObject, which is inserted rather than updated.
                        if (remoteBranch.Estimate == null)
                        {
                            estimateBranch = (ESTIMATE_BRANCH)BaseObject.GetInstance("DORVEZO.ESTIMATE_BRANCH");
                            estimateBranch.ParentObject = remoteBranch.GetTheSame();
                        }
                        else
                        {
                            estimateBranch = remoteBranch.Estimate;
                        }

                        // Stored as text, in the same form that the PERSONNEL query later compares
                        // against "0".
                        estimateBranch.CountVotes.Value = count.ToString();

                        for (int i = 1; i < estimateFields.Length; i++)
                        {
                            if (ratingsCount[i] > new decimal(0.0001d))
                            {
                                estimateBranch.SetAttribute(new Path(new StepString(estimateFields[i])), ratings[i] / ratingsCount[i]);
                            }
                            else
                            {
                                estimateBranch.SetAttribute(new Path(new StepString(estimateFields[i])), 0);
                            }
                        }

                        if (estimateBranch.IsNew)
                        {
                            subprocess.Add(KernelInsertProcess.Create(estimateBranch));
                        }
                        else
                        {
                            subprocess.Add(KernelUpdateProcess.Create(estimateBranch));
                        }
                    }

                    if (ratingsCount[0] > new decimal(0.0001d))
                    {
                        var rating = ratings[0] / ratingsCount[0];

                        // Unchanged branches produce no update process.
                        if (Math.Abs(remoteBranch.Rating.Value - rating) > new decimal(0.0001d) || remoteBranch.RatingCountVotes.Value != count)
                        {
                            remoteBranch.RatingCountVotes.Value = count;
                            remoteBranch.Rating.Value = rating;

                            subprocess.Add(KernelUpdateProcess.Create(remoteBranch));
                        }
                    }
                }

                #endregion

                #region Personnel_LPU

                // A fixed criterion list, shared by the PERSONNEL_LPU and PERSONNEL passes. The
                // PERSONNEL pass reads slots 1 to 5 by position, so this order must match its
                // hard-coded indices.
                string[] estimateFieldsPersonnelLpu = new string[] { "Rating", "CarefulExamination", "EffectivenessOfTreatment", "AttitudeToPatient", "InformingThePatient", "AdviseDoctor" };

                Criteria criteriaPersonnelLpu = new Criteria();
                criteriaPersonnelLpu.Add(new Criterion(PERSONNEL_LPU.siaIsActive, new ConstOperand(true)));
                // The last reuse of the shared existence criterion, now pointed at the reviews of
                // each PERSONNEL_LPU.
                checkReviewExists.Path = PERSONNEL_LPU.sicReviews;
                criteriaPersonnelLpu.Add(checkReviewExists);

                Query queryPersonnelLpu = new Query("DORVEZO.PERSONNEL_LPU", criteriaPersonnelLpu);
                queryPersonnelLpu.ReturnAttributes.Add(new Path(PERSONNEL_LPU.siaRating));
                queryPersonnelLpu.ReturnAttributes.Add(new Path(PERSONNEL_LPU.siaRatingCountVotes));
                queryPersonnelLpu.ReturnAttributes.Add(new Path(PERSONNEL_LPU.silEstimatePersonneLpu, Step.All));
                queryPersonnelLpu.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sicReviews, REVIEW.siaVisible));
                queryPersonnelLpu.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sicReviews, REVIEW.siaRatingComplex));
                queryPersonnelLpu.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sicReviews, REVIEW.siaRating));
                queryPersonnelLpu.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sicReviews, REVIEW.silHelpful, HELPFUL.siaCount));
                queryPersonnelLpu.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sicReviews, REVIEW.silHelpful, HELPFUL.siaPlus));
                queryPersonnelLpu.TempTableMode = true;

                var listPersonnelLpu = queryPersonnelLpu.Run();
                // Same averaging as the earlier passes, but unknown criterion names are checked
                // against estimateFieldsPersonnelLpu instead of the holder's list.
                foreach (PERSONNEL_LPU personnelLpu in listPersonnelLpu)
                {
                    decimal[] ratings = new decimal[estimateFieldsPersonnelLpu.Length];
                    decimal[] ratingsCount = new decimal[estimateFieldsPersonnelLpu.Length];
                    int count = 0;

                    foreach (var review in personnelLpu.Reviews)
                    {
                        if (review.Visible.Value && !review.RatingComplex.IsNull)
                        {
                            count++;
                            var modifier = 1.0m;

                            ratings[0] += review.Rating.Value * modifier;
                            ratingsCount[0] += modifier;

                            var complexEstimates = review.RatingComplex.Value.Split(';');

                            foreach (var complexEstimate in complexEstimates)
                            {
                                var item = complexEstimate.Split(':');
                                decimal value = decimal.Parse(item[1]);
                                if (value >= new decimal(0.0001d))
                                {
                                    for (int i = 1; i < estimateFieldsPersonnelLpu.Length; i++)
                                    {
                                        if (estimateFieldsPersonnelLpu[i] == item[0])
                                        {
                                            ratings[i] += value * modifier;
                                            ratingsCount[i] += modifier;

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    decimal estimatesCount = 0;
                    for (int i = 1; i < estimateFieldsPersonnelLpu.Length; i++)
                    {
                        estimatesCount += ratingsCount[i];
                    }

                    if (estimatesCount > new decimal(0.0001d))
                    {
                        ESTIMATE_PERSONNE_LPU eplpu;

                        // A new ESTIMATE_PERSONNE_LPU is linked through its PersonnelLpu property,
                        // not ParentObject.
                        if (personnelLpu.EstimatePersonneLpu == null)
                        {
                            eplpu = (ESTIMATE_PERSONNE_LPU)BaseObject.GetInstance("DORVEZO.ESTIMATE_PERSONNE_LPU");
                            eplpu.PersonnelLpu = personnelLpu.GetTheSame();
                        }
                        else
                        {
                            eplpu = personnelLpu.EstimatePersonneLpu;
                        }

                        // The PERSONNEL query below only selects records where one of these
                        // CountVotes values compares greater than "0".
                        eplpu.CountVotes.Value = count.ToString();

                        for (int i = 1; i < estimateFieldsPersonnelLpu.Length; i++)
                        {
                            if (ratingsCount[i] > new decimal(0.0001d))
                            {
                                eplpu.SetAttribute(new Path(new StepString(estimateFieldsPersonnelLpu[i])), ratings[i] / ratingsCount[i]);
                            }
                            else
                            {
                                eplpu.SetAttribute(new Path(new StepString(estimateFieldsPersonnelLpu[i])), 0);
                            }
                        }

                        if (eplpu.IsNew)
                        {
                            subprocess.Add(KernelInsertProcess.Create(eplpu));
                        }
                        else
                        {
                            subprocess.Add(KernelUpdateProcess.Create(eplpu));
                        }
                    }

                    if (ratingsCount[0] > new decimal(0.0001d))
                    {
                        var rating = ratings[0] / ratingsCount[0];

                        // The same 0.0001 change test as the other passes decides whether this
                        // record is queued.
                        if (Math.Abs(personnelLpu.Rating.Value - rating) > new decimal(0.0001d) || personnelLpu.RatingCountVotes.Value != count)
                        {
                            personnelLpu.RatingCountVotes.Value = count;
                            personnelLpu.Rating.Value = rating;

                            subprocess.Add(KernelUpdateProcess.Create(personnelLpu));
                        }
                    }
                }

                #endregion

                #region Personnel

                // The PERSONNEL query is built and run before subprocess.Run executes the updates
                // queued above. Moving these steps changes which PERSONNEL_LPU values it can see.
                Criteria criteriaPersonnel = new Criteria();
                criteriaPersonnel.Add(new Criterion(new Path(PERSONNEL.siaIsActive), new ConstOperand(true)));
                // Requires at least one linked PERSONNEL_LPU whose estimate CountVotes is greater
                // than the constant "0".
                var checkPersonnelLpuExists = new CriterionChildExists
                {
                    Path = new Path(PERSONNEL.sicPersonnelLpus),
                    EntityName = "DORVEZO.PERSONNEL_LPU",
                    Condition = new Criterion(new Path(PERSONNEL_LPU.silEstimatePersonneLpu, ESTIMATE.siaCountVotes), new ConstOperand("0"), CriterionOperator.More),
                };
                criteriaPersonnel.Add(checkPersonnelLpuExists);

                Query queryPersonnel = new Query("DORVEZO.PERSONNEL", criteriaPersonnel);
                queryPersonnel.ReturnAttributes.Add(new Path(PERSONNEL.siaRating));
                queryPersonnel.ReturnAttributes.Add(new Path(PERSONNEL.siaRatingCountVotes));
                queryPersonnel.ReturnAttributes.Add(new Path(PERSONNEL.silEstimate, Step.All));
                // Loads every linked PERSONNEL_LPU estimate in full, together with each link's
                // Rating, because these are the only inputs to this pass.
                queryPersonnel.ReturnAttributes.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.silEstimatePersonneLpu, Step.All));
                queryPersonnel.ReturnAttributes.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.siaRating));
                queryPersonnel.TempTableMode = true;

                var listPersonnel = queryPersonnel.Run();
                foreach (PERSONNEL personnel in listPersonnel)
                {
                    decimal[] ratings = new decimal[estimateFieldsPersonnelLpu.Length];
                    decimal[] ratingsCount = new decimal[estimateFieldsPersonnelLpu.Length];
                    // Here count is the number of linked PERSONNEL_LPU records that have an
                    // estimate. It is not a number of reviews.
                    int count = 0;

                    foreach (var personnelLpu in personnel.PersonnelLpus)
                    {
                        // Links without an estimate are skipped entirely and add nothing to any
                        // slot.
                        if (personnelLpu.EstimatePersonneLpu != null)
                        {
                            count++;
                            var modifier = 1.0m;

                            // Slots 1 to 5 correspond by position to CarefulExamination through
                            // AdviseDoctor in estimateFieldsPersonnelLpu.
                            ratings[0] += personnelLpu.Rating.Value * modifier;
                            ratings[1] += personnelLpu.EstimatePersonneLpu.CarefulExamination.Value * modifier;
                            ratings[2] += personnelLpu.EstimatePersonneLpu.EffectivenessOfTreatment.Value * modifier;
                            ratings[3] += personnelLpu.EstimatePersonneLpu.AttitudeToPatient.Value * modifier;
                            ratings[4] += personnelLpu.EstimatePersonneLpu.InformingThePatient.Value * modifier;
                            ratings[5] += personnelLpu.EstimatePersonneLpu.AdviseDoctor.Value * modifier;

                            // Each link adds weight 1 to the overall slot whatever its Rating is.
                            // For example, link ratings 4 and 0 average to 2.
                            ratingsCount[0] += modifier;
                            // A per-clinic criterion below 0.0001, one that no review rated, adds no weight
                            // to the count.
                            ratingsCount[1] += personnelLpu.EstimatePersonneLpu.CarefulExamination.Value < new decimal(0.0001d) ? decimal.Zero : modifier;
                            ratingsCount[2] += personnelLpu.EstimatePersonneLpu.EffectivenessOfTreatment.Value < new decimal(0.0001d) ? decimal.Zero : modifier;
                            ratingsCount[3] += personnelLpu.EstimatePersonneLpu.AttitudeToPatient.Value < new decimal(0.0001d) ? decimal.Zero : modifier;
                            ratingsCount[4] += personnelLpu.EstimatePersonneLpu.InformingThePatient.Value < new decimal(0.0001d) ? decimal.Zero : modifier;
                            ratingsCount[5] += personnelLpu.EstimatePersonneLpu.AdviseDoctor.Value < new decimal(0.0001d) ? decimal.Zero : modifier;
                        }
                    }

                    #region EstimateItem

                    // Same rule as the other passes: if no criterion slot has weight, the
                    // ESTIMATE_PERSONNEL record is left untouched. For example, with
                    // AttitudeToPatient at 4.0 and 0 on two links, that slot's sum is 4 with
                    // weight 1, so its average is 4.0.
                    decimal estimatesCount = 0;
                    for (int i = 1; i < estimateFieldsPersonnelLpu.Length; i++)
                    {
                        estimatesCount += ratingsCount[i];
                    }

                    if (estimatesCount > new decimal(0.0001d))
                    {
                        ESTIMATE_PERSONNEL estimatePersonnel;

                        if (personnel.Estimate == null)
                        {
                            estimatePersonnel = (ESTIMATE_PERSONNEL)BaseObject.GetInstance("DORVEZO.ESTIMATE_PERSONNEL");
                            estimatePersonnel.ParentObject = personnel.GetTheSame();
                        }
                        else
                        {
                            estimatePersonnel = personnel.Estimate;
                        }

                        // Records the number of contributing links, in the same text form as the
                        // other estimates.
                        estimatePersonnel.CountVotes.Value = count.ToString();

                        for (int i = 1; i < estimateFieldsPersonnelLpu.Length; i++)
                        {
                            if (ratingsCount[i] > new decimal(0.0001d))
                            {
                                estimatePersonnel.SetAttribute(new Path(new StepString(estimateFieldsPersonnelLpu[i])), ratings[i] / ratingsCount[i]);
                            }
                            else
                            {
                                estimatePersonnel.SetAttribute(new Path(new StepString(estimateFieldsPersonnelLpu[i])), 0);
                            }
                        }

                        if (estimatePersonnel.IsNew)
                        {
                            subprocess.Add(KernelInsertProcess.Create(estimatePersonnel));
                        }
                        else
                        {
                            subprocess.Add(KernelUpdateProcess.Create(estimatePersonnel));
                        }
                    }

                    // Any person picked by the query has at least one link with an estimate, so
                    // this average is normally computed. It is still written only if it changed.
                    if (ratingsCount[0] > new decimal(0.0001d))
                    {
                        var rating = ratings[0] / ratingsCount[0];

                        if (Math.Abs(personnel.Rating.Value - rating) > new decimal(0.0001d) || personnel.RatingCountVotes.Value != count)
                        {
                            personnel.RatingCountVotes.Value = count;
                            personnel.Rating.Value = rating;

                            subprocess.Add(KernelUpdateProcess.Create(personnel));
                        }
                    }

                    #endregion
                }

                #endregion

                // Executes every queued insert and update from the four passes.
                subprocess.Run();

                // Runs only after the queued writes have been executed.
                ExecStoredProcedureProcess.Run("sp_UpdateUserRating");
            }
        }

        /// <summary>
        /// Called after the process has run, so the refreshed holders see the values written by
        /// Prepare.
        /// </summary>
        public override void PostExecute(Process process, ProcessOutput processOutput)
        {
            // Other process names handled through the base class pass through unchanged.
            if (process.Name != "UpdateUserRating") return;

			// Both holders are refreshed, because the REMOTE_LPU, REMOTE_BRANCH, PERSONNEL_LPU and
			// PERSONNEL ratings may all have changed.
			RemoteLpuHolder.CurrentHolder.CI.Refresh();
			PersonnelHolder.CurrentHolder.CI.Refresh();
			// Sends a global dictionary update under a fixed name, so that clients holding the
			// ratings dictionaries reload them.
			DictionariesHolder.CurrentHolder.SendUpdateGlobalDictionaries("РЕЙТИНГИ");
        }

        #endregion
    }
}
