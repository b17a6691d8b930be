/*
 * Caches sites keyed by domain name and serves lookups and exports over them, mostly under the
 * base holder's reader lock. The lookups by ID, host name and remote LPU scan every cached entry
 * and accept a site only when both it and its group are active. GetSiteByRegion checks only the
 * group and falls back to a fixed portal site. GetGlobalSites and FillSitesInfo write active sites
 * into DataObject lists; GetGlobalSites adds esia, banner, ads, counter and dictionary data
 * reached through the paths listed in GetRequiredAttributes. GetSiteFromCondition turns the
 * IsMobile flag into a SiteID IN or NOT IN text fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Holders;
using VCLib.Common;
using VCLib.Server.Holders.NotLocal;
using DORVEZO.Entities;
using VCLib.SDProcessing;
using VCLib.Server;
using VCLib.Entities;
using DORVEZO.Server.Services;

namespace DORVEZO.Server
{
    public class SiteHolder : BaseObjectHolder<string, SITE>
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "SiteHolder");
        /// <summary>
        /// Assigned by the constructor. SiteAreaHolder reaches this holder through it.
        /// </summary>
        public static SiteHolder CurrentHolder;

        public SiteHolder() : base()
        {
            this.refreshMode = RefreshMode.All;
            this.storedEntity = "DORVEZO.SITE";
            CurrentHolder = this;
        }

        /// <summary>
        /// Every value GetGlobalSites and the lookups read has a path here. The Step.All paths
        /// cover the group dictionaries and the popup banner, whose IsActive, NameKey, Content,
        /// Title and other fields are read below without being listed one by one.
        /// </summary>
        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection paths = base.GetRequiredAttributes();
            paths.Add(SITE.siaDomainName);
            paths.Add(SITE.siaIsActive);
            paths.Add(SITE.siaIsMobile);
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.siaSiteGroupID));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sipSiteArea, SITE_AREA.sipSiteRegion, SITE_REGION.siaCode));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.siaSitePrefix));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.siaThumbprint));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.siaDomainName));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sichSMSWorkType));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.siaTitle));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.siaIsActive));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sichChoiceTypeEsia));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.siaMarkCripto));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.siaClientId));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.siaGoogleCustomSearchJSCode));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sicAdsBlocks, ADS_BLOCK.siaNum));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sicAdsBlocks, ADS_BLOCK.siaHttpLink));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sicAdsBlocks, ADS_BLOCK.silAdsContent, FILE.siaName));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sicSiteCounters, SITE_COUNTER.siaJavaScriptCode));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sicSiteCounters, SITE_COUNTER.siaName));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sicSiteCounters, SITE_COUNTER.sichPosition));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sicSiteCounters, SITE_COUNTER.sichScheme));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sicSiteGroupDicts, Step.All));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sicSiteGroupDicts, SITE_GROUP_DICT.sipWebSiteDictionary, ENUMS.siaCode));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sicSiteGroupDicts, SITE_GROUP_DICT.sipWebSiteDictionary, ENUMS.siaAlias));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.silSitePopupBanner, Step.All));
            paths.Add(new Path(SITE.sipSiteGroup, SITE_GROUP.sipSiteArea, SITE_AREA.sipSiteRegion, SITE_REGION.sichAccessSiteRegion));
            return paths;
        }

        /// <summary>
        /// Entries are stored under the site's own DomainName. GetSiteByHostName compares against
        /// this key without regard to case.
        /// </summary>
        protected override String GetHashKey(SITE bo)
        {
            return bo.DomainName.Value;
        }

        /// <summary>
        /// The cache is keyed by domain name, so finding a site by ID takes a full scan. The result
        /// is null when the ID is unknown or the site or its group is inactive.
        /// </summary>
        public SITE GetSiteByID(Guid id)
        {
            base.AcquireReaderLock();
            try
            {
                foreach (KeyValuePair<string, SITE> kv in this.innerHashtable)
                    if (kv.Value.SiteID.Value.Equals(id) && kv.Value.IsActive.Value && kv.Value.SiteGroup.IsActive.Value)
                        return kv.Value;
            }
            finally
            {
                base.ReleaseReaderLock();
            }
            return null;
        }

        public Uri GetUriBySiteID(Guid id, string scheme= "https")
        {
            base.AcquireReaderLock();
            try
            {
                foreach (KeyValuePair<string, SITE> kv in this.innerHashtable)
                    if (kv.Value.SiteID.Value.Equals(id) && kv.Value.IsActive.Value && kv.Value.SiteGroup.IsActive.Value)
                        return new Uri($"{scheme}://{kv.Value.SiteGroup.DomainName.Value}");
            }
            finally
            {
                base.ReleaseReaderLock();
            }
            return null;
        }

        /// <summary>
        /// Scans instead of indexing because string.Compare with ignoreCase true matches a host
        /// name that differs from the key only in letter case, which a plain dictionary lookup
        /// would not.
        /// </summary>
        public SITE GetSiteByHostName(string domainName)
        {
            base.AcquireReaderLock();
            try
            {
                foreach (KeyValuePair<string, SITE> kv in this.innerHashtable)
                    if (string.Compare(kv.Key, domainName, true) == 0 && kv.Value.IsActive.Value && kv.Value.SiteGroup.IsActive.Value)
                        return kv.Value;
            }
            finally
            {
                base.ReleaseReaderLock();
            }
            return null;
        }

        /// <summary>
        /// This method takes the reader lock, and the nested GetSiteByHostName call takes it again
        /// on the same thread. A null result means no active site matched.
        /// </summary>
        public SITE_GROUP GetSiteGroupByHostName(string domainName)
        {
            base.AcquireReaderLock();
            try
            {
                var site = this.GetSiteByHostName(domainName);
                if (site == null || !site.IsActive.Value || !site.SiteGroup.IsActive.Value) return null;
                return site.SiteGroup;
            }
            finally
            {
                base.ReleaseReaderLock();
            }
        }

        public Uri GetSiteUriByLpu(REMOTE_LPU rlpu)
        {
            // The LPU's region is read before taking the lock. Sites are then matched by comparing
            // their group's area region with it through EqualsTo.
            var sr = rlpu.SiteArea.SiteRegion;
            base.AcquireReaderLock();
            try
            {
                foreach (KeyValuePair<string, SITE> kv in this.innerHashtable)
                {
                    var site = kv.Value;
                    if (site.IsActive.Value && site.SiteGroup.IsActive.Value && site.SiteGroup.SiteArea.SiteRegion.EqualsTo(sr))
                        return new Uri("https://" + site.SiteGroup.DomainName.Value);
                }
            }
            finally
            {
                base.ReleaseReaderLock();
            }
            // When no active site serves the region, a fixed portal URI is returned, so this
            // method never returns null.
            return new Uri("https://portal.example");
        }

        /// <summary>
        /// Looks for an active-group site whose group's area region equals sr and whose own domain
        /// equals its group's domain, and stops at the first one found. Meanwhile it remembers the
        /// site whose domain and group domain are both the portal domain, so that site is returned
        /// when no regional match exists. The result is null when neither is found.
        /// </summary>
        public SITE GetSiteByRegion(DORVEZO.Entities.SITE_REGION sr)
        {
            SITE site = null;

            // A null region returns at once without taking the lock.
            if (sr == null) return null;

            base.AcquireReaderLock();
            try
            {
                foreach (KeyValuePair<string, SITE> kv in this.innerHashtable)
                {
                    if (kv.Value.SiteGroup.IsActive.Value)
                    {
                        if (kv.Value.SiteGroup.SiteArea.SiteRegion.EqualsTo(sr) && kv.Value.DomainName.Value == kv.Value.SiteGroup.DomainName.Value)
                        {
                            site = kv.Value;
                            // Only an exact regional match stops the loop. The portal fallback is
                            // merely recorded, so a regional site found later still replaces it.
                            break;
                        }
                        else if (kv.Value.SiteGroup.DomainName.Value == "portal.example" && kv.Value.DomainName.Value == "portal.example")
                        {
                            site = kv.Value;
                        }
                    }
                }
            }
            finally
            {
                base.ReleaseReaderLock();
            }
            return site;
        }

        /// <summary>
        /// Builds one "site" element per active site whose group is also active. Each element
        /// carries identity, esia, title, SMS, prefix and search-code fields, plus an optional
        /// banner and lists of ads, counters and dictionary entries.
        /// </summary>
        public DataObject GetGlobalSites()
        {
            var result = DataObject.GetNewInstance("sites");
            var sitesDataObjectList = result.SetList("sites");
            base.AcquireReaderLock();
            try
            {
                foreach (SITE site in innerHashtable.Values)
                    if (site.IsActive.Value && site.SiteGroup.IsActive.Value)
                    {
                        var siteDataObject = sitesDataObjectList.Add("site");
                        siteDataObject.SetString("DomainName", site.DomainName.Value);
                        siteDataObject.SetGuid("SiteID", site.SiteID.Value);
                        // SiteRegionID is written only when the group has an area; otherwise the
                        // field is absent from the element.
                        if (site.SiteGroup != null && site.SiteGroup.SiteArea != null)
                            siteDataObject.SetGuid("SiteRegionID", site.SiteGroup.SiteArea.SiteRegion.SiteRegionID.Value);
                        if (site.SiteGroup != null)
                        {
                            // Esia details are written only for a positive ChoiceTypeEsia. A
                            // missing ClientId or MarkCripto attribute object becomes an empty
                            // string.
                            if (site.SiteGroup.ChoiceTypeEsia.Value > 0)
                            {
                                siteDataObject.SetInt("EsiaType", site.SiteGroup.ChoiceTypeEsia.Value);
                                siteDataObject.SetString("ClientId", site.SiteGroup.ClientId == null ? string.Empty : site.SiteGroup.ClientId.Value);
                                siteDataObject.SetString("MarkCripto", site.SiteGroup.MarkCripto == null ? string.Empty : site.SiteGroup.MarkCripto.Value);
                            }
                            if (site.SiteGroup.SiteArea != null)
                                siteDataObject.SetInt("AccessSiteRegion", site.SiteGroup.SiteArea.SiteRegion.AccessSiteRegion.Value);
                        }
                        else
                            siteDataObject.SetInt("EsiaType", 0);
                        siteDataObject.SetString("Title", site.SiteGroup.Title.Value);
                        siteDataObject.SetInt("SmsWorkType", site.SiteGroup.SMSWorkType.Value);
                        siteDataObject.SetString("SitePrefix", site.SiteGroup.SitePrefix.Value);
                        siteDataObject.SetString("GCS", site.SiteGroup.GoogleCustomSearchJSCode.Value);
                        // An empty string stands in for SiteAreaID when the group has no area.
                        siteDataObject.SetString("SiteAreaID", site.SiteGroup.SiteArea!= null? site.SiteGroup.SiteArea.SiteAreaID.Value.ToString():string.Empty);
                        // The banner object appears only when the group has a popup banner that is
                        // active. Title, text and button text fall back to empty strings, while
                        // url is copied as is.
                        if (site.SiteGroup.SitePopupBanner != null && site.SiteGroup.SitePopupBanner.IsActive.Value)
                        {
                            var banner = siteDataObject.SetDataObject("banner");
                            var bn = site.SiteGroup.SitePopupBanner;
                            banner.SetString("title", bn.Title.IsNull ? string.Empty : bn.Title.Value);
                            banner.SetString("text", bn.BannerText.IsNull ? string.Empty : bn.BannerText.Value);
                            banner.SetString("button_text", bn.ButtonText.IsNull ? string.Empty : bn.ButtonText.Value);
                            banner.SetString("url", bn.UrlPath.Value);
                        }
                        // The ads list is always created, even when empty. Blocks whose content
                        // file fails Helper.checkFileExist are left out.
                        var adsDataObjectList = siteDataObject.SetList("ads");
                        foreach (var adBlock in site.SiteGroup.AdsBlocks)
                        {
                            if (Helper.checkFileExist(adBlock.AdsContent))
                            {
                                var adsDataObject = adsDataObjectList.Add("block");
                                adsDataObject.SetInt("num", adBlock.Num.Value);
                                adsDataObject.SetString("link", adBlock.HttpLink.Value);
                                adsDataObject.SetGuid("pictureid", adBlock.AdsContent.FileID.Value);
                                adsDataObject.SetString("picturefn", adBlock.AdsContent.Name.Value);
                            }
                        }
                        // Every counter of the group is emitted, with no filter.
                        var counterDataObjectList = siteDataObject.SetList("counters");
                        foreach (SITE_COUNTER counter in site.SiteGroup.SiteCounters)
                        {
                            var counterDataObject = counterDataObjectList.Add("counter");
                            counterDataObject.SetString("jscode", counter.JavaScriptCode.Value);
                            counterDataObject.SetInt("scheme", counter.Scheme.Value);
                            counterDataObject.SetInt("position", counter.Position.Value);
                        }
                        // Inactive dictionary entries are skipped. For the dictionary whose Code
                        // is 99, the element name comes from the entry's NameKey, and the entry is
                        // skipped when NameKey is null or empty. Every other entry is named by the
                        // dictionary's Alias, and null Content becomes an empty string.
                        var dicsDataObjectList = siteDataObject.SetList("dic");
                        foreach (SITE_GROUP_DICT sg_dic in site.SiteGroup.SiteGroupDicts)
                        {
                            if (sg_dic.IsActive.Value)
                            {
                                string key;
                                if (sg_dic.WebSiteDictionary.Code.Value == 99)
                                {
                                    if (sg_dic.NameKey.IsNull || string.IsNullOrEmpty(sg_dic.NameKey.Value))
                                        continue;
                                    else
                                        key = sg_dic.NameKey.Value;
                                }
                                else
                                    key = sg_dic.WebSiteDictionary.Alias.Value;
                                var dicDataObject = dicsDataObjectList.Add(key);
                                dicDataObject.SetString("content", sg_dic.Content.IsNull ? string.Empty : sg_dic.Content.Value);
                            }
                        }
                    }
            }
            finally
            {
                base.ReleaseReaderLock();
            }
            return result;
        }

        /// <summary>
        /// Writes only DomainName and SiteID of each active site with an active group into a
        /// "sites" list on the caller's object.
        /// </summary>
        public void FillSitesInfo(DataObject obj)
        {
            var sitesDataObjectList = obj.SetList("sites");
            foreach (var site in innerHashtable.Values)
                if (site.IsActive.Value && site.SiteGroup.IsActive.Value)
                {
                    var siteObj = sitesDataObjectList.Add("site");
                    siteObj.SetString("DomainName", site.DomainName.Value);
                    siteObj.SetGuid("SiteID", site.SiteID.Value);
                }
        }

        /// <summary>
        /// Lowercases fromType, so a null value throws. For "mobile" it lists every cached site
        /// with IsMobile set, whatever its active state. For "website" it excludes that same set.
        /// For example, alias t, isFirstCondition false and mobile sites g1 and g2 give " AND
        /// t.SiteID IN ('g1','g2') ". Any other type, or no mobile sites, returns an empty string.
        /// </summary>
        public string GetSiteFromCondition(string fromType, string tableAlias, bool isFirstCondition)
        {
            var siteCondition = string.Empty;
            switch (fromType.ToLower())
            {
                case "mobile":
                    var sitesMobile = String.Join(",", innerHashtable.Values.Where(x => x.IsMobile.Value).Select(x => $"'{x.SiteID.Value}'"));
                    if (!String.IsNullOrEmpty(sitesMobile))
                        siteCondition = $"{(isFirstCondition ? string.Empty : " AND")} {tableAlias}.SiteID IN ({sitesMobile}) ";
                    break;
                case "website":
                    var sitesSite = String.Join(",", innerHashtable.Values.Where(x => x.IsMobile.Value).Select(x => $"'{x.SiteID.Value}'"));
                    if (!String.IsNullOrEmpty(sitesSite))
                        siteCondition = $"{(isFirstCondition ? string.Empty : " AND")} {tableAlias}.SiteID NOT IN ({sitesSite}) ";
                    break;
            }
            return siteCondition;
        }

    }
}
