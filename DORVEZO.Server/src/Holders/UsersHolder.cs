/*
 * Extends the inherited user holder so the DORVEZO.USERS entity is stored, tracked for insert and
 * update notifications, and loaded with extra nested attributes. The constructor fixes the stored
 * entity name and turns on temp-table mode, while GetNotifyKeys and GetRequiredAttributes each
 * take the base result and append to it.
 */
using PriteTra.Common;
using PriteTra.Expression;
using System.Collections.Generic;
using VCLib.Entities;
using VCLib.Entities.Messaging;
using DORVEZO.Entities;
using DORVEZO.Entities.Messaging;
using VCLib.Common;

namespace DORVEZO.Server.Holders
{
    /// <summary>
    /// Server-side user holder for DORVEZO users. It extends the base holder with change notifications
    /// for the users entity and with the login, access-right and contact attributes that must be
    /// loaded.
    /// </summary>
    public class UsersHolder : GEst.Server.Holders.UsersHolder
    {
        public UsersHolder() : base()
        {
            storedEntity = "DORVEZO.USERS";
            this.TempTableMode = true;
        }

        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> list = base.GetNotifyKeys();

            // Each entity in this array gets both an insert and an update key, so adding a name
            // here extends notifications to it.
            var entities = new string[] { DORVEZO.Entities.USERS._Entity };

            foreach (string entity in entities)
            {
                list.Add(new ProcessKey(PriteTra.Common.Constants.InsertProcessName, entity));
                list.Add(new ProcessKey(PriteTra.Common.Constants.UpdateProcessName, entity));
            }

            return list;
        }

        protected override PathsCollection GetRequiredAttributes()
        {
            // Reassigned before the base call so the base sees this entity name even if
            // storedEntity changed after construction.
            this.storedEntity = "DORVEZO.USERS";

            PathsCollection paths = base.GetRequiredAttributes();
            paths.Add(new Path(new ILexem[] { USERS.sipD16LoginInfo, LOGIN_INFO.siaEsiaID }));
            // Step.All loads every attribute of the login info; the next path does so for each ACL
            // entry.
            paths.Add(new Path(new ILexem[] { USERS.sipD16LoginInfo, Step.All }));
            paths.Add(new Path(new ILexem[] { USERS.sipD16LoginInfo, LOGIN_INFO.sicAcls, Step.All }));

            paths.Add(new Path(new ILexem[] { USERS.sicAclVcsns, ACL_DORVEZO.sipRemoteLpu }));
            paths.Add(new Path(new ILexem[] { USERS.sicAclVcsns, ACL_DORVEZO.sipRemoteServers }));
            paths.Add(new Path(new ILexem[] { USERS.sicAclVcsns, ACL_DORVEZO.sipSiteRegion }));

            paths.Add(new Path(new ILexem[] { USERS.sicUserContacts, CONTACTS.siaContactValue }));
            paths.Add(new Path(new ILexem[] { USERS.sicUserContacts, CONTACTS.sichContactType }));

            return paths;
        }
    }
}
