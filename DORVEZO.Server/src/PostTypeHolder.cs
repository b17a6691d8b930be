/*
 * Caches POST_TYPE records under a lowercase code-and-name string key, and offers a second lookup
 * by PostTypeID that scans the cached values.
 */
using System;
using System.Collections.Generic;
using PriteTra.Common;
using PriteTra.Common.Holders;
using PriteTra.Expression;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
    /// <summary>
    /// Keyed by lowercase "code_name", for example "12_surgeon", matching the format of
    /// PersonnelHolder.GetStateSpeciality.
    /// </summary>
    public class PostTypeHolder : BaseObjectHolder<string, POST_TYPE>
    {
        public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("DORVEZO", "PostTypeHolder");
        public static PostTypeHolder CurrentHolder;
        
        public PostTypeHolder()
            : base()
        {
            this.refreshMode = RefreshMode.OnDemand;
            this.storedEntity = POST_TYPE._Entity;

            CurrentHolder = this;

        }
        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection paths = base.GetRequiredAttributes();

            // Loading all attributes supplies the Code and Name that GetHashKey builds keys from,
            // and the PostTypeID that getByID compares.
            paths.Add(new Path(Step.All));

            return paths;
        }



        /// <summary>
        /// There is no index by ID, so this is a linear scan that returns null when nothing
        /// matches.
        /// </summary>
        public POST_TYPE getByID(Guid postTypeID)
        {
            POST_TYPE ret = null;
            this.AcquireReaderLock();
            try
            {

                foreach (KeyValuePair<string, POST_TYPE> pair in this.innerHashtable)
                {
                    // object.Equals compares by value, so a null PostTypeID value fails to match
                    // instead of throwing.
                    if (object.Equals(pair.Value.PostTypeID.Value, postTypeID))
                    {
                        ret = pair.Value;
                        // The scan stops at the first match, so if two entries shared one ID, the
                        // one met first in enumeration order is returned.
                        break;
                    }
                }
            }
            finally
            {
                this.ReleaseReaderLock();
            }
            return ret;
        }

        protected override string GetHashKey(POST_TYPE bo)
        {           
            // Both parts are lowercased with the invariant culture, so "12_Surgeon" and
            // "12_SURGEON" produce the same key "12_surgeon".
            return string.Format("{0}_{1}", bo.Code.Value.ToLowerInvariant(), bo.Name.Value.ToLowerInvariant());
        }
    }
}
