/*
 * Keeps one MSMQ queue per configured web server and sends XML messages to all of them. Messages
 * go out when dictionary entities change, when schedules need refreshing, when a remote server
 * reports status, and when the holder stops. OnLoad opens or creates a private queue for each name
 * in the semicolon-separated WebServers setting and stores the queues as the holder's cached data.
 * Before KERNEL_INSERT/UPDATE, Notify adds LPU_branch keys to RemoteLpuHolder.ToScheduleUpdate on
 * activation and sets NO_UPDATE for narrow edits. After processing it sends
 * update_global_dictionaries unless NO_UPDATE was set. Every send goes through SendQueueMessage.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using GEst.Common;
using GEst.Common.Attributes;
using GEst.Description;
using GEst.Expression;
using VCLib.Common;
using VCLib.Entities;
using VCLib.SDProcessing;
using DORVEZO.Entities;
using MSMQ.Messaging;
using VCLib.Server.Messages;
using VCLib.Diagnostics.Configuration;

namespace DORVEZO.Server
{
  internal class DictionariesHolder : CachedDataHolder<string, MessageQueue>
  {
    public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "DictionariesHolder");
    /// <summary>
    /// Server names are appended to this path, so server "web1" uses queue
    /// ".\private$\doktor16web1".
    /// </summary>
    public static string baseQueueName = @".\private$\doktor16";
    /// <summary>
    /// Assigned in the constructor; SendScheduleUpdates and the other senders are reached through
    /// it.
    /// </summary>
    public static DictionariesHolder CurrentHolder;

    public DictionariesHolder()
    {
      CurrentHolder = this;
    }

    public override List<ProcessKey> GetNotifyKeys()
    {
      var list = base.GetNotifyKeys();
      // Changes to these entities call Notify. DORVEZO.SITE_CONTENT_FILE and the picture entities are
      // also handled in the after-process switch even though they are not listed here.
      var a = new string[]{"DORVEZO.REMOTE_SERVERS", "DORVEZO.REMOTE_LPU", "DORVEZO.REMOTE_BRANCH", 
        "DORVEZO.SITE_REGION", "DORVEZO.SITE_AREA", "DORVEZO.SITE", "DORVEZO.SITE_COUNTER", "DORVEZO.SITE_GROUP", 
        "DORVEZO.ADS_BLOCK", "DORVEZO.REMOTE_LPU_CERTIFICATE", "DORVEZO.REMOTE_LPU_DOCUMENT", "DORVEZO.ADDRESS", 
        "DORVEZO.LPU_CONTACTS", "DORVEZO.BRANCH_CONTACTS", "DORVEZO.SITE_GROUP_DICT", "DORVEZO.SITE_POPUP_BANNER",
        "VCLib.FILE"};
      foreach (var s in a)
      {
        // Each listed entity is watched for all three kernel processes.
        list.Add(new ProcessKey("KERNEL_INSERT", s));
        list.Add(new ProcessKey("KERNEL_UPDATE", s));
        list.Add(new ProcessKey("KERNEL_DELETE", s));
      }
      return list;
    }

    protected override void OnLoad(Dictionary<string, object> data)
    {
      base.OnLoad(data);
      var receivers = new Dictionary<string, MessageQueue>();
      // A missing or blank setting leaves the holder with no queues, and sends then do nothing.
      string cfg = ConfigurationManager.AppSettings["WebServers"];
      if (cfg != null)
      {
        cfg = cfg.Trim();
        if (cfg.Length > 0)
        {
          var sa = cfg.Split(';');
          foreach (string s in sa)
          {
            string server = s.Trim();
            if (server.Length > 0)
            {
              // открываем очередь
              MessageQueue queue = null;
              string queueName = baseQueueName + server;
              if (MessageQueue.Exists(queueName))
              {
                queue = new MessageQueue(queueName);
              }
              else
              {
                try
                {
                  // A queue that cannot be created is logged and left out; the other servers are
                  // still opened.
                  queue = MessageQueue.Create(queueName);
                }
                catch (Exception ex)
                {
                  TraceWrapper.WriteLine(String.Format("Ошибка при создании очереди: {0}", ex.ToString()));
                }
              }
              if (queue != null)
              {
                // The formatter matches the string bodies that SendQueueMessage sends.
                queue.Formatter = new XmlMessageFormatter(new Type[] { typeof(string) });
                // Dictionary.Add throws if the same server name appears twice in the setting.
                receivers.Add(server, queue);
              }
            }
          }
        }
      }
      // The queues become innerHashtable, which OnStop and SendQueueMessage iterate.
      SetInnerHashtable(data, receivers);
    }

    public override IList<ComponentKey> GetReferences()
    {
      IList<ComponentKey> references = base.GetReferences();
      // RemoteServerHolder.CurrentHolder is used by SendScheduleUpdates, so that holder is
      // declared as a dependency.
      references.Add(RemoteServerStateHolder.Key);
      references.Add(RemoteServerHolder.Key);
      return references;
    }

    protected override void OnStop()
    {
      // The stop message is sent with UTC time before the queues are closed; after Close no
      // further sends are possible.
      DataObject mesObj = DataObject.GetNewInstance("dorvezo_stopped");
      mesObj.SetDateTime("time", DateTime.UtcNow);
      SendQueueMessage(mesObj);
      foreach (MessageQueue mq in this.innerHashtable.Values)
      {
        mq.Close();
      }
      base.OnStop();
    }

    public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
    {
      if (stage == NotifyStage.BeforeProcess)
      {
        BaseObject o = process.Object as BaseObject;
        if (o != null)
        {
          switch (o.Description.Name)
          {
            case "DORVEZO.REMOTE_SERVERS":
              if ((process.Name == "KERNEL_UPDATE") || (process.Name == "KERNEL_INSERT"))
              {
                REMOTE_SERVERS obj = (REMOTE_SERVERS) o;
                // Reacts only when IsActive was set to true in this process, as on activation or
                // an active insert.
                if (obj.IsActive.WasEdited && obj.IsActive.Value)
                {
                  obj.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaCode));
                  obj.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaIsActive));
                  obj.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.siaCode));
                  obj.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.siaIsActive));
                  // Loads LPU and branch codes, their activity flags and Options in one fetch, for
                  // the checks and keys below.
                  obj.FetchAttributes.Add(new Path(REMOTE_SERVERS.sichOptions));
                  obj.Fetch();

                  // проверка на режим "Только загрузка статистики"
                  if ((obj.Options.Value & 2) > 0)
                  {
                    // This leaves Notify entirely, so no branch of this server is scheduled.
                    return;
                  }

                  foreach (REMOTE_LPU lpu in obj.RemoteLpus)
                  {
                    if (lpu.IsActive.Value)
                    {
                      foreach (REMOTE_BRANCH branch in lpu.RemoteBranchs)
                      {
                        if (branch.IsActive.Value)
                        {
                          // Keys join LPU and branch codes, so LPU code 12 with branch code 3
                          // gives "12_3". Only active branches of active LPUs are added.
                          RemoteLpuHolder.CurrentHolder.ToScheduleUpdate.Add(
                            String.Format("{0}_{1}", lpu.Code.Value, branch.Code.Value));
                        }
                      }
                    }
                  }
                }
              }
              break;
            case "DORVEZO.REMOTE_LPU":
              if ((process.Name == "KERNEL_UPDATE") || (process.Name == "KERNEL_INSERT"))
              {
                // Whitelisted fields add one, and any other edited plain field makes the total -1.
                // When the total is at least 1, NO_UPDATE suppresses the dictionary broadcast
                // after processing. For example, editing Rating and RatingCountVotes plus one
                // other field gives -1, so the broadcast is sent.
                int countChangeFields = 0;
                REMOTE_LPU obj = (REMOTE_LPU) o;

                foreach (IObjectField field in obj.Fields)
                {
                  IAttributeDescription attrDesc = field.Description;
                  if (field.WasEdited && !attrDesc.IsChild && !attrDesc.IsCalculating && !attrDesc.IsLink)
                  {
                    if ((attrDesc.Name == obj.SyncProcessAutoRun.Description.Name) ||
                        (attrDesc.Name == obj.Rating.Description.Name) ||
                        (attrDesc.Name == obj.RatingCountVotes.Description.Name))
                    {
                      countChangeFields++;
                    }
                    else
                    {
                      countChangeFields = -1;
                      break;
                    }
                  }
                }
                if (countChangeFields >= 1)
                {
                  process.SetParameterValue("NO_UPDATE", true);
                }

                // Scheduling here needs SyncProcessAutoRun and IsActive both edited in the same
                // process, with IsActive now true.
                if (obj.SyncProcessAutoRun.WasEdited && obj.IsActive.WasEdited && obj.IsActive.Value)
                {
                  obj.FetchAttributes.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaCode));
                  obj.FetchAttributes.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaIsActive));
                  obj.FetchAttributes.Add(new Path(REMOTE_LPU.siaCode));
                  obj.Fetch();
                  foreach (REMOTE_BRANCH branch in obj.RemoteBranchs)
                  {
                    if (branch.IsActive.Value)
                    {
                      RemoteLpuHolder.CurrentHolder.ToScheduleUpdate.Add(String.Format("{0}_{1}",
                        obj.Code.Value, branch.Code.Value));
                    }
                  }
                }
              }
              break;
            case "DORVEZO.REMOTE_BRANCH":
              if ((process.Name == "KERNEL_UPDATE") || (process.Name == "KERNEL_INSERT"))
              {
                // Same counting rule as for REMOTE_LPU, with the three hash fields and the two
                // rating fields as the only whitelisted ones.
                int countChangeFields = 0;
                REMOTE_BRANCH obj = (REMOTE_BRANCH) o;

                foreach (IObjectField field in obj.Fields)
                {
                  IAttributeDescription attrDesc = field.Description;
                  if (field.WasEdited && !attrDesc.IsChild && !attrDesc.IsCalculating && !attrDesc.IsLink)
                  {
                    if ((attrDesc.Name == obj.PersonnelHash.Description.Name) ||
                        (attrDesc.Name == obj.TerritoryHash.Description.Name) ||
                        (attrDesc.Name == obj.ServiceHash.Description.Name) ||
                        (attrDesc.Name == obj.Rating.Description.Name) ||
                        (attrDesc.Name == obj.RatingCountVotes.Description.Name))
                    {
                      countChangeFields++;
                    }
                    else
                    {
                      countChangeFields = -1;
                      break;
                    }
                  }
                }
                if (countChangeFields >= 1)
                {
                  process.SetParameterValue("NO_UPDATE", true);
                }

                // Activating a branch schedules only that branch, keyed with its parent LPU's
                // code.
                if (obj.IsActive.WasEdited && obj.IsActive.Value)
                {
                  obj.FetchAttributes.Add(new Path(REMOTE_BRANCH.siaCode));
                  obj.FetchAttributes.Add(new Path(REMOTE_BRANCH.sipRemoteLpu, REMOTE_LPU.siaCode));
                  obj.Fetch();
                  RemoteLpuHolder.CurrentHolder.ToScheduleUpdate.Add(
                    String.Format("{0}_{1}", obj.RemoteLpu.Code.Value, obj.Code.Value));
                }
              }
              break;
          }
        }
      }
      else if (stage == NotifyStage.AfterProcess)
      {
        BaseObject o =  process.Object as BaseObject;
        if (o != null)
        {
          switch (o.Description.Name)
          {
            case "DORVEZO.REMOTE_SERVERS":
            case "DORVEZO.REMOTE_LPU":
            case "DORVEZO.SITE_GROUP":
            case "DORVEZO.REMOTE_BRANCH":
            case "DORVEZO.SITE":
            case "DORVEZO.SITE_GROUP_DICT":
            case "DORVEZO.BRANCH_CONTACTS":
            case "DORVEZO.SITE_AREA":
            case "DORVEZO.ADS_BLOCK":
            case "DORVEZO.SITE_REGION":
            case "DORVEZO.SITE_COUNTER":
            case "DORVEZO.LPU_CONTACTS":
            case "DORVEZO.SITE_CONTENT_FILE":
            case "DORVEZO.SITE_POPUP_BANNER":
            case "DORVEZO.REMOTE_LPU_CERTIFICATE":
            case "DORVEZO.REMOTE_LPU_DOCUMENT":
            case "DORVEZO.ADDRESS":
            case "DORVEZO.REMOTE_LPU_PICTURE":
            case "DORVEZO.REMOTE_BRANCH_PICTURE":
              // NO_UPDATE is only ever set in the before stage above, so the other listed entities
              // always trigger a broadcast.
              if (process.GetParameter("NO_UPDATE") == null)
              {
                SendUpdateGlobalDictionaries(o.Description.Name);
              }
              break;
          }
        }
      }
    }

    internal void SendScheduleUpdates(DataObjectList updates, Guid remoteServerID)
    {
      // Unknown servers and servers in statistics-only mode get no schedule messages.
      REMOTE_SERVERS si = RemoteServerHolder.CurrentHolder.GetValue(remoteServerID, true);
      if (si == null)
      {
        return;
      }
      // проверка на режим "Только загрузка статистики"
      if ((si.Options.Value & 2) > 0)
      {
        return;
      }
      // A null list means every LPU_branch key of the server; an empty list sends nothing.
      if (updates != null)
      {
        foreach (DataObject dobj in updates)
        {
          string lpuCode = dobj.GetString("code");
          // The incoming LPU code is mapped to the local REMOTE_LPU, and inactive or unknown LPUs
          // are skipped.
          REMOTE_LPU lpuObj = RemoteServerHolder.CurrentHolder.GetRemoteLPUByLpuCode(remoteServerID, lpuCode);
          if ((lpuObj != null) && (lpuObj.IsActive.Value))
          {
            // перемапинг
            lpuCode = lpuObj.Code.Value;
            DataObjectList lpuBranches;
            if (dobj.TryGetList("branches", out lpuBranches))
            {
              foreach (DataObject branchDobj in lpuBranches)
              {
                string branchCode = branchDobj.GetString("code");
                bool isActive;
                REMOTE_BRANCH branchObj = RemoteLpuHolder.CurrentHolder.GetRemoteBranch(lpuObj, branchCode, out isActive);
                if (branchObj != null)
                {
                  if (isActive)
                  {
                    // The key uses the local LPU code and the incoming branch code. It is sent
                    // only when GetRemoteBranch finds the branch and reports it active.
                    string key = String.Format("{0}_{1}", lpuCode, branchCode);
                    SendScheduleUpdates(key);
                  }
                }
              }
            }
          }
        }
      }
      else
      {
        foreach (string key in RemoteServerHolder.CurrentHolder.GetLpuBranchCodes(remoteServerID))
        {
          SendScheduleUpdates(key);
        }
      }
    }

    internal void SendUpdateGlobalDictionaries(string entityName)
    {
      DataObject mesObj = DataObject.GetNewInstance("update_global_dictionaries");
      mesObj.SetString("entity", entityName);
      // Local time here, while the stop message uses UTC.
      mesObj.SetDateTime("time", DateTime.Now);
      SendQueueMessage(mesObj);
    }

    internal void SendScheduleUpdates(string key)
    {
      DataObject mesObj = DataObject.GetNewInstance("update_schedule");
      mesObj.SetString("lpu_branch_code", key);
      SendQueueMessage(mesObj);
    }

    internal void SendStatus(bool status, string version, Guid remoteServerID, DateTime lastOffline, string ip)
    {
      DataObject mesObj = DataObject.GetNewInstance("rs_status");
      mesObj.SetGuid("rsid", remoteServerID);
      // Online is sent as 1 or 0; lastonline is omitted when lastOffline is DateTime.MinValue.
      mesObj.SetInt("online", status == false ? 0 : 1);
      mesObj.SetString("version", version);
      mesObj.SetString("ip", ip);
      if (lastOffline != DateTime.MinValue)
      {
        mesObj.SetDateTime("lastonline", lastOffline);
      }
      SendQueueMessage(mesObj);
    }

    internal void SendQueueMessage(DataObject mesObj)
    {
      // Sending only reads the queue collection, so a reader lock is enough and lets concurrent
      // senders proceed.
      this.AcquireReaderLock();
      try
      {
        foreach (MessageQueue queue in this.innerHashtable.Values)
        {
          queue.Send(mesObj.Xml);
        }
      }
      catch (Exception ex)
      {
        // An exception from one queue stops the loop, so later queues miss this message. The error
        // is logged and not rethrown.
        TraceWrapper.WriteLine(String.Format("Ошибка при отправке сообщения в очередь. {0}", ex.ToString()));
      }
      finally
      {
        this.ReleaseReaderLock();
      }
    }
  }
}
