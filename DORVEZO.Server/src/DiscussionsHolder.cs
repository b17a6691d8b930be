/*
 * Keeps an in-memory cache of discussions keyed by discussion ID, each entry a DiscussionWrap
 * holding the discussion's fields plus its message and member counts. OnLoad fills the cache with
 * a single query that computes both counts as correlated subqueries. Notify then keeps the cache
 * current as discussions, messages and member links are inserted, updated or deleted. GetValue and
 * GetDiscussionsDataObject read the cache under a read lock, while Notify changes it under a write
 * lock on the same ReaderWriterLockSlim.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GEst.Common;
using VCLib.Common;
using GEst.Entities;
using GEst.Expression;
using DORVEZO.Entities;
using DORVEZO.Common;
using VCLib.SDProcessing;
using System.Threading;
using LCNS.Entities;
using DORVEZO.Components.Server;
using HtmlAgilityPack;
using VCLib.Entities;

namespace DORVEZO.Server
{
    /// <summary>
    /// Cache of DiscussionWrap entries keyed by discussion ID, filled in OnLoad and then adjusted
    /// in place by Notify instead of being reloaded.
    /// </summary>
    public class DiscussionsHolder : CachedDataHolder<Guid, DiscussionWrap>
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "DiscussionsHolder");

        /// <summary>
        /// Assigned in the constructor, so it refers to the most recently constructed instance.
        /// </summary>
        public static DiscussionsHolder CurrentHolder;

        /// <summary>
        /// Guards innerHashtable for this class's own reads and writes; every method here that
        /// touches the dictionary takes it.
        /// </summary>
        private ReaderWriterLockSlim lockSlim = new ReaderWriterLockSlim();

        public DiscussionsHolder()
            : base()
        {
            CurrentHolder = this;
        }

        /// <summary>
        /// Builds the whole cache at once: one row per discussion, ordered by OrderNum, with both
        /// counts computed inside the same query.
        /// </summary>
        protected override void OnLoad(Dictionary<string, object> data)
        {
            base.OnLoad(data);
            // Counts the messages whose discussion reference equals the ID of the outer discussion
            // row; OwnerQueryLevel = 1 points the right-hand path at the enclosing query rather
            // than at the message entity.
            QueryValue messagesCountQuery = new QueryValue
            {
                Value = new Count(),
                EntityName = "DORVEZO.DISCUSSION_MESSAGE",
                Condition = new Criterion(
                    new GEst.Expression.Path(DORVEZO.Entities.DISCUSSION_MESSAGE.sipDiscussion),
                    new GEst.Expression.Path(DORVEZO.Entities.DISCUSSION.siaDiscussionID) { OwnerQueryLevel = 1 }
                    )
            };

            // Same correlated count as above, but over member links, giving the number of users in
            // the discussion.
            QueryValue usersCountQuery = new QueryValue
            {
                Value = new Count(),
                EntityName = "DORVEZO.DISCUSSION_MEMBER_LINK",
                Condition = new Criterion(
                    new GEst.Expression.Path(DORVEZO.Entities.DISCUSSION_MEMBER_LINK.sipDiscussion),
                    new GEst.Expression.Path(DORVEZO.Entities.DISCUSSION.siaDiscussionID) { OwnerQueryLevel = 1 }
                    )
            };

            // The column order here fixes the result indexes read below: 0 ID, 1 theme, 2
            // description, 3 region ID, 4 order, 5 creation date, 6 message count, 7 user count, 8
            // end date, 9 status, 10 result, 11 active flag.
            QueryValue query = new QueryValue
            {
                EntityName = "DORVEZO.DISCUSSION",
                Value = new LexemList(
                    DORVEZO.Entities.DISCUSSION.siaDiscussionID,
                    DORVEZO.Entities.DISCUSSION.siaTheme,
                    DORVEZO.Entities.DISCUSSION.siaDescr,
                    new GEst.Expression.Path( // Id области.
                        DORVEZO.Entities.DISCUSSION.sipSiteRegion,
                        DORVEZO.Entities.SITE_REGION.siaSiteRegionID),
                    DORVEZO.Entities.DISCUSSION.siaOrderNum,
                    DORVEZO.Entities.DISCUSSION.siaCreationDT,
                    messagesCountQuery,
                    usersCountQuery,
                    DORVEZO.Entities.DISCUSSION.siaEndDT,
                    DORVEZO.Entities.DISCUSSION.sichStatus,
                    DORVEZO.Entities.DISCUSSION.siaDiscussionResult,
                    DORVEZO.Entities.DISCUSSION.siaIsActive
                )
            };

            query.AddLexemToOrderBy(DORVEZO.Entities.DISCUSSION.siaOrderNum);
            QueryValueResult result = query.Run();

            // Built in full before being handed to the base class, so the cache contents are
            // swapped in a single step.
            Dictionary<Guid, DiscussionWrap> nash = new Dictionary<Guid, DiscussionWrap>();
            for (int i = 0; i < result.Count; i++)
            {
                Guid discussionId = (Guid)result[i, 0];
                // The wrap keeps a reference to the entity object, while its displayed fields come
                // from the query row.
                DISCUSSION discussion = (DISCUSSION)BaseObject.GetInstance(
                    "DORVEZO.DISCUSSION",
                    discussionId);

                // A null end date is stored as DateTime.MinValue, which FormDiscussionDataObject
                // treats as "no end date" and then leaves end_dt out.
                DiscussionWrap discussionWrap = new DiscussionWrap(discussion)
                {
                    Theme = (string)result[i, 1],
                    Description = (string)result[i, 2],
                    Result = (string)result[i, 10],
                    SiteRegionID = (Guid)result[i, 3],
                    OrderNum = (int)result[i, 4],
                    CreationDT = (DateTime)result[i, 5],
                    MessagesCount = (int)result[i, 6],
                    UsersCount = (int)result[i, 7],
                    EndDT = result[i, 8] == null ? DateTime.MinValue : (DateTime)result[i, 8],
                    Status = (int)result[i, 9],
                    IsActive = (bool)result[i, 11]
                };

                nash.Add(discussionId, discussionWrap);
            }
            // Passes the finished dictionary to the base class, which then exposes it as
            // innerHashtable.
            SetInnerHashtable(data, nash);
        }

        /// <summary>
        /// Returns the cached wrap for the ID, or null when the discussion is not in the cache.
        /// </summary>
        public DiscussionWrap GetValue(Guid key)
        {
            lockSlim.EnterReadLock();
            try
            {
                if (innerHashtable.ContainsKey(key))
                    return innerHashtable[key];

                return null;
            }
            finally
            {
                lockSlim.ExitReadLock();
            }
        }

        #region Notify
        /// <summary>
        /// Subscribes to insert, update and delete on discussions, messages and member links, which
        /// together cover every field and counter held in the cache.
        /// </summary>
        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> pKeys = base.GetNotifyKeys();

            pKeys.Add(new ProcessKey("KERNEL_INSERT", "DORVEZO.DISCUSSION"));
            pKeys.Add(new ProcessKey("KERNEL_UPDATE", "DORVEZO.DISCUSSION"));
            pKeys.Add(new ProcessKey("KERNEL_DELETE", "DORVEZO.DISCUSSION"));

            pKeys.Add(new ProcessKey("KERNEL_INSERT", "DORVEZO.DISCUSSION_MESSAGE"));
            pKeys.Add(new ProcessKey("KERNEL_UPDATE", "DORVEZO.DISCUSSION_MESSAGE"));
            pKeys.Add(new ProcessKey("KERNEL_DELETE", "DORVEZO.DISCUSSION_MESSAGE"));

            pKeys.Add(new ProcessKey("KERNEL_INSERT", "DORVEZO.DISCUSSION_MEMBER_LINK"));
            pKeys.Add(new ProcessKey("KERNEL_UPDATE", "DORVEZO.DISCUSSION_MEMBER_LINK"));
            pKeys.Add(new ProcessKey("KERNEL_DELETE", "DORVEZO.DISCUSSION_MEMBER_LINK"));

            return pKeys;
        }

        /// <summary>
        /// Handles member-link deletes at the After stage and every other change at EndTransaction;
        /// any other stage is ignored.
        /// </summary>
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            if (stage == NotifyStage.After)
            {
                BaseObject affectedObj = (BaseObject)process.Object;
                // Only member-link deletes are handled at this stage; the EndTransaction branch
                // below returns for every member-link process except inserts.
                if ((process.Name == "KERNEL_DELETE") && (affectedObj is DORVEZO.Entities.DISCUSSION_MEMBER_LINK))
                {
                    var link = (DORVEZO.Entities.DISCUSSION_MEMBER_LINK)affectedObj;
                    // The link is fetched with all attributes so that its Discussion reference can
                    // be read to find the cache entry.
                    link.FetchAttributes.Add(Step.All);
                    link.Fetch(false);

                    lockSlim.EnterWriteLock();
                    try
                    {
                        // Assumes the link's discussion is already cached; the count is lowered by
                        // one for each deleted link.
                        innerHashtable[link.Discussion.DiscussionID.Value].UsersCount--;
                    }
                    finally
                    {
                        lockSlim.ExitWriteLock();
                    }
                }
            }
            else if (stage == NotifyStage.EndTransaction)
            {
                BaseObject affectedObj = (BaseObject)process.Object;

                // Every early return inside this try still passes through the finally, so the
                // write lock is always released.
                lockSlim.EnterWriteLock();
                try
                {
                    switch (affectedObj.Description.Name)
                    {
                        case "DORVEZO.DISCUSSION":
                            DORVEZO.Entities.DISCUSSION discussion = (DORVEZO.Entities.DISCUSSION)affectedObj;

                            switch (process.Name)
                            {
                                case "KERNEL_INSERT":
                                    {
                                        // A new discussion is fetched in full and cached with both
                                        // counters at zero, since no messages or links can yet
                                        // point to it.
                                        discussion.FetchAttributes.Add(Step.All);
                                        discussion.Fetch(false);

                                        DiscussionWrap discussionWrap = new DiscussionWrap(discussion)
                                        {
                                            Theme = discussion.Theme.Value,
                                            Description = discussion.Descr.IsNull ? null : discussion.Descr.Value,
                                            Result = discussion.DiscussionResult.IsNull ? null : discussion.DiscussionResult.Value,
                                            SiteRegionID = discussion.SiteRegion.SiteRegionID.Value,
                                            OrderNum = discussion.OrderNum.Value,
                                            CreationDT = discussion.CreationDT.Value,
                                            EndDT = discussion.EndDT.IsNull ? DateTime.MinValue : discussion.EndDT.Value,
                                            MessagesCount = 0,
                                            UsersCount = 0,
                                            Status = discussion.Status.Value,
                                            IsActive = discussion.IsActive.Value
                                        };

                                        innerHashtable.Add(discussion.DiscussionID.Value, discussionWrap);
                                        break;
                                    }
                                case "KERNEL_UPDATE":
                                    {
                                        discussion.FetchAttributes.Add(Step.All);
                                        discussion.Fetch(false);
                                        // The existing wrap is read first so that the counters it
                                        // has built up carry over to the rebuilt entry, which
                                        // takes all its other fields fresh from the fetched
                                        // entity.
                                        DiscussionWrap oldDisc = innerHashtable[discussion.DiscussionID.Value];

                                        DiscussionWrap discussionWrap = new DiscussionWrap(discussion)
                                        {
                                            Theme = discussion.Theme.Value,
                                            Description = discussion.Descr.IsNull ? null : discussion.Descr.Value,
                                            Result = discussion.DiscussionResult.IsNull ? null : discussion.DiscussionResult.Value,
                                            SiteRegionID = discussion.SiteRegion.SiteRegionID.Value,
                                            OrderNum = discussion.OrderNum.Value,
                                            CreationDT = discussion.CreationDT.Value,
                                            MessagesCount = oldDisc.MessagesCount,
                                            EndDT = discussion.EndDT.IsNull ? DateTime.MinValue : discussion.EndDT.Value,
                                            UsersCount = oldDisc.UsersCount,
                                            Status = discussion.Status.Value,
                                            IsActive = discussion.IsActive.Value
                                        };

                                        // The whole wrap is replaced rather than changed in place,
                                        // so code holding the old wrap keeps its previous values.
                                        innerHashtable[discussion.DiscussionID.Value] = discussionWrap;
                                        break;
                                    }
                                case "KERNEL_DELETE":
                                    {
                                        // Removes the entry; nothing is done here with the
                                        // discussion's messages or links.
                                        innerHashtable.Remove(discussion.DiscussionID.Value);
                                        break;
                                    }
                                default:
                                    return;
                            }

                            break;
                        case "DORVEZO.DISCUSSION_MESSAGE":
                            DORVEZO.Entities.DISCUSSION_MESSAGE message = (DORVEZO.Entities.DISCUSSION_MESSAGE)affectedObj;

                            switch (process.Name)
                            {
                                // Messages change only the counter: insert adds one, delete takes
                                // one away, and any other process, such as an update, leaves the
                                // cache unchanged.
                                case "KERNEL_INSERT":

                                    innerHashtable[message.Discussion.DiscussionID.Value].MessagesCount++;
                                    break;
                                case "KERNEL_DELETE":
                                    innerHashtable[message.Discussion.DiscussionID.Value].MessagesCount--;
                                    break;
                                default:
                                    return;
                            }
                            break;
                        case "DORVEZO.DISCUSSION_MEMBER_LINK":
                            DORVEZO.Entities.DISCUSSION_MEMBER_LINK link = (DORVEZO.Entities.DISCUSSION_MEMBER_LINK)affectedObj;
                            // Only inserts go on; member-link deletes were already counted at the
                            // After stage, and updates do not change the member count.
                            if (process.Name != "KERNEL_INSERT")
                                return;
                            // Fetched so that the Discussion reference is loaded before it is used
                            // as the cache key.
                            link.FetchAttributes.Add(Step.All);
                            link.Fetch(false);

                            switch (process.Name)
                            {
                                case "KERNEL_INSERT":

                                    innerHashtable[link.Discussion.DiscussionID.Value].UsersCount++;
                                    break;
                                default:
                                    return;
                            }
                            break;
                        default:
                            return;
                    }

                }
                finally
                {
                    lockSlim.ExitWriteLock();
                }

            }
        }
        #endregion

        #region PublicMethods
        /// <summary>
        /// Builds a "discussions" list holding each active discussion in the given region, with
        /// fields set by FormDiscussionDataObject plus dis_id and usr_status.
        /// </summary>
        public DataObject GetDiscussionsDataObject(Guid siteRegionId, Dictionary<Guid, int> userStatus = null)
        {
            DataObject cur = DataObject.GetNewInstance("discussions");
            DataObjectList disscusions = cur.SetList("discussions");

            lockSlim.EnterReadLock();
            try
            {
                foreach (var kv in innerHashtable)
                {
                    DiscussionWrap disscution = (DiscussionWrap)kv.Value;
                    if ((disscution.IsActive) && (disscution.SiteRegionID == siteRegionId))
                    {
                        DataObject disc = disscusions.Add("discussion");
                        FormDiscussionDataObject(disscution, disc);
                        disc.SetGuid("dis_id", kv.Key);
                        // usr_status shows the caller's position: with userStatus given, a
                        // discussion found in it gets its mapped value and one not found gets -1;
                        // with no userStatus it is always -2. For example, a map with only
                        // discussion A set to 3 gives 3 for A and -1 for every other discussion.
                        if (userStatus != null)
                        {
                            if (userStatus.ContainsKey(kv.Key))
                                disc.SetInt("usr_status", userStatus[kv.Key]);
                            else
                                disc.SetInt("usr_status", -1);
                        }
                        else
                            disc.SetInt("usr_status", -2);

                    }
                }
            }
            finally
            {
                lockSlim.ExitReadLock();
            }
            return cur;
        }

        /// <summary>
        /// Copies a wrap's display fields onto a data object; it is static and takes no lock, so it
        /// can be called with any wrap.
        /// </summary>
        public static void FormDiscussionDataObject(DiscussionWrap dWrap, DataObject datObj)
        {

            datObj.SetString("theme", dWrap.Theme);
            datObj.SetString("descr", dWrap.Description);
            datObj.SetString("result", dWrap.Result);
            datObj.SetInt("mes_count", dWrap.MessagesCount);
            datObj.SetInt("usr_count", dWrap.UsersCount);
            datObj.SetInt("order", dWrap.OrderNum);
            datObj.SetInt("status", dWrap.Status);
            datObj.SetDateTime("creation_dt", dWrap.CreationDT);
            // DateTime.MinValue marks a discussion with no end date, and then the end_dt field is
            // not written.
            if (dWrap.EndDT != DateTime.MinValue)
            {
                datObj.SetDateTime("end_dt", dWrap.EndDT);
            }
        }
        #endregion
    }

    /// <summary>
    /// Snapshot of one discussion's displayed fields and counters; its public fields are written
    /// directly by DiscussionsHolder.
    /// </summary>
    public class DiscussionWrap
    {
        public int MessagesCount;
        public int UsersCount;
        public string Theme;
        public string Description;

        public string Result;

        public Guid SiteRegionID;
        public int OrderNum;
        public DateTime CreationDT;
        public DateTime EndDT;
        public int Status;
        public bool IsActive;

        public DiscussionWrap(DISCUSSION discussion)
        {
            Discussion = discussion;
        }

        /// <summary>
        /// The entity object the wrap was built from; only the constructor sets it.
        /// </summary>
        public DISCUSSION Discussion { get; private set; }
    }

}
