/*
 * Caches SCHOOL records in memory, keyed by lower-cased UID, loading them at start and refreshing
 * them on an interval. The attributes in GetRequiredAttributes are preloaded, including linked LPU
 * school begin and end dates and the political district code. GetSchoolByFullName searches that
 * cache under the reader lock.
 */
using System;
using VCLib.Common;
using GEst.Expression;
using DORVEZO.Entities;
using GEst.Common.Holders;
using GEst.Common;

namespace DORVEZO.Server
{
    public class SchoolHolder : BaseObjectHolder<string, SCHOOL>
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "SchoolHolder");

        /// <summary>
        /// Set by the constructor, so it refers to the most recently created holder.
        /// </summary>
        public static SchoolHolder CurrentHolder;

        public SchoolHolder()
        {
            refreshMode = MODE_INITIAL | MODE_INTERVAL;

            storedEntity = SCHOOL._Entity;

            CurrentHolder = this;
        }

        protected override PathsCollection GetRequiredAttributes()
        {
            var l = base.GetRequiredAttributes();

            l.Add(SCHOOL.siaFullName);
            l.Add(SCHOOL.siaUID);
            l.Add(SCHOOL.siaINN);
            l.Add(SCHOOL.siaName);
            l.Add(SCHOOL.siaOKPO);
            l.Add(SCHOOL.siaKPP);
            l.Add(SCHOOL.siaAddressString);
            l.Add(new Path(SCHOOL.sicLpuSchools, LPU_SCHOOL.siaBeginDate));
            l.Add(new Path(SCHOOL.sicLpuSchools, LPU_SCHOOL.siaEndDate));
            l.Add(new Path(SCHOOL.sipPoliticalDistrict, POLITICAL_DISTRICT.siaCode));
            return l;
        }

        /// <summary>
        /// Lower-casing maps UIDs that differ only in letter case to one key.
        /// </summary>
        protected override string GetHashKey(SCHOOL bo)
        {
            return bo.UID.Value.ToLower();
        }

        /// <summary>
        /// Does a linear scan with an exact, case-sensitive FullName comparison and returns the
        /// first match in table order, or null when none matches.
        /// </summary>
        public SCHOOL GetSchoolByFullName(string schoolName)
        {
            this.AcquireReaderLock();

            try
            {
                foreach (SCHOOL sv in innerHashtable.Values)
                {
                    if (sv.FullName.Value == schoolName)
                        return sv;

                }
                return null;
            }
            finally
            {
                this.ReleaseReaderLock();
            }
        }
    }
}
