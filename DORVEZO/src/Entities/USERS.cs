/*
 * Extends BASE_USERS with a D16 login reference, a list of phone contacts and a list of
 * ACL_DORVEZO access entries, and answers access questions from those entries. HasAccessTo first
 * fetches the facility, server and region references of every entry and the links of the object
 * being checked. It then returns true at the first entry that covers the object directly, through
 * its server or through its area's region. TryGetAccessOperandArray collects the granted
 * identifiers into Guid arrays, and TryGetAccessOperand wraps them as ConstOperand values; these
 * two read AclVcsns as it stands and issue no fetch of their own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using GEst;
using GEst.DataAccess;
using GEst.Description;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Message;
using GEst.GestResourceManager;

using DORVEZO.Common;

using VCLib.Entities;

using LocalizeValue = GEst.Resources.ResourceString;

/*! \brief Пользователи системы
*/
namespace DORVEZO.Entities
{
    /// <summary>
    /// System user with phone contacts and a list of ACL_DORVEZO access entries that grant facilities,
    /// servers or regions.
    /// </summary>
    [Serializable()]
    public class USERS : BASE_USERS
    {
        // Объявление полей
        public const string pD16LoginInfo = "D16LoginInfo"; // Информация о входе в систему в D16
        public const string cUserContacts = "UserContacts"; // Телефоны пользователя системы
        /// <summary>
        /// The foreach loops below cast each entry to ACL_DORVEZO. An entry may set any mix of
        /// RemoteLpu, RemoteServers and SiteRegion, and each one that is set grants access on its
        /// own.
        /// </summary>
        public const string cAclVcsns = "AclVcsns"; // Права доступа

        // Сигнатуры полей
        public static readonly GEst.Expression.StepString sipD16LoginInfo = new GEst.Expression.StepString("D16LoginInfo");
        public static readonly GEst.Expression.StepString sicUserContacts = new GEst.Expression.StepString("UserContacts");
        public static readonly GEst.Expression.StepString sicAclVcsns = new GEst.Expression.StepString("AclVcsns");

        // Для работы со свойствами определенных полей
        public new const string _Entity = "DORVEZO.USERS"; // Имя сущности
        public new const string ObjectDescription = "Пользователи системы";

        public USERS()
            : base(_Entity)
        { }

        protected USERS(string DataName)
            : base(DataName)
        { }

        #region Properties

        // Информация о входе в систему в D16
        public LOGIN_INFO D16LoginInfo
        {
            get { return (LOGIN_INFO)Fields[pD16LoginInfo].Value; }
            set { Fields[pD16LoginInfo].Value = value; }
        }

        // Телефоны пользователя системы
        public ChildList UserContacts { get { return (ChildList)Fields[cUserContacts]; } }

        // Права доступа
        public ChildList AclVcsns { get { return (ChildList)Fields[cAclVcsns]; } }
        #endregion

        // Для построения нового объекта
        #region Constructors
        protected USERS(SerializationInfo info, StreamingContext context) : base(info, context) { }

        protected USERS(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new USERS(od, apartment, pkValue);
        }
        #endregion Constructors

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new USERS(base.DataName);
        }

        /// <summary>
        /// Null gives false, and an unsaved object gives true before any ACL entry is consulted.
        /// Only REMOTE_LPU, REMOTE_SERVERS and SITE_REGION objects can be granted; any other type
        /// falls through the loop to false.
        /// </summary>
        public bool HasAccessTo(GEst.Common.BaseObject bo)
        {
            if (bo == null)
            {
                return false;
            }
            if (bo.IsNew)
            {
                return true;
            }
            // Loads all three references of every ACL entry in one Fetch so the loop below can
            // read them. The paths are added to this user's FetchAttributes every time the method
            // runs.
            FetchAttributes.Add(new Path(new ILexem[] { sicAclVcsns, ACL_DORVEZO.sipRemoteLpu }));
            FetchAttributes.Add(new Path(new ILexem[] { sicAclVcsns, ACL_DORVEZO.sipSiteRegion }));
            FetchAttributes.Add(new Path(new ILexem[] { sicAclVcsns, ACL_DORVEZO.sipRemoteServers }));
            Fetch(false);
            // Preloads on the checked object only the links its case below follows. For a facility
            // that is its server, its server's area region and its own area region; for a server
            // it is its area region. Regions need nothing extra.
            switch (bo.Description.Name)
            {
                case REMOTE_LPU._Entity:
                    {
                        REMOTE_LPU lpu = (REMOTE_LPU)bo;
                        lpu.FetchAttributes.Add(REMOTE_LPU.sipRemoteServers);
                        lpu.FetchAttributes.Add(new Path(new ILexem[] { REMOTE_LPU.sipRemoteServers, REMOTE_SERVERS.sipSiteArea, SITE_AREA.sipSiteRegion }));
                        lpu.FetchAttributes.Add(new Path(new ILexem[] { REMOTE_LPU.sipSiteArea, SITE_AREA.sipSiteRegion }));
                        lpu.Fetch(false);
                        break;
                    }
                case REMOTE_SERVERS._Entity:
                    {
                        REMOTE_SERVERS srv = (REMOTE_SERVERS)bo;
                        srv.FetchAttributes.Add(new Path(new ILexem[] { REMOTE_SERVERS.sipSiteArea, SITE_AREA.sipSiteRegion }));
                        srv.Fetch(false);
                        break;
                    }
                default:
                    break;
            }
            // Entries are tried in list order, and the first one that grants access ends the
            // search.
            foreach (ACL_DORVEZO acl in this.AclVcsns)
            {
                switch (bo.Description.Name)
                {
                    case REMOTE_LPU._Entity:
                        {
                            if (acl.RemoteLpu != null)
                            {
                                if (acl.RemoteLpu.EqualsTo(bo))
                                {
                                    return true;
                                }
                            }
                            // A server grant also covers any facility whose RemoteServers equals
                            // that server.
                            if (acl.RemoteServers != null)
                            {
                                if (((REMOTE_LPU)bo).RemoteServers != null)
                                {
                                    if (acl.RemoteServers.EqualsTo(((REMOTE_LPU)bo).RemoteServers))
                                    {
                                        return true;
                                    }
                                }
                            }
                            if (acl.SiteRegion != null)
                            {
                                // A facility's own area region is checked before its server's
                                // region; a facility without SiteArea goes on to the server's region.
                                if (((REMOTE_LPU)bo).SiteArea != null && acl.SiteRegion.EqualsTo(((REMOTE_LPU)bo).SiteArea.SiteRegion))
                                {
                                    return true;
                                }
                                else if (((REMOTE_LPU)bo).RemoteServers != null)
                                {
                                    // Reached when the facility's own area gave no match, either
                                    // because it has no SiteArea or because that area's region
                                    // differs, and the facility has a server.
                                    if (((REMOTE_LPU)bo).RemoteServers.SiteArea != null)
                                    {
                                        if (acl.SiteRegion.EqualsTo(((REMOTE_LPU)bo).RemoteServers.SiteArea.SiteRegion))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    // For a server, a facility grant never applies; only a direct server grant or
                    // a grant on the region of the server's area does.
                    case REMOTE_SERVERS._Entity:
                        {
                            if (acl.RemoteServers != null)
                            {
                                if (acl.RemoteServers.EqualsTo(bo))
                                {
                                    return true;
                                }
                            }
                            if (acl.SiteRegion != null)
                            {
                                if (((REMOTE_SERVERS)bo).SiteArea != null)
                                {
                                    if (acl.SiteRegion.EqualsTo(((REMOTE_SERVERS)bo).SiteArea.SiteRegion))
                                    {
                                        return true;
                                    }
                                }
                            }
                            break;
                        }
                    // A region is granted only by a direct region grant; a grant on a facility or
                    // server inside it does not count.
                    case SITE_REGION._Entity:
                        {
                            if (acl.SiteRegion != null)
                            {
                                if (acl.SiteRegion.EqualsTo(bo))
                                {
                                    return true;
                                }
                            }
                            break;
                        }
                }
            }
            return false;
        }

        /// <summary>
        /// Gives the same result as TryGetAccessOperandArray, with each non-null array wrapped in a
        /// ConstOperand. For a user whose only entry grants one region, siteRegions holds a
        /// one-element operand, the other two outputs are null, and the method returns true.
        /// </summary>
        public bool TryGetAccessOperand(out ConstOperand remoteLpus, out ConstOperand remoteServers, out ConstOperand siteRegions)
        {
            System.Array lpus, srvs, rgns;
            bool result = TryGetAccessOperandArray(out lpus, out srvs, out rgns);
            // Out parameters must be assigned on every path, so all three start as null and stay
            // null for kinds with no grants.
            siteRegions = null;
            remoteLpus = remoteServers = null;
            if (!result)
            {
                siteRegions = null;
                remoteLpus = remoteServers = null;
                return false;
            }
            if (lpus != null)
            {
                remoteLpus = new ConstOperand(lpus);
            }
            if (srvs != null)
            {
                remoteServers = new ConstOperand(srvs);
            }
            if (rgns != null)
            {
                siteRegions = new ConstOperand(rgns);
            }
            return true;
        }

        /// <summary>
        /// Walks every ACL entry and adds the identifier of each reference it sets to the matching
        /// list. Duplicates are kept: two entries naming the same server put its Guid in srvs
        /// twice.
        /// </summary>
        public bool TryGetAccessOperandArray(out System.Array remoteLpus, out System.Array remoteServers, out System.Array siteRegions)
        {
            List<Guid> lpus = new List<Guid>();
            List<Guid> srvs = new List<Guid>();
            List<Guid> rgns = new List<Guid>();
            foreach (ACL_DORVEZO acl in this.AclVcsns)
            {
                if (acl.RemoteLpu != null)
                {
                    lpus.Add(acl.RemoteLpu.RemoteLpuID.Value);
                }
                if (acl.RemoteServers != null)
                {
                    srvs.Add(acl.RemoteServers.RemoteServersID.Value);
                }
                if (acl.SiteRegion != null)
                {
                    rgns.Add(acl.SiteRegion.SiteRegionID.Value);
                }
            }
            siteRegions = null;
            remoteLpus = remoteServers = null;
            // Returns true as soon as any list has an identifier. A list that stayed empty gives
            // null rather than an empty array, so callers check each output.
            if (lpus.Count > 0 || srvs.Count > 0 || rgns.Count > 0)
            {
                if (lpus.Count > 0)
                {
                    remoteLpus = lpus.ToArray();
                }
                if (srvs.Count > 0)
                {
                    remoteServers = srvs.ToArray();
                }
                if (rgns.Count > 0)
                {
                    siteRegions = rgns.ToArray();
                }
                return true;
            }
            // Reached when there are no entries, or none with a reference set; all three outputs
            // are null.
            return false;
        }

    }
}
