/*
 * Consumes messages from RabbitMQ queues listed in the application settings and publishes
 * DataObject messages back to RabbitMQ. Each queue gets its own QueueFactory thread. _AddQueue
 * registers that thread in the holder's innerHashtable under the queue name; OnStart or StartQueue
 * starts it and OnStop stops it. For every message fetched, the thread runs a named VCLib process,
 * and the boolean output of that process decides whether the message is acknowledged or rejected.
 * For the "DORVEZORequests" process, Prepare hands the message to LpuRequests, which branches on
 * the message Type to update request records, notify users, or publish a follow-up request through
 * Publish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using GEst.Expression;
using GEst.Handlers;
using GEst.Common;
using GEst;
using DORVEZO;
using DORVEZO.Entities;
using VCLib.Common;
using VCLib.SDProcessing;
using VCLib.Server;
using VCLib.Crypto;

using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System.Configuration;
using GEst.Threading;
using System.Web;
using RabbitMQ.Client.Exceptions;
using System.Collections.Concurrent;

namespace DORVEZO.Server
{
    /// <summary>
    /// Cached holder whose entries are QueueFactory threads keyed by queue name. It also registers
    /// itself for the RabbitMQCommand and DORVEZORequests processes, so it is the component that
    /// prepares the per-message processes its own threads start.
    /// </summary>
    public sealed class RabbitMQHolder : CachedDataHolder<string, object>
    {
        /// <summary>
        /// Component key under which this holder is identified in the server's component registry.
        /// </summary>
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "RabbitMQHolder");
        /// <summary>
        /// Set by the constructor to the most recently constructed holder; LpuRequests publishes
        /// through it when handling entry_notify.
        /// </summary>
        public static RabbitMQHolder CurrentHolder;
        public const bool DeleteFromQueueIfError = true;

        /// <summary>
        /// One polling thread per queue. It owns the queue settings and a connection factory, and
        /// it reconnects on every pass of Loop instead of keeping a long-lived consumer.
        /// </summary>
        public class QueueFactory : SafeLoopThread
        {
            /// <summary>
            /// Queue read with BasicGet; it is also the key of this thread in the holder's
            /// innerHashtable, so one thread exists per queue name.
            /// </summary>
            public string QueueName;
            /// <summary>
            /// When null or empty, a failed message is rejected with requeue. Otherwise it is
            /// republished to this exchange with its Type as routing key and then rejected without
            /// requeue.
            /// </summary>
            public string ErrorExchange;
            /// <summary>
            /// Name of the process run for each message, with the BasicGetResult as the process
            /// object; OnStart defaults it to "RabbitMQCommand".
            /// </summary>
            public string ProcessName;

            /// <summary>
            /// Built by _AddQueue from host, user and password; its UserName is also written into
            /// the user-id property of messages republished to the error exchange.
            /// </summary>
            public ConnectionFactory ConnectionFactory;
            public QueueFactory() : base("RabbitMQHolderThread") { }

            /// <summary>
            /// One pass opens a fresh connection and channel, drains the queue with BasicGet until
            /// it is empty or a rejected message was requeued, then closes both. The returned timeout is the pause before the next
            /// pass: 1 second after a normal drain and 60 seconds after a connection failure.
            /// Automatic recovery is off in _AddQueue because every pass reconnects anyway.
            /// </summary>
            protected override bool Loop(out TimeSpan timeout)
            {
                try
                {
                    using (var connection = ConnectionFactory.CreateConnection())
                    {
                        using (var channel = connection.CreateModel())
                        {
                            // Started is checked before each fetch, so a stop request ends the
                            // drain after the message being handled, and the using blocks then
                            // close the channel and connection.
                            while (Started)
                            {
                                // autoAck is false, so the message stays unacknowledged until
                                // BasicAck or BasicReject below; if the channel closes first, the
                                // broker delivers it again under the usual AMQP rules. A null
                                // result means the queue is empty.
                                var eventArgs = channel.BasicGet(QueueName, false);
                                if (eventArgs == null) break;

                                // Stays false on every failure path, including a failed BasicAck,
                                // which decides whether the drain stops below.
                                bool acked = false;
                                try
                                {
                                    var p = new VCLib.Common.Process(ProcessName, eventArgs);
                                    var res = p.Run();
                                    // Only an output that is a bool true counts as success; a
                                    // missing, null or non-bool output sends the message down the
                                    // reject path.
                                    bool result = res[p] is bool && (bool)res[p];

                                    try
                                    {
                                        if (result)
                                        {
                                            channel.BasicAck(eventArgs.DeliveryTag, false);
                                            acked = true;
                                        }
                                        else
                                        {
                                            // The process finished without success, so there is no
                                            // exception to log; handleNackException republishes or
                                            // requeues according to ErrorExchange.
                                            handleNackException(null, eventArgs, channel);
                                        }
                                    }
                                    catch (Exception exck)
                                    {
                                        // Reached when BasicAck or handleNackException throws; the
                                        // failure is only traced and the message is not handled
                                        // again in this pass.
                                        if (result)
                                        {
                                            TraceWrapper.WriteLine(string.Format("RabbitMQHolder [{0}]: BasicAckException ({1}).", QueueName, exck.ToString()));
                                        }
                                        else
                                        {
                                            TraceWrapper.WriteLine(string.Format("RabbitMQHolder [{0}]: BasicNackException ({1}).", QueueName, exck.ToString()));
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any exception from building or running the process rejects
                                    // the message the same way as a false result, but the
                                    // exception text is added to the trace.
                                    handleNackException(ex, eventArgs, channel);
                                }

                                // Without an error exchange the message goes back to the queue,
                                // so this pass ends here and the next pass fetches it again.
                                if (!acked && string.IsNullOrEmpty(ErrorExchange)) break;
                            }
                        }
                    }

                    // Reached after the queue is empty, after a requeued rejection, or after a
                    // stop request.
                    timeout = TimeSpan.FromSeconds(1);
                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine(string.Format("RabbitMQHolder [{0}]: Connection error ({1}).", QueueName, ex));
                    // Creating the connection or channel, or a BasicGet on a broken channel, lands
                    // here; the longer pause keeps a down broker from being retried every second.
                    timeout = TimeSpan.FromSeconds(60);
                }

                return true;
            }

            /// <summary>
            /// Builds a single trace entry for the rejection, optionally republishes to the error
            /// exchange, and then rejects the delivery. Publish and reject failures are appended to
            /// the same entry rather than thrown. It is not protected against failures when
            /// e.BasicProperties is read.
            /// </summary>
            private void handleNackException(Exception ex, BasicGetResult e, IModel channel)
            {
                var sb = new StringBuilder();
                sb.AppendLine(string.Format("RabbitMQHolder: Message Nack. Queue=[{0}]. MessageType=[{1}].", QueueName, e.BasicProperties.Type));

                if (ex != null)
                {
                    sb.AppendLine(string.Format("ProcessException: ({0}).", ex.ToString()));
                }

                // Despite its name, this flag is passed as the requeue argument of BasicReject.
                // When there is no error exchange it is true, so the message returns to the queue;
                // when an error exchange is set it is false, so the original is dropped after
                // being republished.
                bool deleteFromQueueIfError = string.IsNullOrEmpty(ErrorExchange);

                if (!deleteFromQueueIfError)
                {
                    sb.AppendLine(string.Format("BasicPublish MessageType [{0}] on Exchange [{1}]", e.BasicProperties.Type, ErrorExchange));
                    try
                    {
                        // The broker checks the user-id property against the user of the
                        // publishing connection, so it is set to this queue's connection account
                        // before the message is republished.
                        e.BasicProperties.UserId = ConnectionFactory.UserName;
                        // Routing key is the message Type, so bindings on the error exchange can
                        // route failed messages per message type. The original properties and body
                        // are reused unchanged apart from the user id.
                        channel.BasicPublish(ErrorExchange, e.BasicProperties.Type, e.BasicProperties, e.Body);
                    }
                    catch (Exception pex)
                    {
                        sb.AppendLine(string.Format("BasicPublishException MessageType [{0}], on Exchange [{1}]: ({2})", e.BasicProperties.Type, ErrorExchange, pex.ToString()));
                    }
                }

                try
                {
                    // Runs even when the republish failed. With an error exchange set, a failed
                    // publish followed by a successful reject means the message is neither
                    // requeued nor on the error exchange, and only the trace records it.
                    channel.BasicReject(e.DeliveryTag, deleteFromQueueIfError);
                }
                catch (Exception nex)
                {
                    sb.AppendLine(string.Format("BasicNackException on Queue [{0}]: ({1})", QueueName, nex.ToString()));
                }

                TraceWrapper.WriteLine(sb.ToString());
            }

            /// <summary>
            /// Waits up to ts for the thread to leave Loop; on timeout it only traces and returns,
            /// so OnStop moves on to the next queue.
            /// </summary>
            public virtual void StopQueue(TimeSpan ts)
            {
                if (!TryStop(ts))
                {
                    TraceWrapper.WriteLine(string.Format("RabbitMQHolder: OnStop. MessageReceiveThread exit timeout."));
                }
            }
        }

        /// <summary>
        /// Patient id from the RabbitObjID setting; entry_info and entry_notify messages for this
        /// patient have their full body traced.
        /// </summary>
        private Guid ObjID;
        /// <summary>
        /// True only when RabbitObjID is present and parses as a Guid, so a bad value silently
        /// disables the tracing instead of failing startup.
        /// </summary>
        private bool isLog;
        public RabbitMQHolder()
        {
            Description = "";

            CurrentHolder = this;

            string objID = System.Configuration.ConfigurationManager.AppSettings["RabbitObjID"];
            isLog = !String.IsNullOrEmpty(objID) && Guid.TryParse(objID, out ObjID);
        }

        /// <summary>
        /// Subscribes to insert, update and delete of REMOTE_SERVER_QUEUE objects so that Notify
        /// can react to changes in that table.
        /// </summary>
        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> keys = base.GetNotifyKeys();
            keys.Add(new ProcessKey("KERNEL_INSERT", "DORVEZO.REMOTE_SERVER_QUEUE"));
            keys.Add(new ProcessKey("KERNEL_UPDATE", "DORVEZO.REMOTE_SERVER_QUEUE"));
            keys.Add(new ProcessKey("KERNEL_DELETE", "DORVEZO.REMOTE_SERVER_QUEUE"));
            return keys;
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            // Only after the save has happened and only for REMOTE_SERVER_QUEUE objects; other
            // stages or objects on the same keys are ignored.
            if (stage == NotifyStage.AfterSave && process.Object is REMOTE_SERVER_QUEUE)
            {
                switch (process.Name)
                {
                    case "KERNEL_INSERT":
                    case "KERNEL_UPDATE":
                    case "KERNEL_DELETE":
                        {
                            // CI.Refresh is called after any of the three kernel operations on a
                            // REMOTE_SERVER_QUEUE.
                            CI.Refresh();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Registers a queue under the writer lock without starting its thread; OnStart starts
        /// every registered thread. A queue name that already exists is left as it is.
        /// </summary>
        public void AddQueue(string queueName, string hostName, string userName, string password,
                                string processName,
                                string errorExchange)
        {
            AcquireWriterLock();
            try
            {
                _AddQueue(queueName,
                            hostName,
                            userName,
                            password,
                            processName,
                            errorExchange);
            }
            finally
            {
                ReleaseWriterLock();
            }
        }
        /// <summary>
        /// Like AddQueue, but also starts the thread. _AddQueue returns null for a queue name that
        /// already exists, so an existing thread is neither replaced nor restarted.
        /// </summary>
        public void StartQueue(string queueName, string hostName, string userName, string password,
                                string processName,
                                string errorExchange)
        {
            AcquireWriterLock();
            try
            {
                var qf = _AddQueue(queueName,
                                        hostName,
                                        userName,
                                        password,
                                        processName,
                                        errorExchange);

                if (qf != null)
                {
                    qf.Start();
                }
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Adds the two process names that this holder prepares in Prepare; these are the names
        /// QueueFactory threads run per message.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var l = base.GetProcessKeys();
            l.Add(new ProcessKey("RabbitMQCommand"));
            l.Add(new ProcessKey("DORVEZORequests"));
            return l;
        }
        protected override void OnStart(Dictionary<string, object> data)
        {
            base.OnStart(data);

            // Queue definitions are separated by '|' and empty entries are dropped, so "A|B|"
            // yields two queues. Each entry is parsed by SchemaServerStarter.GetSettings, and the
            // keys queue, server, user and password are read without a presence check.
            string connStrings = ConfigurationManager.AppSettings["AMPQ"];
            if (!string.IsNullOrEmpty(connStrings))
            {
                foreach (var connString in connStrings.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var settings = SchemaServerStarter.GetSettings(connString);
                    // Without a process key the queue runs "RabbitMQCommand"; without
                    // errorexchange, failed messages are requeued rather than diverted.
                    string processName = settings.ContainsKey("process") ? settings["process"] : "RabbitMQCommand";
                    string errorExchange = settings.ContainsKey("errorexchange") ? settings["errorexchange"] : null;
                    // Called without the writer lock, unlike AddQueue. If two entries share a
                    // queue name, the first entry wins and the second is ignored.
                    _AddQueue(settings["queue"],
                                    settings["server"],
                                    settings["user"],
                                    settings["password"],
                                    processName,
                                    errorExchange);
                }
            }

            // Starts every thread in innerHashtable, including ones added through AddQueue before
            // start.
            foreach (QueueFactory qf in this.innerHashtable.Values)
            {
                qf.Start();
            }
        }

        protected override void OnStop()
        {
            // Threads are stopped one after another with up to 60 seconds each, so shutdown can
            // take up to 60 seconds per queue.
            base.OnStop();

            foreach (QueueFactory qf in this.innerHashtable.Values)
            {
                qf.StopQueue(TimeSpan.FromSeconds(60));
            }
        }

        /// <summary>
        /// Callers must hold the writer lock or run during OnStart. It returns the new
        /// QueueFactory, or null when the queue name is already registered, and the null is what
        /// keeps StartQueue from starting a thread twice.
        /// </summary>
        private QueueFactory _AddQueue(string queueName, string hostName, string userName, string password,
                                        string processName,
                                        string errorExchange)
        {
            QueueFactory queueFactory = null;
            if (!innerHashtable.ContainsKey(queueName))
            {
                queueFactory = new QueueFactory();
                queueFactory.QueueName = queueName;
                queueFactory.ProcessName = processName;
                queueFactory.ErrorExchange = errorExchange;
                var f = new ConnectionFactory
                {
                    AutomaticRecoveryEnabled = false,
                    HostName = hostName,
                    UserName = userName,
                    Password = password
                };

                queueFactory.ConnectionFactory = f;

                innerHashtable.Add(queueName, queueFactory);
            }

            return queueFactory;
        }

        /// <summary>
        /// Called for each process this holder registered. For "DORVEZORequests", the value stored
        /// in processOutput[process] is what QueueFactory.Loop reads to decide between ack and
        /// reject.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if(process.Name == "RabbitMQCommand")
            {
                // The process object is the BasicGetResult passed in QueueFactory.Loop, and the
                // body is expected to be UTF-8 text of a serialized DataObject.
                var e = (BasicGetResult)process.Object;

                var bodyBytes = e.Body.ToArray();
                var body = Encoding.UTF8.GetString(bodyBytes);
                DataObject dO = DataObject.Deserialize(body);
                switch (dO.Name)
                {
                    case "HospitalizationRegistration":
                        break;
                    case "HospitalizationRegistrationUpdate":
                        break;
                    default:
                        break;
                }
            }
            else if(process.Name == "DORVEZORequests")
            {
                // LpuRequests queries and saves entities from a background thread that has no user
                // context, so it runs inside a BypassSecuritySection for the duration of the using
                // block.
                using (var bsh = new BypassSecuritySection())
                {
                    var e = (BasicGetResult)process.Object;

                    processOutput[process] = LpuRequests(e);
                }
            }
        }

        /// <summary>
        /// Opens a new connection and channel for every call and closes them afterwards. It returns
        /// false and traces the message XML when anything throws, and returns true once
        /// BasicPublish has returned.
        /// </summary>
        public bool Publish(DataObject dObj, string exchangeName, string routingKey,
                            Guid? messageID = null)
        {
            try
            {
                var connFact = Configuration.AMPQConnectionFactory;
                using (var connection = connFact.CreateConnection())
                {
                    using (var channel = connection.CreateModel())
                    {
                        var basicProperties = channel.CreateBasicProperties();
                        // Marks the message persistent, so a durable queue keeps it across broker
                        // restarts.
                        basicProperties.Persistent = true;

                        // The caller's id is used when given; otherwise a new Guid is generated
                        // for each call.
                        basicProperties.MessageId = (messageID.HasValue ? messageID.GetValueOrDefault() : Guid.NewGuid()).ToString();
                        basicProperties.AppId = "Cyrizo.DORVEZO";

                        basicProperties.ContentType = "DataObject";
                        basicProperties.ContentEncoding = "UTF8";
                        basicProperties.Headers = null;
                        // Type carries the DataObject name; LpuRequests branches on this property,
                        // and handleNackException uses it as the routing key on the error
                        // exchange.
                        basicProperties.Type = dObj.Name;
                        // Set to the account of the publishing connection, so that a broker
                        // validating the user-id property accepts the message.
                        basicProperties.UserId = connFact.UserName;

                        var bodyBytes = DataObject.SerializeToByteArray(dObj);

                        channel.BasicPublish(exchangeName, routingKey, basicProperties, bodyBytes);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceWrapper.WriteLine(string.Format("{0}.Publish | Message: {1} | Exception: {2}", GetType().Name, dObj.Xml, ex.ToString()));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles messages by their Type property: request_result, request_creating_response,
        /// entry_info, entry_notify and entry_info_null. Every return statement yields true,
        /// including when a lookup finds nothing or the Type is unknown, so those messages are
        /// acknowledged and not retried. Exceptions such as a malformed body or bad base64 are
        /// thrown out of the method.
        /// </summary>
        private bool LpuRequests(BasicGetResult e)
        {
            var type = e.BasicProperties.Type;

            if (type == "request_result")
            {
                var bodyBytes = e.Body.ToArray();
                var body = Encoding.UTF8.GetString(bodyBytes);

                DataObject dO = DataObject.Deserialize(body);

                // message_id in the body is the id of the LPU_REQUEST being answered, not the AMQP
                // MessageId property.
                var request_id = dO.GetGuid("message_id");

                Query q = new Query("DORVEZO.LPU_REQUEST", new Criterion(LPU_REQUEST.siaLpuRequestID, new ConstOperand(request_id)));
                q.ReturnAttributes.Add(Step.All);
                q.ReturnAttributes.Add(new Path(LPU_REQUEST.sipRemoteServerRequest, REMOTE_SERVER_REQUEST.sipRemoteServerRequestType, Step.All));
                q.ReturnAttributes.Add(new Path(LPU_REQUEST.sipRemoteServerRequest, Step.All));
                var qres = q.Run();
                if (qres.Count == 0)
                {
                    TraceWrapper.WriteLine(string.Format("{0}: Не найден объект LPU_REQUEST с message_id = {1}.", type, request_id));
                    // An unknown request id is traced and the message is still treated as handled.
                    return true;
                }
                var lpuRequest = qres[0] as LPU_REQUEST;

                // The patient is resolved to a card file, and its login info receives the
                // notification below.
                var patient_id = dO.GetGuid("patient_id");

                q = new Query("DORVEZO.CARD_FILE_REMOTE_SERVER", new Criterion(CARD_FILE_REMOTE_SERVER.siaPatientId, new ConstOperand(patient_id)));
                q.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, Step.All));
                qres = q.Run();
                if (qres.Count == 0)
                {
                    TraceWrapper.WriteLine(string.Format("{0}: Не найден объект CARD_FILE_REMOTE_SERVER с patientId = {1}.", type, patient_id));
                    return true;
                }
                var loginInfo = (qres[0] as CARD_FILE_REMOTE_SERVER).CardFile.LoginInfo;

                var files = new List<REMOTE_SERVER_REQUEST_FILE>();
                // Every file under every request type is added as a new child of
                // lpuRequest.RemoteServerRequestFiles; request_type_code is read but not stored.
                foreach (DataObject request_type in dO.GetList("request_types"))
                {
                    var request_type_code = request_type.GetString("code");

                    foreach (DataObject file in request_type.GetList("files"))
                    {
                        var reqFile = (REMOTE_SERVER_REQUEST_FILE)lpuRequest.RemoteServerRequestFiles.AddNewChild();

                        var fileContentBase64 = file.GetString("content");
                        // Content arrives base64-encoded; invalid base64 throws FormatException,
                        // and nothing is saved for this message.
                        reqFile.Content.Value = Convert.FromBase64String(fileContentBase64);

                        reqFile.Name.Value = file.GetString("name");
                        reqFile.IsSign.Value = file.GetInt("is_sign") == 1;

                        DataObjectList signListDO;
                        // Signatures are optional. Entries without sign_content are skipped, and
                        // each kept one gets a random Guid file name with a .p7s extension.
                        if (file.TryGetList("card_note_signatures_list", out signListDO))
                        {
                            foreach (DataObject signDO in signListDO)
                            {
                                if (!signDO.Contains("sign_content"))
                                {
                                    continue;
                                }
                                var signature = (CARD_NOTE_SIGNATURE)reqFile.CardNoteSignatures.AddNewChild();

                                signature.PostFIO.Value = signDO.GetString("post");
                                signature.Speciality.Value = signDO.GetString("speciality");

                                signature.Content.Value = Convert.FromBase64String(signDO.GetString("sign_content"));

                                signature.Name.Value = Guid.NewGuid().ToString() + ".p7s";
                            }
                        }

                        files.Add(reqFile);
                    }
                }

                var mainMessageBuilder = new StringBuilder();
                mainMessageBuilder.Append("Заказанные Вами справки готовы! ");
                // SelectedDeliveryMethod is a bit set, and each method is tested independently, so
                // several sentences can be combined.
                var deliveryByEmail = (lpuRequest.SelectedDeliveryMethod.Value & DeliveryMethod.EMail) > 0;
                var byEmailSuccess = false;
                var downloadingFilesLink = "<a href='/cabinet/orders'>Заказанные документы</a>";
                if (deliveryByEmail)
                {
                    // E-mail is sent only when an address exists and it is activated; otherwise
                    // the user gets the sentence about a missing or inactive e-mail together with
                    // the download link.
                    if (!string.IsNullOrEmpty(loginInfo.Email.Value) && loginInfo.IsEmailActivated.Value)
                    {
                        System.Uri baseUri;
                        // Links in the e-mail are built from the request's site as an https URI,
                        // with a fixed fallback when the request has no site.
                        if (lpuRequest.Site != null)
                        {
                            baseUri = SiteHolder.CurrentHolder.GetUriBySiteID(lpuRequest.Site.SiteID.Value, "https");
                        }
                        else
                        {
                            baseUri = new Uri("https://www.health-portal.example");
                        }
                        byEmailSuccess = EmailSmsMessagesHelper.SendLpuRequestFilesMainMessage(baseUri, loginInfo.Email.Value, files);
                        if (byEmailSuccess)
                        {
                            mainMessageBuilder.Append("Справки были отправлены на Ваш e-mail. ");
                        }
                        else
                        {
                            mainMessageBuilder.AppendFormat("Вы заказали доставку справок на e-mail, однако при отправке сообщения произошла ошибка. Для скачивания справок перейдите по ссылке {0}. ", downloadingFilesLink);
                        }
                    }
                    else
                    {
                        mainMessageBuilder.AppendFormat("Вы заказали доставку справок на e-mail, однако в данный момент у вас отсутствует корректный e-mail или он не активирован. Для скачивания справок перейдите по ссылке {0}. ", downloadingFilesLink);
                    }
                }
                // Example: with EMail|Personally and a successful send, only the e-mail sentence
                // is added. If the send failed, the failure sentence and this download sentence
                // both appear, so the link shows up twice.
                if ((lpuRequest.SelectedDeliveryMethod.Value & DeliveryMethod.Personally) > 0 && !byEmailSuccess)
                {
                    mainMessageBuilder.AppendFormat("Вы можете скачать готовые справки в разделе {0}. ", downloadingFilesLink);
                }
                if ((lpuRequest.SelectedDeliveryMethod.Value & DeliveryMethod.ToLpu) > 0)
                {
                    mainMessageBuilder.Append("Справки были отправлены в Ваше ЛПУ. ");
                }

                // Remove(Length - 1, 1) drops the trailing space, and the builder always holds at
                // least the first sentence. The notification is saved through loginInfo.
                EmailSmsMessagesHelper.CreateUserNotification(loginInfo, mainMessageBuilder.Remove(mainMessageBuilder.Length - 1, 1).ToString());
                loginInfo.Save();

                // Once the files were delivered by e-mail, every file child of the request is
                // removed so only the result body below stays stored.
                if (byEmailSuccess)
                {
                    lpuRequest.RemoteServerRequestFiles.RemoveAll();
                }

                lpuRequest.Status.Value = (byte)LpuRequestStatus.Completed;
                // The raw body is stored as well, so the decoded files can be recovered from it
                // after they are removed.
                lpuRequest.ResultDataObject.Value = body;

                lpuRequest.Save();
            }
            else if (type == "request_creating_response")
            {
                var bodyBytes = e.Body.ToArray();
                var body = Encoding.UTF8.GetString(bodyBytes);

                DataObject dO = DataObject.Deserialize(body);

                var request_id = dO.GetGuid("message_id");

                Query q = new Query("DORVEZO.LPU_REQUEST", new Criterion(LPU_REQUEST.siaLpuRequestID, new ConstOperand(request_id)));
                q.ReturnAttributes.Add(Step.All);
                q.ReturnAttributes.Add(new Path(LPU_REQUEST.sipRemoteServerRequest, REMOTE_SERVER_REQUEST.sipRemoteServerRequestType, Step.All));
                q.ReturnAttributes.Add(new Path(LPU_REQUEST.sipRemoteServerRequest, Step.All));
                var qres = q.Run();
                if (qres.Count == 0)
                {
                    TraceWrapper.WriteLine(string.Format("{0}: Не найден объект LPU_REQUEST с message_id = {1}.", type, request_id));
                    return true;
                }
                var lpuRequest = qres[0] as LPU_REQUEST;

                var result = dO.GetInt("result");
                // A result of 0 means creation succeeded; any other value stores the Error status
                // and traces the error text from the body.
                if (result == 0)
                {
                    lpuRequest.Status.Value = (byte)LpuRequestStatus.Created;
                }
                else
                {
                    var error = dO.GetString("error");
                    TraceWrapper.WriteLine(string.Format("Ошибка при создании заявки на получение справки (LPU_REQUEST) в АКУЗе. Ошибка: {0}", error));

                    lpuRequest.Status.Value = (byte)LpuRequestStatus.Error;
                }

                lpuRequest.Save();
            }
            else if (type == "entry_info")
            {
                var bodyBytes = e.Body.ToArray();
                var body = Encoding.UTF8.GetString(bodyBytes);

                DataObject dO = DataObject.Deserialize(body);

                var expireDate = dO.GetDateTime("expire_date");
                // Compares local DateTime.Now with expire_date; an expired or equal time skips the
                // whole message silently.
                if(DateTime.Now < expireDate)
                {
                    var patientId = dO.GetGuid("patient_id");
                    if(isLog && ObjID == patientId)
                    {
                        TraceWrapper.WriteLine("RabbitMQHolder - " + dO.Xml);
                    }
                    var hCrit = new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), new ConstOperand(patientId));

                    var query = new Query("DORVEZO.CARD_FILE_REMOTE_SERVER", hCrit);
                    query.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaTelNumber));

                    var res = query.Run();
                    // A patient without a card file link is acknowledged without any notification.
                    if (res.Count == 0) return true;

                    var server = (CARD_FILE_REMOTE_SERVER)res[0];

                    var sendSuccess = false;
                    // The presence of the tel_number or email key, not its value, selects the
                    // channel. These are the keys the entry_notify branch sets on get_entry_info.
                    if (dO.Contains("tel_number"))
                    {
                        sendSuccess = EmailSmsMessagesHelper.SendRecordInfoSMSMessage(server.CardFile.LoginInfo,
                            dO.GetString("name"),
                            dO.GetString("lpu_name"),
                            dO.GetString("lpu_address"),
                            dO.GetString("doctor"),
                            dO.GetString("cabinet"),
                            dO.GetString("qnumber"),
                            dO.GetString("date", true),
                            dO.GetString("time"),
                            dO.GetString("service_name", true),
                            1);
                    }
                    if (dO.Contains("email"))
                    {
                        // new Uri throws for a missing or relative url, which escapes the method.
                        Uri scheduleUri = new Uri(dO.GetString("url"));
                        // ticket_type defaults to 1 when absent; only equality with
                        // VisitTicketType.BookNumber changes the mail's flag.
                        int ticketType = 1;
                        if (dO.Contains("ticket_type"))
                        {
                            ticketType = dO.GetInt("ticket_type");
                        }

                        // Overwrites the SMS result, so when both keys are present only the mail
                        // result decides the fallback. Example: SMS sent but mail failed leaves
                        // sendSuccess false, and the in-site notification is still created.
                        sendSuccess = EmailSmsMessagesHelper.SendRecordInfoMail(
                            scheduleUri,
                            dO.GetString("email"),
                            dO.GetString("name"),
                            dO.GetString("lpu_name"),
                            dO.GetString("lpu_address"),
                            dO.GetString("doctor"),
                            dO.GetString("cabinet"),
                            dO.GetString("qnumber"),
                            dO.GetString("date", true),
                            dO.GetString("time"),
                            dO.GetString("service_name", true),
                            dO.GetString("url"),
                            ticketType == (int)VisitTicketType.BookNumber);
                    }
                    // Also reached when neither tel_number nor email is present, so such a message
                    // always ends in an in-site user notification.
                    if (!sendSuccess)
                    {
                        EmailSmsMessagesHelper.SendRecordInfoUserNotification(server.CardFile.LoginInfo,
                            dO.GetString("name"),
                            dO.GetString("lpu_name"),
                            dO.GetString("lpu_address"),
                            dO.GetString("doctor"),
                            dO.GetString("cabinet"),
                            dO.GetString("qnumber"),
                            dO.GetString("date", true),
                            dO.GetString("time"),
                            dO.GetString("service_name", true));
                    }
                }
            }
            else if (type == "entry_notify")
            {
                var bodyBytes = e.Body.ToArray();
                var body = Encoding.UTF8.GetString(bodyBytes);

                DataObject dO = DataObject.Deserialize(body);

                // Messages without entry_place are acknowledged and ignored before any expiry or
                // lookup work.
                if (!dO.Contains("entry_place"))
                {
                    return true;
                }

                var expireDate = dO.GetDateTime("expire_date");
                if (DateTime.Now < expireDate)
                {
                    string lpuCode = dO.GetString("lpu_code");
                    var patientId = dO.GetGuid("patient_id");
                    if (isLog && ObjID == patientId)
                    {
                        TraceWrapper.WriteLine("RabbitMQHolder - " + dO.Xml);
                    }
                    bool error;
                    var remoteLpu = RemoteLpuHolder.CurrentHolder.GetRemoteLPU(lpuCode, out error);
                    // No follow-up is published when the LPU code is unknown or its remote server
                    // options contain DoNotAllowAppointments.
                    if (remoteLpu == null || (remoteLpu.RemoteServers.Options.Value & (byte)RemoteServersOptions.DoNotAllowAppointments) > 0)
                    {
                        return true;
                    }

                    // Single-row value query. Column 0 is the login info id, column 1 is the
                    // remote servers, and column 2 is the domain name from the nested SITE_GROUP
                    // query.
                    var qv = new QueryValue()
                    {
                        Top = 1,
                        EntityName = "DORVEZO.CARD_FILE_REMOTE_SERVER"
                    };

                    var siteGroupCondition = new Criteria();
                    // OwnerQueryLevel = 1 ties the SITE_GROUP site area to the card's remote
                    // servers in the outer query, and only active groups are considered.
                    siteGroupCondition.Add(new Criterion(new Path(SITE_GROUP.sipSiteArea),
                        new Path(CARD_FILE_REMOTE_SERVER.sipRemoteServers, REMOTE_SERVERS.sipSiteArea) { OwnerQueryLevel = 1 }));
                    siteGroupCondition.Add(new Criterion(new Path(SITE_GROUP.siaIsActive), new ConstOperand(true)));

                    var domainQuery = new QueryValue()
                    {
                        Top = 1,
                        EntityName = "DORVEZO.SITE_GROUP",
                        Value = new Path(SITE_GROUP.siaDomainName),
                        Condition = siteGroupCondition
                    };

                    var values = new LexemList();
                    values.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaLoginInfoID));
                    values.Add(new Path(CARD_FILE_REMOTE_SERVER.sipRemoteServers));
                    values.Add(domainQuery);
                    qv.Value = values;
                    qv.Condition = new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), new ConstOperand(patientId));

                    var res = qv.Run();
                    // A patient without any card file link ends here; res is still needed later
                    // for the domain in column 2.
                    if (((List<object[]>)res).Count == 0)
                        return true;

                    // Narrows the lookup to the card linked to this LPU's remote servers that does
                    // not need an update; any count other than exactly one ends the handling.
                    var criteria = new Criteria();
                    criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), new ConstOperand(dO.GetGuid("patient_id"))));
                    criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaNeedUpdate), new ConstOperand(false)));
                    criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.sipRemoteServers), new BaseObjectOperand(remoteLpu.RemoteServers, null)));

                    var qh = new Query("DORVEZO.CARD_FILE_REMOTE_SERVER", criteria);

                    qh.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaTelNumber));
                    qh.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.siaIsTelephoneActivated));
                    qh.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaEmail));
                    qh.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaIsEmailActivated));
                    qh.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaTelNumber));
                    qh.ReturnAttributes.Add(new Path(CARD_FILE_REMOTE_SERVER.sipCardFile, CARD_FILE.sipLoginInfo, LOGIN_INFO.siaIsTelephoneActivated));
                    var res2 = qh.Run();
                    if (res2.Count == 0)
                        return true;
                    if (res2.Count > 1)
                        return true;

                    var server = (CARD_FILE_REMOTE_SERVER)res2[0];
                    bool sendSMS = false;
                    bool sendSMSPerson = false;
                    // Both SMS flags stay false unless LocalConfiguration.SendSMSOnRecord is on.
                    // Each phone must be present, non-empty and activated.
                    if (LocalConfiguration.SendSMSOnRecord)
                    {
                        sendSMS = !server.CardFile.LoginInfo.TelNumber.IsNull && !String.IsNullOrEmpty(server.CardFile.LoginInfo.TelNumber.Value) && server.CardFile.LoginInfo.IsTelephoneActivated.Value;
                        sendSMSPerson = !server.CardFile.TelNumber.IsNull && !String.IsNullOrEmpty(server.CardFile.TelNumber.Value) && server.CardFile.IsTelephoneActivated.Value;
                    }
                    // E-mail additionally requires a record link, and sendEmail is recomputed
                    // below once the domain is known.
                    bool sendEmail = !server.CardFile.LoginInfo.Email.IsNull && !String.IsNullOrEmpty(server.CardFile.LoginInfo.Email.Value) && server.CardFile.LoginInfo.IsEmailActivated.Value;
                    string recordUrl = string.Empty;

                    if (sendEmail)
                    {
                        var domainName = (string)res[0, 2];
                        // The domain comes from the SITE_GROUP subquery in column 2. An empty
                        // value leaves recordUrl empty, which turns sendEmail back to false.
                        var domain = string.IsNullOrEmpty(domainName) ? null : new Uri(string.Format("https://{0}", domainName));
                        if (domain != null && domain.AbsoluteUri != null)
                        {
                            recordUrl = $"{domain.AbsoluteUri}record/{remoteLpu.Code.Value}/{dO.GetString("entry_id")}";
                        }

                        sendEmail = (recordUrl != string.Empty);
                    }

                    if (sendSMS || sendSMSPerson || sendEmail)
                    {
                        var getEntryInfo = DataObject.GetNewInstance("get_entry_info");
                        // The card file's own phone takes priority over the login phone, so at
                        // most one tel_number is sent.
                        if (sendSMSPerson)
                        {
                            getEntryInfo.SetString("tel_number", server.CardFile.TelNumber.Value);
                        }
                        else if (sendSMS)
                        {
                            getEntryInfo.SetString("tel_number", server.CardFile.LoginInfo.TelNumber.Value);
                        }
                        if (sendEmail)
                        {
                            getEntryInfo.SetString("email", server.CardFile.LoginInfo.Email.Value);
                            getEntryInfo.SetString("url", recordUrl);
                        }

                        getEntryInfo.SetGuid("entry_id", dO.GetGuid("entry_id"));
                        getEntryInfo.SetGuid("patient_id", dO.GetGuid("patient_id"));
                        getEntryInfo.SetDateTime("expire_date", dO.GetDateTime("expire_date"));
                        getEntryInfo.SetString("lpu_code", lpuCode);
                        // Published through CurrentHolder to the configured exchange with the LPU
                        // code as routing key; a false result from Publish is not checked here.
                        CurrentHolder.Publish(getEntryInfo, Configuration.RabbitExchangePELVETEC, lpuCode);
                    }
                }
            }
            else if (type == "entry_info_null")
            {
                var bodyBytes = e.Body.ToArray();
                var body = Encoding.UTF8.GetString(bodyBytes);

                DataObject dO = DataObject.Deserialize(body);
                // Only traces the entry id from the body; nothing is updated for this message
                // type.
                TraceWrapper.WriteLine(string.Format("DORVEZORequests --> ENTRY_AMBULANCE_IsNull В PELVETEC посещение не найдено : {0}.", dO.GetGuid("entry_id")));
            }

            return true;
        }
    }
}
