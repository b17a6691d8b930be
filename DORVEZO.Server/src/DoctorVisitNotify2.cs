/*
 * Polls each remote server for doctor visits, creates a notification record per new visit for
 * patients with a usable login, and sends an e-mail or a user notification for it, while a holder
 * keeps one polling thread per active remote server. Each round first reports the visit ids
 * handled in the previous round back to the server, marks the matching local records as done, and
 * only then fetches and processes the new list. Patients, post-to-personnel mappings and card
 * files are each loaded with IN queries of at most 100 ids. The holder reacts to inserts, updates
 * and deletes of remote server records under its writer lock, starting or stopping the matching
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Xml;
using System.IO;
using VCLib.Diagnostics;
using VCLib.Server;
using GEst.Common;
using VCLib.Common;
using GEst.Expression;
using VCLib.SDProcessing;
using System.Linq;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
    /// <summary>
    /// One polling loop bound to a single remote server; the handled visit ids it keeps carry over
    /// between rounds.
    /// </summary>
    internal class DoctorVisitNotify2: GEst.Threading.SafeLoopThread
    {
        /// <summary>
        /// Visit ids from the last fully processed reply; they are sent as "notify_done" on the
        /// next request and then cleared.
        /// </summary>
        private HashSet<Guid> NotifyDone { get; set; }
        private REMOTE_SERVERS RemoteServers { get; set; }

        /// <summary>
        /// One thread per remote server; the set of handled visit ids starts empty.
        /// </summary>
        public DoctorVisitNotify2(REMOTE_SERVERS site) : base("DoctorVisitNotify2Holder:" + site.RemoteServersID.Value.ToString())
        {
            this.RemoteServers = site;
            this.NotifyDone = new HashSet<Guid>();
        }

        /// <summary>
        /// Always returns true, including after offline checks, bad replies and caught exceptions.
        /// </summary>
        protected override bool Loop(out TimeSpan timeout)
        {
            // Lets the queries and saves below run without security checks; the finally block
            // resets it on every exit from the try, early returns included.
            SecurityManager.BypassSecurity = true;
            // The timeout handed back to the loop base: 30 minutes, or zero when a reply carries
            // more than 1000 visits.
            timeout = TimeSpan.FromMinutes(30);
            var debug = true;
            // Debug mode is on unless the "DoctorVisitNotifyDebug" value is exactly "0"; a missing
            // value also leaves it on.
            var debugVar = KeyValueHolder.CurrentHolder.GetValue("DoctorVisitNotifyDebug", true);
            if (debugVar != null && debugVar.Value.Value == "0")
            {
                debug = false;
            }
            try
            {
                // When the server is offline or its "DoctorVisitNotify" service status is unknown
                // or false, the round ends with NotifyDone untouched.
                if (!RemoteServerStateHolder.CurrentHolder.IsOnline(RemoteServers))
                {
                    return true; // '--off-line
                }
                var st = RemoteServerStateHolder.CurrentHolder.GetServiceStatus(RemoteServers, "DoctorVisitNotify");
                if (!st.HasValue || !st.Value)
                {
                    return true; // '--off-line
                }
                DataObject doRequestNew = DataObject.GetNewInstance("get_doctor_visit_notify2");
                // The ids are joined with ";" (for example "a;b"); with an empty set the string is
                // empty.
                doRequestNew.SetString("notify_done", String.Join(";", NotifyDone));
                DataObject doResponse = DORVEZO.Server.Services.PortalService.SendMessage(doRequestNew.Xml, RemoteServers.EndpointName.Value, RemoteServers.IP.Value, RemoteServers.RemoteServersID.Value);
                // A reply with the wrong name or a non-zero "result" ends the round before
                // NotifyDone is cleared, so the same ids are reported again next time.
                if (doResponse.Name != "doctor_visit_notify_list")
                {
                    return true;
                }
                if (doResponse.GetInt("result")!=0)
                {
                    return true;
                }
                // Only reached after a valid reply, so the remote side has received these ids
                // before the local records change.
                if (NotifyDone.Count > 0)
                {
                    // The index divided by 100 gives the group, so 250 ids become IN queries of
                    // 100, 100 and 50.
                    foreach(var xgrp in NotifyDone.Select((p,i)=>new {p=p,i=i}).GroupBy(xi=>xi.i / 100, xi=>xi.p).Select(g=>g.ToList()))
                    {
                        var lpuIDs = xgrp.Select(p => new ConstOperand(p)).ToArray();
                        var lpuLexemList = new LexemList(lpuIDs);
                        var notifyDelCrs = new Criteria();
                        notifyDelCrs.Add(new Criterion(new GEst.Expression.Path(DOCTOR_VISIT_NOTIFY.siaDoctorVisitNotifyRSID), lpuLexemList, GEst.Expression.CriterionOperator.In));
                        // Only records still at status 0 are moved to status 1, which marks them
                        // as reported.
                        notifyDelCrs.Add(new Criterion(DOCTOR_VISIT_NOTIFY.sichStatus, new ConstOperand(0)));
                        var notifyDelQuery = new Query("DORVEZO.DOCTOR_VISIT_NOTIFY", notifyDelCrs);
                        var notifyDelete = notifyDelQuery.Run();
                        foreach (DOCTOR_VISIT_NOTIFY notifyObj in notifyDelete)
                        {
                            notifyObj.Status.Value = 1;
                            notifyObj.Save();
                        }
                    }
                    // Cleared here and refilled at the end of the round, so an exception between
                    // the two leaves this round's visits out of the set.
                    NotifyDone.Clear();
                }
                var visits = doResponse.GetList("visits");
                if (visits.Count == 0)
                {
                    return true;
                }
                if (visits.Count > 1000)
                {
                    timeout = TimeSpan.Zero;
                }
                // cardFileMap groups visits by patient id, so a patient with three visits has one
                // key and a list of three; personnelLPUIds collects the distinct post ids.
                var cardFileMap = new Dictionary<Guid, List<DataObject>>();
                var posts = new Dictionary<Guid, PERSONNEL>();
                var personnelLPUIds = new HashSet<Guid>();
                foreach(DataObject visit in visits)
                {
                    var patientId = visit.GetGuid("patient_id");
                    if (!cardFileMap.TryGetValue(patientId, out var lst))
                    {
                        lst = new List<DataObject>();
                        cardFileMap.Add(patientId, lst);
                    }
                    lst.Add(visit);
                    var postId = visit.GetGuid("post_id");
                    if (!personnelLPUIds.Contains(postId))
                    {
                        personnelLPUIds.Add(postId);
                    }
                }
                // Resolves each remote post id to its PERSONNEL in chunks of 100; when several
                // rows share a post id, the first one read is kept.
                foreach (var xgrp in personnelLPUIds.Select((p, i) => new { p = p, i = i }).GroupBy(xi => xi.i / 100, xi => xi.p).Select(g => g.ToList()))
                {
                    var idsO = xgrp.Select(p => new ConstOperand(p)).ToArray();
                    var idsLexemList = new LexemList(idsO);
                    var qCrs = new Criteria();
                    qCrs.Add(new Criterion(new GEst.Expression.Path(PERSONNEL_LPU.siaRemotePostID), idsLexemList, GEst.Expression.CriterionOperator.In));
                    var q = new Query("DORVEZO.PERSONNEL_LPU", qCrs);
                    q.ReturnAttributes.Add(new GEst.Expression.Path(PERSONNEL_LPU.sipPersonnel));
                    q.ReturnAttributes.Add(new GEst.Expression.Path(PERSONNEL_LPU.siaRemotePostID));
                    foreach (PERSONNEL_LPU personnelLPU in q.Run())
                    {
                        if (!personnelLPU.RemotePostID.IsNull && !posts.ContainsKey(personnelLPU.RemotePostID.Value))
                        {
                            posts.Add(personnelLPU.RemotePostID.Value, (PERSONNEL)personnelLPU.Personnel.GetTheSameObject());
                        }
                    }
                }
                // Loads, in chunks of 100 patient ids, the card files linked to this remote server
                // whose login status is 1, with names, e-mail and existing notification ids
                // returned alongside.
                foreach (var xgrp in cardFileMap.Keys.Select((p, i) => new { id = p, index = i }).GroupBy(xi => xi.index / 100, xi=>xi.id).Select(g=>g.ToList()))
                {
                    var cardFileIDs = xgrp.Select(p => new ConstOperand(p)).ToArray();
                    var cardFileLexemList = new LexemList(cardFileIDs);
                    var crcf = new Criteria();
                    crcf.Add(new Criterion(new GEst.Expression.Path(CARD_FILE_REMOTE_SERVER.sipRemoteServers), new BaseObjectOperand(RemoteServers)));
                    crcf.Add(new Criterion(new GEst.Expression.Path(CARD_FILE_REMOTE_SERVER.siaPatientId), cardFileLexemList, GEst.Expression.CriterionOperator.In));
                    crcf.Add(new Criterion(new GEst.Expression.Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.sichStatus }), new ConstOperand(1)));
                    var qcf = new Query("DORVEZO.CARD_FILE_REMOTE_SERVER", crcf);
                    qcf.ReturnAttributes.Add(new GEst.Expression.Path(CARD_FILE_REMOTE_SERVER.siaPatientId));
                    qcf.ReturnAttributes.Add(new GEst.Expression.Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaLastName }));
                    qcf.ReturnAttributes.Add(new GEst.Expression.Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaFirstName }));
                    qcf.ReturnAttributes.Add(new GEst.Expression.Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaFatherName }));
                    qcf.ReturnAttributes.Add(new GEst.Expression.Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaEmail }));
                    qcf.ReturnAttributes.Add(new GEst.Expression.Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sicDoctorVisitNotifys, DOCTOR_VISIT_NOTIFY.siaDoctorVisitNotifyRSID }));
                    // The ACLs are loaded only in debug mode, because only the debug filter below
                    // reads them.
                    if (debug)
                    {
                        qcf.ReturnAttributes.Add(new GEst.Expression.Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.sicAcls, GEst.Expression.Step.All }));
                    }
                    var resultCardFiles = qcf.Run();
                    foreach (CARD_FILE_REMOTE_SERVER pcf in resultCardFiles)
                    {
                        // A patient whose e-mail fails checkEmail gets no notification, yet their
                        // visits are still added to NotifyDone at the end.
                        if (!EmailSmsMessagesHelper.checkEmail(pcf.CardFile.LoginInfo.Email.Value))
                        {
                            continue;
                        }
                        // Every card file returned has a patient id from this chunk, so the key is
                        // present in cardFileMap.
                        var visitsX=cardFileMap[pcf.PatientId.Value];
                        foreach (var visit in visitsX)
                        {
                            var visitId = visit.GetGuid("visit_id");
                            if (debug)
                            {
                                // In debug mode a visit is processed only if the login has at
                                // least one ACL and every ACL has privilege 100 with no remote
                                // LPU, site region or personnel attached.
                                if (pcf.CardFile.LoginInfo.Acls.Count == 0)
                                {
                                    continue;
                                }
                                Boolean skipFlag = false;
                                foreach(ACL acl in pcf.CardFile.LoginInfo.Acls)
                                {
                                    if (acl.Privilege.Value != 100)
                                    {
                                        skipFlag = true;
                                        break;
                                    }
                                    if (acl.RemoteLpu!=null || acl.SiteRegion!=null || acl.Personnel!=null)
                                    {
                                        skipFlag = true;
                                        break;
                                    }
                                }
                                if (skipFlag)
                                {
                                    continue;
                                }
                            }
                            Boolean isExists = false;
                            // Skips visits that already have a notification on this card file,
                            // matched by the remote visit id.
                            foreach (DOCTOR_VISIT_NOTIFY dn in pcf.CardFile.DoctorVisitNotifys)
                            {
                                if (dn.DoctorVisitNotifyRSID.Value.CompareTo(visitId) == 0)
                                {
                                    isExists = true;
                                    break;
                                }
                            }
                            if (!isExists)
                            {
                                var lpuCode = visit.GetString("lpu_code");
                                // The visit is dropped when the clinic code or branch code is not
                                // known locally.
                                var remoteLpu = RemoteLpuHolder.CurrentHolder.GetRemoteLPUByLpuCode(lpuCode);
                                if (remoteLpu != null)
                                {
                                    var branchCode = visit.GetString("branch_code");
                                    var remoteBranch = RemoteLpuHolder.CurrentHolder.GetRemoteBranch(remoteLpu, branchCode, out var isOneBranch);
                                    if (remoteBranch != null)
                                    {
                                        // A notification is created only when GetRemoteBranch
                                        // reports the branch through isOneBranch.
                                        if (isOneBranch)
                                        {
                                            // Builds "clinic, branch (address)" from the short
                                            // names and the branch's short address, used both as
                                            // the stored LPU name and in the message.
                                            var lpuAndBranch = String.Format("{0}, {1} ({2})", remoteLpu.ShortName.Value, remoteBranch.ShortName.Value, remoteBranch.Address.ShortAddressString.Value);
                                            var siteUri = SiteHolder.CurrentHolder.GetSiteUriByLpu(remoteLpu);
                                            var postId = visit.GetGuid("post_id");
                                            // The speciality is stored and sent in lower case; a
                                            // null "speciality" would throw here and end the round
                                            // through the catch.
                                            var specType = visit.GetString("speciality").ToLowerInvariant();
                                            var doctorName = visit.GetString("doctor");
                                            // Any positive is_movement_result gives questionnaire
                                            // type 1, otherwise 0.
                                            var isMovementResult = (visit.GetInt("is_movement_result")) > 0;
                                            var dvn = (DOCTOR_VISIT_NOTIFY)BaseObject.GetInstance("DORVEZO.DOCTOR_VISIT_NOTIFY", true);
                                            dvn.DoctorVisitNotifyRSID.Value = visitId;
                                            dvn.PostID.Value = postId;
                                            dvn.DoctorFIO.Value = doctorName;
                                            dvn.DoctorSpeciality.Value = specType;
                                            dvn.LpuName.Value = lpuAndBranch;
                                            dvn.CardFile = (CARD_FILE)pcf.CardFile.GetTheSameObject();
                                            dvn.MedicalRecordRSID.Value = visit.GetGuid("medicalrecord_id");
                                            dvn.RemoteBranch = (REMOTE_BRANCH)remoteBranch.GetTheSameObject();
                                            dvn.RemoteLpu = (REMOTE_LPU)remoteLpu.GetTheSameObject();
                                            dvn.Status.Value = 0;
                                            dvn.AnketaType.Value = isMovementResult ? 1 : 0;
                                            
                                            var p = pcf.CardFile;
                                            // Last name and first name, plus the father name only
                                            // when it is neither null nor empty, for example "A B"
                                            // or "A B C".
                                            var personFIO = p.LastName.Value + " " + p.FirstName.Value;
                                            if (!p.FatherName.IsNull && p.FatherName.Value != String.Empty)
                                            {
                                                personFIO += " " + p.FatherName.Value;
                                            }
                                            // The personnel link stays unset when the post id did
                                            // not resolve in the lookup above.
                                            if (posts.TryGetValue(postId, out var person))
                                            {
                                                dvn.Personnel = person;
                                            }
                                            var doctorFIOEmail = String.Format("{0} ({1})", doctorName, specType);
                                            // Saved before sending, so the new record's id can be
                                            // passed to either message.
                                            dvn.Save();
                                            // An e-mail goes out only to an address that is
                                            // present, non-empty and activated; otherwise the
                                            // login gets the user notification variant instead.
                                            if (!pcf.CardFile.LoginInfo.Email.IsNull && !String.IsNullOrEmpty( pcf.CardFile.LoginInfo.Email.Value) && pcf.CardFile.LoginInfo.IsEmailActivated.Value)
                                                EmailSmsMessagesHelper.SendDoctorVisitNotify2(siteUri, pcf.CardFile.LoginInfo.Email.Value, lpuAndBranch, personFIO, doctorFIOEmail, dvn.DoctorVisitNotifyID.Value.ToString());
                                            else
                                                EmailSmsMessagesHelper.SendDoctorVisitNotify2UserNotification(siteUri, lpuAndBranch, personFIO, doctorFIOEmail, dvn.DoctorVisitNotifyID.Value.ToString(), pcf.CardFile.LoginInfo);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Every visit of this reply is recorded, whether or not a notification was created
                // for it, so each one is reported as done on the next request.
                foreach (var item in cardFileMap)
                {
                    foreach (var visit in item.Value)
                    {
                        var visitId = visit.GetGuid("visit_id");
                        if (!NotifyDone.Contains(visitId))
                        {
                            NotifyDone.Add(visitId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only traced; the round still returns true and the next one
                // proceeds.
                GEst.Common.TraceWrapper.WriteLine(String.Format("Ошибка DoctorVisitNotifyHolder:{0}", ex.ToString()));
            }
            finally
            {
                SecurityManager.BypassSecurity = false;
            }
            return true;
        }
    }
    /// <summary>
    /// Keeps one notification thread per active remote server, keyed by the server's id, and keeps
    /// that map in step with changes to REMOTE_SERVERS records.
    /// </summary>
    internal class DoctorVisitNotifyHolder : CachedDataHolder<Guid, DoctorVisitNotify>
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "DoctorVisitNotifyHolder");
        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed holder.
        /// </summary>
        public static DoctorVisitNotifyHolder CurrentHolder;
        public DoctorVisitNotifyHolder()
        {
            Description = "Холдер анкетирования посещений";
            CurrentHolder = this;
        }
        /// <summary>
        /// Subscribes to inserts, updates and deletes of REMOTE_SERVERS, which Notify handles after
        /// the process executes.
        /// </summary>
        public override List<ProcessKey> GetNotifyKeys()
        {
            var result = base.GetNotifyKeys();
            result.Add(new ProcessKey("KERNEL_INSERT", "DORVEZO.REMOTE_SERVERS"));
            result.Add(new ProcessKey("KERNEL_UPDATE", "DORVEZO.REMOTE_SERVERS"));
            result.Add(new ProcessKey("KERNEL_DELETE", "DORVEZO.REMOTE_SERVERS"));
            return result;
        }
        /// <summary>
        /// Declares the dependency on RemoteServerHolder, whose CurrentHolder OnStart reads.
        /// </summary>
        public override System.Collections.Generic.IList<ComponentKey> GetReferences()
        {
            var res = base.GetReferences();
            res.Add(RemoteServerHolder.Key);
            return res;
        }
        static bool _firstStart = true;
        /// <summary>
        /// Starts a thread for each active remote server known at start; inactive ones get no
        /// entry.
        /// </summary>
        protected override void OnStart(Dictionary<string, object> data)
        {
            base.OnStart(data);
            foreach (REMOTE_SERVERS site in RemoteServerHolder.CurrentHolder.GetValues())
            {
                if (site.IsActive.Value)
                {
                    var pt = new DoctorVisitNotify(site);
                    innerHashtable.Add(site.RemoteServersID.Value, pt);
                    pt.Start();
                }
            }
        }

        /// <summary>
        /// Asks each thread to stop with a zero wait, so the holder does not block on them.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            foreach (DoctorVisitNotify pt in innerHashtable.Values)
            {
                pt.TryStop(TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Acts only after the process has executed, so the record passed in already carries its
        /// new state.
        /// </summary>
        public override void Notify(NotifyStage stage, VCLib.Common.Process process, VCLib.Common.ProcessOutput processOutput)
        {
            if (stage == NotifyStage.AfterProcessExecution)
            {
                REMOTE_SERVERS siteRegion = (DORVEZO.Entities.REMOTE_SERVERS)process.Object;
                // The writer lock covers every change to innerHashtable below and is released in
                // the finally block.
                AcquireWriterLock();
                try
                {
                    switch (process.Name)
                    {
                        case "KERNEL_INSERT":
                            {
                                if (!siteRegion.IsActive.Value)
                                {
                                    break;
                                }
                                DoctorVisitNotify sr = new DoctorVisitNotify(siteRegion);
                                innerHashtable.Add(siteRegion.RemoteServersID.Value, sr);
                                sr.Start();
                                break;
                            }
                        case "KERNEL_UPDATE":
                            {
                                // An active server's thread is replaced: any existing one is
                                // stopped and removed, then a new one is built from the updated
                                // record and started.
                                if (siteRegion.IsActive.Value)
                                {
                                    if (innerHashtable.ContainsKey(siteRegion.RemoteServersID.Value))
                                    {
                                        DoctorVisitNotify sr = innerHashtable[siteRegion.RemoteServersID.Value];
                                        if (sr != null)
                                        {
                                            sr.Stop();
                                            innerHashtable.Remove(siteRegion.RemoteServersID.Value);
                                        }
                                    }
                                    {
                                        DoctorVisitNotify sr = new DoctorVisitNotify(siteRegion);
                                        innerHashtable.Add(siteRegion.RemoteServersID.Value, sr);
                                        sr.Start();
                                    }
                                    break;
                                }
                                // An inactive server has its thread stopped and removed if one
                                // exists; with no entry nothing happens.
                                if (!innerHashtable.ContainsKey(siteRegion.RemoteServersID.Value))
                                {
                                    break;
                                }
                                {
                                    DoctorVisitNotify sr = innerHashtable[siteRegion.RemoteServersID.Value];
                                    if (sr == null)
                                    {
                                        break;
                                    }
                                    sr.Stop();
                                    innerHashtable.Remove(siteRegion.RemoteServersID.Value);
                                }
                                break;
                            }
                        // A deleted server's thread is stopped and removed if one exists.
                        case "KERNEL_DELETE":
                            {
                                if (innerHashtable.ContainsKey(siteRegion.RemoteServersID.Value))
                                {
                                    DoctorVisitNotify sr = innerHashtable[siteRegion.RemoteServersID.Value];
                                    if (sr != null)
                                    {
                                        sr.Stop();
                                        innerHashtable.Remove(siteRegion.RemoteServersID.Value);
                                    }
                                }
                                break;
                            }
                    }
                }
                finally
                {
                    ReleaseWriterLock();
                }
            }
        }
    }
}
