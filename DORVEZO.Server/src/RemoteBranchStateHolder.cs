/*
 * Caches the list of state records for each active remote branch and looks a state up by its
 * number. `OnLoad` queries active branches together with all of their state children. It builds a
 * dictionary keyed by branch id and hands it to the base through `SetInnerHashtable`. `GetState`
 * reads that dictionary under the base reader lock. The constructor sets the static
 * `CurrentHolder`.
 */
namespace DORVEZO.Server
{
    using System;
    using System.Collections.Generic;
    using GEst.Common;
    using GEst.Common.Collections;
    using GEst.Entities;
    using GEst.Expression;
    using VCLib.Common;
    using DORVEZO.Entities;
    using REMOTE_BRANCH = DORVEZO.Entities.REMOTE_BRANCH;
    using REMOTE_BRANCH_STATE = DORVEZO.Entities.REMOTE_BRANCH_STATE;


	public class RemoteBranchStateHolder: CachedDataHolder<Guid, ChildList>
	{
		#region Key

		public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "RemoteBranchStateHolder");
		
		#endregion

		public static RemoteBranchStateHolder CurrentHolder;

		public RemoteBranchStateHolder()
        {
            CurrentHolder = this;
        }

		#region CachedDataHolder Members

		protected override void OnLoad(Dictionary<string, object> data)
		{
			base.OnLoad(data);

			Criteria critRoot = new Criteria();
            critRoot.Add(new Criterion(REMOTE_BRANCH.siaIsActive, new ConstOperand(true)));
            Query query = new Query("DORVEZO.REMOTE_BRANCH", critRoot);
            // Only the state child collection is requested, and each branch's `RemoteBranchStates`
            // list becomes the cached value.
            query.ReturnAttributes.Add(new Path(REMOTE_BRANCH.sicRemoteBranchStates, new StepAll()));

			QueryResult result = query.Run();

			// Pre-sized to the result count, since there is one entry per active branch.
			Dictionary<Guid, ChildList> t_Hashtable = new Dictionary<Guid, ChildList>(result.Count);
			foreach (REMOTE_BRANCH remoteBranch in result)
			{
				t_Hashtable.Add(remoteBranch.RemoteBranchID.Value, remoteBranch.RemoteBranchStates);
			}

			base.SetInnerHashtable(data, t_Hashtable);
		}

		#endregion

		/// <summary>
		/// Returns the first state whose number equals `stateNumber`. It returns null when the
		/// branch is not cached (inactive or unknown) or when none of its states matches. The
		/// reader lock is released in `finally` on every path.
		/// </summary>
		public REMOTE_BRANCH_STATE GetState(Guid remoteBranchID, int stateNumber)
		{
			base.AcquireReaderLock();
			try
			{
				if (this.innerHashtable.ContainsKey(remoteBranchID))
				{
					ChildList t_ChildList = (ChildList)this.innerHashtable[remoteBranchID];
					foreach (REMOTE_BRANCH_STATE state in t_ChildList)
					{
						if (state.State.Value == stateNumber)
							return state;
					}
				}
				return null;
			}
			finally
			{
				base.ReleaseReaderLock();
			}
		}
	}
}
