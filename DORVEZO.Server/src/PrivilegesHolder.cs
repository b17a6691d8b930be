/*
 * Caches ACL rows keyed by AclID and answers two questions over them: in which site regions a
 * login holds a privilege, and which logins hold a privilege. Both scans run under the reader
 * lock. Both treat PortalAdminPrivilege (100) as covering any request and AdministratorPrivilege
 * (101) as covering requests above 101. The login query also counts a request for 101 itself.
 */
using System;
using System.Collections.Generic;
using PriteTra.Common;
using PriteTra.Common.Holders;
using PriteTra.Expression;
using DORVEZO.Entities;
using System.Linq;

namespace DORVEZO.Server
{
    public class PrivilegesHolder : BaseObjectHolder<Guid, ACL>
    {
        public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("DORVEZO", "PrivilegesHolder");
        public static PrivilegesHolder CurrentHolder;

        private const int PortalAdminPrivilege = 100;
        private const int AdministratorPrivilege = 101;
        private const int LastRegionalPrivilege = 199;

        public PrivilegesHolder()
            : base()
        {
            this.refreshMode = RefreshMode.OnDemand;
            this.storedEntity = ACL._Entity;
            CurrentHolder = this;
        }
        /// <summary>
        /// Adds a criterion comparing Privilege with the constant 200 to the base criteria, which
        /// limits the ACL rows loaded into the cache.
        /// </summary>
        protected override Criteria GetCriteria()
        {
            Criteria criteria = base.GetCriteria();

            criteria.Add(new Criterion(ACL.sichPrivilege, new ConstOperand(200), true));

            return criteria;
        }
        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection paths = base.GetRequiredAttributes();

            paths.Add(Step.All);
            paths.Add(new Path(ACL.sipSiteRegion, SITE_REGION.siaCode)); 

            return paths;
        }

        protected override Guid GetHashKey(ACL bo)
        {
            return bo.AclID.Value;
        }

        /// <summary>
        /// A null login or a privilege outside 100..199 gives an empty array at once. A
        /// PortalAdminPrivilege row for the login discards any regions collected so far and returns
        /// just Guid.Empty. Otherwise a row with a region adds it when it holds exactly the
        /// requested privilege, or holds AdministratorPrivilege and the request is above 101. For
        /// example, asking for 150 with rows 101 in region R, 150 in S and 120 in T gives R and S.
        /// </summary>
        public Guid[] GetRegionsWithPrivilege(LOGIN_INFO loginInfo, int privilege)
        {
            HashSet<Guid> hash = new HashSet<Guid>();

            if (loginInfo == null || privilege < PortalAdminPrivilege || privilege > LastRegionalPrivilege)
            {
                return hash.ToArray();
            }

            this.AcquireReaderLock();
            try
            {
                foreach (KeyValuePair<Guid, ACL> pair in this.innerHashtable)
                {
                    ACL acl = pair.Value;

                    if (acl.LoginInfo.EqualsTo(loginInfo))
                    {
                        if (acl.Privilege.Value == PortalAdminPrivilege)
                        {
                            hash.Clear();
                            hash.Add(Guid.Empty);
                            break;
                        }
                        else if (acl.SiteRegion != null)
                        {
                            if(acl.Privilege.Value == AdministratorPrivilege && privilege > AdministratorPrivilege)
                            {
                                if (!hash.Contains(acl.SiteRegion.SiteRegionID.Value))
                                {
                                    hash.Add(acl.SiteRegion.SiteRegionID.Value);
                                }
                            }
                            else if (acl.Privilege.Value == privilege)
                            {
                                if (!hash.Contains(acl.SiteRegion.SiteRegionID.Value))
                                {
                                    hash.Add(acl.SiteRegion.SiteRegionID.Value);
                                }
                            }
                        }
                    }
                }
                return hash.ToArray();
            }
            finally
            {
                this.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// There is no range check here and regions are ignored. For privilege 150, logins holding
        /// 100, 101 or 150 qualify. For 50, logins holding 100 or 50 qualify but not those holding
        /// 101, since 50 is below 101.
        /// </summary>
        public Guid[] GetLoginInfoIdsWithPrivilege(int privilege)
        {
            HashSet<Guid> hash = new HashSet<Guid>();

            this.AcquireReaderLock();
            try
            {
                foreach (KeyValuePair<Guid, ACL> pair in this.innerHashtable)
                {
                    ACL acl = pair.Value;

                    if (acl.Privilege.Value == PortalAdminPrivilege
                        ||
                        (acl.Privilege.Value == AdministratorPrivilege && privilege >= AdministratorPrivilege
                        ||
                        (acl.Privilege.Value == privilege)))
                    {
                        if (!hash.Contains(acl.LoginInfo.LoginInfoID.Value))
                        {
                            hash.Add(acl.LoginInfo.LoginInfoID.Value);
                        }
                    }
                }
                return hash.ToArray();
            }
            finally
            {
                this.ReleaseReaderLock();
            }
        }
    }
}
