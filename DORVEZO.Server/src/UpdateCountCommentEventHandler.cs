// Missing from the first commit: the notify handler that keeps REVIEW.CountComment in step with the review's comments (COMMENTATOR), written from its callers (SchemaServerStarter) and the entities (REVIEW in Logic.cs, COMMENTATOR).
using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using GEst.Processes.LowLevel;
using VCLib.Common;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
    /// <summary>
    /// Пересчет количества комментариев отзыва при сохранении и удалении комментария.
    /// </summary>
    class UpdateCountCommentEventHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "UpdateCountCommentEventHandler");

        /// <summary>
        /// Process parameter that carries the review of a deleted comment from the Before stage,
        /// while the comment can still be fetched, to the end of the process.
        /// </summary>
        private const string ReviewParameter = "UpdateCountComment.Review";

        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> list = base.GetNotifyKeys();
            list.Add(new ProcessKey("Save", COMMENTATOR._Entity));
            list.Add(new ProcessKey("Delete", COMMENTATOR._Entity));
            return list;
        }

        /// <summary>
        /// The comments are counted once the save or the delete is committed.
        /// </summary>
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            COMMENTATOR comment = process.Object as COMMENTATOR;
            if (comment == null)
                return;

            if (stage == NotifyStage.Before && process.Name == "Delete")
            {
                // The row is still there: its review is read before it goes.
                REVIEW review = GetReview(comment);
                if (review != null)
                    process.SetParameterValue(ReviewParameter, review);
            }
            else if (stage == NotifyStage.AfterCommit)
            {
                REVIEW review = process.Name == "Delete"
                    ? process.GetParameter(ReviewParameter) as REVIEW
                    : GetReview(comment);
                if (review != null)
                    UpdateCountComment(review);
            }
        }

        /// <summary>
        /// The review of the stored comment; null for a comment on something other than a review.
        /// </summary>
        private static REVIEW GetReview(COMMENTATOR comment)
        {
            comment.FetchAttributes.Add(COMMENTATOR.sipReview);
            comment.Fetch(false);
            return comment.Review;
        }

        /// <summary>
        /// Counts the comments of the review and stores the number in CountComment.
        /// </summary>
        private static void UpdateCountComment(REVIEW review)
        {
            Criteria criteria = new Criteria();
            criteria.Add(new Criterion(new Path(COMMENTATOR.sipReview), new BaseObjectOperand(review)));

            QueryValue query = new QueryValue
            {
                EntityName = COMMENTATOR._Entity,
                Value = new Count(),
                Condition = criteria
            };
            int count = (int)query.Run()[0, 0];

            REVIEW theSame = review.GetTheSame<REVIEW>();
            if (!theSame.CountComment.IsNull && theSame.CountComment.Value == count)
                return;

            theSame.CountComment.Value = count;
            KernelUpdateProcess.Create(theSame).Run();
        }
    }
}
