/*
 * Queues outgoing SMS as SENDING_SMS_INFO records and drives them through an HTTP XML gateway with
 * two background threads, which the holder starts in OnStart and stops in OnStop. PushNewSms saves
 * a record with status NewSms. SendSmsThread picks up due NewSms records every ten seconds,
 * submits each one and marks it Sent or NotDelivered. SmsDeliveryCheckingThread polls Sent records
 * once a minute until the gateway reports a final state. Both threads copy matching records under
 * the holder's reader lock and do the network work outside it, and finished records leave the
 * table through RemoveSms.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VCLib.Common;
using GEst.Common.Holders;
using DORVEZO.Entities;
using GEst.Expression;
using GEst.Common;
using GEst.Threading;
using System.IO;
using System.Net;
using System.Threading;
using System.Linq;
using VCLib.Extensions.BaseObject;
using VCLib.Entities;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Diagnostics;

namespace DORVEZO.Server
{
    public class SendingSmsHolder : BaseObjectHolder<int, SENDING_SMS_INFO>
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "SendingSmsHolder");

        /// <summary>
        /// Set by the constructor; both worker threads reach the holder only through this field.
        /// </summary>
        internal static SendingSmsHolder CurrentHolder;

        private SendSmsThread sendingSmsThread = new SendSmsThread();
        private SmsDeliveryCheckingThread smsDeliveryCheckingThread = new SmsDeliveryCheckingThread();

        public SendingSmsHolder()
        {
            Description = "";

            storedEntity = "DORVEZO.SENDING_SMS_INFO";

            TempTableMode = true;

            CurrentHolder = this;
        }

        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection l = base.GetRequiredAttributes();

            //Важно, чтобы загружались все атрибуты, так как они загружаются лишь раз, при инициализации холдера, дальше читаются из памяти
            l.Add(Step.All);

            l.Add(new GEst.Expression.Path(SENDING_SMS_INFO.sicSmsMessagesLogs, SMS_MESSAGES_LOG.sichResultType));

            return l;
        }

        /// <summary>
        /// The threads start only after base.OnStart has run, and they are stopped only after
        /// base.OnStop.
        /// </summary>
        protected override void OnStart(System.Collections.Generic.Dictionary<string, object> data)
        {
            base.OnStart(data);

            sendingSmsThread.Start();

            smsDeliveryCheckingThread.Start();
        }

        protected override void OnStop()
        {
            base.OnStop();

            sendingSmsThread.Stop();

            smsDeliveryCheckingThread.Stop();
        }

        public void WakeUpSendingSmsThread()
        {
            sendingSmsThread.WakeUp();
        }

        public void WakeUpSmsDeliveryCheckingThread()
        {
            smsDeliveryCheckingThread.WakeUp();
        }

        /// <summary>
        /// Saves a new record with status NewSms and NextDeliveryDT set to the current local time,
        /// so the next send pass treats it as due. A login is attached only when one is given, as
        /// the object returned by GetTheSame. The save runs under the writer lock, so it cannot
        /// overlap the threads' reads of the table. Any failure is traced and reported as false
        /// instead of thrown.
        /// </summary>
        public bool PushNewSms(string smsText, string telephone, LOGIN_INFO loginInfo, int messageType)
        {
            try
            {
                SENDING_SMS_INFO smsInfo = BaseObject.GetInstance("DORVEZO.SENDING_SMS_INFO", true) as SENDING_SMS_INFO;

                smsInfo.MessageType.Value = messageType;
                smsInfo.SmsText.Value = smsText;
                smsInfo.TelephoneNumber.Value = telephone;
                smsInfo.NextDeliveryDT.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local);
                if (loginInfo != null)
                    smsInfo.LoginInfo = loginInfo.GetTheSame<LOGIN_INFO>(null);
                smsInfo.SendingStatus.Value = (int)SendingStatus.NewSms;

                base.AcquireWriterLock();

                try
                {
                    smsInfo.Save();
                }
                catch
                {
                    // Rethrows so the outer catch traces the error and returns false; finally
                    // still releases the writer lock first.
                    throw;
                }
                finally
                {
                    base.ReleaseWriterLock();
                }

                return true;
            }
            catch (Exception x)
            {
                TraceWrapper.WriteLine(string.Format("Ошибка при создании смс-сообщения для отправки. Текст ошибки: {0}", x.ToString()));
                return false;
            }
        }

        /// <summary>
        /// Removes by the record's ID only.
        /// </summary>
        public void RemoveSms(SENDING_SMS_INFO smsInfo)
        {
            RemoveSms(smsInfo.SendingSmsInfoID.Value);
        }

        /// <summary>
        /// Returns true only when an entry with this ID was in the table.
        /// </summary>
        public bool RemoveSms(int smsId)
        {
            base.AcquireWriterLock();

            try
            {
                //Удаляем только по id, во избежании ситуации когда смс пытается удалить поток сразу после отправки и удаляется другой объект, который попал на место уже отправленного
                return innerHashtable.Remove(smsId);
            }
            finally
            {
                base.ReleaseWriterLock();
            }
        }

        protected override int GetHashKey(DORVEZO.Entities.SENDING_SMS_INFO bo)
        {
            return bo.SendingSmsInfoID.Value;
        }

        /// <summary>
        /// StringWriter reports UTF-16 by default, and XDocument.Save writes the writer's encoding
        /// into the XML declaration. Overriding Encoding makes the declaration say UTF-8, matching
        /// the bytes that are actually posted.
        /// </summary>
        class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }

        /// <summary>
        /// These are the numbers the gateway returns in /msg/sm/state. No member has the value 1,
        /// and the cast in CheckSmsDeliveryState accepts any integer.
        /// </summary>
        enum DeliveryStatus
        {
            Submitted = 0,      // сообщение отправлено
            Delivered = 2,      // сообщение доставлено
            Expired = 3,        // срок действия сообщения истек
            Deleted = 4,        // сообщение удалено
            Undelivered = 5,    // сообщение недоставлено
            Unknown = 6,        // сообщение в неизвестном состоянии
            Rejected = 7,       // сообщение отвергнуто
            None = 8            // SMSC не предоставил информацию по доставке
        };

        /// <summary>
        /// Holds a parsed delivery reply; the times stay null when the gateway's text does not
        /// match the expected format.
        /// </summary>
        class DeliveryResult
        {
            public DeliveryStatus Status { get; set; }
            public DateTime? SubmitDateTime { get; set; }
            public DateTime? DoneDateTime { get; set; }
        }

        class SendSmsThread : SafeLoopThread
        {
            /// <summary>
            /// When this switch is on, the outcome of each message is traced.
            /// </summary>
            private static BooleanSwitch SMSSendingLogSwitch = BooleanSwitchHolder.Create("SmsSendingLog", "Включение логирования отправки СМС сообщений");

            /// <summary>
            /// When this switch is off, Loop returns at once and nothing is sent, but the
            /// ten-second sleep still applies.
            /// </summary>
            private static new BooleanSwitch SMSSendingSwitch = BooleanSwitchHolder.Create("SmsSendingThread", "Поток отправки СМС сообщений");

            public SendSmsThread()
                : base("SendSmsThread")
            {
            }

            /// <summary>
            /// Sends the holder's new messages whose NextDeliveryDT has come, one log entry per
            /// send. A sent message stays in the holder for the delivery check; a refused one is
            /// done with and leaves it.
            /// </summary>
            protected override bool Loop(out TimeSpan sleep)
            {
                sleep = TimeSpan.FromSeconds(10);

                if (!SMSSendingSwitch.Enabled)
                    return true;

                var holder = SendingSmsHolder.CurrentHolder;

                List<SENDING_SMS_INFO> smsList;

                holder.AcquireReaderLock();

                try
                {
                    var now = LocalConfiguration.GetDateTime(DateTimeKind.Local);

                    // Selects only NewSms records whose NextDeliveryDT is not in the future. The
                    // list is a copy, so sending, which can take seconds per message, runs without
                    // holding the lock.
                    smsList = holder.innerHashtable.Values.Where(s => s.SendingStatus.Value == (int)SendingStatus.NewSms && s.NextDeliveryDT.Value <= now).ToList();
                }
                finally
                {
                    holder.ReleaseReaderLock();
                }

                foreach (var smsInfo in smsList)
                {
                    bool sent = SendSms(smsInfo);

                    // Each attempt adds one log child: result type _0 for a sent message and _1
                    // for a refused one.
                    var log = (SMS_MESSAGES_LOG)smsInfo.SmsMessagesLogs.AddNewChild();
                    log.ResultType.Value = sent ? SMS_MESSAGES_LOG._ResultType._0 : SMS_MESSAGES_LOG._ResultType._1;

                    // A refusal covers a gateway error answer, an HTTP failure and any exception,
                    // since SendSms folds all of them into false.
                    smsInfo.SendingStatus.Value = (int)(sent ? SendingStatus.Sent : SendingStatus.NotDelivered);
                    if (sent)
                        smsInfo.SendingToServerDateTime.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local);

                    smsInfo.Save();

                    if (SMSSendingLogSwitch.Enabled)
                        TraceWrapper.WriteLine(string.Format("СМС-сообщение {0} {1}", smsInfo.SendingSmsInfoID.Value, sent ? "отправлено" : "не отправлено"));

                    // A refused message is marked NotDelivered and dropped from the table, so it
                    // is not retried. A sent one stays for SmsDeliveryCheckingThread.
                    if (!sent)
                        holder.RemoveSms(smsInfo);
                }

                return true;
            }

            /// <summary>
            /// Posts a submit_sm request to SmsGateUrl with the client ID, sender title, number and
            /// text, coding 8 and a delivery receipt requested. It returns true only if the reply's
            /// /msg/result parses as the integer 0. Any exception, such as a timeout or an
            /// unparsable reply, is traced and gives false.
            /// </summary>
            private bool SendSms(SENDING_SMS_INFO smsInfo)
            {
                try
                {
                    // The record's ID goes in as the sms element, which is the same value
                    // CheckSmsDeliveryState later asks about.
                    XDocument xdoc = new XDocument(
                                            new XDeclaration("1.0", "UTF-8", String.Empty),
                                            new XElement("msg",
                                                new XElement("type", "submit_sm"),
                                                new XElement("sm",
                                                    new XElement("client", LocalConfiguration.SmsClientID),
                                                    new XElement("sms", smsInfo.SendingSmsInfoID.Value.ToString()),
                                                    new XElement("oa", LocalConfiguration.SmsSenderTitle),
                                                    new XElement("da", smsInfo.TelephoneNumber.Value),
                                                    new XElement("coding", 8),
                                                    new XElement("text", smsInfo.SmsText.Value),
                                                    new XElement("receipt", 1))));

                    var stringWriter = new Utf8StringWriter();

                    xdoc.Save(stringWriter);

                    System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

                    string xmlString = stringWriter.GetStringBuilder().ToString();

                    TraceWrapper.WriteLine(string.Format("Отправка СМС-сообщения. XML: {0}", xmlString));

                    byte[] sendBytes = encoding.GetBytes(xmlString);

                    HttpWebRequest request = WebRequest.Create(LocalConfiguration.SmsGateUrl) as HttpWebRequest;

                    request.Method = "POST";

                    request.ContentType = "application/x-www-form-urlencoded";

                    request.ContentLength = sendBytes.Length;

                    // GetRequestStream and GetResponse throw after three seconds without an
                    // answer, which ends in the catch and a false return.
                    request.Timeout = 3000;

                    request.GetRequestStream().Write(sendBytes, 0, sendBytes.Length);

                    XDocument xresponse;
                    using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                    {
                        // A non-OK status is turned into an exception so it takes the same catch
                        // path as network errors.
                        if (response.StatusCode != HttpStatusCode.OK)
                            throw new Exception(string.Format(
                            "Server error (HTTP {0}: {1}).",
                            response.StatusCode,
                            response.StatusDescription));

                        var responseStream = response.GetResponseStream();

                        var streamReader = new StreamReader(responseStream);

                        var message = streamReader.ReadToEnd().Trim();

                        TraceWrapper.WriteLine(string.Format("Результат отправки СМС-сообщения. XML: {0}", message));

                        xresponse = XDocument.Parse(message);
                    }

                    var xresult = xresponse.Root.XPathSelectElements("/msg/result").FirstOrDefault();

                    int result;

                    // Only a result element whose text parses to exactly 0 counts as accepted;
                    // missing, empty, non-numeric or nonzero text counts as refused.
                    if (!((xresult != null) && (!String.IsNullOrEmpty(xresult.Value))

                        && Int32.TryParse(xresult.Value, out result) && (result == 0)))
                    {
                        return false;
                    }

                    return true;
                }
                catch (Exception x)
                {
                    TraceWrapper.WriteLine("Ошибка при отправке СМС-сообщения: " + x.ToString());

                    return false;
                }
            }
        }

        class SmsDeliveryCheckingThread : SafeLoopThread
        {
            public SmsDeliveryCheckingThread()
                : base("SmsDeliveryCheckingThread")
            {
            }

            /// <summary>
            /// Asks the gateway for the state of the holder's sent messages. A message still
            /// submitted waits for the next pass (so does one the gateway gave no answer for); a
            /// delivered or undelivered one gets its status and the gateway's submit and done times
            /// and leaves the holder.
            /// </summary>
            protected override bool Loop(out TimeSpan sleep)
            {
                // Sent messages are polled once a minute and keep being polled until the gateway
                // gives a final state.
                sleep = TimeSpan.FromMinutes(1);

                var holder = SendingSmsHolder.CurrentHolder;

                List<SENDING_SMS_INFO> smsList;

                holder.AcquireReaderLock();

                try
                {
                    smsList = holder.innerHashtable.Values.Where(s => s.SendingStatus.Value == (int)SendingStatus.Sent).ToList();
                }
                finally
                {
                    holder.ReleaseReaderLock();
                }

                foreach (var smsInfo in smsList)
                {
                    DeliveryResult deliveryResult;

                    // A failed query or a state of Submitted leaves the record Sent for the next
                    // pass.
                    if (!CheckSmsDeliveryState(smsInfo, out deliveryResult) || deliveryResult.Status == DeliveryStatus.Submitted)
                        continue;

                    // Only Delivered maps to Delivered; every other returned state becomes
                    // NotDelivered. For example, state 7 casts to Rejected and gives NotDelivered,
                    // as do 3 Expired and 5 Undelivered.
                    smsInfo.SendingStatus.Value = (int)(deliveryResult.Status == DeliveryStatus.Delivered ? SendingStatus.Delivered : SendingStatus.NotDelivered);
                    if (deliveryResult.SubmitDateTime.HasValue)
                        smsInfo.DeliveryStartDateTime.Value = deliveryResult.SubmitDateTime.Value;
                    if (deliveryResult.DoneDateTime.HasValue)
                        smsInfo.DeliveryEndDateTime.Value = deliveryResult.DoneDateTime.Value;

                    smsInfo.Save();

                    holder.RemoveSms(smsInfo);
                }

                return true;
            }

            /// <summary>
            /// Sends query_sm with the client ID and the record's ID. It returns true with a result
            /// only when the reply has result 0, a numeric state, and non-empty submit and done
            /// elements. Otherwise deliveryResult is null and the caller skips the record. On an
            /// exception, the request and any reply text read so far are traced.
            /// </summary>
            private bool CheckSmsDeliveryState(SENDING_SMS_INFO smsInfo, out DeliveryResult deliveryResult)
            {
                // Declared outside the try so the catch can trace whatever was built or received
                // before the failure.
                string xmlString = string.Empty;
                string message = string.Empty;

                try
                {
                    XDocument xdoc = new XDocument(
                                            new XDeclaration("1.0", "UTF-8", String.Empty),
                                            new XElement("msg",
                                                new XElement("type", "query_sm"),
                                                new XElement("sm",
                                                    new XElement("client", LocalConfiguration.SmsClientID),
                                                    new XElement("sms", smsInfo.SendingSmsInfoID.Value.ToString()))));

                    var stringWriter = new Utf8StringWriter();

                    xdoc.Save(stringWriter);

                    HttpWebRequest request = WebRequest.Create(LocalConfiguration.SmsGateUrl) as HttpWebRequest;

                    request.Method = "POST";

                    request.ContentType = "application/x-www-form-urlencoded";

                    System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

                    xmlString = stringWriter.GetStringBuilder().ToString();

                    byte[] sendBytes = encoding.GetBytes(xmlString);

                    request.ContentLength = sendBytes.Length;

                    request.GetRequestStream().Write(sendBytes, 0, sendBytes.Length);

                    XDocument xresponse;
                    using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                    {
                        if (response.StatusCode != HttpStatusCode.OK)
                            throw new Exception(string.Format(
                            "Server error (HTTP {0}: {1}).",
                            response.StatusCode,
                            response.StatusDescription));

                        message = new StreamReader(response.GetResponseStream()).ReadToEnd().Trim();

                        #region Удаление тэга, где могут содержаться непечатные символы (\x01\x05 и пр.)
                        // Keeps the 12-character opening tag and continues from the closing tag,
                        // so the caption's content is dropped before parsing. For example,
                        // "<msgCaption>ab</msgCaption>" becomes "<msgCaption></msgCaption>". A tag
                        // that is absent or at position 0 leaves the text unchanged.
                        var tagStart = message.IndexOf("<msgCaption>");

                        if (tagStart > 0)
                        {
                            var tagFinish = message.IndexOf("</msgCaption>");

                            xresponse = XDocument.Parse(message.Substring(0, tagStart + 12) + message.Substring(tagFinish));
                        }
                        else
                        {
                            xresponse = XDocument.Parse(message);
                        }
                        #endregion
                    }

                    var xresult = xresponse.Root.XPathSelectElements("/msg/result").FirstOrDefault();

                    int result;

                    if (!(xresult != null && !String.IsNullOrEmpty(xresult.Value)
                        && Int32.TryParse(xresult.Value, out result) && result == 0))
                    {
                        deliveryResult = null;

                        return false;
                    }

                    var xstate = xresponse.Root.XPathSelectElements("/msg/sm/state").FirstOrDefault();

                    int state;

                    if (!(xstate != null && !String.IsNullOrEmpty(xstate.Value)
                        && Int32.TryParse(xstate.Value, out state)))
                    {
                        deliveryResult = null;

                        return false;
                    }

                    var status = (DeliveryStatus)state;

                    deliveryResult = new DeliveryResult { Status = status };

                    var xsubmitDT = xresponse.Root.XPathSelectElements("/msg/sm/submit").FirstOrDefault();

                    var xdoneDT = xresponse.Root.XPathSelectElements("/msg/sm/done").FirstOrDefault();

                    // A reply missing either submit or done counts as failed, so the record stays
                    // Sent and is queried again next minute, even if its state is already final.
                    if (xsubmitDT == null || xdoneDT == null || String.IsNullOrEmpty(xsubmitDT.Value) || String.IsNullOrEmpty(xdoneDT.Value))
                    {
                        deliveryResult = null;

                        return false;
                    }

                    DateTime datetime;

                    if (xsubmitDT != null)
                    {
                        var submitDT = xsubmitDT.Value.Trim();
                        // Expects ten digits, two each for year, month, day, hour and minute,
                        // parsed with the current culture. Text that does not match leaves the
                        // time null, and the record's date field is then left unchanged.
                        if (!String.IsNullOrEmpty(submitDT) && DateTime.TryParseExact(submitDT, "yyMMddHHmm", null, System.Globalization.DateTimeStyles.None, out datetime))
                            deliveryResult.SubmitDateTime = datetime;
                    }

                    if (xdoneDT != null)
                    {
                        var doneDT = xdoneDT.Value.Trim();
                        if (!String.IsNullOrEmpty(doneDT) && DateTime.TryParseExact(doneDT, "yyMMddHHmm", null, System.Globalization.DateTimeStyles.None, out datetime))
                            deliveryResult.DoneDateTime = datetime;
                    }

                    return true;
                }
                catch (Exception x)
                {
                    TraceWrapper.WriteLine(string.Format("Проверка доставки СМС-сообщения. XML: {0}", xmlString));
                    TraceWrapper.WriteLine(string.Format("Ответ запроса проверки доставки СМС-сообщения. XML: {0}", message));
                    TraceWrapper.WriteLine("Ошибка при проверке доставки СМС-сообщения: " + x.ToString());
                    deliveryResult = null;
                    return false;
                }
            }

            private BooleanSwitch _SMSSendingSwitch;
        }
    }
}
