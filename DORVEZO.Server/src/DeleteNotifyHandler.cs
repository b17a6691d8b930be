/*
 * Cascades deletions across DORVEZO entities. Before a Delete or KERNEL_DELETE process acts on a
 * BaseObject, it picks the entity by its description name, loads the links it needs, and then
 * removes or unlinks them, or queues more work on them. Every case keeps the same order: add paths
 * to FetchAttributes, call Fetch, then call RemoveAll on collections or set single links to null.
 * Follow-up kernel deletes and updates are added to the incoming process rather than run on their
 * own. A remote server that still has LPUs aborts the deletion, and card files detach their
 * surviving records after stamping them with the owner's identity.
 */
using GEst.Common;
using GEst.Elements;
using GEst.Elements.Attributes;
using GEst.Expression;
using GEst.Fields;
using GEst.Processes.LowLevel;
using System.Collections;
using System.Collections.Generic;
using VCLib.Common;
using VCLib.Extensions.BaseObject;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
    /// <summary>
    /// Удаление элементов связанных с объектом, который удаляется
    /// </summary>
    class DeleteNotifyHandler : GEst.Common.BaseHandler
    {
        /// <summary>
        /// Component key under which this handler is identified, built from the module name and the
        /// handler name.
        /// </summary>
        public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("DORVEZO", "DeleteNotifyHandler");

        #region Overriden methods

        /// <summary>
        /// Добавляем ключи процессов, которые будем отслеживать
        /// </summary>
        /// <returns></returns>
        public override List<ProcessKey> GetNotifyKeys()
        {
            var list = base.GetProcessKeys();
            // These keys carry no object type, unlike the FILE-specific key in the existence-check
            // handler. Filtering by entity therefore happens inside Notify through
            // Description.Name.
            list.Add(new ProcessKey("Delete", null));
            list.Add(new ProcessKey("KERNEL_DELETE", null));
            return list;
        }

        /// <summary>
        /// Work is done only in the Before stage, while the object being deleted can still be
        /// fetched with its links. Any other stage, or a process object that is not a BaseObject,
        /// is ignored.
        /// </summary>
        public override void Notify(GEst.Common.NotifyStage stage, VCLib.Common.Process process, ProcessOutput processOutput)
        {
            if (stage == NotifyStage.Before && process.Object is BaseObject)
            {
                BaseObject baseObj = (BaseObject)process.Object;
                // Process names other than KERNEL_DELETE and Delete fall through, and so do entity
                // names with no case below. In both situations nothing happens.
                switch (process.Name)
                {
                    // At the kernel level the address objects referenced by an LPU or a branch are
                    // deleted too. This is done by adding child KernelDeleteProcess entries to the
                    // same process.
                    case "KERNEL_DELETE":
                        switch (baseObj.Description.Name)
                        {
                            case "DORVEZO.REMOTE_LPU":
                                var remoteLpu = (REMOTE_LPU)baseObj;
                                // Both address links must be in FetchAttributes before Fetch;
                                // otherwise LegalAddress and DeFactoAddress would not be loaded
                                // when they are passed to KernelDeleteProcess.Create.
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.sipLegalAddress);
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.sipDeFactoAddress);
                                remoteLpu.Fetch();
                                process.Add(KernelDeleteProcess.Create(remoteLpu.LegalAddress));
                                process.Add(KernelDeleteProcess.Create(remoteLpu.DeFactoAddress));
                                break;

                            // A branch has a single address link, handled the same way as the
                            // LPU's two.
                            case "DORVEZO.REMOTE_BRANCH":
                                var remoteBranch = (REMOTE_BRANCH)baseObj;
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sipAddress);
                                remoteBranch.Fetch();
                                process.Add(KernelDeleteProcess.Create(remoteBranch.Address));
                                break;
                        }
                        break;

                    // The ordinary Delete path clears dependent collections and picture links. A
                    // branch's or LPU's addresses are not touched here; the KERNEL_DELETE case
                    // above handles them.
                    case "Delete":
                        var objName = baseObj.Description.Name;
                        switch (objName)
                        {
                            #region Опрос

                            case "DORVEZO.USERS":
                                var user = (USERS)baseObj;
                                user.FetchAttributes.Add(USERS.sicUserContacts);
                                user.FetchAttributes.Add(USERS.sicAclVcsns);
                                user.Fetch();
                                // RemoveAll runs only after Fetch, so that it works on the loaded
                                // contents of UserContacts and AclVcsns.
                                user.UserContacts.RemoveAll();
                                user.AclVcsns.RemoveAll();
                                break;

                            case "DORVEZO.ANKETA_RESULT":
                                var anketaResult = (ANKETA_RESULT)baseObj;
                                anketaResult.FetchAttributes.Add(ANKETA_RESULT.sicAnketaResultAnswers);
                                anketaResult.Fetch();
                                anketaResult.AnketaResultAnswers.RemoveAll();
                                break;

                            case "DORVEZO.ANKETA":
                                var anketa = (ANKETA)baseObj;
                                anketa.FetchAttributes.Add(ANKETA.sicAnketaQuestions);
                                anketa.FetchAttributes.Add(ANKETA.sicAnketaSiteRegionLinks);
                                anketa.Fetch();
                                anketa.AnketaQuestions.RemoveAll();
                                anketa.AnketaSiteRegionLinks.RemoveAll();
                                break;

                            case "DORVEZO.ANKETA_QUESTION":
                                var anketaQuestion = (ANKETA_QUESTION)baseObj;
                                // This case and the next replace FetchAttributes with a fresh
                                // PathsCollection wrapped in Path objects, so any paths set
                                // earlier on the object are dropped before Fetch.
                                anketaQuestion.FetchAttributes = new PathsCollection();
                                anketaQuestion.FetchAttributes.Add(new Path(ANKETA_QUESTION.sicAnketaAnswers));
                                anketaQuestion.FetchAttributes.Add(new Path(ANKETA_QUESTION.sicAnketaQuestionParametrs));
                                anketaQuestion.FetchAttributes.Add(new Path(ANKETA_QUESTION.sipGroupQuestion));
                                // GroupQuestion is loaded along with the two collections, but only
                                // the parameters and answers are cleared.
                                anketaQuestion.Fetch();

                                anketaQuestion.AnketaQuestionParametrs.RemoveAll();
                                anketaQuestion.AnketaAnswers.RemoveAll();

                                break;

                            case "DORVEZO.ANKETA_ANSWER":
                                var anketaAnswer = (ANKETA_ANSWER)baseObj;
                                anketaAnswer.FetchAttributes = new PathsCollection();
                                anketaAnswer.FetchAttributes.Add(new Path(ANKETA_ANSWER.sicAnketaAnswerQuestions));
                                anketaAnswer.Fetch();

                                anketaAnswer.AnketaAnswerQuestions.RemoveAll();

                                break;

                            // Besides its collections, the card file's name parts, birthday and
                            // login link are fetched. They are needed below to stamp the records
                            // that are kept.
                            case "DORVEZO.CARD_FILE":
                                var cardFile = (CARD_FILE)baseObj;
                                cardFile.FetchAttributes.Add(CARD_FILE.sicCardFileRemoteLpus);
                                cardFile.FetchAttributes.Add(CARD_FILE.sicCardFileRemoteServers);
                                cardFile.FetchAttributes.Add(CARD_FILE.sicCardFileAddresss);
                                cardFile.FetchAttributes.Add(CARD_FILE.sicAnketaResults);
                                cardFile.FetchAttributes.Add(CARD_FILE.sicDoctorVisitReviews);
                                cardFile.FetchAttributes.Add(CARD_FILE.sicReasonDeleteEntrys);
                                cardFile.FetchAttributes.Add(CARD_FILE.sicDoctorVisitNotifys);
                                cardFile.FetchAttributes.Add(CARD_FILE.sicLpuRequests);
                                cardFile.FetchAttributes.Add(CARD_FILE.siaLastName);
                                cardFile.FetchAttributes.Add(CARD_FILE.siaFirstName);
                                cardFile.FetchAttributes.Add(CARD_FILE.siaFatherName);
                                cardFile.FetchAttributes.Add(CARD_FILE.siaBirthday);
                                cardFile.FetchAttributes.Add(CARD_FILE.sipLoginInfo);
                                cardFile.FetchAttributes.Add(CARD_FILE.sicRegistrationApplications);
                                cardFile.Fetch();
                                // Remote LPU links, remote server links and addresses are always
                                // removed, even when the early exit below is taken.
                                cardFile.CardFileRemoteLpus.RemoveAll();
                                cardFile.CardFileRemoteServers.RemoveAll();
                                cardFile.CardFileAddresss.RemoveAll();
                                // If all six dependent collections are empty the sum is 0 and
                                // there is nothing to detach, so the case ends here. With, for
                                // example, 2 reviews and 1 LPU request the sum is 3, and detaching
                                // goes ahead.
                                if ((cardFile.AnketaResults.Count + cardFile.DoctorVisitReviews.Count + cardFile.ReasonDeleteEntrys.Count +
                                    cardFile.DoctorVisitNotifys.Count + cardFile.LpuRequests.Count + cardFile.RegistrationApplications.Count) <= 0) break;

                                // Builds the owner's identity text joined by semicolons. With last
                                // name "A", first name "B" and no father name it starts "A;B;;",
                                // followed by the birthday in the current culture's short date
                                // format. An empty father name keeps the field count at four.
                                string userOpr = string.Join(";", new string[] { cardFile.LastName.Value, cardFile.FirstName.Value,
                                    cardFile.FatherName.IsNull ? string.Empty : cardFile.FatherName.Value, cardFile.Birthday.Value.ToShortDateString() });

                                // Each kept record has its CardFile link cleared and the identity
                                // text stored in CardFileDeletedData. A KernelUpdateProcess is
                                // then queued on the same process, so the record is updated
                                // instead of being deleted with the card.
                                foreach (var review in cardFile.DoctorVisitReviews)
                                {
                                    review.CardFile = null;
                                    review.CardFileDeletedData.Value = userOpr;

                                    process.Add(KernelUpdateProcess.Create(review));
                                }
                                foreach (var ank in cardFile.AnketaResults)
                                {
                                    ank.CardFile = null;
                                    ank.CardFileDeletedData.Value = userOpr;
                                    // Only anketa results also take the card's login link, passed
                                    // through GetTheSame. This is why sipLoginInfo was added to
                                    // the fetch list.
                                    ank.LoginInfo = cardFile.LoginInfo.GetTheSame();

                                    process.Add(KernelUpdateProcess.Create(ank));
                                }
                                // Reasons for deleted entries, visit notifications, registration
                                // applications and LPU requests all get the same treatment: the
                                // link is cleared, the identity text stored and an update queued.
                                foreach (var reasonDeleteEntry in cardFile.ReasonDeleteEntrys)
                                {
                                    reasonDeleteEntry.CardFile = null;
                                    reasonDeleteEntry.CardFileDeletedData.Value = userOpr;

                                    process.Add(KernelUpdateProcess.Create(reasonDeleteEntry));
                                }
                                foreach (var doctorVisitNotify in cardFile.DoctorVisitNotifys)
                                {
                                    doctorVisitNotify.CardFile = null;
                                    doctorVisitNotify.CardFileDeletedData.Value = userOpr;

                                    process.Add(KernelUpdateProcess.Create(doctorVisitNotify));
                                }
                                foreach (var registration in cardFile.RegistrationApplications)
                                {
                                    registration.CardFile = null;
                                    registration.CardFileDeletedData.Value = userOpr;

                                    process.Add(KernelUpdateProcess.Create(registration));
                                }
                                foreach (var request in cardFile.LpuRequests)
                                {
                                    request.CardFile = null;
                                    request.CardFileDeletedData.Value = userOpr;

                                    process.Add(KernelUpdateProcess.Create(request));
                                }
                                
                                break;

                            // A card file's remote LPU link owns its branch links, and these are
                            // cleared before the link itself goes.
                            case "DORVEZO.CARD_FILE_REMOTE_LPU":
                                var cfRemoteLpu = (CARD_FILE_REMOTE_LPU)baseObj;
                                cfRemoteLpu.FetchAttributes.Add(CARD_FILE_REMOTE_LPU.sicCardFileRemoteBranches);
                                cfRemoteLpu.Fetch();
                                cfRemoteLpu.CardFileRemoteBranches.RemoveAll();
                                break;

                            // A card file's branch link owns its state records, which are cleared
                            // here.
                            case "DORVEZO.CARD_FILE_REMOTE_BRANCH":
                                var cfRemoteBranch = (CARD_FILE_REMOTE_BRANCH)baseObj;
                                cfRemoteBranch.FetchAttributes.Add(CARD_FILE_REMOTE_BRANCH.sicCardFileStates);
                                cfRemoteBranch.Fetch();
                                cfRemoteBranch.CardFileStates.RemoveAll();
                                break;

                            case "DORVEZO.ADS_BLOCK":
                                var adsBlock = (ADS_BLOCK)baseObj;
                                // ADS_BLOCK holds a single content link rather than a collection.
                                // It is fetched and then set to null instead of being removed.
                                adsBlock.FetchAttributes.Add(ADS_BLOCK.silAdsContent);
                                adsBlock.Fetch();
                                adsBlock.AdsContent = null;
                                break;

                            case "DORVEZO.REMOTE_SERVERS":
                                var remoteServer = (REMOTE_SERVERS)baseObj;
                                remoteServer.FetchAttributes.Add(REMOTE_SERVERS.sicRemoteLpus);
                                remoteServer.FetchAttributes.Add(REMOTE_SERVERS.sicRemoteServerLogs);
                                remoteServer.Fetch();
                                // A server that still has LPUs cannot be deleted. Abort stops the
                                // process with the message "First move all LPUs to another server
                                // or delete them.", and the break skips the stored procedure.
                                if (remoteServer.RemoteLpus.Count > 0)
                                {
                                    process.Abort("Сначала перенесите все ЛПУ на другой сервер или удалите их.");
                                    break;
                                }

                                // The server's id is passed as a string under the @remoteserverid
                                // parameter. The procedure runs at once, within this notification,
                                // and is not queued on the process.
                                ExecStoredProcedureProcess.Run("sp_DropRemoteServer", new Hashtable()
                                    {
                                        {"@remoteserverid", remoteServer.RemoteServersID.Value.ToString()},
                                    }
                                );

                                remoteServer.RemoteLpus.RemoveAll();
                                break;

                            // Eleven collections are cleared for a branch, and its two picture
                            // links are set to null. Its address is left to the KERNEL_DELETE
                            // case.
                            case "DORVEZO.REMOTE_BRANCH":
                                var remoteBranch = (REMOTE_BRANCH)baseObj;
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sicBranchContacts);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sicRemoteBranchStates);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sicNews);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sicPersonnelLpus);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sicRemoteBranchMedicalServices);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sicQuestions);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sicRemoteBranchWorktimes);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sicComplaints);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sicCardFileRemoteBranchs);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.silRemoteBranchPicturePreview);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.silRemoteBranchPicture);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sicServicePayDocs);
                                remoteBranch.FetchAttributes.Add(REMOTE_BRANCH.sicReviews);
                                remoteBranch.Fetch();
                                remoteBranch.RemoteBranchWorktimes.RemoveAll();
                                remoteBranch.BranchContacts.RemoveAll();
                                remoteBranch.RemoteBranchStates.RemoveAll();
                                remoteBranch.PersonnelLpus.RemoveAll();
                                remoteBranch.News.RemoveAll();
                                remoteBranch.Reviews.RemoveAll();
                                remoteBranch.Questions.RemoveAll();
                                remoteBranch.Complaints.RemoveAll();
                                remoteBranch.CardFileRemoteBranchs.RemoveAll();
                                remoteBranch.RemoteBranchMedicalServices.RemoveAll();
                                remoteBranch.ServicePayDocs.RemoveAll();
                                // The preview and the full picture are only unlinked here; the
                                // picture objects themselves are not deleted.
                                remoteBranch.RemoteBranchPicturePreview = null;
                                remoteBranch.RemoteBranchPicture = null;
                                break;

                            // A branch state drops its territories, card file states and personnel
                            // assignments before it goes.
                            case "DORVEZO.REMOTE_BRANCH_STATE":
                                var remoteBranchState = (REMOTE_BRANCH_STATE)baseObj;
                                remoteBranchState.FetchAttributes.Add(REMOTE_BRANCH_STATE.sicBranchTerritorys);
                                remoteBranchState.FetchAttributes.Add(REMOTE_BRANCH_STATE.sicStatePersonnels);
                                remoteBranchState.FetchAttributes.Add(REMOTE_BRANCH_STATE.sicCardFileStates);
                                remoteBranchState.Fetch();
                                remoteBranchState.BranchTerritorys.RemoveAll();
                                remoteBranchState.CardFileStates.RemoveAll();
                                remoteBranchState.StatePersonnels.RemoveAll();
                                break;

                            // An LPU clears eight collections and both picture links, then removes
                            // its branches last. Its legal and actual addresses are handled only
                            // under KERNEL_DELETE.
                            case "DORVEZO.REMOTE_LPU":
                                var remoteLpu = (REMOTE_LPU)baseObj;
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.sicRemoteBranchs);
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.sicLpuContacts);
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.sicRemoteLpuCertificates);
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.sicRemoteLpuDocuments);
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.sicRemoteLpuEmails);
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.sicQuestions);
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.sicNews);
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.sicReviews);
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.sicVacancy);
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.silRemoteLpuPicturePreview);
                                remoteLpu.FetchAttributes.Add(REMOTE_LPU.silRemoteLpuPicture);
                                remoteLpu.Fetch();
                                remoteLpu.LpuContacts.RemoveAll();
                                remoteLpu.RemoteLpuCertificates.RemoveAll();
                                remoteLpu.RemoteLpuDocuments.RemoveAll();
                                remoteLpu.RemoteLpuEmails.RemoveAll();
                                remoteLpu.Questions.RemoveAll();
                                remoteLpu.News.RemoveAll();
                                remoteLpu.Reviews.RemoveAll();
                                remoteLpu.Vacancy.RemoveAll();
                                remoteLpu.RemoteLpuPicturePreview = null;
                                remoteLpu.RemoteLpuPicture = null;
                                remoteLpu.RemoteBranchs.RemoveAll();
                                break;

                            // Transfers tied to a holiday are removed along with it.
                            case "DORVEZO.WORK_HOLIDAY":
                                var workHoliday = (WORK_HOLIDAY)baseObj;
                                workHoliday.FetchAttributes.Add(WORK_HOLIDAY.sicWorkHolidayTransfers);
                                workHoliday.Fetch();
                                workHoliday.WorkHolidayTransfers.RemoveAll();
                                break;

                            // A news item drops its comments and unlinks its picture.
                            case "DORVEZO.NEWS":
                                var news = (NEWS)baseObj;
                                news.FetchAttributes.Add(NEWS.sicComments);
                                news.FetchAttributes.Add(NEWS.silNewsPicture);
                                news.Fetch();
                                news.Comments.RemoveAll();
                                news.NewsPicture = null;
                                break;

                            // Law content removes its files, and a law group removes its contents
                            // in the next case.
                            case "DORVEZO.LAW_CONTENT":
                                var lawContent = (LAW_CONTENT)baseObj;
                                lawContent.FetchAttributes.Add(LAW_CONTENT.sicLawFiles);
                                lawContent.Fetch();
                                lawContent.LawFiles.RemoveAll();
                                break;

                            case "DORVEZO.LAW_GROUP":
                                var lawGroup = (LAW_GROUP)baseObj;
                                lawGroup.FetchAttributes.Add(LAW_GROUP.sicLawContents);
                                lawGroup.Fetch();
                                lawGroup.LawContents.RemoveAll();
                                break;

                            // A question clears its answers, comments and update records.
                            case "DORVEZO.QUESTION":
                                var question = (QUESTION)baseObj;
                                question.FetchAttributes.Add(QUESTION.sicAnswers);
                                question.FetchAttributes.Add(QUESTION.sicComments);
                                question.FetchAttributes.Add(QUESTION.sicQuestionUpdates);
                                question.Fetch();
                                question.Answers.RemoveAll();
                                question.Comments.RemoveAll();
                                question.QuestionUpdates.RemoveAll();
                                break;

                            case "DORVEZO.ANSWER":
                                var answer = (ANSWER)baseObj;
                                answer.FetchAttributes.Add(ANSWER.sicComments);
                                answer.Fetch();
                                answer.Comments.RemoveAll();
                                break;

                            // Personnel is the one case where the picture is deleted outright
                            // through its own Delete call, instead of being unlinked. The null
                            // check skips people who have no picture.
                            case "DORVEZO.PERSONNEL":
                                var personnel = (PERSONNEL)baseObj;
                                personnel.FetchAttributes.Add(PERSONNEL.silPersonPicture);
                                personnel.FetchAttributes.Add(PERSONNEL.sicPersonnelLpus);
                                personnel.FetchAttributes.Add(PERSONNEL.sicPersonnelLpuHolidays);
                                personnel.Fetch();
                                personnel.PersonnelLpus.RemoveAll();
                                personnel.PersonnelLpuHolidays.RemoveAll();
                                if (personnel.PersonPicture != null) personnel.PersonPicture.Delete();
                                break;

                            // A personnel-LPU assignment clears its state personnel records.
                            case "DORVEZO.PERSONNEL_LPU":
                                var personnelLpu = (PERSONNEL_LPU)baseObj;
                                personnelLpu.FetchAttributes.Add(PERSONNEL_LPU.sicStatePersonnels);
                                personnelLpu.Fetch();
                                personnelLpu.StatePersonnels.RemoveAll();
                                break;

                            // The certificate's full picture and preview are unlinked, in the same
                            // way as the LPU and branch pictures.
                            case "DORVEZO.REMOTE_LPU_CERTIFICATE":
                                var lpuCetificate = (REMOTE_LPU_CERTIFICATE)baseObj;
                                lpuCetificate.FetchAttributes.Add(REMOTE_LPU_CERTIFICATE.silCertificatePicture);
                                lpuCetificate.FetchAttributes.Add(REMOTE_LPU_CERTIFICATE.silCertificatePicturePreview);
                                lpuCetificate.Fetch();
                                lpuCetificate.CertificatePicture = null;
                                lpuCetificate.CertificatePicturePreview = null;
                                break;

                            // Discussions and discussion members share one link collection, and
                            // each side clears its own part of it.
                            case "DORVEZO.DISCUSSION":
                                var discussion = (DISCUSSION)baseObj;
                                discussion.FetchAttributes.Add(DISCUSSION.sicDiscussionMemberLinks);
                                discussion.Fetch();
                                discussion.DiscussionMemberLinks.RemoveAll();
                                break;

                            case "DORVEZO.DISCUSSION_MEMBER":
                                var discussionMember = (DISCUSSION_MEMBER)baseObj;
                                discussionMember.FetchAttributes.Add(DISCUSSION_MEMBER.sicDiscussionMemberLinks);
                                discussionMember.Fetch();
                                discussionMember.DiscussionMemberLinks.RemoveAll();
                                break;

                            // This case and the next cast with "as" and call Fetch with
                            // fetchIfNotFetched set to false, unlike every other case.
                            case "DORVEZO.SENDING_SMS_INFO":
                                var smsInfo = baseObj as SENDING_SMS_INFO;
                                smsInfo.FetchAttributes.Add(SENDING_SMS_INFO.sicSmsMessagesLogs);
                                smsInfo.Fetch(fetchIfNotFetched: false);
                                smsInfo.SmsMessagesLogs.RemoveAll();
                                break;
                                
                            case "DORVEZO.LPU_REQUEST":
                                var entity = baseObj as LPU_REQUEST;
                                // The fetch path is added through baseObj, which is the same
                                // object as entity, so entity.RemoteServerRequestFiles is the
                                // loaded collection.
                                baseObj.FetchAttributes.Add(LPU_REQUEST.sicRemoteServerRequestFiles);
                                baseObj.Fetch(fetchIfNotFetched: false);
                                entity.RemoteServerRequestFiles.RemoveAll();
                                break;

                            #endregion
                        }
                        break;
                }
            }
        }

        #endregion
    }

}
