/*
 * Sends template-filled SMS and email notifications to patients named in records that remote
 * servers return, at request times set per remote LPU for the current weekday. On start the holder
 * fills sortList, which maps each request time of day to remote server ids and the archive rows
 * tracking each request. It reuses today's pending archives and creates and saves new ones for
 * settings not yet covered. A background SendingThread sleeps until the nearest slot, queries each
 * due server, messages each patient's newest matching login, marks each archive done or failed,
 * and removes handled slots. Slots missed beyond the expectation window are set back to pending
 * and dropped, and once the day changes the thread requests a holder refresh instead of planning
 * another pass.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;
using GEst.Processes;
using GEst.Threading;
using VCLib.Common;
using VCLib.Common.Collections;
using VCLib.Entities;
using VCLib.SDProcessing;
using DORVEZO.Entities;


namespace DORVEZO.Server
{

  /// <summary>
  /// Holds today's settings keyed by setting id and owns the daily send schedule and the thread
  /// that works through it.
  /// </summary>
  public class InformingCitizensHolder : BaseObjectHolder<Guid, INFORMING_CITIZENS_SETTINGS>
  {
    /// <summary>
    /// Component key used by other components and the holder registry to refer to this holder.
    /// </summary>
    public static readonly VCLib.Common.ComponentKey Key = new ComponentKey("DORVEZO", "InformingCitizensHolder");

    /// <summary>
    /// Worker that handles due time slots in sortList on each pass and returns how long to wait
    /// before the next pass.
    /// </summary>
    class SendingThread : SafeLoopThread
    {
      /// <summary>
      /// Delay for the next pass; reset at the start of each non-empty pass and narrowed while
      /// scanning slots.
      /// </summary>
      TimeSpan time;

      public SendingThread() :
        base("SendingThread")
      {

      }

      /// <summary>
      /// Error callback for the asynchronous refresh request, logged under the thread name and the
      /// holder's component name.
      /// </summary>
      void catchExc(Exception ex)
      {
        TraceWrapper.WriteLine(ex.ToString(), String.Format("{0}:{1}", ThreadName, CurrentHolder.CI.Key.ComponentName), VCLib.Common.Logging.LogLevel.ERR);
      }

      /// <summary>
      /// Renders a template against a record's fields and returns the text, or throws if the
      /// process fails.
      /// </summary>
      string FillingTemplate(DataObject dObj, string content)
      {
        Process pr = new Process("CREATE_DOCUMENT_FROM_MEMORY", dObj);
        // The template is passed as bytes in the system default encoding, and the result is
        // decoded with the same encoding, so the text round-trips through one code page.
        pr.SetParameterValue("TemplateContent", System.Text.Encoding.Default.GetBytes(content));
        pr.SetParameterValue("TemplateName", "templateRecord.txt");
        pr.SetParameterValue("NEED_FETCH", false);
        // Only the first document of the report result is read.
        var pro = (ReportResults)pr.Run()[pr];
        return System.Text.Encoding.Default.GetString(pro[0].Content);
      }

      /// <summary>
      /// One pass over the schedule; the out timeout tells the base loop how long to sleep before
      /// the next pass.
      /// </summary>
      protected override bool Loop(out TimeSpan timeout)
      {
        // nextDay is set to tomorrow in OnStart, so this is true only once the calendar day has
        // changed since the schedule was built; today's schedule is then stale.
        if (CurrentHolder.nextDay == DateTime.Today)
        {
          // Asks the holder registry to refresh this holder, so a new schedule can be built for
          // the new day's settings.
          new Process("ChangeServerHolderState")
          {
            ParameterValues = {
                                 { "HolderName", new ComponentKey("DORVEZO", CurrentHolder.CI.Key.ComponentName) },
                                 { "State",      "Refresh" }
                               }
          }.RunAsync(null, null, catchExc, null);
          // Returns false with an infinite timeout, so this pass plans no further wake-up.
          timeout = TimeSpan.FromMilliseconds(-1);
          return false;
        }

        // Security checks are turned off for the queries and saves in this pass; the finally block
        // turns them back on even if the pass throws.
        SecurityManager.BypassSecurity = true;
        // Container process that collects archive saves and runs them together.
        Process prSMS = null;
        try
        {
          var now = DateTime.Now;
          // Width in minutes of the window in which a slot still counts as due; a missing setting
          // converts to 0, which leaves no slot due.
          int commingInformingCitizensExpect = Convert.ToInt32(ConfigurationManager.AppSettings["ExpectInformingCitizensHolder"]);
          Dictionary<Guid, INFORMING_CITIZENS_ARCHIVE> hashtableInformingCitizensArchive = null;
          List<TimeSpan> listOfRemoveTime = null;

          // With no slots there is nothing to scan; the check further down then sleeps until just
          // after midnight.
          if (CurrentHolder.sortList.Count > 0)
          {
            listOfRemoveTime = new List<TimeSpan>();
            time = TimeSpan.Zero;
            // sortList is ordered by time of day, so slots are seen earliest first, and the first
            // future slot is the nearest one.
            foreach (var kvp in CurrentHolder.sortList)
            {
              // A slot is due when it lies in (now - window, now]. Example: window 30, now 10:00;
              // a 09:45 slot is due, 09:20 is stale, 10:15 is future.
              if (kvp.Key <= now.TimeOfDay && kvp.Key > now.TimeOfDay - TimeSpan.FromMinutes(commingInformingCitizensExpect))
              {
                foreach (var kvpServer in kvp.Value)
                {
                  // One lookup per server, mapping archive id to that server's archive rows for
                  // today.
                  hashtableInformingCitizensArchive = new Dictionary<Guid, INFORMING_CITIZENS_ARCHIVE>();

                  foreach (INFORMING_CITIZENS_ARCHIVE archive in kvpServer.Value)
                  {
                    // Dictionary.Add throws on a duplicate archive id; the outer catch then logs
                    // it and the rest of the pass is skipped.
                    hashtableInformingCitizensArchive.Add(archive.InformingCitizensArchiveId.Value, archive);
                  }

                  // Asks the remote server, given its id and archive list, for the records to
                  // notify.
                  Process pr = new Process("RequestPELVETECInformingCitizens", kvpServer);
                  var ro = pr.Run();
                  prSMS = new Process("BLANK_PROCESS");
                  // A null reply sends control to the retry branch, which keeps the slot for a
                  // later pass.
                  var dto = ro[pr] as DataObject;

                  if (dto != null)
                  {
                    DataObjectList lst = null;
                    // The reply carries one item per LPU, each tagged with the archive id it
                    // answers.
                    if (dto.TryGetList("lpuss", out lst))
                    {
                      foreach (DataObject dObj in lst)
                      {

                        Guid archiveID = dObj.GetGuid("archive_id");
                        // Set by the catch below so the archive is marked failed (2) rather than
                        // done (1).
                        bool unhandledException = false;
                        try
                        {
                          DataObjectList rslt = null;
                          // Without a record list the archive is still marked done, since no
                          // exception occurred.
                          if (dObj.TryGetList("lpu_records", out rslt))
                          {
                            DateTime today = DateTime.Today;

                            // Loads the server's region settings: access flags and the region's
                            // template dictionaries with content, channel type, site domain and
                            // SMS mode.
                            Query qRemoteServer = new Query(REMOTE_SERVERS._Entity);
                            qRemoteServer.ReturnAttributes.Add(REMOTE_SERVERS.sipSiteArea + SITE_AREA.sipSiteRegion +
                                                              SITE_REGION.sichAccessSiteRegion);
                            qRemoteServer.ReturnAttributes.Add(REMOTE_SERVERS.sipSiteArea + SITE_AREA.sipSiteRegion +
                                                              SITE_REGION.sicSiteRegionDicts + SITE_REGION_DICT.siaContent);
                            qRemoteServer.ReturnAttributes.Add(REMOTE_SERVERS.sipSiteArea + SITE_AREA.sipSiteRegion +
                                                               SITE_REGION.sicSiteRegionDicts + SITE_REGION_DICT.sichTypesNotification);
                            qRemoteServer.ReturnAttributes.Add(REMOTE_SERVERS.sipSiteArea + SITE_AREA.sipSiteRegion +
                                                               SITE_REGION.sicSiteRegionDicts + SITE_REGION_DICT.sipSiteGroup + SITE_GROUP.siaDomainName);
                            qRemoteServer.ReturnAttributes.Add(REMOTE_SERVERS.sipSiteArea + SITE_AREA.sipSiteRegion +
                                                               SITE_REGION.sicSiteRegionDicts +  SITE_REGION_DICT.sipSiteGroup + SITE_GROUP.sichSMSWorkType);

                            Criteria criteria = new Criteria();
                            criteria.Add(new Criterion(REMOTE_SERVERS.siaRemoteServersID, kvpServer.Key));
                            
                            // The server is read only while a dictionary's recording period
                            // covers today: the start is on or before today, and the end is
                            // either open or after today.
                            CriterionExists dictExists = new CriterionExists();
                            dictExists.EntityName = SITE_REGION_DICT._Entity;
                            Criteria dict = new Criteria();
                            dict.Add(new Criterion(SITE_REGION_DICT.siaRecordingStartTime, today, CriterionOperator.LE));
                            Criteria recordingEnd = new Criteria(ConditionType.Or);
                            recordingEnd.Add(new Criterion(SITE_REGION_DICT.siaRecordingEndTime, null));
                            recordingEnd.Add(new Criterion(SITE_REGION_DICT.siaRecordingEndTime, today, CriterionOperator.GT));
                            dict.Add(recordingEnd);
                            dictExists.Condition = dict;

                            criteria.Add(dictExists);
                            qRemoteServer.Condition = criteria;
                            QueryResult resultRS = qRemoteServer.Run();
                            // If no server passes the period condition, no records are sent for
                            // this item but the archive is still marked done.
                            REMOTE_SERVERS remoteServer = resultRS.Count > 0 ? (REMOTE_SERVERS)resultRS[0] : null;

                            Dictionary<int, SITE_REGION_DICT> dictDict = null;
                            // SiteRegion and AccessSiteRegion are read without null checks beyond
                            // SiteArea; a missing value throws and marks the archive failed.
                            if (resultRS.Count > 0 && remoteServer.SiteArea != null && remoteServer.SiteArea.SiteRegion.SiteRegionDicts != null)
                            {
                              // Bit 2 of the region access flag limits recipients to card files
                              // marked as card file users.
                              bool isAccessForShowAdminUser = (remoteServer.SiteArea.SiteRegion.AccessSiteRegion.Value & 2) > 0;                                
                              dictDict = new Dictionary<int, SITE_REGION_DICT>();
                              foreach (SITE_REGION_DICT sd in remoteServer.SiteArea.SiteRegion.SiteRegionDicts)
                              {
                                // Keeps only the first dictionary per channel: type 0 is the SMS
                                // template and type 1 the email template; later duplicates are
                                // ignored.
                                if (sd.TypesNotification.Value == 0 && !dictDict.ContainsKey(0))
                                {
                                  dictDict.Add(0, sd);
                                }
                                else if (sd.TypesNotification.Value == 1 && !dictDict.ContainsKey(1))
                                {
                                  dictDict.Add(1, sd);
                                }
                              }

                              foreach (DataObject dobj in rslt)
                              {
                                // Only records carrying a fio field are treated as patients to
                                // notify.
                                if (dobj.Contains("fio"))
                                {
                                  Guid patientID = dobj.GetGuid("patient_id");
                                  Criteria mainCriteria = new Criteria();
                                  Query qCardFileRemoteServer;
                                  // Or-group over the login's phone and email, added as a single
                                  // condition to the card file query.
                                  Criteria lpn = new Criteria(ConditionType.Or);
                                  lpn.Add(new Criterion(CARD_FILE_REMOTE_SERVER.sipCardFile + CARD_FILE.sipLoginInfo + LOGIN_INFO.siaTelNumber, null, true));
                                  lpn.Add(new Criterion(CARD_FILE_REMOTE_SERVER.sipCardFile + CARD_FILE.sipLoginInfo + LOGIN_INFO.siaEmail, null, true));

                                  mainCriteria.Add(new Criterion(CARD_FILE_REMOTE_SERVER.siaPatientId, patientID));
                                  if (isAccessForShowAdminUser)
                                  {
                                    mainCriteria.Add(new Criterion(CARD_FILE_REMOTE_SERVER.sipCardFile + CARD_FILE.siaIsCardFileUser, true));
                                  }
                                  // Only logins with status 1 are considered.
                                  mainCriteria.Add(new Criterion(CARD_FILE_REMOTE_SERVER.sipCardFile + CARD_FILE.sipLoginInfo + LOGIN_INFO.sichStatus, 1));
                                  mainCriteria.Add(lpn);

                                  qCardFileRemoteServer = new Query(CARD_FILE_REMOTE_SERVER._Entity);
                                  qCardFileRemoteServer.ReturnAttributes.Add(CARD_FILE_REMOTE_SERVER.sipCardFile + CARD_FILE.sipLoginInfo + LOGIN_INFO.siaCreationDT);
                                  qCardFileRemoteServer.ReturnAttributes.Add(CARD_FILE_REMOTE_SERVER.sipCardFile + CARD_FILE.sipLoginInfo + LOGIN_INFO.siaTelNumber);
                                  qCardFileRemoteServer.ReturnAttributes.Add(CARD_FILE_REMOTE_SERVER.sipCardFile + CARD_FILE.sipLoginInfo + LOGIN_INFO.siaEmail);
                                  qCardFileRemoteServer.ReturnAttributes.Add(CARD_FILE_REMOTE_SERVER.sipCardFile + CARD_FILE.sipLoginInfo + LOGIN_INFO.siaIsEmailActivated);
                                  qCardFileRemoteServer.ReturnAttributes.Add(CARD_FILE_REMOTE_SERVER.sipCardFile + CARD_FILE.sipLoginInfo + LOGIN_INFO.siaIsTelephoneActivated);
                                  qCardFileRemoteServer.ReturnAttributes.Add(CARD_FILE_REMOTE_SERVER.sipCardFile + CARD_FILE.sipLoginInfo + LOGIN_INFO.sichNotificationRecordDoctor);
                                  qCardFileRemoteServer.Condition = mainCriteria;

                                  
                                  var qrCardFileRemoteServer = qCardFileRemoteServer.Run();
                                  // Set only when the SMS through the patient's own login
                                  // succeeds; a sent email leaves it false, so the record-level
                                  // SMS fallback still runs.
                                  bool needRecordInformIsSend = false;
                                  string fillingTemplateSMS = string.Empty;
                                  string fillingTemplateEmail = string.Empty;

                                  // Of several matching card files, the one whose login has the
                                  // latest CreationDT wins.
                                  CARD_FILE_REMOTE_SERVER youngestCFUser = null;
                                  if (qrCardFileRemoteServer.Count > 0)
                                  {
                                    foreach (CARD_FILE_REMOTE_SERVER itemCF in qrCardFileRemoteServer)
                                    {
                                      if (youngestCFUser == null)
                                      {
                                        youngestCFUser = itemCF;
                                      }
                                      else if (itemCF.CardFile.LoginInfo.CreationDT.Value > youngestCFUser.CardFile.LoginInfo.CreationDT.Value)
                                      {
                                        youngestCFUser = itemCF;
                                      }
                                    }

                                    // Cannot be null here since the result had at least one item;
                                    // the check guards the later dereferences.
                                    if(youngestCFUser == null)
                                    {
                                      continue;
                                    }

                                    SITE_REGION_DICT siteRegionDict;

                                    // Bit 1 of NotificationRecordDoctor selects SMS, bit 2 email;
                                    // value 3 sends both. SMS also needs an activated phone and a
                                    // type 0 template.
                                    if ((youngestCFUser.CardFile.LoginInfo.NotificationRecordDoctor.Value & 1) > 0 && youngestCFUser.CardFile.LoginInfo.IsTelephoneActivated.Value && dictDict.TryGetValue(0, out siteRegionDict))
                                    {
                                      // cancel_msg is set on the record before filling so the
                                      // template can insert the link to the patient's card records
                                      // page.
                                      dobj.SetString("cancel_msg", $"https://{siteRegionDict.SiteGroup.DomainName.Value}/card?cfid={youngestCFUser.CardFile.CardFileID.Value.ToString()}#records");
                                      fillingTemplateSMS = FillingTemplate(dobj, siteRegionDict.Content.Value);
                                      if (!string.IsNullOrEmpty(fillingTemplateSMS))
                                      {
                                        needRecordInformIsSend = EmailSmsMessagesHelper.SendSms(fillingTemplateSMS, youngestCFUser.CardFile.LoginInfo.TelNumber.Value, youngestCFUser.CardFile.LoginInfo, 1);
                                      }
                                    }

                                    // Email needs an activated email, a type 1 template and a site
                                    // group, whose domain is used for the link and the sender URI.
                                    if ((youngestCFUser.CardFile.LoginInfo.NotificationRecordDoctor.Value & 2) > 0 && youngestCFUser.CardFile.LoginInfo.IsEmailActivated.Value && dictDict.TryGetValue(1, out siteRegionDict) && siteRegionDict.SiteGroup != null)
                                    {
                                      dobj.SetString("cancel_msg", $"https://{siteRegionDict.SiteGroup.DomainName.Value}/card?cfid={youngestCFUser.CardFile.CardFileID.Value.ToString()}#records");
                                      fillingTemplateEmail = FillingTemplate(dobj, siteRegionDict.Content.Value);
                                      if (!string.IsNullOrEmpty(fillingTemplateEmail))
                                      {
                                        EmailSmsMessagesHelper.EmailingAboutPost(new Uri($"https://{siteRegionDict.SiteGroup.DomainName.Value}"), youngestCFUser.CardFile.LoginInfo.Email.Value, fillingTemplateEmail, 
                                         $"Напоминание о предстоящем визите в поликлинику");
                                      }
                                    }
                                  }
                                  // Fallback SMS to the phone number carried in the record itself,
                                  // for records that have access_flag.
                                  if(!needRecordInformIsSend)
                                  {
                                    if (dobj.Contains("access_flag"))
                                    {
                                      string telNumber = dobj.GetString("telnumber", true);
                                      // Reuses the SMS text already filled for the patient's
                                      // login; otherwise fills it now, with an empty cfid in the
                                      // link when no card file matched.
                                      if(string.IsNullOrEmpty(fillingTemplateSMS) && dictDict.TryGetValue(0, out var siteRegionDict))
                                      {
                                        dobj.SetString("cancel_msg", $"https://{siteRegionDict.SiteGroup.DomainName.Value}/card?cfid={youngestCFUser?.CardFile.CardFileID.Value.ToString()}#records");
                                        fillingTemplateSMS = FillingTemplate(dobj, siteRegionDict.Content.Value);
                                      }
                                      // The login is passed when a card file matched, otherwise
                                      // null.
                                      if(!string.IsNullOrEmpty(fillingTemplateSMS))
                                        EmailSmsMessagesHelper.SendSms(fillingTemplateSMS, telNumber, youngestCFUser?.CardFile?.LoginInfo, 1);
                                    }
                                  }
                                }
                              }
                            }
                          }
                        }
                        catch (Exception ex)
                        {
                          // A failure on one LPU item is logged and only that archive is marked
                          // failed; the other items and slots go on.
                          unhandledException = true;
                          TraceWrapper.WriteLine(string.Concat("SearchSentThread Exception InformingCitizensHolder: ", ex.ToString()), "SearchSentThread", VCLib.Common.Logging.LogLevel.ERR);
                        }

                        INFORMING_CITIZENS_ARCHIVE informingCitizensArchive = null;
                        // Items whose archive id is not among this server's archives are processed
                        // but no status is saved.
                        if (hashtableInformingCitizensArchive.TryGetValue(archiveID, out informingCitizensArchive))
                        {
                          if (unhandledException)
                          {
                            informingCitizensArchive.Status.Value = 2;
                          }
                          else
                          {
                            informingCitizensArchive.Status.Value = 1;
                          }
                          // The save is queued on prSMS and written by the Run call below.
                          prSMS.Add(SaveProcess.Create(informingCitizensArchive));
                        }

                        // Runs once per LPU item, after that item's status is queued.
                        prSMS.Run();
                      }
                      // Keys are collected and removed only after the loop, because a SortedList
                      // cannot change while it is being enumerated. An empty list takes the slot
                      // off as well.
                      listOfRemoveTime.Add(kvp.Key);
                    }
                    else
                    {
                      TraceWrapper.WriteLine(string.Concat("SearchSentThread Exception: ", dto.Xml), "SearchSentThread",
                        VCLib.Common.Logging.LogLevel.ERR);
                      // An error reply, or one with no list, still takes the time slot off the
                      // schedule, so it is not requested again today.
                      listOfRemoveTime.Add(kvp.Key);
                    }
                  }
                  else
                  {
                    // Retry delay from RepeatInformingCitizensHolder minutes (5 gives 300000 ms);
                    // the slot stays in sortList and is tried again while it is still in the
                    // window.
                    time = TimeSpan.FromMilliseconds(Convert.ToInt32(ConfigurationManager.AppSettings["RepeatInformingCitizensHolder"]) * 60000);
                  }
                }
              }
              else
              {
                // Stale slot, older than the window: its archives are saved back as status 0 and
                // the slot is dropped without asking the server.
                if (kvp.Key < now.TimeOfDay - TimeSpan.FromMinutes(commingInformingCitizensExpect))
                {
                  prSMS = new Process("BLANK_PROCESS");

                  foreach (var kvpServer in kvp.Value)
                  {
                    foreach (INFORMING_CITIZENS_ARCHIVE informingCitizensArchive in kvpServer.Value)
                    {
                      informingCitizensArchive.Status.Value = 0;
                      prSMS.Add(SaveProcess.Create(informingCitizensArchive));
                    }

                  }

                  prSMS.Run();
                  listOfRemoveTime.Add(kvp.Key);
                }
                else
                {
                  // First future slot and no retry delay set: sleep exactly until it. Example: now
                  // 10:00, slot 10:15, time becomes 15 minutes.
                  if (time == TimeSpan.Zero)
                  {
                    time = kvp.Key - now.TimeOfDay;
                    break;
                  }
                  
                  // A retry delay is already set, so the shorter of it and the gap to this slot
                  // wins; 5-minute retry against a 15-minute gap keeps 5.
                  TimeSpan t = kvp.Key - now.TimeOfDay;
                  if (time > t)
                  {
                    time = t;
                    break;
                  }
                  // Later slots are further away, so scanning stops at the first future slot.
                  break;
                }
              }
            }

            // Removal runs after the scan because a SortedList cannot change while it is
            // enumerated.
            foreach (TimeSpan t in listOfRemoveTime)
            {
              CurrentHolder.sortList.Remove(t);
            }
          }

          if (CurrentHolder.sortList.Count == 0)
          {
            // Sleeps until 00:02 tomorrow; at 22:00 that is 2 h 2 min. On waking, nextDay equals
            // today and the refresh branch runs.
            time = DateTime.Today.AddMinutes(1).AddDays(1).AddMinutes(1) - DateTime.Now;
          }
        }
        catch (Exception exc)
        {
          TraceWrapper.WriteLine(string.Concat("SearchSentThread Exception InformingCitizensHolder: ", exc.ToString()), "SearchSentThread", VCLib.Common.Logging.LogLevel.ERR);
        }
        finally
        {
          SecurityManager.BypassSecurity = false;
        }

        // If the pass threw, time keeps whatever it held when the exception occurred.
        timeout = time;
        return true;
      }
    }

    /// <summary>
    /// Set by the constructor to the latest instance; the sending thread reads all shared state
    /// through it.
    /// </summary>
    public static InformingCitizensHolder CurrentHolder;

    /// <summary>
    /// Schedule: request time of day, then remote server id, then the archive rows for that server
    /// at that time.
    /// </summary>
    public SortedList<TimeSpan, Dictionary<Guid, List<INFORMING_CITIZENS_ARCHIVE>>> sortList;
    SendingThread sendingThread;
    /// <summary>
    /// Setting ids already scheduled while OnStart runs; emptied again once the thread starts.
    /// </summary>
    public HashSet<Guid> ics;
    /// <summary>
    /// Tomorrow's date, set in OnStart; the thread compares it with today to spot a day change.
    /// </summary>
    public DateTime nextDay;

    public InformingCitizensHolder()
    {
      sendingThread = new SendingThread();
      // The base class restarts the holder on an exception.
      refreshMode = RefreshModeEnum.RestartOnException;
      storedEntity = INFORMING_CITIZENS_SETTINGS._Entity;
      sortList = new SortedList<TimeSpan, Dictionary<Guid, List<INFORMING_CITIZENS_ARCHIVE>>>();
      ics = new HashSet<Guid>();
      CurrentHolder = this;
    }


    /// <summary>
    /// Adds the schedule fields of each setting and its remote LPU's codes and access flag to the
    /// attributes the base class loads.
    /// </summary>
    protected override PathsCollection GetRequiredAttributes()
    {
      PathsCollection col = base.GetRequiredAttributes();
      col.Add(INFORMING_CITIZENS_SETTINGS.siaRecordingStartTime);
      col.Add(INFORMING_CITIZENS_SETTINGS.siaRecordingEndTime);
      col.Add(INFORMING_CITIZENS_SETTINGS.siaTimeRequestToServer);
      col.Add(INFORMING_CITIZENS_SETTINGS.sichDayOfWeek);
      col.Add(INFORMING_CITIZENS_SETTINGS.sichForwardTo);
      col.Add(INFORMING_CITIZENS_SETTINGS.sipRemoteLpu + REMOTE_LPU.siaCode);
      col.Add(INFORMING_CITIZENS_SETTINGS.sipRemoteLpu + REMOTE_LPU.siaLpuCode);
      col.Add(INFORMING_CITIZENS_SETTINGS.sipRemoteLpu + REMOTE_LPU.sichAccessFlag);
      return col;
    }

    /// <summary>
    /// Loads only settings whose remote LPU has informing enabled and whose weekday matches today;
    /// DayOfWeek numbers Sunday as 0.
    /// </summary>
    protected override Criteria GetCriteria()
    {
      Criteria crit = base.GetCriteria();
      crit.Add(new Criterion(INFORMING_CITIZENS_SETTINGS.sipRemoteLpu + REMOTE_LPU.siaIsInformingCitizens, true));
      crit.Add(new Criterion(INFORMING_CITIZENS_SETTINGS.sichDayOfWeek, (int)DateTime.Today.DayOfWeek));
      return crit;
    }


    /// <summary>
    /// Settings are keyed in the holder by their own id.
    /// </summary>
    protected override Guid GetHashKey(INFORMING_CITIZENS_SETTINGS sic)
    {
      return sic.InformingCitizenSettingId.Value;
    }

    /// <summary>
    /// Declares RemoteLpuHolder as a dependency because OnStart looks up LPUs through it.
    /// </summary>
    public override IList<ComponentKey> GetReferences()
    {
      IList<ComponentKey> list = base.GetReferences();
      list.Add(RemoteLpuHolder.Key);
      return list;
    }

    /// <summary>
    /// Builds today's schedule, then starts the sending thread. innerHashtable is read after
    /// base.OnStart, so the settings must be in it by then.
    /// </summary>
    protected override void OnStart(Dictionary<string, object> data)
    {
      base.OnStart(data);
      // After a new day begins the thread sees nextDay == DateTime.Today and asks for a refresh.
      nextDay = DateTime.Today.AddDays(1);
      Query q = new Query(INFORMING_CITIZENS_ARCHIVE._Entity);
      q.ReturnAttributes.Add(INFORMING_CITIZENS_ARCHIVE.siaCreateDate);
      q.ReturnAttributes.Add(INFORMING_CITIZENS_ARCHIVE.sichStatus);
      q.ReturnAttributes.Add(INFORMING_CITIZENS_ARCHIVE.sipInformingCitizensSettings);
      q.ReturnAttributes.Add(INFORMING_CITIZENS_ARCHIVE.sipInformingCitizensSettings + INFORMING_CITIZENS_SETTINGS.sipRemoteLpu + REMOTE_LPU.sipRemoteServers);

      Criteria crit = new Criteria();
      // Today's archives still at status 0, so those not yet done are rescheduled after a restart
      // instead of being created again.
      crit.Add(new Criterion(INFORMING_CITIZENS_ARCHIVE.siaCreateDate, DateTime.Today));
      crit.Add(new Criterion(INFORMING_CITIZENS_ARCHIVE.sichStatus, 0));
      q.Condition = crit;

      foreach (INFORMING_CITIZENS_ARCHIVE ica in q.Run())
      {
        List<INFORMING_CITIZENS_ARCHIVE> icsList = null;

        INFORMING_CITIZENS_SETTINGS settings = null;

        Dictionary<Guid, List<INFORMING_CITIZENS_ARCHIVE>> dict = null;

        // Archives whose setting is not among today's loaded settings, for example one for another
        // weekday, are skipped.
        if (innerHashtable.TryGetValue(ica.InformingCitizensSettings.InformingCitizenSettingId.Value, out settings))
        {
          // Groups by the time-of-day part of the setting's request time, then by remote server
          // id, creating each level when first seen.
          if (!sortList.TryGetValue(settings.TimeRequestToServer.Value.TimeOfDay, out dict))
          {
            // The archive is pointed at the holder's own settings object, whose RemoteLpu path
            // supplies the server id below.
            ica.InformingCitizensSettings = settings;
            icsList = new List<INFORMING_CITIZENS_ARCHIVE>();
            dict = new Dictionary<Guid, List<INFORMING_CITIZENS_ARCHIVE>>();
            icsList.Add(ica);
            dict.Add(ica.InformingCitizensSettings.RemoteLpu.RemoteServers.RemoteServersID.Value, icsList);
            sortList.Add(settings.TimeRequestToServer.Value.TimeOfDay, dict);
            ics.Add(ica.InformingCitizensSettings.InformingCitizenSettingId.Value);
          }
          else
          {
            if (!dict.TryGetValue(ica.InformingCitizensSettings.RemoteLpu.RemoteServers.RemoteServersID.Value, out icsList))
            {
              ica.InformingCitizensSettings = settings;
              icsList = new List<INFORMING_CITIZENS_ARCHIVE>();
              icsList.Add(ica);
              dict.Add(ica.InformingCitizensSettings.RemoteLpu.RemoteServers.RemoteServersID.Value, icsList);
              ics.Add(ica.InformingCitizensSettings.InformingCitizenSettingId.Value);
            }
            else
            {
              ica.InformingCitizensSettings = settings;
              icsList.Add(ica);
              ics.Add(ica.InformingCitizensSettings.InformingCitizenSettingId.Value);
            }
          }
        }
      }

      // Second step: each of today's settings that got no pending archive above gets a new one.
      foreach (INFORMING_CITIZENS_SETTINGS ics in innerHashtable.Values)
      {
        if (!this.ics.Contains(ics.InformingCitizenSettingId.Value))
        {
          List<INFORMING_CITIZENS_ARCHIVE> lst = null;

          Dictionary<Guid, List<INFORMING_CITIZENS_ARCHIVE>> dict = null;

          bool have;
          // Settings whose LPU code is unknown to RemoteLpuHolder are not scheduled.
          REMOTE_LPU remLpu = RemoteLpuHolder.CurrentHolder.GetRemoteLPU(ics.RemoteLpu.Code.Value, out have);

          if (remLpu != null)
          {
            if (!sortList.TryGetValue(ics.TimeRequestToServer.Value.TimeOfDay, out dict))
            {
              INFORMING_CITIZENS_ARCHIVE currentInformingCitizensArchive = (INFORMING_CITIZENS_ARCHIVE)INFORMING_CITIZENS_ARCHIVE.GetInstance(INFORMING_CITIZENS_ARCHIVE._Entity, true);
              currentInformingCitizensArchive.CreateDate.Value = DateTime.Today;
              currentInformingCitizensArchive.Status.Value = 0; //Ожидание
              currentInformingCitizensArchive.InformingCitizensSettings = ics;
              lst = new List<INFORMING_CITIZENS_ARCHIVE>();
              dict = new Dictionary<Guid, List<INFORMING_CITIZENS_ARCHIVE>>();
              lst.Add(currentInformingCitizensArchive);
              dict.Add(remLpu.RemoteServers.RemoteServersID.Value, lst);
              sortList.Add(ics.TimeRequestToServer.Value.TimeOfDay, dict);
              this.ics.Add(ics.InformingCitizenSettingId.Value);
              // Each new archive is saved with status 0 and today's date, so a restart later today
              // finds it in the query above.
              currentInformingCitizensArchive.Save();
            }
            else
            {
              if (!dict.TryGetValue(remLpu.RemoteServers.RemoteServersID.Value, out lst))
              {
                INFORMING_CITIZENS_ARCHIVE currentInformingCitizensArchive = (INFORMING_CITIZENS_ARCHIVE)INFORMING_CITIZENS_ARCHIVE.GetInstance(INFORMING_CITIZENS_ARCHIVE._Entity, true);
                currentInformingCitizensArchive.CreateDate.Value = DateTime.Today;
                currentInformingCitizensArchive.Status.Value = 0; //Ожидание
                currentInformingCitizensArchive.InformingCitizensSettings = ics;
                currentInformingCitizensArchive.Save();
                lst = new List<INFORMING_CITIZENS_ARCHIVE>();
                lst.Add(currentInformingCitizensArchive);
                dict.Add(remLpu.RemoteServers.RemoteServersID.Value, lst);
              }
              else
              {
                INFORMING_CITIZENS_ARCHIVE currentInformingCitizensArchive = (INFORMING_CITIZENS_ARCHIVE)INFORMING_CITIZENS_ARCHIVE.GetInstance(INFORMING_CITIZENS_ARCHIVE._Entity, true);
                currentInformingCitizensArchive.CreateDate.Value = DateTime.Today;
                currentInformingCitizensArchive.Status.Value = 0; //Ожидание
                currentInformingCitizensArchive.InformingCitizensSettings = ics;
                currentInformingCitizensArchive.Save();
                lst.Add(currentInformingCitizensArchive);
              }
              // Marks the setting as scheduled so it is handled once even if it appears again.
              this.ics.Add(ics.InformingCitizenSettingId.Value);
            }
          }
        }
      }

      sendingThread.Start();
      // The set is only needed while OnStart builds the schedule, so it is emptied once the thread
      // is running.
      ics.Clear();

    }

    /// <summary>
    /// Clears the schedule before the thread is stopped, so a pass still running can see an empty
    /// sortList.
    /// </summary>
    protected override void OnStop()
    {
      sortList.Clear();
      base.OnStop();
      sendingThread.Stop();
    }
  }
}
