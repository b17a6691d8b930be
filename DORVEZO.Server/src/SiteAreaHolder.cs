/*
 * Caches site areas in memory, keyed by their ID, and answers two read-only queries over that
 * cache while holding the base holder's reader lock. One query maps a site-area code to the ID of
 * its region. The other builds a nested DataObject of regions, each listing its areas as cities,
 * and adds domain and esia settings looked up through SiteHolder.CurrentHolder. The constructor
 * stores the instance in the static CurrentHolder, so other components reach whichever holder was
 * constructed last.
 */
using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Holders;
using VCLib.Common;
using System.Linq;
using DORVEZO.Entities;
using VCLib.SDProcessing;
using DORVEZO.Server.Services;

namespace DORVEZO.Server
{
    public class SiteAreaHolder : BaseObjectHolder<Guid, SITE_AREA>
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "SiteAreaHolder");
        /// <summary>
        /// Assigned by the constructor and null until an instance exists.
        /// </summary>
        public static SiteAreaHolder CurrentHolder;

        public SiteAreaHolder() : base()
        {
            // RefreshMode.All reloads the whole DORVEZO.SITE_AREA set rather than single changed
            // rows.
            this.refreshMode = RefreshMode.All;
            this.storedEntity = "DORVEZO.SITE_AREA";
            CurrentHolder = this;
        }

        /// <summary>
        /// These paths name the attributes the methods below read from cached areas: the CITY and
        /// RAJON codes, the area's name, code, order and access flag, and the region's name, code,
        /// order, IsCity and access value that GetRegionsAndCities groups and filters on.
        /// </summary>
        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection paths = base.GetRequiredAttributes();
            paths.Add(new Path(SITE_AREA.sipCityKLADR, CITY.siaCode));
            paths.Add(new Path(SITE_AREA.sipRajonKLADR, RAJON.siaCode));
            paths.Add(new Path(SITE_AREA.siaName));
            paths.Add(new Path(SITE_AREA.siaCode));
            paths.Add(new Path(SITE_AREA.siaOrderNum));
            paths.Add(new Path(SITE_AREA.sichAccessFlag));
            paths.Add(new Path(SITE_AREA.sipSiteRegion, SITE_REGION.siaName));
            paths.Add(new Path(SITE_AREA.sipSiteRegion, SITE_REGION.siaCode));
            paths.Add(new Path(SITE_AREA.sipSiteRegion, SITE_REGION.siaOrderNum));
            paths.Add(new Path(SITE_AREA.sipSiteRegion, SITE_REGION.siaIsCity));
            paths.Add(new Path(SITE_AREA.sipSiteRegion, SITE_REGION.sichAccessSiteRegion));
            return paths;
        }

        /// <summary>
        /// Each area is stored under its SiteAreaID, so the ID must be set when the area is added.
        /// </summary>
        protected override Guid GetHashKey(SITE_AREA bo)
        {
            return bo.SiteAreaID.Value;
        }

        /// <summary>
        /// Scans every cached area with ordinal string equality on Code and returns the region ID
        /// of the first match in enumeration order, or Guid.Empty when no area has that code.
        /// </summary>
        public Guid GetRegionIDBySiteAreaCode(string siteAreaCode)
        {
            base.AcquireReaderLock();
            try
            {
                foreach (KeyValuePair<Guid, SITE_AREA> val in this.innerHashtable)
                    if (val.Value.Code.Value == siteAreaCode)
                        return val.Value.SiteRegion.SiteRegionID.Value;
            }
            finally
            {
                // Releasing in finally keeps the lock balanced when the early return fires or a
                // property access throws.
                base.ReleaseReaderLock();
            }
            return Guid.Empty;
        }

        public DataObject GetRegionsAndCities(string appName, bool isJson = false, string typeDevice = null)
        {
            var result = DataObject.GetNewInstance("RegionsAndCities");
            // appName is used as the SiteHolder key. When no site is found, site_id is set to an
            // empty string instead of failing.
            var site = SiteHolder.CurrentHolder.GetValue(appName, true);
            result.SetString("site_id", site == null ? string.Empty : site.SiteID.Value.ToString());
            var destList = result.SetList("RegionsList");
            base.AcquireReaderLock();
            try
            {
                // With typeDevice null every area passes the filter; otherwise an area passes only
                // when its region's AccessSiteRegion has the bit with value 4 set. Areas are
                // grouped by region name, code and IsCity (as 0 or 1) and sorted by their own
                // OrderNum. Groups are ordered by the OrderNum of their first area's region. For
                // example, areas with orders 2 and 1 in one region form one group listed as 1,
                // then 2.
                foreach (var reg in from sr in this.innerHashtable.Values
                                   where ((sr.SiteRegion.AccessSiteRegion.Value & 4) > 0 || typeDevice == null)
                                   group sr by new { Name = sr.SiteRegion.Name.Value, Code = sr.SiteRegion.Code.Value, IsCity = sr.SiteRegion.IsCity.Value ? 1 : 0 } into gr
                                   let Name = gr.Key.Name
                                   let Code = gr.Key.Code
                                   let IsCity = gr.Key.IsCity
                                   select new { Name, Code, IsCity, Areas = gr.OrderBy(x => x.OrderNum.Value) } into region
                                   orderby region.Areas.First().SiteRegion.OrderNum.Value
                                   select region)
                {
                    DataObject areaDataObject;
                    // In JSON mode each element gets the fixed name "region" and carries the name
                    // as a field. Otherwise the region name itself becomes the element name.
                    if (isJson)
                    {
                        areaDataObject = destList.Add("region");
                        areaDataObject.SetString("region", reg.Name);
                    }
                    else
                    {
                        areaDataObject = destList.Add(reg.Name);
                    }
                    areaDataObject.SetString("region_code", reg.Code);
                    areaDataObject.SetInt("is_city", reg.IsCity);
                    var cities = areaDataObject.SetList("CitiesList");
                    // The site is looked up from the first area's region and reused for the rest
                    // of the group's areas.
                    var regionSite = (SITE)null;
                    foreach (var area in reg.Areas)
                    {
                        if (regionSite == null)
                        {
                            regionSite = SiteHolder.CurrentHolder.GetSiteByRegion(area.SiteRegion);
                            // When no site serves the region, the region stays in the output with
                            // an empty CitiesList.
                            if (regionSite == null) break;
                        }
                        DataObject cityDataObject;
                        if (isJson)
                        {
                            cityDataObject = cities.Add("city");
                            cityDataObject.SetString("city", area.Name.Value);
                        }
                        else
                        {
                            cityDataObject = cities.Add(area.Name.Value);
                        }
                        cityDataObject.SetString("Guid", area.SiteAreaID.Value.ToString());
                        // The domain and esia values come from the site's group, not from the site
                        // itself.
                        cityDataObject.SetString("domain_name", regionSite.SiteGroup.DomainName.Value);
                        cityDataObject.SetInt("esia_auth", regionSite.SiteGroup.ChoiceTypeEsia.Value);
                    }
                }
            }
            finally
            {
                base.ReleaseReaderLock();
            }
            return result;
        }
    }
}
