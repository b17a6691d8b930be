/*
 * Caches SPECIALITY_GROUP entities keyed by their SpecialityGroupID Guid, so SGgetByID can find a
 * group by Guid under the base holder's reader lock.
 */
using System;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;

using DORVEZO.Const;
using DORVEZO.SPDefaults;
using DORVEZO.ColumnsDefaults;
using DORVEZO.Handler;
using DORVEZO.Entities;


namespace DORVEZO.Server {
	#region SpecialityGroupHolder
	/// <summary>
	/// Holder with values Guid:SPECIALITY_GROUP.
	/// </summary>
	public class SpecialityGroupHolder : GEst.Common.Holders.BaseObjectHolder<Guid, SPECIALITY_GROUP> {
		public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("DORVEZO", "SpecialityGroupHolder");
		/// <summary>
		/// Set in the constructor, so it refers to the most recently constructed instance.
		/// </summary>
		public static SpecialityGroupHolder CurrentHolder;
		public SpecialityGroupHolder() : base() {
			refreshMode = GEst.Common.Holders.HolderRefreshMode.AllAttributes;
			storedEntity = "DORVEZO.SPECIALITY_GROUP";
			CurrentHolder = this;
		}
		protected override PathsCollection GetRequiredAttributes(){
			var pc = base.GetRequiredAttributes();
			pc.Add(new Path(new StepAll()));
			return pc;
		}
		protected override Guid GetHashKey(SPECIALITY_GROUP sg) {
			// The stored ID's Guid is the table key, so SGgetByID finds a group only by the exact
			// ID it had when it was stored.
			return sg.SpecialityGroupID.Value;
		}	
		/// <summary>
		/// Получить группу специальностей по GUID.
		/// Complexity: O(1).
		/// </summary>
		/// <param name="SpecialityGroupID">GUID группы специальностей.</param>
		public SPECIALITY_GROUP SGgetByID(Guid SpecialityGroupID) {
			SPECIALITY_GROUP sg = null;
			// The lock is released in finally, so an exception during the lookup cannot leave it
			// held.
			AcquireReaderLock();
			try {
				// TryGetValue leaves sg null when the Guid is absent, so callers get null instead
				// of an exception.
				innerHashtable.TryGetValue(SpecialityGroupID, out sg);
			}
			finally {
				ReleaseReaderLock();
			}
			return sg;
		}
	}
	#endregion		

}	// namespace
