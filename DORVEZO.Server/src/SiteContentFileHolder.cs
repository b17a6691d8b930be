/*
 * Caches site content files keyed by file ID and lists the ones a caller does not already hold.
 * GetGlobalFiles collects the names in the request's "files" list into a set. Then, under the base
 * holder's reader lock, it emits each cached file that passes Helper.checkFileExist and whose name
 * is not in that set.
 */
using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Holders;
using VCLib.Common;
using VCLib.Entities;
using DORVEZO.Entities;
using VCLib.SDProcessing;
using DORVEZO.Server.Services;

namespace DORVEZO.Server
{
    public class SiteContentFileHolder : BaseObjectHolder<Guid, SITE_CONTENT_FILE>
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "SiteContentFileHolder");
        public static SiteContentFileHolder CurrentHolder;

        public SiteContentFileHolder() : base()
        {
            this.refreshMode = RefreshMode.All;
            this.storedEntity = "DORVEZO.SITE_CONTENT_FILE";
            CurrentHolder = this;
        }

        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection paths = base.GetRequiredAttributes();
            paths.Add(new Path(FILE.siaName));
            return paths;
        }

        /// <summary>
        /// Names are matched exactly and case-sensitively by the HashSet's default comparer. A
        /// request with no "files" list leaves the set empty, so every existing file is returned.
        /// If the request lists "a.png", a cached file named "a.png" is skipped, while "A.png" is
        /// still emitted.
        /// </summary>
        public DataObject GetGlobalFiles(DataObject dataObject)
        {
            var files = new HashSet<string>();
            DataObjectList filesList;
            if (dataObject.TryGetList("files", out filesList))
                foreach (var file in filesList)
                    files.Add(file.GetString("name"));
            base.AcquireReaderLock();
            try
            {
                var result = DataObject.GetNewInstance("files");
                var filesDataObjectList = result.SetList("files");
                foreach (var file in innerHashtable.Values)
                    if (Helper.checkFileExist(file) && !files.Contains(file.Name.Value))
                    {
                        var fileDataObject = filesDataObjectList.Add("file");
                        fileDataObject.SetString("filenm", file.Name.Value);
                        fileDataObject.SetGuid("fileid", file.FileID.Value);
                    }
                // Returning from inside try still runs the finally block, so the lock is released.
                return result;
            }
            finally
            {
                base.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// The cache key is FileID, the same value emitted as "fileid".
        /// </summary>
        protected override Guid GetHashKey(SITE_CONTENT_FILE bo)
        {
            return bo.FileID.Value;
        }
    }
}
