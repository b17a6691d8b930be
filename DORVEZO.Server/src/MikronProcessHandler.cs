/*
 * Serves processes named "MikronProcess" whose payload is a serialized DataObject. Prepare
 * deserializes the payload, Process picks one handler by the object's Name, and the handler's
 * reply is serialized back into the process output. Handlers either work on the local DORVEZO
 * store (login records, card files and their links to remote LPUs) or send the request out to
 * remote LPU servers and merge the replies. Remote calls go either through
 * CentralServerProcessHandler.CallInRemoteLpu or directly through MsgService.Send. addCardFile
 * runs one call at a time per person, using static AutoResetEvent tables that all threads share
 * and that WaitOne, Set and Leave manage.
 */
namespace DORVEZO.Server;

using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using GEst.Expression;
using GEst.Common;
using GEst.Processes;

using VCLib.Common;
using VCLib.Entities;
using VCLib.SDProcessing;
using VCLib.Processes;

using Services;

using DORVEZO.Entities;
using VCLib.Common.Logging;

/// <summary>
/// All request handlers are static and the only static state is the addCardFile wait tables, so
/// Process and addCardFile (internal) and findACServer (public) can be called without an instance.
/// </summary>
class MikronProcessHandler : GEst.Common.BaseHandler
{
    /// <summary>
    /// Component identifier for this handler, built from the "DORVEZO" module name and the class
    /// name.
    /// </summary>
    public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "MikronProcessHandler");

    public override List<ProcessKey> GetProcessKeys()
    {
        // Extends the base handler's list instead of replacing it, so process keys the base class
        // already registers stay registered alongside "MikronProcess".
        var list = base.GetProcessKeys();
        list.Add(new ProcessKey("MikronProcess"));
        return list;
    }

    #region BLOCK 1

    /// <summary>
    /// Acts only on a process named "MikronProcess" whose Object is a string; any other process, or
    /// a non-string payload, is ignored and processOutput is left untouched.
    /// </summary>
    public override void Prepare(VCLib.Common.Process process, ProcessOutput processOutput)
    {
        string xml = process.Object as string;

        if (process.Name != "MikronProcess" || xml == null)
            return;

        DataObject dataObject = DataObject.Deserialize(xml);

        // Deserialize, dispatch, serialize; when Process returns null nothing is written for this
        // process, and exceptions thrown by a handler propagate out of Prepare.
        dataObject = Process(dataObject);
        if (dataObject != null)
            processOutput[process] = DataObject.Serialize(dataObject);
    }

    /// <summary>
    /// The request Name selects the method; each reply carries its own Name, and "error" replies
    /// come from MsgService.GetErrorDataObject. An unknown name is logged and answered with an
    /// error object instead of an exception.
    /// </summary>
    internal static DataObject Process(DataObject processObject)
    {
        switch (processObject.Name)
        {
            case "registration":
                return registration(processObject);
            case "registration_activation":
                return registration_activation(processObject);
            case "authorization":
                return authorization(processObject);
            case "get_services":
                return getServices(processObject);
            case "get_resources_schedule":
                // This method name is recognized but always rejected with an exception, so it
                // never reaches a handler here.
                throw new Exception("Неверный вызов getResourceSchedule()");
            case "get_lpu_list":
                return getLpuList(processObject);
            case "card_file_exists":
                return cardFileExists(processObject);
            case "check_registration_card":
                return checkRegistrationCard(processObject);
            case "get_card_files":
                return getCardFiles(processObject);
            case "add_card_file":
                // The new link is not needed for a client reply, so a throwaway variable takes it.
                // Passing null for the LPU makes addCardFile resolve it from the request's
                // "remote_lpu_code".
                CARD_FILE_REMOTE_LPU cardFileRemoteLpu;
                return addCardFile(processObject, null, out cardFileRemoteLpu);
            case "delete_card_file":
                return deleteCardFile(processObject);
            case "get_card_file":
                return getCardFile(processObject);
            case "check_version":
                // Answers with an empty object that carries only the method name.
                return DataObject.GetNewInstance("check_version");
            case "get_entries":
                return getEntries(processObject);
            case "get_clinic_attachments":
                return getClinicAttachments(processObject);
            case "get_server_information":
                return getServerInformation(processObject);
            // Both names go to one handler, and the request is forwarded with its Name intact, so
            // the remote side still sees which of the two was asked.
            case "prepare_homevisit":
            case "homevisit":
                return processHomevisit(processObject);
            // Both names share one handler; the forwarded request keeps its Name, so the remote
            // side decides between active and served visits.
            case "get_active_homevisits":
            case "get_served_homevisits":
                return getHomevisits(processObject);
            case "cancel_homevisit":
                // Forwarded unchanged to the remote LPU, and the remote reply is returned as is.
                return CentralServerProcessHandler.CallInRemoteLpu(processObject, null);
            
            // Only "find_ac_server_short" selects the short search; "find_ac_server" and
            // "find_ac_server_full" both run the full one.
            case "find_ac_server_short":
                return findACServer(processObject, "short");
            case "find_ac_server":
            case "find_ac_server_full":
                return findACServer(processObject, "full");

            default:
                // The whole serialized request goes to the trace and is also echoed in the error
                // text returned to the client.
                TraceWrapper.WriteLine(string.Format("В запросе указано неверное имя метода {0}." + "\r\n" +
                    "{1}.", processObject.Name, DataObject.Serialize(processObject)));
                return MsgService.GetErrorDataObject(string.Format("В запросе указан неверное имя метода {0}." + "\r\n" +
                    "{1}.", processObject.Name, DataObject.Serialize(processObject)));
        }
    }

    /// <summary>
    /// Collects home visits for every card of the user in "logininfoid" across active remote LPUs.
    /// Card links are grouped by REMOTE_LPU, one forwarded call is made per LPU carrying that LPU's
    /// code and a semicolon list of its link IDs, and the "home_visits" items of every reply are
    /// gathered into one list.
    /// </summary>
    private static DataObject getHomevisits(DataObject processObject)
    {
        Criteria criteria = new Criteria();
        // Restricts the links to cards owned by the requesting login record.
        criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaLoginInfoID),
            new ConstOperand(processObject.GetGuid("logininfoid"))));
        criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu, REMOTE_LPU.siaIsActive),
            new ConstOperand(true)));

        Query requestQuery = new Query("DORVEZO.CARD_FILE_REMOTE_LPU", criteria);
        // Only the LPU code is loaded, because the loop below needs just the link ID, the
        // RemoteLpu reference for grouping and its Code for the forwarded call.
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu, REMOTE_LPU.siaCode));

        QueryResult queryResult = requestQuery.Run();

        // Groups link IDs per LPU: links g1 and g2 at LPU A and g3 at LPU B give {A: [g1, g2], B:
        // [g3]}.
        Dictionary<REMOTE_LPU, List<Guid>> dict = new Dictionary<REMOTE_LPU, List<Guid>>();
        foreach (CARD_FILE_REMOTE_LPU cfr in queryResult)
        {
            List<Guid> ambulanceCards;
            if (!dict.TryGetValue(cfr.RemoteLpu, out ambulanceCards))
            {
                ambulanceCards = new List<Guid>();
                dict.Add(cfr.RemoteLpu, ambulanceCards);
            }
            ambulanceCards.Add(cfr.CardFileRemoteLpuID.Value);
        }

        DataObject result = DataObject.GetNewInstance(processObject.Name);
        DataObjectList resultHomevisits = result.SetList("home_visits");

        foreach (var kv in dict)
        {
            // The incoming request object is reused as the forwarded request; "lpu_code" and "acs"
            // are overwritten on each pass, so each call carries only the current LPU's values
            // plus whatever other fields the client sent.
            processObject.SetString("lpu_code", kv.Key.Code.Value);
            string strAmbulanceCards = string.Empty;
            // Joins the IDs with ";" and no trailing separator, so [g1, g2] becomes "g1;g2" and a
            // single ID has no separator.
            for (int i = 0; i < kv.Value.Count; i++)
            {
                strAmbulanceCards += kv.Value[i].ToString();
                if (i != kv.Value.Count - 1)
                    strAmbulanceCards += ";";
            }
            processObject.SetString("acs", strAmbulanceCards);

            // An exception from one LPU's call is caught and discarded, so that LPU adds no visits
            // and the loop moves on to the next one.
            try
            {
                DataObject dataObject = CentralServerProcessHandler.CallInRemoteLpu(processObject, null);
                // An "error" reply from any LPU ends the method at once and is returned in place
                // of the visits gathered so far.
                if (dataObject.Name == "error")
                    return dataObject;

                // Each reply item is re-added to the result list through its serialized XML form.
                foreach (DataObject d in dataObject.GetList("home_visits"))
                    resultHomevisits.AddFromXml(DataObject.Serialize(d));
            }
            catch (Exception)
            {
            }
        }

        // With no linked active LPU the "home_visits" list is returned empty.
        return result;
    }

    /// <summary>
    /// Longest time WaitOne blocks for its turn on a person key; after 30 seconds addCardFile gives
    /// up with a "retry later" error.
    /// </summary>
    static TimeSpan ts = TimeSpan.FromSeconds(30);
    /// <summary>
    /// One AutoResetEvent per person key currently in use by addCardFile. This dictionary is also
    /// the lock object that guards both tables.
    /// </summary>
    static Dictionary<string, AutoResetEvent> autoResetEvents = new Dictionary<string, AutoResetEvent>();
    /// <summary>
    /// How many callers hold or wait on each key's event. When the count drops to zero, Leave
    /// removes the key from both tables, so they only hold keys in use.
    /// </summary>
    static Dictionary<string, int> autoResetEventUsers = new Dictionary<string, int>();

    /// <summary>
    /// Handles "prepare_homevisit" and "homevisit". It checks that the LPU code is known and that
    /// the card in "cardfileid" is linked to that LPU while the LPU is active, then forwards the
    /// request and adds the LPU registry phone to the reply as "contacts".
    /// </summary>
    private static DataObject processHomevisit(DataObject processObject)
    {
        string lpuCode = processObject.GetString("lpu_code", true);
        
        DataObject errors;
        // When the code cannot be resolved, the holder supplies the errors object, which is
        // returned unchanged.
        REMOTE_LPU rlpu = RemoteLpuHolder.CurrentHolder.GetRemoteLPU(lpuCode, out errors);
        if (rlpu == null)
            return errors;
        
        Criteria criteria = new Criteria();
        criteria.Add(new Criterion(CARD_FILE_REMOTE_LPU.sipCardFile,
            new BaseObjectOperand("DORVEZO.CARD_FILE", processObject.GetGuid("cardfileid"))));
        criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu, REMOTE_LPU.siaIsActive),
            new ConstOperand(true)));
        criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu, REMOTE_LPU.siaCode),
            new ConstOperand(lpuCode)));

        Query requestQuery = new Query("DORVEZO.CARD_FILE_REMOTE_LPU", criteria);

        QueryResult queryResult = requestQuery.Run();

        // A card that is not linked to this LPU, or an LPU marked inactive, ends here with an
        // error and nothing is forwarded.
        if (queryResult.Count == 0)
            return MsgService.GetErrorDataObject("В указанном ЛПУ не найдена карточка пациента");

        CARD_FILE_REMOTE_LPU cfrl = (CARD_FILE_REMOTE_LPU)queryResult[0];

        // "cardfileid" is a local identifier; it is removed before forwarding, so only the
        // remaining request fields reach the remote LPU.
        processObject.Remove("cardfileid");
        DataObject answer = CentralServerProcessHandler.CallInRemoteLpu(processObject, null);
        // "contacts" is added to whatever reply comes back, error replies included; an LPU without
        // a registry phone gives an empty string.
        answer.SetString("contacts", rlpu.RegistryPhone.IsNull ? string.Empty : rlpu.RegistryPhone.Value);

        return answer;
    }

    private static DataObject getServerInformation(DataObject processObject)
    {
        DataObject dataObject = DataObject.GetNewInstance("server_information");
        // The reply holds only the version string from GetServerVersionProcess; no field of the
        // request is read.
        string versionDllString = GetServerVersionProcess.Run();
        dataObject.SetString("version", versionDllString);

        return dataObject;
    }



    /// <summary>
    /// Asks each remote server for the person entries of the user's cards. The active links from
    /// GetIPGroup become one "get_person_entries" request per server, carrying three aligned
    /// semicolon lists. Each returned ambulance card is then tagged with its local card ID and
    /// remote LPU code.
    /// </summary>
    private static DataObject getEntries(DataObject processObject)
    {
        Dictionary<REMOTE_SERVERS, List<CARD_FILE_REMOTE_LPU>> reqAt = GetIPGroup(processObject);

        DataObject entries = DataObject.GetNewInstance("get_entries");
        DataObjectList persons = entries.SetList("persons");

        foreach (var kv in reqAt)
        {
            DataObject reqATone = DataObject.GetNewInstance("get_person_entries");
            // The client's "version" is passed through to every server.
            reqATone.SetString("version", processObject.GetString("version"));

            StringBuilder acs = new StringBuilder();
            StringBuilder lcs = new StringBuilder();
            StringBuilder rlcs = new StringBuilder();

            // Maps each link ID sent to this server back to its link, so reply cards can be
            // tagged. Dictionary.Add throws ArgumentException if the same link ID appears twice in
            // one group.
            Dictionary<Guid, CARD_FILE_REMOTE_LPU> localAmbulanceCards = new Dictionary<Guid, CARD_FILE_REMOTE_LPU>();

            foreach (CARD_FILE_REMOTE_LPU cfr in kv.Value)
            {
                // A separator goes before every element except the first, which keeps the three
                // lists aligned: links (g1, L1, R1) and (g2, L2, R2) give "g1;g2", "L1;L2" and
                // "R1;R2".
                if (acs.Length > 0)
                {
                    acs.Append(";");
                    lcs.Append(";");
                    rlcs.Append(";");
                }

                acs.Append(cfr.CardFileRemoteLpuID.Value);
                // "lcs" takes the LPU's LpuCode and "rlcs" its Code, two separate codes of the
                // same REMOTE_LPU.
                lcs.Append(cfr.RemoteLpu.LpuCode.Value);
                rlcs.Append(cfr.RemoteLpu.Code.Value);
                localAmbulanceCards.Add(cfr.CardFileRemoteLpuID.Value, cfr);
            }

            reqATone.SetString("acs", acs.ToString());
            reqATone.SetString("lcs", lcs.ToString());
            reqATone.SetString("rlcs", rlcs.ToString());

            DataObject dataObject = null;

            Exception exception;
            // Sent straight to the server's endpoint name and IP through MsgService, not through
            // CallInRemoteLpu.
            VCLib.Communication.MsgResponse response =
                MsgService.Send("doctor.ru", DataObject.Serialize(reqATone), null,
                    kv.Key.EndpointName.Value, kv.Key.IP.Value, out exception);

            // A null response means the send failed. The exception message is traced and this
            // server is skipped, and persons from the other servers are still returned.
            if (response == null)
            {
                TraceWrapper.WriteLine(exception.Message, "getEntries", LogLevel.Error);
                continue;
            }

            dataObject = DataObject.Deserialize(response.XML);

            // Any reply not named "person_entries", including an error reply, is ignored.
            if (dataObject.Name != "person_entries")
                continue;

            // The tags below are set on the object AddFromXml returns, which is the one placed in
            // the "persons" list.
            DataObject person = persons.AddFromXml(DataObject.Serialize(dataObject));
            if (person.Contains("ambulance_cards"))
            {
                foreach (DataObject p in person.GetList("ambulance_cards"))
                {
                    Guid acGuid = p.GetGuid("ac_id");
                    // Each "ac_id" a server returns must be one sent to it in "acs"; otherwise the
                    // dictionary indexer throws KeyNotFoundException, which leaves getEntries.
                    CARD_FILE_REMOTE_LPU ambulanceCard = localAmbulanceCards[acGuid];
                    p.SetGuid("card_file_id", ambulanceCard.CardFile.CardFileID.Value);
                    p.SetString("remote_lpu_code", ambulanceCard.RemoteLpu.Code.Value);
                }
            }
        }

        return entries;
    }



    /// <summary>
    /// Loads the card-to-LPU links on active LPUs and groups them by the remote server of each
    /// link's LPU. The links can be narrowed to one login record ("logininfoid"), one card
    /// ("cardfileid") or both; with neither key every link on an active LPU is loaded. getEntries
    /// and getClinicAttachments read the attributes loaded here.
    /// </summary>
    private static Dictionary<REMOTE_SERVERS, List<CARD_FILE_REMOTE_LPU>> GetIPGroup(DataObject processObject)
    {
        Criteria criteria = new Criteria();

        if (processObject.Contains("logininfoid"))
        {
            Guid logininfoid = processObject.GetGuid("logininfoid");
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaLoginInfoID),
                new ConstOperand(logininfoid)));
        }

        if (processObject.Contains("cardfileid"))
        {
            Guid cardfileid = processObject.GetGuid("cardfileid");
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipCardFile, CARD_FILE.siaCardFileID),
                new ConstOperand(cardfileid)));
        }

        criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu, REMOTE_LPU.siaIsActive),
            new ConstOperand(true)));

        Query requestQuery = new Query("DORVEZO.CARD_FILE_REMOTE_LPU", criteria);

        // Preloads everything the callers read: both LPU codes, the server endpoint and IP, and
        // the card's ID, names and birthday.
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu, REMOTE_LPU.siaCode));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu, REMOTE_LPU.siaLpuCode));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu,
            REMOTE_LPU.sipRemoteServers, REMOTE_SERVERS.siaEndpointName));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu,
            REMOTE_LPU.sipRemoteServers, REMOTE_SERVERS.siaIP));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu, REMOTE_LPU.sichAccessFlag));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipCardFile,
            CARD_FILE.siaCardFileID));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipCardFile,
            CARD_FILE.siaLastName));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipCardFile,
            CARD_FILE.siaFirstName));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipCardFile,
            CARD_FILE.siaFatherName));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipCardFile,
            CARD_FILE.siaBirthday));

        QueryResult queryResult = requestQuery.Run();

        // Перегруппировка
        Dictionary<REMOTE_SERVERS, List<CARD_FILE_REMOTE_LPU>> reqAt =
            new Dictionary<REMOTE_SERVERS, List<CARD_FILE_REMOTE_LPU>>(queryResult.Count);

        foreach (CARD_FILE_REMOTE_LPU cfr in queryResult)
        {
            List<CARD_FILE_REMOTE_LPU> cfrls;
            // Grouping relies on the equality of the REMOTE_SERVERS key objects. Links whose LPUs
            // reference an equal server key share one list, and the caller sends one request for
            // each list.
            if (!reqAt.TryGetValue(cfr.RemoteLpu.RemoteServers, out cfrls))
            {
                cfrls = new List<CARD_FILE_REMOTE_LPU>();
                reqAt.Add(cfr.RemoteLpu.RemoteServers, cfrls);
            }
            cfrls.Add(cfr);
        }
        return reqAt;
    }


    /// <summary>
    /// Same per-server requests as getEntries, but for "get_patient_attachments". Each reply's
    /// attachments are rebuilt field by field into one "attachments" list.
    /// </summary>
    private static DataObject getClinicAttachments(DataObject processObject)
    {
        Dictionary<REMOTE_SERVERS, List<CARD_FILE_REMOTE_LPU>> reqAt = GetIPGroup(processObject);

        // The reply name is spelled "patient_attcahments", and the same spelling is checked
        // against the remote reply below.
        DataObject patientAttachments = DataObject.GetNewInstance("patient_attcahments");
        DataObjectList attachmentsList = patientAttachments.SetList("attachments");

        foreach (var kv in reqAt)
        {
            DataObject reqATone = DataObject.GetNewInstance("get_patient_attachments");
            reqATone.SetString("version", processObject.GetString("version"));
            StringBuilder ambulancecards = new StringBuilder();
            StringBuilder lpucodes = new StringBuilder();
            StringBuilder remotelpucodes = new StringBuilder();

            foreach (CARD_FILE_REMOTE_LPU cfr in kv.Value)
            {
                if (ambulancecards.Length > 0)
                {
                    ambulancecards.Append(";");
                    lpucodes.Append(";");
                    remotelpucodes.Append(";");
                }

                ambulancecards.Append(cfr.CardFileRemoteLpuID.Value);
                lpucodes.Append(cfr.RemoteLpu.LpuCode.Value);
                remotelpucodes.Append(cfr.RemoteLpu.Code.Value);
            }

            reqATone.SetString("acs", ambulancecards.ToString());
            reqATone.SetString("lcs", lpucodes.ToString());
            reqATone.SetString("rlcs", remotelpucodes.ToString());

            DataObject dataObject = null;

            Exception exception;
            VCLib.Communication.MsgResponse response =
                MsgService.Send("doctor.ru", DataObject.Serialize(reqATone), null,
                    kv.Key.EndpointName.Value, kv.Key.IP.Value, out exception);

            // A failed send is traced and that server's attachments are left out; the other
            // servers are still asked.
            if (response == null)
            {
                TraceWrapper.WriteLine(exception.Message, "getClinicAttachments", LogLevel.Error);
                continue;
            }

            dataObject = DataObject.Deserialize(response.XML);
            // Replies with any other name, errors included, add nothing.
            if (dataObject.Name != "patient_attcahments")
                continue;

            // Only the ten fields listed are copied into each new "attachment"; anything else a
            // server puts on an attachment is dropped.
            foreach (DataObject co in dataObject.GetList("attachments"))
            {
                DataObject attachment = attachmentsList.Add("attachment");

                attachment.SetString("lpu_code", co.GetString("lpu_code"));
                attachment.SetString("lpu_name", co.GetString("lpu_name"));
                attachment.SetString("lpu_address", co.GetString("lpu_address"));
                attachment.SetGuid("ac_id", co.GetGuid("ac_id"));
                attachment.SetString("post_fio", co.GetString("post_fio"));
                attachment.SetString("post_id", co.GetString("post_id"));
                attachment.SetString("post_speciality_id", co.GetString("post_speciality_id"));
                attachment.SetString("post_speciality_code", co.GetString("post_speciality_code"));
                attachment.SetString("post_speciality_name", co.GetString("post_speciality_name"));
                attachment.SetString("state_number", co.GetString("state_number"));
            }
        }

        return patientAttachments;
    }

    /// <summary>
    /// Returns one card's personal data, but only to the login record that owns it.
    /// </summary>
    private static DataObject getCardFile(DataObject dataObject)
    {
        Guid logininfoid = dataObject.GetGuid("logininfoid");

        LOGIN_INFO login = getLogin(logininfoid);

        string cardFileId = dataObject.GetString("cardfileid");

        // new Guid throws FormatException when "cardfileid" is not GUID text, and that exception
        // leaves the method.
        CARD_FILE cardFile =
            (CARD_FILE)BaseObject.GetInstance("DORVEZO.CARD_FILE",
            new Guid(cardFileId));

        // FetchAttributes limits what Fetch loads to the names, birthday, sex with its code, and
        // the owning login record.
        cardFile.FetchAttributes = new PathsCollection(
            new Path(CARD_FILE.siaLastName));
        cardFile.FetchAttributes.Add(new Path(CARD_FILE.siaFirstName));
        cardFile.FetchAttributes.Add(new Path(CARD_FILE.siaFatherName));
        cardFile.FetchAttributes.Add(new Path(CARD_FILE.siaBirthday));
        cardFile.FetchAttributes.Add(new Path(CARD_FILE.sipSex));
        cardFile.FetchAttributes.Add(new Path(CARD_FILE.sipSex, ENUMS.siaCode));
        cardFile.FetchAttributes.Add(new Path(CARD_FILE.sipLoginInfo));

        cardFile.Fetch();

        // A card with no owner, or one owned by another login record, gets the same "not found"
        // error.
        if (cardFile.LoginInfo == null || cardFile.LoginInfo.LoginInfoID.Value != logininfoid)
            return MsgService.GetErrorDataObject("Карточка не найдена.");

        DataObject result = DataObject.GetNewInstance("card_file");

        result.SetGuid("guid", cardFile.CardFileID.Value);
        result.SetString("lastname", cardFile.LastName.Value);
        result.SetString("firstname", cardFile.FirstName.Value);
        result.SetString("fathername", cardFile.FatherName.Value);
        result.SetDateTime("birthday", cardFile.Birthday.Value);
        // Sex is sent as its enum code, or an empty string when unset.
        result.SetString("sex", cardFile.Sex == null ? string.Empty :
                cardFile.Sex.Code.ToString());
        // The OMS fields are always empty strings, giving the same shape as the items of
        // getCardFiles.
        result.SetString("omsseries", string.Empty);
        result.SetString("omsnumber", string.Empty);

        return result;
    }


    private static DataObject checkRegistrationCard(DataObject dataObject)
    {
        string number = dataObject.GetString("number");

        // The reply is an empty "check_registration_card" object.
        DataObject result = DataObject.GetNewInstance("check_registration_card");

        return result;
    }


    /// <summary>
    /// Looks for a card of this user, linked to the LPU whose code is "lpu", that exactly matches
    /// last, first and father name and birthday. On a match the reply carries the card GUID and
    /// echoes the request values; otherwise it carries only an empty "guid".
    /// </summary>
    private static DataObject cardFileExists(DataObject dataObject)
    {
        #region Обработка запроса

        string lpu = dataObject.GetString("lpu");
        Guid logininfoid = dataObject.GetGuid("logininfoid");
        string lastname = dataObject.GetString("lastname");
        string firstname = dataObject.GetString("firstname");
        string fathername = dataObject.GetString("fathername");
        DateTime birthday = dataObject.GetDateTime("birthday");

        Criteria criteria = new Criteria();

        criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipCardFile, CARD_FILE.sipLoginInfo),
            new BaseObjectOperand("DORVEZO.LOGIN_INFO", logininfoid)));

        criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu, REMOTE_LPU.siaCode),
            new ConstOperand(lpu)));

        criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipCardFile, CARD_FILE.siaBirthday),
            new ConstOperand(birthday)));

        criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipCardFile, CARD_FILE.siaLastName),
            new ConstOperand(lastname)));

        criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipCardFile, CARD_FILE.siaFirstName),
            new ConstOperand(firstname)));

        criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_LPU.sipCardFile, CARD_FILE.siaFatherName),
            new ConstOperand(fathername)));

        Query requestQuery = new Query("DORVEZO.CARD_FILE_REMOTE_LPU", criteria);
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipCardFile));
        // Top = 1 means only the first matching link is read, even when several cards match.
        requestQuery.Top = 1;

        QueryResult queryResult = requestQuery.Run();

        #endregion


        DataObject result = DataObject.GetNewInstance("check_person");


        if (queryResult.Count == 0)
        {
            // An empty string instead of a GUID tells the client that no card was found.
            result.SetString("guid", string.Empty);
        }
        else
        {
            CARD_FILE_REMOTE_LPU cfrl = (CARD_FILE_REMOTE_LPU)queryResult[0];

            result.SetGuid("guid", cfrl.CardFile.CardFileID.Value);
            // The echoed values come from the request, not from the stored card, and "sex" is
            // always empty.
            result.SetString("lastname", lastname);
            result.SetString("firstname", firstname);
            result.SetString("fathername", fathername);
            result.SetDateTime("birthday", birthday);
            result.SetString("sex", string.Empty);
        }

        return result;
    }

    private static DataObject deleteCardFile(DataObject dataObject)
    {
        Guid id = dataObject.GetGuid("id");
        Guid logininfoid = dataObject.GetGuid("logininfoid");

        // An ownership mismatch is thrown inside the try, so it ends the same way as a failed load
        // or delete: logged, and answered with one error object that carries the requested "id".
        try
        {
            CARD_FILE cardFile = (CARD_FILE)BaseObject.GetInstance("DORVEZO.CARD_FILE", id);
            if (cardFile.LoginInfo == null || cardFile.LoginInfo.LoginInfoID.Value != logininfoid)
                throw new Exception("Карточка " + id + " не принадлежит пользователю " + logininfoid + ".");
            DeleteProcess.Run(cardFile);
        }
        catch (Exception ex)
        {
            TraceWrapper.WriteLine(ex.ToString());

            DataObject result1 = MsgService.GetErrorDataObject("Ошибка при удалении карточки.");
            result1.SetGuid("id", id);

            return result1;
        }

        // On success the reply is an empty "delete_card_file" object.
        return DataObject.GetNewInstance("delete_card_file");
    }

    /// <summary>
    /// Sends one "find_ac" request per LPU entry in "lpu_list", each carrying the search fields of
    /// the chosen search type, and merges every reply's "find_ac_result_list" items into the single
    /// "list".
    /// </summary>
    public static DataObject findACServer(DataObject processObject, string searchType)
    {
        DataObject result = DataObject.GetNewInstance("find_ac_result");
        DataObjectList result_list = result.SetList("list");
        string lpu_code = string.Empty;
        // Search fields are kept in key order and copied into each per-LPU request. Each branch
        // adds distinct keys, since SortedList.Add throws on a duplicate.
        SortedList<string, string> fields = new SortedList<string, string>();
        string branch_code = string.Empty;
        // The whole string is trimmed, then split on commas: "0101,0202_3" gives the two entries
        // "0101" and "0202_3".
        string[] lpu_list = processObject.GetString("lpu_list").Trim().Split(',');

        fields.Add("search_type", searchType);
        // The short search sends policy number, document number and last name. A searchType other
        // than "short" or "full" sends only "search_type".
        if (searchType == "short")
        { 
            string policy_number = processObject.GetString("policy_number");
            string document_number = processObject.GetString("document_number", true);
            string lastname = processObject.GetString("lastname", true);

            fields.Add("policy_number", policy_number);
            fields.Add("document_number", document_number);
            fields.Add("lastname", lastname);
        }
        else if (searchType == "full")
        {
            string policy_number = processObject.GetString("policy_number");
            string lastname = processObject.GetString("lastname");
            string firstname = processObject.GetString("firstname");
            string fathername = processObject.GetString("fathername");
            string birthyear = string.Empty;
            // "birthyear" is optional and is sent as an empty string when absent.
            if (processObject.Contains("birthyear"))
                birthyear = processObject.GetString("birthyear").Trim();

            fields.Add("lastname", lastname);
            fields.Add("firstname", firstname);
            fields.Add("fathername", fathername);
            fields.Add("policy_number", policy_number);
            fields.Add("birthyear", birthyear);
        }

        foreach (string lpu in lpu_list)
        {
            DataObject doReq = DataObject.GetNewInstance("find_ac");

            foreach (KeyValuePair<string, string> f in fields)
            {
                doReq.SetString(f.Key, f.Value);
            }

            // "0202_3" gives lpu_code "0202" and branch_code "3", and "0101" gives an empty
            // branch. An entry with more than one "_" throws outside the try, so the whole search
            // ends with that exception.
            string[] codes = lpu.Split('_');
            if (codes.Length == 1)
            {
                lpu_code = codes[0];
                branch_code = string.Empty;
            }
            else if (codes.Length == 2)
            {
                lpu_code = codes[0];
                branch_code = codes[1];
            }
            else
                throw new Exception("Некорректный код ЛПУ.");

            doReq.SetString("lpu_code", lpu_code);
            doReq.SetString("branch_code", branch_code);

            try
            {
                // An empty entry, such as the one after a trailing comma in "0101,", splits to
                // lpu_code "" and is rejected here inside the try, so it is only logged and
                // skipped.
                if (lpu.Equals(string.Empty))
                    throw new Exception("Не верный вызов findAC().");

                DataObject doFind = CentralServerProcessHandler.CallInRemoteLpu(doReq, null);
                // An error reply, or an exception from one LPU, adds nothing; results already
                // gathered from other LPUs are kept.
                if (doFind.Name != "error")
                    foreach (DataObject d in doFind.GetList("find_ac_result_list"))
                        result_list.AddFromXml(DataObject.Serialize(d));
            }
            catch (Exception ex)
            {
                TraceWrapper.WriteLine(ex.ToString(), "MikronProcessHandler", LogLevel.Error);
            }

        }

        return result;
    }

    /// <summary>
    /// Finds or creates the user's card for a person and makes sure it is linked to the given
    /// remote LPU. The reply is an "add_card_file" object with the card ID, and the link is passed
    /// back through the out parameter. Calls for the same person run one at a time through WaitOne
    /// and Set, so two callers cannot both create the card or the link.
    /// </summary>
    internal static DataObject addCardFile(DataObject dataObject, REMOTE_LPU rlpu, out CARD_FILE_REMOTE_LPU cardFileRemoteLpu)
    {
        // The out link stays null on every error path.
        cardFileRemoteLpu = null;

        // A caller may pass an LPU it has already resolved; otherwise the LPU is looked up by
        // "remote_lpu_code", and the holder's errors are returned when that fails.
        if (rlpu == null)
        {
            DataObject errors;
            string rlpuCode = dataObject.GetString("remote_lpu_code");
            rlpu = RemoteLpuHolder.CurrentHolder.GetRemoteLPU(rlpuCode, out errors);
            if (rlpu == null)
                return errors;
        }

        Guid logininfoid = dataObject.GetGuid("logininfoid");
        string lastname = dataObject.GetString("lastname");
        string firstname = dataObject.GetString("firstname");
        string fathername = dataObject.GetString("fathername");
        DateTime birthday = dataObject.GetDateTime("birthday");

        // The queue key is the three names and the short birthday date joined by ";", for example
        // "A;B;C;<date>". It does not include the login, so requests from different users for the
        // same person data share one queue.
        string id = string.Join(";", new string[] { lastname, firstname, fathername, birthday.ToShortDateString() });
        // When the 30-second wait times out, the try is never entered, so Set is not called;
        // WaitOne has already released this caller's count.
        if (!WaitOne(id))
            return MsgService.GetErrorDataObject("Попробуйте повторить запрос позже.");
        // The finally releases the key on every path inside the try, including the early return
        // and any exception.
        try
        {
            Criteria criteria = new Criteria();
            criteria.Add(new Criterion(CARD_FILE.sipLoginInfo,
              new BaseObjectOperand("DORVEZO.LOGIN_INFO", logininfoid)));
            criteria.Add(new Criterion(CARD_FILE.siaBirthday,
              new ConstOperand(birthday)));
            criteria.Add(new Criterion(CARD_FILE.siaLastName,
              new ConstOperand(lastname)));
            criteria.Add(new Criterion(CARD_FILE.siaFirstName,
              new ConstOperand(firstname)));
            criteria.Add(new Criterion(CARD_FILE.siaFatherName,
              new ConstOperand(fathername)));

            Query requestQuery = new Query("DORVEZO.CARD_FILE", criteria);
            requestQuery.ReturnAttributes.Add(new Path(CARD_FILE.sicCardFileRemoteLpus, CARD_FILE_REMOTE_LPU.sipRemoteLpu));
            if (rlpu != null)
                requestQuery.ReturnAttributes.Add(new Path(CARD_FILE.siaBirthday));

            // Only the first matching card is used when several match.
            requestQuery.Top = 1;

            QueryResult queryResult = requestQuery.Run();


            CARD_FILE cardFile = null;

            // With no match, a new card is filled from the request and assigned to the login
            // record. It is saved further down together with its first link, because a new card
            // has no link to this LPU yet.
            if (queryResult.Count == 0)
            {
                cardFile = (CARD_FILE)BaseObject.GetInstance("DORVEZO.CARD_FILE", true);

                cardFile.LastName.Value = dataObject.GetString("lastname");
                cardFile.FirstName.Value = dataObject.GetString("firstname");
                cardFile.FatherName.Value = dataObject.GetString("fathername");

                cardFile.Birthday.Value = dataObject.GetDateTime("birthday");

                cardFile.LoginInfo = (LOGIN_INFO)BaseObject.GetInstance(
                  "DORVEZO.LOGIN_INFO", logininfoid);
            }
            else
            {
                cardFile = (CARD_FILE)queryResult[0];
            }

            DataObject result = DataObject.GetNewInstance("add_card_file");
            result.SetGuid("id", cardFile.CardFileID.Value);

            // When the card already links this LPU, the method returns without saving. The
            // existing link goes out, and the request's "remote_lpu_ambulance_card_id" is not
            // used.
            foreach (CARD_FILE_REMOTE_LPU cfrl in cardFile.CardFileRemoteLpus)
            {
                if (BaseObject.Equals(rlpu, cfrl.RemoteLpu))
                {
                    cardFileRemoteLpu = cfrl;
                    return result;
                }
            }

            // The new link's ID is the remote LPU's ambulance card ID taken from the request.
            Guid remotelpumbulancecardid = dataObject.GetGuid("remote_lpu_ambulance_card_id");

            CARD_FILE_REMOTE_LPU cfrl1 = (CARD_FILE_REMOTE_LPU)cardFile.CardFileRemoteLpus.AddNewChild();
            cfrl1.CardFileRemoteLpuID.Value = remotelpumbulancecardid;
            cfrl1.RemoteLpu = (REMOTE_LPU)rlpu.GetTheSameObject(null);

            // One Save stores the card, whether new or existing, together with its new link.
            cardFile.Save();
            cardFileRemoteLpu = cfrl1;
            return result;
        }
        finally
        {
            Set(id);
        }
    }

    #region Обработка очереди входа в addCardFile()
    /// <summary>
    /// Сигналит о завершении работы с объектом id
    /// </summary>
    /// <param name="id"></param>
    private static void Set(string id)
    {
        // Signalling and Leave run under the same lock WaitOne uses, so the lookup of the event
        // and the update of the count cannot interleave with a removal.
        lock (autoResetEvents)
        {
            // Releases one waiting caller; if none is waiting, the event stays signalled for the
            // next caller, unless Leave removes the key because the count reaches zero.
            autoResetEvents[id].Set();
            Leave(id);
        }

    }


    /// <summary>
    /// Блокировка объекта id. Занимает очередь в addCardFile()
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private static bool WaitOne(string id)
    {
        // Two callers A and B on one key: A creates the signalled event with count 1 and passes,
        // and the event resets. B raises the count to 2 and blocks. A's Set signals and drops the
        // count to 1, so B wakes. B's Set drops it to 0, and the key is removed.
        AutoResetEvent autoResetEvent;
        lock (autoResetEvents)
        {
            if (!autoResetEvents.TryGetValue(id, out autoResetEvent))
            {
                // Created signalled, so the first caller on a key passes without waiting.
                autoResetEvent = new AutoResetEvent(true);
                autoResetEvents.Add(id, autoResetEvent);
                autoResetEventUsers.Add(id, 0);
            }
            // The count is raised under the lock before waiting, so the current holder's Leave
            // cannot remove the event this caller is about to wait on.
            autoResetEventUsers[id]++;
        }
        // The wait happens outside the lock, so other threads can Set or join meanwhile.
        if (autoResetEvent.WaitOne(ts))
            return true;
        // On timeout the caller drops only its own count and does not Set, since it never held the
        // key.
        lock (autoResetEvents)
            Leave(id);
        return false;
    }

    /// <summary>
    /// Снимает вызывающего с очереди id; очередь без ожидающих удаляется
    /// </summary>
    private static void Leave(string id)
    {
        // Must run under the lock on autoResetEvents, as it does in both Set and WaitOne. When the
        // count reaches zero, both table entries are removed.
        if (--autoResetEventUsers[id] == 0)
        {
            autoResetEvents.Remove(id);
            autoResetEventUsers.Remove(id);
        }
    }
    #endregion

    /// <summary>
    /// Lists every card owned by the login record in "logininfoid", each with its ID, names,
    /// birthday and sex code, and empty OMS fields.
    /// </summary>
    private static DataObject getCardFiles(DataObject dataObject)
    {
        Guid logininfoid = dataObject.GetGuid("logininfoid");

        DataObject result = DataObject.GetNewInstance("get_card_files");

        Criteria criteria = new Criteria();
        criteria.Add(new Criterion(new Path(CARD_FILE.sipLoginInfo, LOGIN_INFO.siaLoginInfoID),
            new ConstOperand(logininfoid)));

        Query requestQuery = new Query("DORVEZO.CARD_FILE", criteria);

        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE.siaLastName));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE.siaFirstName));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE.siaFatherName));
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE.siaBirthday));
        // Loading the sex code through the enum path lets the loop read Sex.Code without fetching
        // each card again.
        requestQuery.ReturnAttributes.Add(new Path(CARD_FILE.sipSex, ENUMS.siaCode));

        QueryResult queryResult = requestQuery.Run();

        DataObjectList dataObjectList = result.SetList("cardfiles");

        foreach (CARD_FILE cardFile in queryResult)
        {
            DataObject cf = dataObjectList.Add("cardfile");

            cf.SetGuid("id", cardFile.CardFileID.Value);
            cf.SetString("lastname", cardFile.LastName.Value);
            cf.SetString("firstname", cardFile.FirstName.Value);
            cf.SetString("fathername", cardFile.FatherName.Value);
            cf.SetDateTime("birthday", cardFile.Birthday.Value);
            cf.SetString("sex", cardFile.Sex == null ? string.Empty :
                cardFile.Sex.Code.ToString());
            cf.SetString("omsseries", string.Empty);
            cf.SetString("omsnumber", string.Empty);
        }

        return result;
    }


    private static DataObject getLpuList(DataObject dataObject)
    {
        // Delegates to the holder with a true flag and the request's optional "rc" string, and
        // returns the holder's DataObject unchanged.
        return RemoteLpuHolder.CurrentHolder.GetRemoteLpuList(true, dataObject.GetString("rc", true));
    }

    /// <summary>
    /// Returns the login record with this ID, with account ID, account number, login and password
    /// hash preloaded, or null when there is not exactly one match.
    /// </summary>
    private static LOGIN_INFO getLogin(Guid LoginInfoID)
    {
        Criteria criteria = new Criteria();
        criteria.Add(new Criterion(new Path(LOGIN_INFO.siaLoginInfoID),
            new ConstOperand(LoginInfoID)));

        Query query = new Query("DORVEZO.LOGIN_INFO", criteria);
        query.Top = 1;
        query.ReturnAttributes = new PathsCollection(
            new Path(LOGIN_INFO.silAccount, ACCOUNT.siaAccountID));
        query.ReturnAttributes.Add(new Path(LOGIN_INFO.silAccount, ACCOUNT.siaNumber));
        query.ReturnAttributes.Add(new Path(LOGIN_INFO.siaLogin));
        query.ReturnAttributes.Add(new Path(LOGIN_INFO.siaPassword));

        QueryResult queryResult = query.Run();
        if (queryResult.Count == 1)
        {
            return (LOGIN_INFO)queryResult[0];
        }
        else
        {
            return null;
        }
    }

    private static DataObject getServices(DataObject dataObject)
    {
        // The login record found here is not used in building the reply.
        LOGIN_INFO login_info = getLogin(dataObject.GetGuid("logininfoid"));

        Query query = new Query("DORVEZO.SINGLE_SERVICE");
        query.ReturnAttributes = new PathsCollection(SALE_ITEM.siaName);

        QueryResult queryResult = query.Run();

        DataObject result = DataObject.GetNewInstance("get_services");

        foreach (SINGLE_SERVICE ss in queryResult)
        {
            // One field per SINGLE_SERVICE: the field name is the service's SaleItemID GUID as
            // text and the value is its name.
            result.SetString(ss.SaleItemID.Value.ToString(), ss.Name.Value);
        }

        return result;
    }

    /// <summary>
    /// Checks a login and password against the stored record and returns the linked account's ID
    /// and number.
    /// </summary>
    private static DataObject authorization(DataObject dataObject)
    {
        #region Обработка запроса

        string login = dataObject.GetString("login");
        string password = dataObject.GetString("password");

        Criteria criteria = new Criteria();
        criteria.Add(new Criterion(new Path(LOGIN_INFO.siaLogin),
            new ConstOperand(login)));

        Query query = new Query("DORVEZO.LOGIN_INFO", criteria);
        query.ReturnAttributes = new PathsCollection(
            new Path(LOGIN_INFO.silAccount, ACCOUNT.siaAccountID));
        query.ReturnAttributes.Add(new Path(LOGIN_INFO.silAccount, ACCOUNT.siaNumber));
        query.ReturnAttributes.Add(new Path(LOGIN_INFO.siaLogin));
        query.ReturnAttributes.Add(new Path(LOGIN_INFO.siaPassword));

        QueryResult queryResult = query.Run();
        // No record, or several records with this login, both give the same error.
        if (queryResult.Count != 1)
        {
            return MsgService.GetErrorDataObject("Ошибка авторизации.");
        }

        LOGIN_INFO account = (LOGIN_INFO)queryResult[0];

        // The password is hashed with U.GetMD5Hash and compared with the stored value, which
        // registration writes with the same function.
        if (U.GetMD5Hash(password) != account.Password.Value)
        {
            return MsgService.GetErrorDataObject("Ошибка авторизации. Неверные логин или пароль.");
        }

        DataObject result = DataObject.GetNewInstance("authorization");

        // Account ID and number are read through the Account reference preloaded by the return
        // attributes.
        result.SetString("accountid", account.Account.AccountID.Value.ToString());
        result.SetString("accountnumber", account.Account.Number.Value.ToString());

        #endregion

        return result;
    }

    private static DataObject registration_activation(DataObject dataObject)
    {
        // new Guid throws FormatException when "logininfoid" is not GUID text; unlike most
        // handlers, activation reports its failures as exceptions.
        Guid logininfoid = new Guid(dataObject.GetString("logininfoid"));

        #region Проверка регистрации

        Criteria criteria = new Criteria();
        criteria.Add(new Criterion(new Path(LOGIN_INFO.siaLoginInfoID),
            new ConstOperand(logininfoid)));

        QueryResult queryResult = new Query("DORVEZO.LOGIN_INFO",
            criteria).Run();

        if (queryResult.Count != 1)
        {
            throw new Exception("Ошибка активации.");
        }

        // Status _1 marks an already activated record, so a second activation is refused.
        if (((LOGIN_INFO)queryResult[0]).Status.Value == (int)LOGIN_INFO._Status._1)
        {
            throw new Exception("Ошибка активации. Учётная запись уже активирована.");
        }

        #endregion



        LOGIN_INFO logininfo = (LOGIN_INFO)queryResult[0];

        try
        {
            // Status is set first; any failure while creating or saving the account is wrapped
            // into "Ошибка активации." with the original kept as inner exception.
            logininfo.Status.Value = (int)LOGIN_INFO._Status._1;

            // The new ACCOUNT is created through the login record's Apartment and linked back to
            // it before Save.
            ACCOUNT account = (ACCOUNT)logininfo.Apartment.
                GetInstance("DORVEZO.ACCOUNT", true);

            account.LoginInfo = logininfo;
            account.Save();

            DataObject result = DataObject.GetNewInstance("registration_activation");
            result.SetString("accountid", account.AccountID.Value.ToString());
            result.SetString("accountnumber", account.Number.Value.ToString());

            return result;
        }
        catch (Exception ex)
        {
            throw new Exception("Ошибка активации.", ex);
        }
    }

    /// <summary>
    /// An empty "error_provider": each field set on it later names an input that failed validation,
    /// and its value holds the message.
    /// </summary>
    private static DataObject CreateErrorProvider()
    {
        return DataObject.GetNewInstance("error_provider");
    }
    /// <summary>
    /// Shortcut for an error provider that carries one field message.
    /// </summary>
    private static DataObject CreateErrorProvider(string field, string errorMessage)
    {
        DataObject dataObject = CreateErrorProvider();
        dataObject.SetString(field, errorMessage);
        return dataObject;
    }

    /// <summary>
    /// Registers a new login. Missing or short inputs are gathered into one error provider; a login
    /// already in use gives an error; otherwise a login record is created with the hashed password
    /// and its new ID is returned. registration_activation later sets the record's status and
    /// creates its account.
    /// </summary>
    private static DataObject registration(DataObject dataObject)
    {
        #region Вычитывание входных параметров

        string login = dataObject.GetString("login");
        string password = dataObject.GetString("password");
        string email = dataObject.GetString("email");
        string lastname = dataObject.GetString("lastname");
        string firstname = dataObject.GetString("firstname");
        string fathername = dataObject.GetString("fathername");

        // Every failed check adds a field, so Count > 0 below means at least one input was
        // rejected and all messages go back together.
        DataObject result = CreateErrorProvider();

        if (password.Length < 6)
        {
            result.SetString("password", "Вы указали простой пароль. пароль должен состоять минимум из 6 символов.");
        }
        if (login.Length == 0)
        {
            result.SetString("login", "Поле не заполнено.");
        }
        if (password.Length == 0)
        {
            result.SetString("password", "Поле не заполнено.");
        }
        if (lastname.Length == 0)
        {
            result.SetString("lastname", "Поле не заполнено.");
        }
        if (firstname.Length == 0)
        {
            result.SetString("firstname", "Поле не заполнено.");
        }
        if (fathername.Length == 0)
        {
            result.SetString("fathername", "Поле не заполнено.");
        }

        if (result.Count > 0)
            return result;
        #endregion

        Criteria criteria = new Criteria();
        criteria.Add(new Criterion(new Path(LOGIN_INFO.siaLogin),
            new ConstOperand(login)));

        QueryResult queryResult = new Query("DORVEZO.LOGIN_INFO",
            criteria).Run();

        // Exactly one existing record with this login counts as taken.
        if (queryResult.Count == 1)
        {
            return CreateErrorProvider("login", "Указанный логин уже кем-то используется.");
        }

        try
        {
            LOGIN_INFO logininfo = (LOGIN_INFO)BaseObject.GetInstance(
                "DORVEZO.LOGIN_INFO", true);

            logininfo.Login.Value = login;
            // Only the MD5 hash is stored, which authorization later compares against.
            logininfo.Password.Value = U.GetMD5Hash(password);
            logininfo.Email.Value = email;
            logininfo.LastName.Value = lastname;
            logininfo.FirstName.Value = firstname;
            logininfo.FatherName.Value = fathername;

            logininfo.Save();

            DataObject d = DataObject.GetNewInstance("registration");
            d.SetString("logininfoid", logininfo.LoginInfoID.Value.ToString());
            return d;
        }
        catch (Exception ex)
        {
            // Any failure while creating or saving the record is rethrown with a generic "retry
            // registration" message and the original as inner exception.
            throw new Exception("Непредвиденная ошибка сервера, повторите регистрацию.", ex);
        }
    }
    #endregion
}
