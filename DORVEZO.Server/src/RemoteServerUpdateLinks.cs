/*
 * Runs one background worker per remote server entry, which keeps card-file links to that remote
 * server up to date. Each pass reads up to ten CARD_FILE_REMOTE_SERVER rows still flagged for
 * update. It sends them to the remote server in two patient-id requests: getPatientsIDReg for rows
 * that carry ambulance card ids, and getPatientsID for rows that have a policy or SNILS. It writes
 * the returned patient ids back and deletes rows the reply did not account for. For each matched
 * card file it then rebuilds the LPU, branch and state attachments the remote server reports. The
 * card file ids in the batch are held through PortalService.cardfile_ids from Wait until Set, and
 * the sleep time returned through timeout sets the pace of the next pass.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Drawing.Imaging;
using Microsoft.Data.SqlClient;
using GEst.Expression;
using GEst.Entities;
using GEst.Common;
using GEst;
using GEst.Security;
using GEst.Processes.LowLevel;
using VCLib.Common.Logging;
using VCLib.SDProcessing;
using VCLib.Expressions;
using DORVEZO.Entities;
using DORVEZO.Server.Services;
using DORVEZO.Server.Services.Proto;
using VCLib.Extensions.BaseObject;
using DORVEZO.Server.Portal;
using VCLib.Diagnostics.Configuration;
using System.Collections.Concurrent;

namespace DORVEZO.Server
{
    // Для каждого удаленного сервера выделяем отдельный поток, который ищет и обновляет карты
    class RemoteServerUpdateLinks : GEst.Threading.SafeLoopThread
    {
        /// <summary>
        /// The key that this worker looks up in RemoteServerStateHolder on every pass; it is fixed
        /// at construction.
        /// </summary>
        public Guid RemoteServersID { get; private set; }

        /// <summary>
        /// The id is appended to the thread name, so each worker shows up separately in logs,
        /// including the error line in the catch block.
        /// </summary>
        public RemoteServerUpdateLinks(Guid remoteServersID) : base("UpdateCardFileRemoteServerLinksHolder:" + remoteServersID.ToString()) 
        {
            this.RemoteServersID = remoteServersID;
        }

        /// <summary>
        /// Every exit path returns true. The out timeout is the pause before the next pass: 10
        /// minutes by default, 1 minute while the server is offline, and zero after a full batch of
        /// ten rows.
        /// </summary>
        protected override bool Loop(out TimeSpan timeout)
        {
            // Security checks are bypassed for the whole pass so that queries and kernel processes
            // can touch every card file; the finally block at the end turns this off again even
            // when an exception is thrown.
            GEst.Common.SecurityManager.BypassSecurity = true;

            timeout = TimeSpan.FromMinutes(10);
            try
            {
                // Two lookups happen here: the state entry is found by this worker's id, and the
                // remote server definition is found by the RemoteServerID stored in that state.
                // The definition supplies Options, and the state supplies OnLine and the endpoint,
                // IP and id used for every SendMessage.
                var remoteServerData = RemoteServerStateHolder.CurrentHolder[this.RemoteServersID];

                var remoteServer = RemoteServerHolder.CurrentHolder[remoteServerData.RemoteServerID];

                if (UpdateCardFileRemoteServerLinksHolder.UpdateCardFileRemoteServerLinksHolderDebug.Enabled)
                {
                    TraceWrapper.WriteLine($@"Поток с идентификатором удалённого сервера: {remoteServerData.RemoteServerID} начал работу!", "UpdateCardFileRemoteServerLinksHolder", LogLevel.Debug);
                }

                // Сервер недоступен
                if (!remoteServerData.OnLine)
                {
                    if (UpdateCardFileRemoteServerLinksHolder.UpdateCardFileRemoteServerLinksHolderDebug.Enabled)
                    {
                        TraceWrapper.WriteLine($@"Удалённый сервер с идентификатором: {remoteServerData.RemoteServerID} недоступен!", "UpdateCardFileRemoteServerLinksHolder", LogLevel.Debug);
                    }

                    // An offline server is checked again after one minute instead of the usual
                    // ten, and no rows are read.
                    timeout = TimeSpan.FromMinutes(1);

                    return true;
                }

                var criteria = new Criteria();

                // Only rows still flagged NeedUpdate and belonging to this worker are selected.
                // Setting NeedUpdate to false further down is what drops a processed row out of
                // this filter.
                criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaNeedUpdate), new ConstOperand(true)));
                criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.sipRemoteServers), new ConstOperand(RemoteServersID)));

                var query = new Query(CARD_FILE_REMOTE_SERVER._Entity, criteria);

                // These return attributes are everything the loop below reads from a row: the
                // current patient id, the ambulance card ids, and the card file's name, birthday,
                // SNILS, policy and sex.
                query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipRemoteServers));
                query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId));
                query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.siaAmbulanceCardIDs));
                query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaFirstName));
                query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaLastName));
                query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaFatherName));
                query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaBirthday));
                query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaSnilsNumber));
                query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaPolicyNumber));
                query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipSex));

                // Получаем список карточек для данного удалённого сервера, у которых установлен признак "необходимо обновить"
                query.Top = 10;

                // The batch is capped at ten rows through Top.
                var qr = query.Run();

                // A full batch of exactly ten rows means more flagged rows may be waiting, so the
                // next pass starts at once. With 9 or fewer rows the 10-minute default stays.
                if (qr.Count == 10)
                {
                    timeout = TimeSpan.Zero;
                }

                if (qr.Count == 0)
                {
                    if (UpdateCardFileRemoteServerLinksHolder.UpdateCardFileRemoteServerLinksHolderDebug.Enabled)
                    {
                        TraceWrapper.WriteLine($@"Не найдена ни одна карта, для которой требуется обновление на удалённом сервере: {remoteServerData.RemoteServerID}", "UpdateCardFileRemoteServerLinksHolder", LogLevel.Debug);
                    }
                    return true;
                }

                // The rows are ordered by ambulance card ids, patient id, policy number and SNILS,
                // with one flag per key. This order decides the order of patients in both requests
                // and which row is seen first for a card file shared by several rows.
                qr.Sort(new LexemList(new Path(CARD_FILE_REMOTE_SERVER.siaAmbulanceCardIDs), new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaPolicyNumber), new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaSnilsNumber)), new[] { true, false, true, true });

                var query_xml = VCLib.SDProcessing.DataObject.GetNewInstance(NK.getPatientsID);

                // search_type becomes 1 when the SearchByAmbulanceCardId bit is set in the
                // server's Options and 0 otherwise. It is sent only with the getPatientsID
                // request.
                var search_type = (remoteServer.Options.Value & (int)RemoteServerOptionType.SearchByAmbulanceCardId) > 0 ? 1 : 0;

                query_xml.SetInt("search_type", search_type);

                var queryreg_xml = VCLib.SDProcessing.DataObject.GetNewInstance(NK.getPatientsIDReg);

                var patients = query_xml.SetList("patients");
                var patients_reg = queryreg_xml.SetList("patients");

                int count = 0, count_reg = 0;

                var remoteCardFiles = new Dictionary<Guid, CARD_FILE_REMOTE_SERVER>();

                // Collects the distinct card file ids in the batch. Several link rows can point to
                // the same card file, and each id must be passed to Wait once.
                var cardfile_ids = new HashSet<Guid>();

                foreach (CARD_FILE_REMOTE_SERVER crfs in qr)
                {
                    var cardfile_id = crfs.CardFile.CardFileID.Value;

                    if (!cardfile_ids.Contains(cardfile_id))
                    {
                        cardfile_ids.Add(cardfile_id);
                    }
                }

                var _cardfile_ids = cardfile_ids.ToArray();

                // Wait and the Set in the finally block below take the same array. Whatever Wait
                // holds for these card file ids is therefore released even when processing fails
                // or returns early.
                PortalService.cardfile_ids.Wait(_cardfile_ids);

                try
                {
                    // One blank process collects the kernel updates and deletes for the link rows
                    // and card files. All of them run together at p.Run below, before any
                    // attachments are processed.
                    var p = new VCLib.Common.Process(VCLib.Common.NK.BLANK_PROCESS);

                    foreach (CARD_FILE_REMOTE_SERVER crfs in qr)
                    {
                        var cardfile_id = crfs.CardFile.CardFileID.Value;

                        // Every row of the batch starts in remoteCardFiles, including rows that
                        // are not sent. Rows the reply matches are removed later, and whatever is
                        // left there is deleted.
                        remoteCardFiles.Add(crfs.CardFileRemoteServerID.Value, crfs);

                        // A row without ambulance card ids goes to getPatientsID only if its card
                        // has a policy or SNILS number. A row with neither is only logged; it
                        // stays in remoteCardFiles and is deleted if a reply list arrives.
                        if (crfs.AmbulanceCardIDs.IsNull)
                        {
                            if (crfs.CardFile.PolicyNumber.IsNull && crfs.CardFile.SnilsNumber.IsNull)
                            {
                                TraceWrapper.WriteLine(String.Format("Ошибка при поиске прикреплений. UpdateCardFilesRemoteServerLinkHolder. Недостаточно данных карты CardFileID: {0}", crfs.CardFile.CardFileID.Value.ToString()));
                            }
                            else
                            {
                                var pat = patients.Add(NK.patient);

                                pat.SetString(NK.firstname, crfs.CardFile.FirstName.Value);
                                pat.SetString(NK.lastname, crfs.CardFile.LastName.Value);
                                // A null or empty patronymic is always sent as an empty string, so
                                // the field is always present in the request.
                                pat.SetString(NK.fathername, String.IsNullOrEmpty(crfs.CardFile.FatherName.Value) ? String.Empty : crfs.CardFile.FatherName.Value);
                                pat.SetDateTime(NK.birthday, crfs.CardFile.Birthday.Value);
                                if (!crfs.CardFile.PolicyNumber.IsNull)
                                {
                                    pat.SetString(NK.policy, crfs.CardFile.PolicyNumber.Value);
                                }
                                if (!crfs.CardFile.SnilsNumber.IsNull)
                                {
                                    pat.SetString(NK.snils, crfs.CardFile.SnilsNumber.Value);
                                }

                                // The link row id is sent with each patient so that the remote
                                // reply can be matched back to the row through cfrs_id, whichever
                                // of the two requests produced it.
                                pat.SetGuid("cfrs_id", crfs.CardFileRemoteServerID.Value);

                                count++;
                            }
                        }
                        else
                        {
                            // Rows that carry ambulance card ids go to getPatientsIDReg. They are
                            // searched by name and birthday together with those ids, without
                            // policy or SNILS.
                            var pat_reg = patients_reg.Add(NK.patient);

                            pat_reg.SetString(NK.firstname, crfs.CardFile.FirstName.Value);
                            pat_reg.SetString(NK.lastname, crfs.CardFile.LastName.Value);
                            pat_reg.SetString(NK.fathername, String.IsNullOrEmpty(crfs.CardFile.FatherName.Value) ? String.Empty : crfs.CardFile.FatherName.Value);
                            pat_reg.SetDateTime(NK.birthday, crfs.CardFile.Birthday.Value);
                            pat_reg.SetString(NK.ambulance_cardids, crfs.AmbulanceCardIDs.Value);

                            pat_reg.SetGuid("cfrs_id", crfs.CardFileRemoteServerID.Value);

                            count_reg++;
                        }
                    }

                    // Both counts are zero only when every row lacked ambulance card ids and also
                    // both policy and SNILS. Then nothing is sent, nothing is deleted, and the
                    // wait is reset to 10 minutes even after a full batch.
                    if (count + count_reg == 0)
                    {
                        if (UpdateCardFileRemoteServerLinksHolder.UpdateCardFileRemoteServerLinksHolderDebug.Enabled)
                        {
                            TraceWrapper.WriteLine($@"Неожиданная ситуация: count и count_reg == 0 для потока с идентификатором удалённого сервера: {remoteServerData.RemoteServerID}", "UpdateCardFileRemoteServerLinksHolder", LogLevel.Debug);
                        }
                        timeout = TimeSpan.FromMinutes(10);
                        return true;
                    }

                    // These placeholders are named temp, not patient_ids. A request that is never
                    // sent therefore fails the Name checks below in the same way as a failed
                    // reply.
                    var rtpt = VCLib.SDProcessing.DataObject.GetNewInstance(NK.temp);
                    var rtpt_reg = VCLib.SDProcessing.DataObject.GetNewInstance(NK.temp);

                    if (count_reg > 0)
                    {
                        if (UpdateCardFileRemoteServerLinksHolder.UpdateCardFileRemoteServerLinksHolderDebug.Enabled)
                        {
                            TraceWrapper.WriteLine($@"Поток с идентификатором удалённого сервера: {remoteServerData.RemoteServerID} отправляет на сервер запрос getPatientsIDReg: {queryreg_xml.Xml} с пустыми идентификаторами амбулаторных карт", "UpdateCardFileRemoteServerLinksHolder", LogLevel.Debug);
                        }

                        rtpt_reg = PortalService.SendMessage(queryreg_xml.Xml, remoteServerData.EndpointName, remoteServerData.IP, remoteServerData.RemoteServerID);
                    }

                    if (count > 0)
                    {
                        if (UpdateCardFileRemoteServerLinksHolder.UpdateCardFileRemoteServerLinksHolderDebug.Enabled)
                        {
                            TraceWrapper.WriteLine($@"Поток с идентификатором удалённого сервера: {remoteServerData.RemoteServerID} отправляет на сервер запрос getPatientsID: {query_xml.Xml} с НЕ пустыми идентификаторами амбулаторных карт", "UpdateCardFileRemoteServerLinksHolder", LogLevel.Debug);
                        }

                        rtpt = PortalService.SendMessage(query_xml.Xml, remoteServerData.EndpointName, remoteServerData.IP, remoteServerData.RemoteServerID);
                    }

                    // Outcomes: if both replies succeed, the getPatientsID reply is merged into
                    // rtpt_reg. If only the Reg reply succeeds, rows sent by getPatientsID are
                    // dropped from remoteCardFiles, so they are neither updated nor deleted and
                    // stay flagged for a later pass. If only getPatientsID succeeds, its reply is
                    // used and the Reg rows are dropped in the same way. If neither succeeds,
                    // nothing changes.
                    var result_ok = false;

                    if (count_reg > 0 && rtpt_reg.Name == NK.patient_ids)
                    {
                        if (count > 0 && rtpt.Name == NK.patient_ids)
                        {
                            rtpt_reg.MergeFrom(rtpt, false);
                        }
                        else if (count > 0)
                        {
                            foreach (var key in remoteCardFiles.Where(kv => kv.Value.AmbulanceCardIDs.IsNull).Select(kv => kv.Key).ToList())
                            {
                                remoteCardFiles.Remove(key);
                            }
                        }

                        result_ok = true;
                    }
                    else
                    {
                        if (count > 0 && rtpt.Name == NK.patient_ids)
                        {
                            // From here on rtpt_reg holds whichever reply is used, so the parsing
                            // below reads only this one object.
                            rtpt_reg = rtpt;

                            if (count_reg > 0)
                            {
                                foreach (var key in remoteCardFiles.Where(kv => !kv.Value.AmbulanceCardIDs.IsNull).Select(kv => kv.Key).ToList())
                                {
                                    remoteCardFiles.Remove(key);
                                }
                            }

                            result_ok = true;
                        }
                    }

                    if (!result_ok)
                    {
                        if (UpdateCardFileRemoteServerLinksHolder.UpdateCardFileRemoteServerLinksHolderDebug.Enabled)
                        {
                            TraceWrapper.WriteLine($@"Неожиданная ситуация: !result_ok для потока с идентификатором удалённого сервера: {remoteServerData.RemoteServerID}", "UpdateCardFileRemoteServerLinksHolder", LogLevel.Debug);
                        }

                        // No reply was usable, so nothing is written, all rows keep NeedUpdate,
                        // and the timeout set earlier is kept.
                        return true;
                    }

                    if (UpdateCardFileRemoteServerLinksHolder.UpdateCardFileRemoteServerLinksHolderDebug.Enabled)
                    {
                        TraceWrapper.WriteLine($@"Поток с идентификатором сервера: {remoteServerData.RemoteServerID} получил от удалённого сервера ответ: {rtpt_reg.Xml}", "UpdateCardFileRemoteServerLinksHolder", LogLevel.Debug);
                    }

                    // Both maps are keyed by card file id. They hold the first matched row's card
                    // file and patient id, which drive the attachment requests after p.Run.
                    Dictionary<Guid, CARD_FILE> patients_cards = new Dictionary<Guid, CARD_FILE>();
                    Dictionary<Guid, Guid> patients_patient_ids = new Dictionary<Guid, Guid>();

                    DataObjectList dataObjectList = null;

                    // If the reply has no patients list, nothing is updated or deleted. p.Run
                    // still executes, with nothing queued in it.
                    if (rtpt_reg.TryGetList(NK.patients, out dataObjectList))
                    {
                        foreach (var pat in dataObjectList)
                        {
                            var cfrs_id = pat.GetGuid("cfrs_id");

                            CARD_FILE_REMOTE_SERVER crfs;

                            if (remoteCardFiles.TryGetValue(cfrs_id, out crfs))
                            {
                                // For rows found by name and birthday, a SNILS or policy number
                                // missing locally is copied from the reply when it is present and
                                // non-empty. If either is filled, the card file update is queued
                                // and AmbulanceCardIDs is cleared, so the next search for this row
                                // goes through getPatientsID.
                                if (!crfs.AmbulanceCardIDs.IsNull) // Был упрощённый поиск по фамилии, имени, отчеству, д.р. Заполняем данные о карте               
                                {
                                    var updated_crfs = false;

                                    if (crfs.CardFile.SnilsNumber.IsNull)
                                    {
                                        if (pat.Contains(NK.snils))
                                        {
                                            var snils = pat.GetString(NK.snils);

                                            if (snils != String.Empty)
                                            {
                                                crfs.CardFile.SnilsNumber.Value = snils;
                                                crfs.CardFile.SnilsNumber.WasEdited = true;

                                                updated_crfs = true;
                                            }
                                        }
                                    }

                                    if (crfs.CardFile.PolicyNumber.IsNull)
                                    {
                                        if (pat.Contains(NK.policy))
                                        {
                                            var policy = pat.GetString(NK.policy);

                                            if (policy != String.Empty)
                                            {
                                                crfs.CardFile.PolicyNumber.Value = policy;
                                                crfs.CardFile.PolicyNumber.WasEdited = true;

                                                updated_crfs = true;
                                            }
                                        }
                                    }

                                    if (updated_crfs)
                                    {
                                        p.Add(KernelUpdateProcess.Create(crfs.CardFile));
                                        crfs.AmbulanceCardIDs.Value = null;
                                    }
                                }

                                // Both branches below end with PatientId equal to the patient_id
                                // from the reply, whether the row had one before or not.
                                var patient_id = pat.GetGuid(NK.patient_id);

                                if (!crfs.PatientId.IsNull)
                                {
                                    if (patient_id.CompareTo(crfs.PatientId.Value) != 0)
                                    {
                                        crfs.PatientId.Value = patient_id;
                                    }
                                }
                                else
                                {
                                    crfs.PatientId.Value = patient_id;
                                }

                                // Clearing the flag takes the row out of the next pass's query
                                // once p.Run saves it.
                                crfs.NeedUpdate.Value = false;

                                // When two rows of the batch share a card file, only the first
                                // matched row's card file and patient id are kept. Attachments are
                                // therefore requested once per card file.
                                if (!patients_cards.ContainsKey(crfs.CardFile.CardFileID.Value))
                                {
                                    patients_cards.Add(crfs.CardFile.CardFileID.Value, crfs.CardFile);
                                    patients_patient_ids.Add(crfs.CardFile.CardFileID.Value, crfs.PatientId.Value);
                                }

                                // Removing the matched row leaves remoteCardFiles holding only
                                // rows the reply did not mention; these are deleted below.
                                remoteCardFiles.Remove(cfrs_id);

                                p.Add(KernelUpdateProcess.Create(crfs));
                            }
                        }

                        if (UpdateCardFileRemoteServerLinksHolder.UpdateCardFileRemoteServerLinksHolderDebug.Enabled)
                        {
                            var rcfs = new StringBuilder();

                            var first = true;

                            foreach (var rcf in remoteCardFiles)
                            {
                                if (!first)
                                {
                                    rcfs.Append(',');
                                }
                                else
                                {
                                    first = false;
                                }

                                rcfs.Append(rcf.Value.CardFileRemoteServerID.Value);
                            }

                            if (rcfs.Length > 0)
                            {
                                TraceWrapper.WriteLine($@"Будут удалены CARD_FILE_REMOTE_SERVER со следующими идентификаторами ({rcfs}) для удалённого сервера: {remoteServerData.RemoteServerID}", "UpdateCardFileRemoteServerLinksHolder", LogLevel.Debug);
                            }
                        }

                        foreach (var rcf in remoteCardFiles)
                        {
                            // Rows the remote server did not return, including rows that were
                            // never sent, are queued for deletion in the same process as the
                            // updates.
                            p.Add(KernelDeleteProcess.Create(rcf.Value));
                        }
                    }

                    // All queued updates and deletes are committed here. This happens before any
                    // attachment is rebuilt, and before the card file ids are released in the
                    // finally block.
                    p.Run();

                    if (patients_cards.Count > 0)
                    {
                        // Получаем карты на текущем сервере, по которым найден patient_id
                        foreach (var patient_card in patients_cards)
                        {
                            // Every LPU link of this card file is loaded with its branch states,
                            // LPU code and server. The full result is used below to find an
                            // existing link for an LPU.
                            var cqrlpu = new Query(CARD_FILE_REMOTE_LPU._Entity, new Criterion(CARD_FILE_REMOTE_LPU.sipCardFile, new BaseObjectOperand(patient_card.Value)));
                            cqrlpu.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sicCardFileRemoteBranches, CARD_FILE_REMOTE_BRANCH.sicCardFileStates, CARD_FILE_STATE.siaStateNumber));
                            cqrlpu.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu, REMOTE_LPU.siaLpuCode));
                            cqrlpu.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_LPU.sipRemoteLpu, REMOTE_LPU.sipRemoteServers));
                            var qrlpu = cqrlpu.Run();

                            var lpus = new Dictionary<Guid, CARD_FILE_REMOTE_LPU>();

                            foreach (CARD_FILE_REMOTE_LPU crlpu in qrlpu)
                            {
                                // lpus collects the links that belong to this remote server. Links
                                // that the remote attachments confirm are taken out of lpus, and
                                // those left at the end are deleted.
                                if (crlpu.RemoteLpu.RemoteServers != null)
                                {
                                    var _remote_servers_id = crlpu.RemoteLpu.RemoteServers.RemoteServersID.Value;

                                    // This compares the LPU's server entry id with
                                    // remoteServerData.RemoteServerID, which is this worker's
                                    // RemoteServersID.
                                    if (_remote_servers_id.CompareTo(remoteServerData.RemoteServerID) == 0)
                                    {
                                        // LPU с удалённого сервера
                                        lpus.Add(crlpu.CardFileRemoteLpuID.Value, crlpu);
                                    }
                                }
                            }

                            var tranpt = DataObject.GetNewInstance(NK.get_patient_attachments2);
                            // The attachments are requested by the patient id recorded for this
                            // card file in the earlier loop.
                            tranpt.SetGuid(NK.patient_id, patients_patient_ids[patient_card.Key]);

                            var rtpt_pa = PortalService.SendMessage(tranpt.Xml, remoteServerData.EndpointName, remoteServerData.IP, remoteServerData.RemoteServerID);

                            if (rtpt_pa.Name == NK.patient_attachments)
                            {
                                // The sex is filled from the reply only when the card has none,
                                // and that card file update runs at once, separate from the batch
                                // process.
                                if (patient_card.Value.Sex == null && rtpt_pa.Contains(NK.sex))
                                {
                                    patient_card.Value.Sex = EnumHolder.CurrentHolder[NK.Sex, rtpt_pa.GetInt(NK.sex)];
                                    KernelUpdateProcess.Create(patient_card.Value).Run();
                                }

                                DataObjectList attachments;

                                if (rtpt_pa.TryGetList(NK.attachments, out attachments))
                                {
                                    foreach (DataObject att in attachments)
                                    {
                                        String branch_code, lpu_code;

                                        REMOTE_LPU rlpu;
                                        CARD_FILE_REMOTE_LPU crlpu = null ;

                                        lpu_code = att.GetString(NK.lpu_code);

                                        // The LPU code from the reply is resolved within this
                                        // remote server. Attachments whose LPU is unknown or not
                                        // active are skipped entirely and change nothing.
                                        rlpu = RemoteServerHolder.CurrentHolder.GetRemoteLPUByLpuCode(remoteServerData.RemoteServerID, lpu_code);

                                        if (rlpu != null && rlpu.IsActive.Value)
                                        {
                                            // Для текущего подключения, существует lpu
                                            // Ищем наличие прикрепления, по нужным полям lpu

                                            CARD_FILE_REMOTE_LPU sqrlpu = null;

                                            foreach (CARD_FILE_REMOTE_LPU _sqrlpu in qrlpu)
                                            {
                                                // An existing link is looked for among all of the
                                                // card file's links, not only those in lpus, and the
                                                // first link with the same remote LPU is used.
                                                if (_sqrlpu.RemoteLpu.EqualsTo(rlpu))
                                                {
                                                    sqrlpu = _sqrlpu;
                                                    break;
                                                }
                                            }

                                            if (sqrlpu != null)
                                            {
                                                crlpu = sqrlpu;

                                                // Если была карта для данного удалённого сервера с данным lpu, то удаляем элемент из списка lpus. Если в последствии останутся элементы в этом списке, то потом такие прикрепления будут удалены 
                                                if (lpus.ContainsKey(crlpu.CardFileRemoteLpuID.Value))
                                                {
                                                    lpus.Remove(crlpu.CardFileRemoteLpuID.Value);
                                                }

                                                // A link that is already stored has its old branches
                                                // removed. Its branches and states are then rebuilt
                                                // entirely from the reply, so stale states do not
                                                // remain.
                                                if (!crlpu.IsNew && crlpu.CardFileRemoteBranches.Count > 0)
                                                {
                                                    crlpu.CardFileRemoteBranches.RemoveAll();
                                                }
                                            }
                                            else
                                            {
                                                // No link exists for this LPU yet, so a new one is
                                                // created for the card file and the resolved LPU.
                                                crlpu = (CARD_FILE_REMOTE_LPU)BaseObject.GetInstance(CARD_FILE_REMOTE_LPU._Entity, true);
                                                crlpu.CardFile = patient_card.Value.GetTheSame<CARD_FILE>();
                                                crlpu.RemoteLpu = rlpu.GetTheSame<REMOTE_LPU>();
                                            }

                                            // Branches are grouped by branch code within this
                                            // attachment, so several states with the same code end
                                            // up under one CARD_FILE_REMOTE_BRANCH.
                                            var branches = new Dictionary<String, CARD_FILE_REMOTE_BRANCH>();

                                            DataObjectList states;

                                            if (att.TryGetList(NK.states, out states))
                                            {
                                                foreach (DataObject state in states)
                                                {
                                                    CARD_FILE_REMOTE_BRANCH rb;

                                                    branch_code = state.GetString(NK.branch_code);

                                                    if (!branches.TryGetValue(branch_code, out rb))
                                                    {
                                                        bool is_new;

                                                        var rbranch = RemoteLpuHolder.CurrentHolder.GetRemoteBranch(rlpu, branch_code, out is_new);

                                                        // A branch code that the holder cannot resolve
                                                        // causes that state to be skipped; the other states
                                                        // are still processed.
                                                        if (rbranch == null)
                                                        {
                                                            continue;
                                                        }

                                                        rb = (CARD_FILE_REMOTE_BRANCH)crlpu.CardFileRemoteBranches.AddNewChild();
                                                        branches.Add(branch_code, rb);
                                                        rb.RemoteBranch = rbranch.GetTheSame<REMOTE_BRANCH>();
                                                    }

                                                    var csq = (CARD_FILE_STATE)rb.CardFileStates.AddNewChild();

                                                    // The known branch state is looked up by branch id
                                                    // and state number and may be absent. The raw
                                                    // StateNumber is stored either way.
                                                    var rbs = RemoteBranchStateHolder.CurrentHolder.GetState(rb.RemoteBranch.RemoteBranchID.Value, state.GetInt(NK.state_number));

                                                    if (rbs != null)
                                                    {
                                                        csq.RemoteBranchState = rbs.GetTheSame<REMOTE_BRANCH_STATE>();
                                                    }

                                                    csq.StateNumber.Value = state.GetInt(NK.state_number);
                                                }
                                            }

                                            // Each link is saved as it is processed, independently
                                            // of the other attachments.
                                            crlpu.Save();
                                        }
                                    }

                                    // Links of this remote server that no attachment in the reply
                                    // confirmed are deleted. This happens only when the reply
                                    // contains an attachments list.
                                    foreach (KeyValuePair<Guid, CARD_FILE_REMOTE_LPU> kvp in lpus)
                                    {
                                        kvp.Value.Delete();
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Releases the card file ids taken by Wait, on every path out of the try,
                    // including early returns and exceptions.
                    PortalService.cardfile_ids.Set(_cardfile_ids);
                }

                if (UpdateCardFileRemoteServerLinksHolder.UpdateCardFileRemoteServerLinksHolderDebug.Enabled)
                {
                    TraceWrapper.WriteLine($@"Поток с идентификатором удалённого сервера: {remoteServerData.RemoteServerID} закончил работу!", "UpdateCardFileRemoteServerLinksHolder", LogLevel.Debug);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the pass is logged with the thread name and swallowed. The worker
                // keeps running, with the timeout that was set before the failure.
                TraceWrapper.WriteLine(String.Format("Ошибка при поиске прикреплений. {0}:{1}", ThreadName, ex.ToString()));
            }
            finally
            {
                //присваиваем вариант глобального обхода
                GEst.Common.SecurityManager.BypassSecurity = false;
            }
            return true;
        }
    }
}
