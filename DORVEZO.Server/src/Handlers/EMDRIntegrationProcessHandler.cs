/*
 * Handles three register processes against a SOAP document register: searching a patient's
 * registry items, requesting a document's content, and reading a document's metadata.
 * GetProcessKeys announces the process names, and Prepare dispatches on process.Name to build a
 * request. Every request carries the header from GetTransportHeader, sets the addressing values on
 * the static MessageInspector.HeaderAddrAttrs slot, calls the generated EmdrClient and resets the
 * slot in finally. Content arrives asynchronously: demandContent registers a pending entry in the
 * static EmdrCallback dictionary under the message id, then blocks on its ResetEvent until another
 * component signals it or TimeOutEmdrCallback passes. Results or Error objects are written to
 * processOutput under the process.
 */
using CoreWCF;
using PriteTra.Common;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Text;
using VCLib.Common;
using VCLib.Common.Logging;
using VCLib.Entities;
using VCLib.Entities.Messaging;
using DORVEZO.Entities.Messaging;

namespace DORVEZO.Server.Handlers
{
    /// <summary>
    /// Serves the three register processes. Each process gets either its result object or an Error
    /// in processOutput, so callers never see an exception from search or content requests.
    /// </summary>
    class EMDRIntegrationProcessHandler : BaseHandler
    {
        /// <summary>
        /// Component identifier pairing the module name with this class's name through nameof, so
        /// renaming the class changes the key.
        /// </summary>
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", nameof(EMDRIntegrationProcessHandler));
        /// <summary>
        /// Pending content requests keyed by message id. A callback service elsewhere is expected
        /// to fill in the result and signal it. Every access goes through lock on this dictionary.
        /// </summary>
        internal static Dictionary<string, DORVEZO.Server.Services.EMDR.EmdrMisCallbackService.EmdrCallbackResult> EmdrCallback = new Dictionary<string, DORVEZO.Server.Services.EMDR.EmdrMisCallbackService.EmdrCallbackResult>();
        /// <summary>
        /// Milliseconds demandContent waits for the asynchronous answer, 60000 being one minute.
        /// </summary>
        public static int TimeOutEmdrCallback = 60000;

        /// <summary>
        /// The names added here must match the case labels in Prepare's switch exactly; a name
        /// registered here but missing there produces no output.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            // Starting from the base list keeps any keys the base handler registers, and the three
            // names are appended after them.
            var list = base.GetProcessKeys();
            // A null entity means these processes are matched by name only.
            list.Add(new ProcessKey("SearchRegistryItemProcess", (string)null));
            list.Add(new ProcessKey("DemandContentProcess", (string)null));
            list.Add(new ProcessKey("GetMetaDataProcess", (string)null));
            return list;
        }

        /// <summary>
        /// Dispatches on the process name. A name that matches no case leaves processOutput
        /// untouched. Each case reads its inputs from process parameters and stores either a result
        /// object or an Error.
        /// </summary>
        public override void Prepare(VCLib.Common.Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "SearchRegistryItemProcess":
                    try
                    {
                        // A hard cast: a parameter of another type throws InvalidCastException,
                        // and a missing one fails on the next member access. Both are caught below
                        // and reported as a 500 internal error.
                        var smess = (SearchRegistryMessage)process.GetParameterValue("Message");
                        var request = new DORVEZO.Server.Services.EMDR.searchRegistryItemRequest1();
                        request.transportHeader = GetTransportHeader();
                        request.searchRegistryItemRequest = new DORVEZO.Server.Services.EMDR.searchRegistryItemRequest();
                        request.searchRegistryItemRequest.organization = smess.MoFrmoId;
                        request.searchRegistryItemRequest.creationDate = smess.CreationDate;
                        // Follows the XmlSerializer Specified pattern: a CreationDate equal to
                        // default(DateTime), 0001-01-01, is treated as not set and the optional
                        // element is left out of the request.
                        request.searchRegistryItemRequest.creationDateSpecified = smess.CreationDate != default(DateTime);
                        request.searchRegistryItemRequest.kind = null;
                        // SNILS is sent as digits only. For example "123-456-789 01" becomes
                        // "12345678901". A null PatientSnils throws here and is reported as an
                        // internal 500 error.
                        request.searchRegistryItemRequest.patientSnils = smess.PatientSnils.Replace("-","").Replace(" ","");
                        // The page number is always marked as specified, so it is sent even when
                        // it is 0.
                        request.searchRegistryItemRequest.page = smess.Page;
                        request.searchRegistryItemRequest.pageSpecified = true;

                        // The request signature is only attached when register integration is
                        // switched on in configuration.
                        if (DORVEZO.Server.Configuration.EMDAIntegrationUsing)
                            request.searchRegistryItemRequest.RequestSignature = smess.RequestSign;


                        // Stays null if the call throws; the catch blocks then write the output
                        // instead of the status checks below.
                        DORVEZO.Server.Services.EMDR.searchRegistryItemResponse1 searchRegistryResult = null;

                        // The client is built from the endpoint configuration named by emdrPort
                        // and disposed by using after the single call.
                        using (var client = new Services.EMDR.EmdrClient(Server.Services.EMDR.EmdrClient.EndpointConfiguration.emdrPort.ToString()))
                        {
                            // The addressing headers live in one static slot on the message
                            // inspector. They must be set before the call and cleared in finally,
                            // otherwise the next call would reuse this action and message id.
                            // The slot is thread-static, so calls on other threads do not share it.
                            ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.Action = "searchRegistryItem";
                            // ReplyTo carries the callback service's address, where asynchronous
                            // answers are to be delivered.
                            ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.ReplyTo = new System.ServiceModel.EndpointAddress(DORVEZO.Server.Services.EMDR.EmdrMisCallbackService.ReplyToAddress);
                            // To repeats the endpoint URI the client was configured with.
                            ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.To = client.ChannelFactory.Endpoint.Address.Uri;
                            // A new id for each search; this process does not wait for a callback,
                            // so the id is not stored anywhere.
                            ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.MessageID = Guid.NewGuid();

                            try
                            {
                                // Synchronous call. The response wrapper carries a status and a
                                // polymorphic Item, which is examined below.
                                searchRegistryResult = client.searchRegistryItem(request);
                            }
                            finally
                            {
                                // Assigning default clears all four addressing values at once, and
                                // the finally block makes this happen even when the call throws.
                                ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs = default;
                            }
                        }

                        // A null response or a missing body falls to the else branch and is
                        // reported as a 500 service-side error.
                        if (searchRegistryResult != null && searchRegistryResult.searchRegistryItemResponse != null)
                        {
                            // Item is checked with is: an errors object accompanies an error
                            // status, and a searchMatches object accompanies success.
                            var result = searchRegistryResult.searchRegistryItemResponse.Item;

                            // An error status is logged and returned as an Error for this process.
                            if (searchRegistryResult.searchRegistryItemResponse.status == DORVEZO.Server.Services.EMDR.responseStatus.error)
                            {
                                // Each register error becomes one line, for example code 12 with
                                // message "X" gives "Код 12: X". If Item is not an errors object
                                // the text stays empty, but an Error is still written.
                                var sb = new StringBuilder();
                                if (result is DORVEZO.Server.Services.EMDR.errors)
                                    foreach (var err in (result as DORVEZO.Server.Services.EMDR.errors).item)
                                    {
                                        sb.AppendLine(string.Format("Код {0}: {1}", err.code, err.message));
                                    }
                                // Logged with the default category and level, unlike the other
                                // failure paths, which pass a category and LogLevel.Error.
                                TraceWrapper.WriteLine(string.Format("Ошибка интеграции c РЭМД: {0}", sb.ToString()));
                                processOutput[process] = new Error
                                {
                                    Message = sb.ToString(),
                                    Code = "500"
                                };
                            }
                            else if (searchRegistryResult.searchRegistryItemResponse.status == DORVEZO.Server.Services.EMDR.responseStatus.success)
                            {
                                // Matches stays null when the register returns no items; the
                                // message is still returned as success.
                                if (result is DORVEZO.Server.Services.EMDR.searchMatches)
                                {
                                    // Cast is safe here because the is check above has just
                                    // matched the same type.
                                    var searchMatchesTemp = (DORVEZO.Server.Services.EMDR.searchMatches)result;

                                    if (searchMatchesTemp.item != null && searchMatchesTemp.item.Length > 0)
                                    {
                                        smess.Matches = new DORVEZO.Entities.Messaging.SearchMatches();

                                        // If page is null while items are present, the
                                        // NullReferenceException is caught below and the process
                                        // gets a 500 internal Error.
                                        smess.Matches.MetchesPage = new MatchesPage
                                        {
                                            HasNext = searchMatchesTemp.page.hasNext,
                                            ItemsPerPage = searchMatchesTemp.page.itemsPerPage
                                        };
                                        smess.Matches.SearchMatchesList = new List<SearchMatch>();
                                        // One SearchMatch is built per register item, in the order
                                        // the register returned them.
                                        for (int i = 0; i < searchMatchesTemp.item.Length; i++)
                                        {
                                            var searchMatches = searchMatchesTemp.item[i];
                                            smess.Matches.SearchMatchesList.Add(new SearchMatch
                                            {
                                                EmdrID = searchMatches.emdrId,
                                                Version = searchMatches.documentVersion,
                                                RegistrationDate = searchMatches.registrationDate,
                                                StoreTillDate = searchMatches.storeTillDate
                                            });
                                        }
                                    }
                                }
                                // The input message object itself is returned with Matches filled
                                // in. A status that is neither error nor success writes no output
                                // for this process at all.
                                processOutput[process] = smess;
                            }
                        }
                        else
                        {
                            // Logged under the search process category at Error level so it can be
                            // told apart from the demandContent and metadata failures.
                            TraceWrapper.WriteLine("Ошибка интеграции c РЭМД.", 
                        	    "EMDRIntegrationProcess.SearchRegistryItemProcessName", LogLevel.Error);
                            var errMess = new Error
                            {
                                Message = "Приносим извинения! Произошла на стороне сервиса. Попробуйте повторить запрос позже.",
                                Code = "500"
                            };
                            // Uses the same 500 code as the register error path, but with a fixed
                            // user-facing text instead of the register's messages.
                            processOutput[process] = errMess;
                        }
                    }
                    catch (System.Net.Sockets.SocketException ex)
                    {
                        // The specific catches must precede catch (Exception), which the compiler
                        // requires. Network failures are reported as 504, meaning unavailable,
                        // rather than 500.
                        TraceWrapper.WriteLine(ex.Message, 
                        	"EMDRIntegrationProcess.SearchRegistryItemProcessName", LogLevel.Error);
                        var errMess = new Error
                        {
                            Message = "Приносим извинения! Сервис временно не доступен. Повторите попытку чуть позже.",
                            Code = "504"
                        };
                        processOutput[process] = errMess;
                    }
                    catch (System.TimeoutException ex)
                    {
                        // A timeout is treated exactly like a socket failure: same log category,
                        // same 504 code and text.
                        TraceWrapper.WriteLine(ex.Message, 
                        	"EMDRIntegrationProcess.SearchRegistryItemProcessName", LogLevel.Error);
                        var errMess = new Error
                        {
                            Message = "Приносим извинения! Сервис временно не доступен. Повторите попытку чуть позже.",
                            Code = "504"
                        };
                        processOutput[process] = errMess;
                    }
                    catch (Exception ex)
                    {
                        // Anything else is a 500 internal error, such as cast failures, a null
                        // page block or a failed header read. Only ex.Message is logged, not the
                        // stack trace.
                        TraceWrapper.WriteLine(ex.Message, 
                        	"EMDRIntegrationProcess.SearchRegistryItemProcessName", LogLevel.Error);
                        var errMess = new Error
                        {
                            Message = "Приносим извинения! Произошла внутренняя ошибка. Попробуйте повторить запрос позже.",
                            Code = "500"
                        };
                        processOutput[process] = errMess;
                    }
                    // Each case ends with break, since C# forbids falling through to the next
                    // case.
                    break;
                case "DemandContentProcess":
                    var smessDocContent = (SearchRegistryMessage)process.GetParameterValue("Message");
                    // The register id of the document whose content is requested; it is passed
                    // unchanged into the request body.
                    var emdrID = (string)process.GetParameterValue("EmdrID");
                    // Filled through ref only when demandContent returns null; on every other
                    // return it keeps this null.
                    object docResult = null;
                    // A null or empty string means success, and then docResult holds the content.
                    // Any other string is shown to the user as a 500 error.
                    var strDocResult = demandContent(emdrID, ref docResult);
                    if (string.IsNullOrEmpty(strDocResult))
                        processOutput[process] = docResult;
                    else
                    {
                        // Every failure text, whether a register error, a timeout or an exception,
                        // is reported with the same code 500.
                        var errMess = new Error
                        {
                            Message = strDocResult,
                            Code = "500"
                        };
                        processOutput[process] = errMess;
                    }
                    break;
                case "GetMetaDataProcess":
                    // Filled through ref by getMetadataRequest, and only on its success path.
                    EmdrMetaData metaData = null;
                    // Same convention as demandContent: a null or empty return means success and
                    // metaData holds the result. Unlike demandContent, exceptions from this call
                    // are rethrown.
                    var metaDataResult = getMetadataRequest((string)process.GetParameterValue("EmdrID"), ref metaData);
                    if (string.IsNullOrEmpty(metaDataResult))
                        processOutput[process] = metaData;
                    else
                    {
                        // The returned text becomes the Error message unchanged.
                        var errMess = new Error
                        {
                            Message = metaDataResult,
                            Code = "500"
                        };
                        processOutput[process] = errMess;
                    }
                    break;
            }
        }

        /// <summary>
        /// Requests a document's content. The synchronous reply is only an acknowledgment; the
        /// content arrives later on the callback address under the same message id. Returns null on
        /// success or a user-facing error text.
        /// </summary>
        private string demandContent(string emdrId, ref object emdrCallbackResult)
        {
            // The try covers building the request, the call and the wait. Every exception is
            // turned into a returned text, so demandContent itself does not throw.
            try
            {
                var request = new DORVEZO.Server.Services.EMDR.demandContentRequest1();
                // Uses the same configured client entity id as the other two requests.
                request.transportHeader = GetTransportHeader();
                request.demandContentRequest = new DORVEZO.Server.Services.EMDR.demandContentRequest();
                // The register id is passed through without validation; a null id is sent as is.
                request.demandContentRequest.emdrId = emdrId;

                // The same id goes in the request body and in the addressing header, so the
                // callback can be matched to the pending entry.
                var messageId = Guid.NewGuid();

                // The string form of this Guid is both the body's messageId and the dictionary key
                // used below.
                request.demandContentRequest.messageId = messageId.ToString();

                // Holds the acknowledgment, not the content. It stays null if the call throws.
                DORVEZO.Server.Services.EMDR.registerDocumentAcknowledgment searchRegistryResult = null;

                using (var client = new Services.EMDR.EmdrClient(Server.Services.EMDR.EmdrClient.EndpointConfiguration.emdrPort.ToString()))
                {
                    // The Action value selects the register operation and differs for each of the
                    // three calls.
                    ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.Action = "demandContent";
                    ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.ReplyTo = new System.ServiceModel.EndpointAddress(DORVEZO.Server.Services.EMDR.EmdrMisCallbackService.ReplyToAddress);
                    ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.To = client.ChannelFactory.Endpoint.Address.Uri;
                    ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.MessageID = messageId;

                    try
                    {
                        // Returns only once the register acknowledges; the document content itself
                        // is not part of this reply.
                        searchRegistryResult = client.demandContent(request);
                    }
                    finally
                    {
                        // Resets the shared slot whether or not the call succeeded.
                        ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs = default;
                    }
                }
                // A null acknowledgment or a missing body is logged and returned as a user-facing
                // text.
                if (searchRegistryResult != null && searchRegistryResult.acknowledgment != null)
                {
                    // Item holds an errors object on an error status, or a string on success.
                    var result = searchRegistryResult.acknowledgment.Item;

                    if (searchRegistryResult.acknowledgment.status == DORVEZO.Server.Services.EMDR.responseStatus.error)
                    {
                        // Uses the same line-per-error format as the search process.
                        var sb = new StringBuilder();
                        if (result is DORVEZO.Server.Services.EMDR.errors)
                            foreach (var err in (result as DORVEZO.Server.Services.EMDR.errors).item)
                            {
                                sb.AppendLine(string.Format("Код {0}: {1}", err.code, err.message));
                            }
                        TraceWrapper.WriteLine(string.Format("Ошибка интеграции c РЭМД: {0}", sb.ToString()), "EMDRIntegrationProcess.demandContent", LogLevel.Error);
                        // The joined register errors are returned as the user-facing message.
                        return sb.ToString();
                    }
                    else if (searchRegistryResult.acknowledgment.status == DORVEZO.Server.Services.EMDR.responseStatus.success)
                    {
                        // Only a string Item is taken as a valid acknowledgment; any other success
                        // Item falls through to the final return.
                        if (result is string)
		                {
		                    // Per its use here, the result object provides the ResetEvent to wait
		                    // on and the ResultObject to hand back.
		                    var emdrResult = new DORVEZO.Server.Services.EMDR.EmdrMisCallbackService.EmdrCallbackResult();
		                    // The entry is registered only after the acknowledgment. If the
		                    // callback arrives before this Add, it finds no entry here.
		                    lock (EmdrCallback)
		                    {
		                        // Add throws on a duplicate key, but each call uses a fresh Guid.
		                        EmdrCallback.Add(messageId.ToString(), emdrResult);
		                    }
		                    // Blocks this thread for up to TimeOutEmdrCallback. On timeout the
		                    // entry is removed, so a later callback for it finds nothing.
		                    if (!emdrResult.ResetEvent.WaitOne(TimeOutEmdrCallback))
		                    {
		                        // Locked again because the callback side uses the same dictionary
		                        // from another thread.
		                        lock (EmdrCallback)
		                        {
		                            // The key is the same messageId string used at registration.
		                            EmdrCallback.Remove(messageId.ToString());
		                        }
		                        // This timeout text reaches the user through Prepare as a 500
		                        // Error.
		                        return "Время ожидания ответа сервиса интеграции РЭМД метода запроса документа истекло. Повторите попытку позже или увеличьте время ожидания";
		                    }
		                    // After a signalled wait the entry stays in the dictionary; only the
		                    // timeout path removes it here.
		                    emdrCallbackResult = emdrResult.ResultObject;
		                    // Null tells Prepare to store emdrCallbackResult as the process
		                    // result.
		                    return null;
		                }
                    }
                }
                else
                {
                    // This path is logged with an explicit message because there is no exception
                    // or register error text to pass along.
                    TraceWrapper.WriteLine("Ошибка интеграции c РЭМД: РЭМД при запросе документа вернул пустое значение", 
                        "EMDRIntegrationProcess.demandContent", LogLevel.Error);
                    // User-facing text for an acknowledgment that came back empty.
                    return "Приносим извинения! Сервис Регистрации Электронных Медицинских Документов вернул пустое значение. Попробуйте повторить запрос позже.";
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                // For socket failures only the message is logged. The user text is the same
                // internal-error wording as for other exceptions.
                TraceWrapper.WriteLine(ex.Message, "EMDRIntegrationProcessHandler.demandContent SocketException", LogLevel.Error);
                return "Приносим извинения! На сервере произошла внутренняя ошибка. Попробуйте повторить запрос позже.";
            }
            catch (Exception ex)
            {
                // ToString logs the exception type and stack trace as well, which the socket
                // branch omits.
                TraceWrapper.WriteLine(ex.ToString(), "EMDRIntegrationProcessHandler.demandContent Exception", LogLevel.Error);
                return "Приносим извинения! На сервере произошла внутренняя ошибка. Попробуйте повторить запрос позже.";
            }

            // Reached when the status is neither error nor success, or when a success carries a
            // non-string acknowledgment.
            return "Ответ не зарегистрирован. ";
        }

        /// <summary>
        /// Fetches document metadata and copies it into the messaging entity. Returns null on
        /// success or an error text. Unlike demandContent, exceptions are logged and rethrown
        /// wrapped, not turned into text.
        /// </summary>
        private string getMetadataRequest(string emdrID, ref EmdrMetaData emdrMetaData)
        {
            // Any exception in the request, the call or the field copy is logged and rethrown
            // wrapped, so Prepare receives an exception rather than a text.
            try
            {
                var request = new DORVEZO.Server.Services.EMDR.getMetadataRequest1();
                // A fresh header is built for each request.
                request.transportHeader = GetTransportHeader();
                request.getMetadataRequest = new DORVEZO.Server.Services.EMDR.getMetadataRequest();
                // The register id is passed through to the metadata request unchanged.
                request.getMetadataRequest.emdrId = emdrID;

                // Holds the synchronous response, which carries the metadata directly.
                DORVEZO.Server.Services.EMDR.getMetadataResponse1 emdrResult = null;

                using (var client = new Services.EMDR.EmdrClient(Server.Services.EMDR.EmdrClient.EndpointConfiguration.emdrPort.ToString()))
                {
                    // The id only goes into the addressing header. Metadata comes back in the
                    // synchronous reply, so no pending entry is registered.
                    var messageId = Guid.NewGuid();

                    // The Action value selects the metadata operation on the register.
                    ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.Action = "getMetadata";
                    ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.ReplyTo = new System.ServiceModel.EndpointAddress(DORVEZO.Server.Services.EMDR.EmdrMisCallbackService.ReplyToAddress);
                    ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.To = client.ChannelFactory.Endpoint.Address.Uri;
                    ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs.MessageID = messageId;

                    try
                    {
                        // Unlike demandContent, the result itself arrives in this reply.
                        emdrResult = client.getMetadata(request);
                    }
                    finally
                    {
                        // Resets the shared slot whether or not the call succeeded.
                        ws.rosminzdrav.extensions.MessageInspector.HeaderAddrAttrs = default;
                    }
                }
                // A null response or a missing body returns a short text, which Prepare reports as
                // a 500 Error.
                if (emdrResult != null && emdrResult.getMetadataResponse != null)
                {
                    var result = emdrResult.getMetadataResponse.Item;

                    // An error status uses the same line-per-error text as the other two
                    // operations.
                    if (emdrResult.getMetadataResponse.status == DORVEZO.Server.Services.EMDR.responseStatus.error)
                    {
                        var sb = new StringBuilder();
                        if (result is DORVEZO.Server.Services.EMDR.errors)
                            foreach (var err in (result as DORVEZO.Server.Services.EMDR.errors).item)
                            {
                                sb.AppendLine(string.Format("Код {0}: {1}", err.code, err.message));
                            }
                        TraceWrapper.WriteLine(string.Format("Ошибка интеграции c РЭМД: {0}", sb.ToString()), "EMDRIntegrationProcess.getMetadataRequest", LogLevel.Error);
                        // As in demandContent, the text is empty if the Item is not an errors
                        // object.
                        return sb.ToString();
                    }
                    else if (emdrResult.getMetadataResponse.status == DORVEZO.Server.Services.EMDR.responseStatus.success)
                    {
                        // A metadata Item is copied field by field into the messaging entity, so
                        // callers never receive the generated service type.
                        if (result is DORVEZO.Server.Services.EMDR.metadata)
                        {
                            EmdrMetaData smCtrl = new EmdrMetaData();
                            DORVEZO.Server.Services.EMDR.metadata resMD = (DORVEZO.Server.Services.EMDR.metadata)result;


                            // Optional values are copied only when their Specified flag is set;
                            // otherwise the target keeps its default.
                            if (resMD.documentVersionSpecified)
                                smCtrl.documentVersionField = resMD.documentVersion;

                            // The Specified flag is copied as well, so consumers can tell an
                            // absent version from a version of 0.
                            smCtrl.documentVersionFieldSpecified = resMD.documentVersionSpecified;
                            // Reference-typed fields such as these are copied as is, nulls
                            // included.
                            smCtrl.kindField = resMD.kind;
                            smCtrl.systemNameField = resMD.systemName;
                            smCtrl.regionField = resMD.region;
                            smCtrl.organizationField = resMD.organization;

                            // department is always created, even if the register sent none, so
                            // consumers get an empty object rather than null.
                            smCtrl.departmentField = new DORVEZO.Entities.Messaging.EmdrMetaData.department();

                            // Only the id and name of the department are copied; the target object
                            // exists either way.
                            if (resMD?.department != null)
                            {
                                smCtrl.departmentField.localIdField = resMD.department.localId;
                                smCtrl.departmentField.nameField = resMD.department.name;
                            }

                            // Values from here to the description are assigned directly with no
                            // Specified checks.
                            smCtrl.documentNumberField = resMD.documentNumber;
                            smCtrl.creationDateField = resMD.creationDate;
                            smCtrl.storeTillDateField = resMD?.storeTillDate;
                            smCtrl.registrationDateField = resMD.registrationDate;
                            smCtrl.patientSnilsField = resMD.patientSnils;
                            smCtrl.patientLocalIdField = resMD.patientLocalId;
                            smCtrl.descriptionField = resMD.description;

                            // signerField stays unset when there are no signers.
                            if (resMD?.signer != null && resMD.signer.Length > 0)
                            {
                                // The target array has the same length and order as the register's
                                // signer list.
                                smCtrl.signerField = new DORVEZO.Entities.Messaging.EmdrMetaData.signer[resMD.signer.Length];

                                for (int i = 0; i < resMD.signer.Length; i++)
                                {
                                    // Each signer gets its own new entity, and its fields are then
                                    // copied one by one.
                                    smCtrl.signerField[i] = new DORVEZO.Entities.Messaging.EmdrMetaData.signer();


                                    smCtrl.signerField[i].localIdField = resMD.signer[i].localId;
                                    smCtrl.signerField[i].roleField = resMD.signer[i].role;
                                    smCtrl.signerField[i].surnameField = resMD.signer[i].surname;
                                    smCtrl.signerField[i].nameField = resMD.signer[i].name;
                                    smCtrl.signerField[i].patrNameField = resMD.signer[i].patrName;

                                    // The birth date is copied only when set; no Specified flag is
                                    // written on the target signer.
                                    if (resMD.signer[i].birthDateSpecified)
                                        smCtrl.signerField[i].birthDateField = resMD.signer[i].birthDate;

                                    smCtrl.signerField[i].snilsField = resMD.signer[i].snils;
                                    smCtrl.signerField[i].positionField = resMD.signer[i].position;
                                    smCtrl.signerField[i].specialityField = resMD.signer[i].speciality;
                                    smCtrl.signerField[i].organizationField = resMD.signer[i].organization;
                                    smCtrl.signerField[i].emailField = resMD.signer[i].email;
                                    smCtrl.signerField[i].phoneField = resMD.signer[i].phone;
                                }
                            }

                            // Content type and pluggable attributes are copied as the last two
                            // fields.
                            smCtrl.contentTypeField = resMD.contentType;
                            smCtrl.pluggableAttributesField = resMD.pluggableAttributes;

                            // Assigned only at the end, so on any earlier return or exception the
                            // caller's variable keeps its passed value, null from Prepare.
                            emdrMetaData = smCtrl;
                            return null;
                        }
                        else if (result is DORVEZO.Server.Services.EMDR.errors)
                        {
                            // An errors Item under a success status is joined as "code:message"
                            // with no separator, for example "12:A" and "13:B" give "12:A13:B".
                            // This differs from the line-per-error format used for an error
                            // status.
                            var sb = new StringBuilder("");
                            foreach (DORVEZO.Server.Services.EMDR.error err in (result as DORVEZO.Server.Services.EMDR.errors).item)
                            {
                                sb.Append(err.code + ":" + err.message);
                            }
                            // A non-empty text here makes Prepare report a 500 Error.
                            return sb.ToString();
                        }
                    }
                }
                else
                {
                    // Returned instead of thrown, so Prepare reports it as an Error.
                    return "Ответ не пришел. ";
                }
            }
            catch (Exception ex)
            {
                TraceWrapper.WriteLine(ex.ToString(), "EMDRIntegrationProcess.getMetadataRequest", LogLevel.Error);
                // The wrapper carries a fixed message. The register or network detail survives
                // only in the log and in InnerException.
                throw new Exception("Ошибка связи с РЭМД", ex);
            }

            // Reached when the status is neither error nor success, or when a success Item is
            // neither metadata nor errors.
            return "Ответ не зарегистрирован. ";
        }

        /// <summary>
        /// Each request is identified to the register by the client entity id from configuration.
        /// </summary>
        private DORVEZO.Server.Services.EMDR.transportHeader GetTransportHeader()
        {
            // Built anew for every request, so a change to the configured EmdrClientEntityID takes
            // effect on the next call.
            return new DORVEZO.Server.Services.EMDR.transportHeader
            {
                authInfo = new DORVEZO.Server.Services.EMDR.authInfo
                {
                    clientEntityId = DORVEZO.Server.Configuration.EmdrClientEntityID
                }
            };
        }
    }
}
