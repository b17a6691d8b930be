/*
 * Handles three named processes and sends data from the central server to remote servers or out by
 * e-mail. For a PrescriptionNotice it looks up one patient's card-file links with an activated
 * e-mail login and picks, for each remote server, a notification text that is valid today. It then
 * e-mails each distinct address once. For informing requests it builds a "get_recorded_patient"
 * request for one remote server and stores the reply in the process output. For registration
 * exchange it groups applications into one request per remote server, sends each request, and
 * writes the returned statuses back in a single update process.
 */
using System;
using System.Collections.Generic;
using VCLib.Common;
using DORVEZO.Entities;
using VCLib.SDProcessing;
using GEst.Expression;
using System.Linq;
using GEst.Common;

namespace DORVEZO.Server
{
  /// <summary>
  /// Handler for the four process names returned by GetProcessKeys; all work happens in Prepare,
  /// which branches on the process name.
  /// </summary>
  class PELVETECRequesRecordedPatientstHandler: BaseHandler
  {

    /// <summary>
    /// Component identifier built from the "DORVEZO" group and this handler's name.
    /// </summary>
    public readonly static ComponentKey Key = new ComponentKey("DORVEZO", "PELVETECRequesRecordedPatientstHandler");

    /// <summary>
    /// Extends the base list of keys with four process names, keeping whatever keys the base
    /// handler already returns.
    /// </summary>
    public override List<ProcessKey> GetProcessKeys()
    {
      List<ProcessKey> retVal = base.GetProcessKeys();
      retVal.Add(new ProcessKey("RequestPELVETECInformingCitizens"));
      retVal.Add(new ProcessKey("PrescriptionNotice"));
      retVal.Add(new ProcessKey("RequestPELVETECDiagnosticsResult"));
      retVal.Add(new ProcessKey("DataExchangePELVETECRegistrationApplication"));
      return retVal;
    }

    /// <summary>
    /// Branches on process.Name; each branch reads its own input from process parameters or
    /// process.Object.
    /// </summary>
    public override void Prepare(Process process, ProcessOutput processOutput)
    {
      if (process.Name == "PrescriptionNotice")
      {
        // A missing parameter yields null here, TryParse then fails, and control goes to the trace
        // in the else branch.
        string patientId = process.GetParameter("patient_id")?.ToString();
        // The parsed Guid is only a format check; the query below filters on the original string.
        if (Guid.TryParse(patientId, out Guid guidPatientId))
        {
          // Wraps the single id in a list so it can be matched with the Belongs operator.
          HashSet<string> patients = new HashSet<string>();
          patients.Add(patientId);
          GEst.Expression.Criteria criterions = new Criteria();
          // The criteria restrict results to links whose login has an activated, non-null e-mail,
          // a login Status choice value of 1, and the requested patient id.
          criterions.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo,LOGIN_INFO.siaIsEmailActivated)
            , new ConstOperand(true)));
          criterions.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaEmail)
            , new ConstOperand(null), true));
          criterions.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.sichStatus)
            , new ChoiceOperand(1, "DORVEZO.LOGIN_INFO", "Status")));
          criterions.Add(new Criterion(new Path((Step)CARD_FILE_REMOTE_SERVER.siaPatientId),
            new ConstOperand(patients.ToList()), CriterionOperator.Belongs));
          // The return attributes load the e-mail and activation flag for sending, plus the card
          // file and remote server ids used to group the rows.
          Query query = new Query(CARD_FILE_REMOTE_SERVER._Entity, criterions);
          query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaEmail));
          query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaIsEmailActivated));
          query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaCardFileID));
          query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipRemoteServers, REMOTE_SERVERS.siaRemoteServersID));
          QueryResult queryResult = query.Run();
          HashSet<string> emails = new HashSet<string>();
          SITE_REGION_DICT regPost = null;
          // The notification is looked up again only when the remote server changes between
          // consecutive rows. For example, rows for servers A, A, B fetch twice, while rows A, B,
          // A fetch three times.
          Guid lastRemoteServerId = Guid.Empty;
          foreach (CARD_FILE_REMOTE_SERVER cardFileRemote in queryResult)
          {
            // An empty id means this is the first row, so a lookup is always done for it.
            if (lastRemoteServerId == Guid.Empty || lastRemoteServerId != cardFileRemote.RemoteServers.RemoteServersID.Value)
            {
              // Reset first so that a server with no valid notification sends nothing, instead of
              // reusing the previous server's text.
              regPost = null;
              // Adds fetch paths for the site region's notification dictionaries and their site
              // group domain name, then Fetch loads them before the loop reads them.
              REMOTE_SERVERS localRemote = RemoteServerHolder.CurrentHolder.GetValue(cardFileRemote.RemoteServers.RemoteServersID.Value, true);
              localRemote.FetchAttributes.Add(new Path(REMOTE_SERVERS.sipSiteArea, SITE_AREA.sipSiteRegion, SITE_REGION.sicSiteRegionDicts, Step.All));
              localRemote.FetchAttributes.Add(new Path(REMOTE_SERVERS.sipSiteArea, SITE_AREA.sipSiteRegion, SITE_REGION.sicSiteRegionDicts, SITE_REGION_DICT.sipSiteGroup, SITE_GROUP.siaDomainName));
              localRemote.Fetch();
              lastRemoteServerId = cardFileRemote.RemoteServers.RemoteServersID.Value;
              foreach (SITE_REGION_DICT siteRegionDict in localRemote.SiteArea.SiteRegion.SiteRegionDicts)
              {
                // A dictionary qualifies only if it has notification type 2, non-null content, a
                // site group, and a start date no later than today. Because of the break, the
                // first qualifying entry wins.
                if (siteRegionDict.TypesNotification.Value == 2
                  && !(siteRegionDict.Content.IsNull)
                  && siteRegionDict.SiteGroup != null
                  && siteRegionDict.RecordingStartTime.Value <= DateTime.Today)
                {
                  // A null end date means the notification is open-ended. Otherwise today must not
                  // be past the end; an entry ending today still counts.
                  if (siteRegionDict.RecordingEndTime.IsNull
                    || (!siteRegionDict.RecordingEndTime.IsNull && siteRegionDict.RecordingEndTime.Value >= DateTime.Today))
                  {
                    regPost = siteRegionDict;
                    break;                    
                  }                  
                }
              }
            }
            if (regPost != null)
            {
              // HashSet.Add returns false for an address already mailed, so each address gets at
              // most one e-mail per call.
              if (emails.Add(cardFileRemote.CardFile.LoginInfo.Email.Value))
              {
                // The link uses https with the site group's domain name; the dictionary content is
                // the message body, and the subject is a fixed text.
                EmailSmsMessagesHelper.EmailingAboutPost(new Uri($"https://{regPost.SiteGroup.DomainName.Value}"), cardFileRemote.CardFile.LoginInfo.Email.Value,
                  regPost.Content.Value, "Уведомление о выписанном рецепте");
              }
            }
          }
        }
        else
        {
          // Reached when patient_id is absent or not a GUID; nothing is queried or sent.
          TraceWrapper.WriteLine("Error. Process name = PrescriptionNotice. Patient - " + patientId + " ");
        }
      }
      // This is a separate if, not an else-if, so a PrescriptionNotice also reaches this chain and
      // matches neither name in it.
      if (process.Name== "RequestPELVETECInformingCitizens")
      {
        // process.Object must be a KeyValuePair of remote server id to archive entries; any other
        // type makes this cast throw.
        var informingLists = ((KeyValuePair<Guid, List<INFORMING_CITIZENS_ARCHIVE>>)process.Object).Value;

        REMOTE_SERVERS remoteServer = (REMOTE_SERVERS)BaseObject.GetInstance(REMOTE_SERVERS._Entity, ((KeyValuePair<Guid, List<INFORMING_CITIZENS_ARCHIVE>>)process.Object).Key);        
        // While the server is offline nothing is sent and no output is stored for this process.
        if (RemoteServerStateHolder.CurrentHolder.IsOnline(remoteServer))
        {  
          // The request carries the server id and one "lpu" entry per archive record, with its
          // settings' code, recording window and forward target.
          DataObject informingDataObject = DataObject.GetNewInstance("get_recorded_patient");
          informingDataObject.SetGuid("remote_servers", ((KeyValuePair<Guid, List<INFORMING_CITIZENS_ARCHIVE>>)process.Object).Key);
          DataObjectList lpusDataObjectList = informingDataObject.SetList("lpus");
          foreach (INFORMING_CITIZENS_ARCHIVE informingArchive in informingLists)
          {
            DataObject lpuDataObject = lpusDataObjectList.Add("lpu");
            lpuDataObject.SetGuid("archive_id", informingArchive.InformingCitizensArchiveId.Value);
            lpuDataObject.SetString("lpu_code", informingArchive.InformingCitizensSettings.RemoteLpu.LpuCode.Value);
            lpuDataObject.SetDateTime("record_start", informingArchive.InformingCitizensSettings.RecordingStartTime.Value);
            lpuDataObject.SetDateTime("record_end", informingArchive.InformingCitizensSettings.RecordingEndTime.Value);
            lpuDataObject.SetInt("forward_to", informingArchive.InformingCitizensSettings.ForwardTo.Value);
            // Bit 16 of the LPU access flag adds access_flag=1; otherwise the field is left out.
            // For example, flag 18 gives 18 & 16 = 16, so it is added, while flag 2 gives 0, so it
            // is not.
            if ((informingArchive.InformingCitizensSettings.RemoteLpu.AccessFlag.Value & 16) > 0)
            {
              lpuDataObject.SetInt("access_flag", 1);
            }              
          }
          // The remote reply becomes this process's output.
          DataObject answer = CentralServerProcessHandler.CallInRemoteLpu(informingDataObject, remoteServer);
          processOutput[process] = answer;
        }
      }
      else if(process.Name== "DataExchangePELVETECRegistrationApplication")
      {
        // process.Object must be a QueryResult whose rows are registration applications.
        QueryResult objList = (QueryResult)process.Object;
        // Holds one outgoing request per remote server, so applications for the same server travel
        // in a single call.
        Dictionary<REMOTE_SERVERS, DataObject> dis = new Dictionary<REMOTE_SERVERS, DataObject>();
        foreach (REGISTRATION_APPLICATION registration in objList)
        {
          // Resolves the LPU by code; applications with an unknown code are skipped.
          REMOTE_LPU RemoteLpu = RemoteLpuHolder.CurrentHolder.GetRemoteLPU( registration.LpuCode.Value, out bool IsFixed);          
          // Only active LPUs whose site area has bit 2 set take part. For example, flag 3 gives 3
          // & 2 = 2, so the LPU is included, while flag 4 gives 0, so it is skipped.
          if (RemoteLpu != null && (RemoteLpu.SiteArea.AccessFlag.Value & 2) > 0 && RemoteLpu.IsActive.Value)
          {
            // Status 0 applications are added as registration entries; any other status only sets
            // check=1 on the server's request.
            if (registration.Status.Value == 0)
            {
              DataObject registrationDic;
              // The first application for a server creates the request and its registrations list;
              // later ones are appended in the else branch.
              if (!dis.TryGetValue(RemoteLpu.RemoteServers, out registrationDic))
              {
                registrationDic = DataObject.GetNewInstance("set_registration_application");
                DataObject dataObject = registrationDic.SetList("registrations").Add("registration");
                dataObject.SetGuid("registrationid", registration.RegistrationApplicationID.Value);
                dataObject.SetString("lpu_code", registration.LpuCode.Value);
                dataObject.SetString("branch_code", registration.GetAttributeAsString(REGISTRATION_APPLICATION.siaBranchCode));
                dataObject.SetString("comment", registration.GetAttributeAsString(REGISTRATION_APPLICATION.siaComment));
                dataObject.SetString("telnumber", registration.GetAttributeAsString(REGISTRATION_APPLICATION.siaTelNumber));
                dataObject.SetString("address", registration.FreeAddressString.Value);
                dataObject.SetDateTime("creation", registration.CreationDT.Value);
                dataObject.SetString("lastame", registration.LastName.Value);
                dataObject.SetString("firstname", registration.FirstName.Value);
                dataObject.SetString("fathername", registration.GetAttributeAsString(new Path(REGISTRATION_APPLICATION.siaFatherName)));
                dataObject.SetDateTime("birthday", registration.Birthday.Value);
                dataObject.SetString("snils", registration.GetAttributeAsString(new Path(REGISTRATION_APPLICATION.siaSnilsNumber)));
                dataObject.SetString("policy_number", registration.GetAttributeAsString(new Path(REGISTRATION_APPLICATION.siaPolicyNumber)));
                dataObject.SetInt("reason_attachments", registration.ReasonAttachments.Value);
                dataObject.SetString("document", registration.Document.Value);
                // state_number and sex are sent only when present; sex is 0 when its name equals
                // the literal shown and 1 otherwise.
                if (!registration.StateNumber.IsNull)
                {
                  dataObject.SetInt("state_number", registration.StateNumber.Value);
                }
                if(registration.Sex != null)
                {
                  dataObject.SetInt("sex", registration.Sex.Name.Value == "мужской" ? 0 : 1);
                }
                // patient_id comes from the first card-file link on the same remote server as the
                // LPU; if none matches, the field is omitted.
                foreach (CARD_FILE_REMOTE_SERVER cardServer in registration.CardFile.CardFileRemoteServers)
                {
                  if (cardServer.RemoteServers.RemoteServersID.Value == RemoteLpu.RemoteServers.RemoteServersID.Value)
                  {
                    dataObject.SetGuid("patient_id", cardServer.PatientId.Value);
                    break;
                  }
                }
                dis.Add(RemoteLpu.RemoteServers, registrationDic);
              }
              else
              {
                DataObjectList registrationList;
                // A request first created by the status branch below has no registrations list
                // yet, so one is created here.
                if (!registrationDic.TryGetList("registrations", out registrationList))
                {
                  registrationList = registrationDic.SetList("registrations");
                }
                DataObject dataObject = registrationList.Add("registration");
                dataObject.SetGuid("registrationid", registration.RegistrationApplicationID.Value);
                dataObject.SetString("lpu_code", registration.LpuCode.Value);
                dataObject.SetString("branch_code", registration.GetAttributeAsString(REGISTRATION_APPLICATION.siaBranchCode));
                dataObject.SetString("comment", registration.GetAttributeAsString(REGISTRATION_APPLICATION.siaComment));
                dataObject.SetString("telnumber", registration.GetAttributeAsString(REGISTRATION_APPLICATION.siaTelNumber));
                dataObject.SetString("address", registration.FreeAddressString.Value);
                dataObject.SetDateTime("creation", registration.CreationDT.Value);
                dataObject.SetString("lastame", registration.LastName.Value);
                dataObject.SetString("firstname", registration.FirstName.Value);
                dataObject.SetString("fathername", registration.GetAttributeAsString(new Path(REGISTRATION_APPLICATION.siaFatherName)));
                dataObject.SetDateTime("birthday", registration.Birthday.Value);
                dataObject.SetString("snils", registration.GetAttributeAsString(new Path(REGISTRATION_APPLICATION.siaSnilsNumber)));
                dataObject.SetString("policy_number", registration.GetAttributeAsString(new Path(REGISTRATION_APPLICATION.siaPolicyNumber)));
                dataObject.SetInt("reason_attachments", registration.ReasonAttachments.Value);
                dataObject.SetString("document", registration.Document.Value);
                if (!registration.StateNumber.IsNull)
                {
                  dataObject.SetInt("state_number", registration.StateNumber.Value);
                }
                if (registration.Sex != null)
                {
                  dataObject.SetInt("sex", registration.Sex.Name.Value == "мужской" ? 0 : 1);
                }
                foreach (CARD_FILE_REMOTE_SERVER cardServer in registration.CardFile.CardFileRemoteServers)
                {
                  if (cardServer.RemoteServers.RemoteServersID.Value == RemoteLpu.RemoteServers.RemoteServersID.Value)
                  {
                    dataObject.SetGuid("patient_id", cardServer.PatientId.Value);
                    break;
                  }
                }
              }
            }
            else
            {
              // Makes sure the server has a request and sets check=1 on it; no registration entry
              // is added for this application.
              DataObject deleteRegistration;
              if (!dis.TryGetValue(RemoteLpu.RemoteServers, out deleteRegistration))
              {
                deleteRegistration = DataObject.GetNewInstance("set_registration_application");
                deleteRegistration.SetInt("check", 1);
                dis.Add(RemoteLpu.RemoteServers, deleteRegistration);
              }
              else
              {
                deleteRegistration.SetInt("check", 1);
              }
            }
          }
        }
        // One remote call per server; a reply without "result" leaves that server's applications
        // unchanged.
        foreach(var di in dis)
        {
          DataObject answSet =  CentralServerProcessHandler.CallInRemoteLpu(di.Value, di.Key);
          if (answSet.Contains("result"))
          {
            DataObjectList registrationList;
            // Collects all record updates for this server and applies them together in
            // process1.Run.
            Process process1 = new Process("BLANK_PROCESS");
            // Every application sent in this request is marked with status 1.
            if (di.Value.TryGetList("registrations", out registrationList))
            {
              
              foreach (DataObject dataObject in registrationList)
              {
                REGISTRATION_APPLICATION registration = BaseObject.GetInstance(REGISTRATION_APPLICATION._Entity,
                  dataObject.GetGuid("registrationid")) as REGISTRATION_APPLICATION;
                registration.Status.Value = 1;
                process1.Add(GEst.Processes.LowLevel.KernelUpdateProcess.Create(registration));
              }
                
              
            }
            // Applies the remote side's processing results: comments_lpu only if present, status
            // only when it is 2 or 3, and date_processing always.
            if(answSet.TryGetList("processed", out registrationList))
            {
              foreach (DataObject dataObject in registrationList)
              {
                REGISTRATION_APPLICATION registration = BaseObject.GetInstance(REGISTRATION_APPLICATION._Entity,
                  dataObject.GetGuid("registrationid")) as REGISTRATION_APPLICATION;
                if (dataObject.Contains("comments_lpu"))
                {
                  registration.CommentsLpu.Value = dataObject.GetString("comments_lpu");
                }
                int state = dataObject.GetInt("status_app");
                if(state==2 || state == 3)
                {
                  registration.Status.Value = state; 
                }
                registration.CreationProcessDate.Value = dataObject.GetDateTime("date_processing");
                process1.Add(GEst.Processes.LowLevel.KernelUpdateProcess.Create(registration));
              }
            }
            process1.Run();
          }
        }
        // The output is set to true whatever the remote calls returned.
        processOutput[process] = true;
      }
      
    }    
  }
  
}
