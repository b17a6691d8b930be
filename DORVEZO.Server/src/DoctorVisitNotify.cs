/*
 * Polls one remote server for recent doctor visits and notifies the matching patients, either by
 * email or by a user notification. Each round it first sends back the visit ids handled in the
 * previous round; when the reply is accepted, it marks the matching unmarked SENT_MESSAGES rows as
 * treated. It then chooses a protocol by whether the reply has a "NewVersion" key. The newer path
 * skips visits that already have a SENT_MESSAGES row. The older path skips visits already linked
 * to one of the card file's DOCTOR_VISIT_REVIEW rows, and otherwise creates a new review. The
 * NotifyDone set carries visit ids from one Loop call to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GEst.Common;
using VCLib.Extensions;
using GEst.Expression;
using VCLib.Common;
using VCLib.Crypto;
using DORVEZO.Entities;
using GEst;
using GEst.Processes;
using DORVEZO.Server.Services;
using GEst.Security;
using GEst.Threading;
using VCLib.SDProcessing;

namespace DORVEZO.Server
{
  /// <summary>
  /// Runs Loop repeatedly on its own thread for one REMOTE_SERVERS row, keeping the set of handled
  /// visit ids between calls.
  /// </summary>
  class DoctorVisitNotify : GEst.Threading.SafeLoopThread
  {
    /// <summary>
    /// The remote server this instance polls. It supplies the endpoint, the IP address and the id
    /// for each request, and it filters the card file lookups to this server.
    /// </summary>
    private REMOTE_SERVERS RemoteServers { get; set; }
    /// <summary>
    /// Visit ids taken from the last accepted reply. They are sent back in the next request and
    /// used to mark SENT_MESSAGES rows as treated, then cleared.
    /// </summary>
    private HashSet<Guid> NotifyDone { get; set; }

    /// <summary>
    /// One thread per remote server; the set of handled visit ids starts empty.
    /// </summary>
    public DoctorVisitNotify(REMOTE_SERVERS site) : base("DoctorVisitNotifyHolder:" + site.RemoteServersID.Value.ToString())
    {
      this.RemoteServers = site;
      this.NotifyDone = new HashSet<Guid>();
    }

    /// <summary>
    /// One polling round. Every path returns true and sets timeout: one minute normally, or zero
    /// when the reply holds more than 1000 visits. Steps that depend on each other run in order:
    /// acknowledge the previous ids, gather this round's visits, notify, and record the new ids.
    /// </summary>
    protected override bool Loop(out TimeSpan timeout)
    {
      // Security is bypassed for the queries and saves below. The finally block turns it off again
      // on every return and exception inside the try.
      SecurityManager.BypassSecurity = true;
      timeout = TimeSpan.FromMinutes(1);
      bool debug = true;
      // The debug mode stays on unless the key exists and its value is exactly "0". Any other
      // value keeps the ACL filtering and the ACL prefetch below.
      var kv = KeyValueHolder.CurrentHolder.GetValue("DoctorVisitNotifyDebug", true);
      if (kv != null && kv.Value.Value == "0")
      {
        debug = false;
      }
      try
      {
        // An offline server or a disabled or unknown service status ends the round early.
        // NotifyDone is left untouched, so the same ids are resent next time.
        if (!RemoteServerStateHolder.CurrentHolder.IsOnline(this.RemoteServers))
        {
          return true;
        }
        var sD = RemoteServerStateHolder.CurrentHolder.GetServiceStatus(this.RemoteServers, "DoctorVisitNotify");
        if (!sD.HasValue || (!sD.Value))
        {
          return true;
        }
        // The request lists the previous round's visit ids joined by ';'. For example, two ids a
        // and b are sent as "a;b".
        DataObject load = DataObject.GetNewInstance("get_doctor_visit_notify");
        load.SetString("notify_done", String.Join(";", NotifyDone));
        DataObject res = DORVEZO.Server.Services.PortalService.SendMessage(load.Xml, this.RemoteServers.EndpointName.Value, this.RemoteServers.IP.Value, this.RemoteServers.RemoteServersID.Value);
        // A reply with an unexpected name or a non-zero result ends the round before anything is
        // marked. The pending ids stay in NotifyDone for the next attempt.
        if (res.Name != "doctor_visit_notify_list")
        {
          return true;
        }
        if (res.GetInt("result") != 0)
        {
          return true;
        }
        if(NotifyDone.Count > 0)
        {
          // Ids are split by position into batches of 100 for the IN query; for example, 250 ids
          // give batches of 100, 100 and 50. Only rows not yet treated are matched. All saves are
          // collected into one process and run together.
          var groups = NotifyDone.Select((p, i) => new { p, i }).GroupBy(xi => xi.i / 100, xi => xi.p).Select(g => g.ToList());
          VCLib.Common.Process proc = new VCLib.Common.Process("BLANK_PROCESS");
          foreach (var group in groups)
          {
            ConstOperand[] vals = group.Select(p => new ConstOperand(p)).ToArray();
            LexemList coll = new LexemList(vals);
            Criteria cs = new Criteria();
            cs.Add(new Criterion(new Path(SENT_MESSAGES.siaFactID), coll, Criterion.COMPARE_OPERATOR_IN));
            cs.Add(new Criterion(SENT_MESSAGES.siaTreated, new ConstOperand(false)));
            Query q = new Query("DORVEZO.SENT_MESSAGES", cs);
            foreach (SENT_MESSAGES sent in q.Run())
            {
              sent.Treated.Value = true;
              proc.Add(SaveProcess.Create(sent));
            }
          }
          // NotifyDone is cleared only after the saves run. If they throw, the ids remain and are
          // acknowledged again on the next round.
          proc.Run();
          NotifyDone.Clear();
        }
        // An empty visit list ends the round here, after the previous ids have been acknowledged.
        var visits = res.GetList("visits");
        if (visits.Count == 0)
        {
          return true;
        }
        // When the reply holds more than 1000 visits, the timeout is set to zero rather than one
        // minute.
        if(visits.Count > 1000)
        {
          timeout = TimeSpan.Zero;
        }
        // Groups the visits by patient id, so that each card file row found later can look up all
        // of its visits. The same map also feeds NotifyDone at the end of the round.
        var data = new Dictionary<Guid, List<VCLib.SDProcessing.DataObject>>();
        if(res.Contains("NewVersion"))
        {
          foreach (DataObject visit in visits)
          {
            Guid patid = visit.GetGuid("patient_id");
            List<VCLib.SDProcessing.DataObject> v;
            if (!data.TryGetValue(patid, out v))
            {
              v = new List<VCLib.SDProcessing.DataObject>();
              data.Add(patid, v);
            }
            v.Add(visit);
          }
          // Patient ids are queried in batches of 100. The filters ask for rows of this remote
          // server whose login status is 1. The return attributes preload the names, the email
          // fields and the reviews, plus the ACLs in debug mode.
          var pgroups = data.Keys.Select((xi, index) => new { id = xi, index }).GroupBy(xi => xi.index / 100, xi => xi.id).Select(g => g.ToList());
          foreach (var g in pgroups)
          {
            ConstOperand[] pvals = g.Select(p => new ConstOperand(p)).ToArray();
            LexemList pc = new LexemList(pvals);
            Criteria pcs = new Criteria();
            pcs.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.sipRemoteServers), new BaseObjectOperand(this.RemoteServers)));
            pcs.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), pc, Criterion.COMPARE_OPERATOR_IN));
            pcs.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.sichStatus), new ConstOperand(1)));
            Query pq = new Query("DORVEZO.CARD_FILE_REMOTE_SERVER", pcs);
            pq.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId));
            pq.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaLastName }));
            pq.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaFirstName }));
            pq.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaFatherName }));
            pq.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaEmail }));
            pq.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaIsEmailActivated }));
            pq.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sicDoctorVisitReviews, DOCTOR_VISIT_REVIEW.siaVisitID }));
            if (debug)
              pq.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.sicAcls , Step.All}));
            foreach (CARD_FILE_REMOTE_SERVER crs in pq.Run())
            {
              // A card file goes on only if it has no email, or its email passes checkEmail.
              if(crs.CardFile.LoginInfo.Email.IsNull || EmailSmsMessagesHelper.checkEmail(crs.CardFile.LoginInfo.Email.Value))
              {
                // The key is present because the query only matched patient ids taken from data.
                foreach (DataObject visit in data[crs.PatientId.Value])
                {
                  string visitId = visit.GetString("visit_id");                
                  // A visit that already has any SENT_MESSAGES row for its id, treated or not, is
                  // skipped. This stops repeat notifications across rounds.
                  Criterion ct = new Criterion(new Path(SENT_MESSAGES.siaFactID), new ConstOperand(visitId));
                  Query qsmf = new Query("DORVEZO.SENT_MESSAGES", ct);
                  var l = qsmf.Run();
                  if(l.Count > 0)
                  {
                    continue;
                  }
                  DateTime visitDate = visit.GetDateTime("date");
                  // Visits older than 14 days are skipped. For example, a visit 15 days ago is
                  // dropped, while one exactly 14 days ago is kept, because the difference is not
                  // greater than 14 days.
                  if (DateTime.Now - visitDate > TimeSpan.FromDays(14))
                  {
                    continue;
                  }
                  // In debug mode, the notification goes ahead only if the login has at least one
                  // ACL. Every ACL must have privilege 100 and no RemoteLpu, SiteRegion or
                  // Personnel link. A single ACL with privilege 50 skips the visit.
                  if(debug)
                  {
                    if (crs.CardFile.LoginInfo.Acls.Count == 0)
                    {
                      continue;
                    }
                    bool acl_trick = false;
                    foreach (ACL acl in crs.CardFile.LoginInfo.Acls)
                    {
                      if(acl.Privilege.Value != 100)
                      {
                        acl_trick = true;
                        break;
                      }
                      if(acl.RemoteLpu != null || acl.SiteRegion != null || acl.Personnel != null)
                      {
                        acl_trick = true;
                        break;
                      }
                    }
                    if(acl_trick)
                    {
                      continue;
                    }
                  }
                  string lpucode = visit.GetString("lpu_code");
                  // The lpu code must resolve to a REMOTE_LPU, and the branch code must give a
                  // non-null branch with fnd set. Otherwise the visit is skipped without any
                  // message or record.
                  REMOTE_LPU rlpu = RemoteLpuHolder.CurrentHolder.GetRemoteLPUByLpuCode(lpucode);
                  if (rlpu is null)
                  {
                    continue;
                  }
                  string branchcode = visit.GetString("branch_code");
                  bool fnd;
                  REMOTE_BRANCH branch = RemoteLpuHolder.CurrentHolder.GetRemoteBranch(rlpu, branchcode, out fnd);
                  if (branch is null)
                  {
                    continue;
                  }
                  if (!fnd)
                  {
                    continue;
                  }
                  // Builds the displayed place as "lpu short name, branch short name (short
                  // address)".
                  string lpuname = String.Format("{0}, {1} ({2})", rlpu.ShortName.Value, branch.ShortName.Value, branch.Address.ShortAddressString.Value);
                  Uri siteUri = SiteHolder.CurrentHolder.GetSiteUriByLpu(rlpu);
                  Guid postId = visit.GetGuid("post_id");
                  string speciality = visit.GetString("speciality");
                  string doctor = visit.GetString("doctor");
                  CARD_FILE cf = crs.CardFile as CARD_FILE;
                  // The patient's name is the last name plus the first name, with the father name
                  // added only when it is non-null and non-empty.
                  String cardFileName = cf.LastName.Value + " " + cf.FirstName.Value;
                  if(!cf.FatherName.IsNull && cf.FatherName.Value != String.Empty)
                  {
                    cardFileName += " " + cf.FatherName.Value;
                  }
                  string doctorString = String.Format("{0} ({1})", doctor, speciality);
                  // Email goes out only when the address is set, non-empty and activated. In every
                  // other case the user notification path is used instead.
                  if (!crs.CardFile.LoginInfo.Email.IsNull && !String.IsNullOrEmpty(crs.CardFile.LoginInfo.Email.Value) && crs.CardFile.LoginInfo.IsEmailActivated.Value)
                  {
                    EmailSmsMessagesHelper.SendDoctorVisitMailMessage(siteUri, crs.CardFile.LoginInfo.Email.Value, lpuname, cardFileName, doctorString, visitDate, visitId, crs.CardFile.CardFileID.Value);
                  }
                  else
                  {
                    EmailSmsMessagesHelper.SendDoctorVisitUserNotification(crs.CardFile.LoginInfo, siteUri, lpuname, cardFileName, doctorString, visitDate, visitId, crs.CardFile.CardFileID.Value);
                  }
                  // Records the notification with Treated false. Next round, this visit id is
                  // acknowledged through NotifyDone, the row is marked treated, and the check
                  // above skips the visit from then on.
                  SENT_MESSAGES sent = BaseObject.GetInstance("DORVEZO.SENT_MESSAGES", true) as SENT_MESSAGES;
                  sent.FactID.Value = Guid.Parse(visitId);
                  sent.Treated.Value = false;
                  sent.RemoteLpu = rlpu.GetTheSame<REMOTE_LPU>();
                  sent.Save();
                }
              }
            }
          }
        }
        else
        {
          // Older protocol. Doctor post ids are gathered without repeats, and their PERSONNEL_LPU rows are
          // looked up in batches of 100 so each review can be linked to its doctor. The first
          // PERSONNEL_LPU row for a post id wins.
          Dictionary<Guid, PERSONNEL_LPU> ps = new Dictionary<Guid, PERSONNEL_LPU>();
          // Collects the distinct doctor post ids alongside the patient grouping, so the
          // PERSONNEL_LPU lookup runs once per id.
          var set = new HashSet<Guid>();
          foreach(DataObject visit in visits)
          {
            Guid patid = visit.GetGuid("patient_id");
            List<VCLib.SDProcessing.DataObject> v;
            if (!data.TryGetValue(patid, out v))
            {
              v = new List<VCLib.SDProcessing.DataObject>();
              data.Add(patid, v);
            }
            v.Add(visit);
            Guid postId = visit.GetGuid("post_id");
            if(!set.Contains(postId))
            {
              set.Add(postId);
            }
          }
          var pgroups = set.Select((xi, index) => new { id = xi, index }).GroupBy(xi => xi.index / 100, xi => xi.id).Select(g => g.ToList());
          foreach (var pgroup in pgroups)
          {
            ConstOperand[] pvals = pgroup.Select(p => new ConstOperand(p)).ToArray();
            LexemList pc = new LexemList(pvals);
            Criteria pcs = new Criteria();
            pcs.Add(new Criterion(new Path(PERSONNEL_LPU.siaRemotePostID), pc, Criterion.COMPARE_OPERATOR_IN));
            Query pq = new Query("DORVEZO.PERSONNEL_LPU", pcs);
            pq.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sipPersonnel));
            pq.ReturnAttributes.Add(new Path(PERSONNEL_LPU.siaRemotePostID));
            foreach (PERSONNEL_LPU pcard in pq.Run())
            {
              // Rows without a RemotePostID are ignored.
              if (!pcard.RemotePostID.IsNull && !ps.ContainsKey(pcard.RemotePostID.Value))
              {
                ps.Add(pcard.RemotePostID.Value, pcard.GetTheSame<PERSONNEL_LPU>());
              }
            }
          }
          // Same batched card file lookup as the newer path: 100 patient ids per query, this
          // server only, login status 1.
          var groups = data.Keys.Select((xi, index) => new { id = xi, index }).GroupBy(xi => xi.index / 100, xi => xi.id).Select(g => g.ToList());
          foreach (var group in groups)
          {
            ConstOperand[] vals = group.Select(p=> new ConstOperand(p)).ToArray();
            LexemList coll = new LexemList(vals);
            Criteria criteria = new Criteria();
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.sipRemoteServers), new BaseObjectOperand(this.RemoteServers)));
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), coll, Criterion.COMPARE_OPERATOR_IN));
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.sichStatus), new ConstOperand(1)));
            Query q = new Query("DORVEZO.CARD_FILE_REMOTE_SERVER", criteria);
            q.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId));
            q.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaLastName }));
            q.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaFirstName }));
            q.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaFatherName }));
            q.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaEmail }));
            q.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaIsEmailActivated }));
            q.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sicDoctorVisitReviews, DOCTOR_VISIT_REVIEW.siaVisitID }));
            if(debug)
              q.ReturnAttributes.Add(new Path(new ILexem[] { CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.sicAcls, Step.All }));
            foreach (CARD_FILE_REMOTE_SERVER cs in q.Run())
            {
              // Card files whose email fails checkEmail are skipped. A missing email is let
              // through.
              if (cs.CardFile.LoginInfo.Email.IsNull || EmailSmsMessagesHelper.checkEmail(cs.CardFile.LoginInfo.Email.Value))
              {
                foreach (DataObject visit in data[cs.PatientId.Value])
                {
                  DateTime visitDate = visit.GetDateTime("date");
                  if (DateTime.Now - visitDate > TimeSpan.FromDays(14))
                  {
                    continue;
                  }
                  // When the visit has no visitrs_id, the review comparison below uses Guid.Empty.
                  Guid visitrs_id = Guid.Empty;
                  if (visit.Contains("visitrs_id"))
                  {
                    visitrs_id = visit.GetGuid("visitrs_id");
                  }
                  // The same debug ACL filter as in the newer path.
                  if(debug)
                  {
                    if (cs.CardFile.LoginInfo.Acls.Count == 0)
                    {
                      continue;
                    }
                    bool acl_trick = false;
                    foreach (ACL acl in cs.CardFile.LoginInfo.Acls)
                    {
                      if (acl.Privilege.Value != 100)
                      {
                        acl_trick = true;
                        break;
                      }
                      if (acl.RemoteLpu != null || acl.SiteRegion != null || acl.Personnel != null)
                      {
                        acl_trick = true;
                        break;
                      }
                    }
                    if (acl_trick)
                    {
                      continue;
                    }
                  }
                  // A visit is skipped when the card file already has a review whose VisitID
                  // equals the visit's visitrs_id.
                  bool finded = false;
                  foreach (DOCTOR_VISIT_REVIEW rtrv in cs.CardFile.DoctorVisitReviews)
                  {
                    Guid cVisitId = rtrv.VisitID.Value;
                    if(cVisitId.CompareTo(visitrs_id) == 0)
                    {
                      finded = true;
                      break;
                    }
                  }
                  if (finded)
                  {
                    continue;
                  }
                  string lpucode = visit.GetString("lpu_code");
                  REMOTE_LPU rlpu = RemoteLpuHolder.CurrentHolder.GetRemoteLPUByLpuCode(lpucode);
                  if (rlpu is null)
                  {
                    continue;
                  }
                  string branchcode = visit.GetString("branch_code");
                  bool fnd;
                  REMOTE_BRANCH branch = RemoteLpuHolder.CurrentHolder.GetRemoteBranch(rlpu, branchcode, out fnd);
                  if (branch is null)
                  {
                    continue;
                  }
                  if (!fnd)
                  {
                    continue;
                  }
                  string lpuname = String.Format("{0}, {1} ({2})", rlpu.ShortName.Value, branch.ShortName.Value, branch.Address.ShortAddressString.Value);
                  Uri siteUri = SiteHolder.CurrentHolder.GetSiteUriByLpu(rlpu);
                  Guid postId = visit.GetGuid("post_id");
                  string speciality = visit.GetString("speciality");
                  string doctor = visit.GetString("doctor");
                  // The new review starts with status 1, empty text, zero comments and a zero
                  // rating. It is tied to the card file, the login, the branch and the lpu.
                  // VisitID is set only when the visit carries visitrs_id.
                  DOCTOR_VISIT_REVIEW review = BaseObject.GetInstance("DORVEZO.DOCTOR_VISIT_REVIEW", true) as DOCTOR_VISIT_REVIEW;
                  review.Status.Value = 1;
                  review.PostID.Value = postId;
                  review.VisitRSID.Value = visit.GetGuid("visit_id");
                  review.DoctorFIO.Value = doctor;
                  review.DoctorSpeciality.Value = speciality;
                  review.LpuName.Value = lpuname;
                  review.CardFile = cs.CardFile.GetTheSame<CARD_FILE>();
                  review.VisitDate.Value = visitDate;
                  review.LoginInfo = cs.CardFile.LoginInfo.GetTheSame<LOGIN_INFO>();
                  review.Text.Value = string.Empty;
                  review.CountComment.Value = 0;
                  review.Rating.Value = (decimal)0;
                  review.RemoteBranch = branch.GetTheSame<REMOTE_BRANCH>();
                  review.RemoteLpu = rlpu.GetTheSame<REMOTE_LPU>();
                  if (visit.Contains("visitrs_id"))
                  {
                    review.VisitID.Value = visit.GetGuid("visitrs_id");
                  }
                  CARD_FILE cf = cs.CardFile as CARD_FILE;
                  String cardFileName = cf.LastName.Value + " " + cf.FirstName.Value;
                  if (!cf.FatherName.IsNull && cf.FatherName.Value != String.Empty)
                  {
                    cardFileName += " " + cf.FatherName.Value;
                  }
                  PERSONNEL_LPU p;
                  // The review is linked to a PERSONNEL_LPU row only when one was found for the
                  // visit's post id. Otherwise the link is left unset.
                  if (ps.TryGetValue(postId, out p))
                  {
                    review.PersonnelLpu = p;
                  }
                  string doctorString = String.Format("{0} ({1})", doctor, speciality);
                  // The review is saved before the message is sent. Its ReviewID, not the visit
                  // id, goes into the message, along with Guid.Empty in place of the card file id.
                  review.Save();
                  if (!cs.CardFile.LoginInfo.Email.IsNull && !String.IsNullOrEmpty(cs.CardFile.LoginInfo.Email.Value) && cs.CardFile.LoginInfo.IsEmailActivated.Value)
                  {
                    EmailSmsMessagesHelper.SendDoctorVisitMailMessage(siteUri, cs.CardFile.LoginInfo.Email.Value, lpuname, cardFileName, doctorString, visitDate, review.ReviewID.Value.ToString(), Guid.Empty);
                  }
                  else
                  {
                    EmailSmsMessagesHelper.SendDoctorVisitUserNotification(cs.CardFile.LoginInfo, siteUri, lpuname, cardFileName, doctorString, visitDate, review.ReviewID.Value.ToString(), Guid.Empty);
                  }
                  // A SENT_MESSAGES row is written here too, keyed by visit_id, although this path
                  // checks reviews rather than these rows.
                  SENT_MESSAGES sent = BaseObject.GetInstance("DORVEZO.SENT_MESSAGES", true) as SENT_MESSAGES;
                  sent.FactID.Value = visit.GetGuid("visit_id");
                  sent.Treated.Value = false;
                  sent.RemoteLpu = rlpu.GetTheSame<REMOTE_LPU>();
                  sent.Save();
                }
              }
            }
          }
        }
        // Every visit in this reply goes into NotifyDone, whether it was notified or skipped. It
        // is acknowledged to the server in the next request. An exception earlier in the round
        // skips this step.
        foreach (var entry in data)
        {
          foreach (var visit in entry.Value)
          {
            Guid visitId = visit.GetGuid("visit_id");
            if (!NotifyDone.Contains(visitId))
            {
              NotifyDone.Add(visitId);
            }
          }
        }
      }
      catch (Exception e)
      {
        // Any exception is written to the trace, and the round still returns true.
        TraceWrapper.WriteLine(String.Format("Ошибка DoctorVisitNotifyHolder:{0}", e.ToString()));
      }
      finally
      {
        SecurityManager.BypassSecurity = false;
      }
      return true;
    }
  }
}
