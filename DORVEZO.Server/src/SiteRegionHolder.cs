/*
 * Caches site regions keyed by the string form of their Code, reloading the whole
 * DORVEZO.SITE_REGION set. The instance is published through the static CurrentHolder, and only
 * Code is added to the base attribute paths.
 */
using GEst.Common;
using GEst.Expression;
using GEst.Common.Holders;
using VCLib.Common;
using DORVEZO.Entities;
using VCLib.SDProcessing;

namespace DORVEZO.Server
{
    public class SiteRegionHolder : BaseObjectHolder<string, SITE_REGION>
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "SiteRegionHolder");
        public static SiteRegionHolder CurrentHolder;

        public SiteRegionHolder() : base()
        {
            this.refreshMode = RefreshMode.All;
            this.storedEntity = "DORVEZO.SITE_REGION";
            CurrentHolder = this;
        }

        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection paths = base.GetRequiredAttributes();
            paths.Add(SITE_REGION.siaCode);
            return paths;
        }

        /// <summary>
        /// The key is produced with ToString, so callers must look up a region by the textual form
        /// of its Code.
        /// </summary>
        protected override string GetHashKey(SITE_REGION bo)
        {
            return bo.Code.Value.ToString();
        }
    }
}
