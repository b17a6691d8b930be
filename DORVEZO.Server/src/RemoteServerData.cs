/*
 * Tracks whether one remote server can be reached, on its own loop thread. The constructor seeds
 * the online flag, version and last-offline time from the newest REMOTE_SERVER_LOG row for that
 * server. Loop then pings the server through CheckState on every pass. A change of online state or
 * of reported version is written back with LogStatus. A change of online state is also broadcast
 * through DictionariesHolder and sent to the administrators' email and cell contacts. Version,
 * LastOffline, DownTime and the services map share one ReaderWriterLockSlim, while the online flag
 * is a separate int swapped with Interlocked.
 */
using GEst.Common;
using GEst.Expression;
using GEst.Messaging;
using GEst.Threading;
using System;
using System.Collections.Concurrent;
using VCLib.Crypto;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.Xml;
using System.ServiceModel;
using VCLib.Entities;
using VCLib.Server;
using VCLib.Diagnostics.Configuration;
using DORVEZO.Entities;
using DORVEZO.Entities.Helpers;
using DORVEZO.Server.Services;
using DORVEZO.Server.Holders;
using System.Threading;
using VCLib.WebApi;
using VCLib.Common;
using DORVEZO.Entities.Document.Interface;
using DORVEZO.Entities.Document.Type.CardRecords;
using DORVEZO.Entities.Extensions.DataSubscriberExt;
using DORVEZO.Requests;
using DORVEZO.Entities.Extensions.BaseObject;
using VCLib.Extensions;
using GEst.Common.Holders;
using DORVEZO.Server.Constants;

namespace DORVEZO.Server
{
    class RemoteServerData : SafeLoopThread
    {
        /// <summary>
        /// Seconds between pings; Loop hands this back as its timeout whether the ping succeeded or
        /// threw.
        /// </summary>
        private static int pingPeriodSeconds = 60;

        /// <summary>
        /// Holds 1 for online and 0 for offline, so it can be swapped atomically with
        /// Interlocked.Exchange instead of taking lockSlim.
        /// </summary>
        private int online;
        private string version;
        private string services;
        /// <summary>
        /// Maps a service name to its running flag and is replaced whole by SetServiceStatus; while
        /// it is null, GetServiceStatus answers null for every name.
        /// </summary>
        private Dictionary<String, Boolean> ServicesStatus;
        private DateTime lastoffline;
        private TimeSpan downTime;
        /// <summary>
        /// Used in Loop to reach the UsersHolder when looking up administrators to notify.
        /// </summary>
        private ComponentInfo _usersHolder;
        private ComponentInfo _loginsHolder;
        /// <summary>
        /// Guards version, lastoffline, downTime and ServicesStatus; reads may overlap, but writes
        /// are exclusive.
        /// </summary>
        ReaderWriterLockSlim lockSlim = new ReaderWriterLockSlim();

        public string EndpointName { get; private set; }
        public string IP { get; private set; }
        public Guid RemoteServerID { get; private set; }
        /// <summary>
        /// Seeds state from the newest log row for this server. If that query throws, the server
        /// starts offline with version "error". If no row exists, it starts offline with version
        /// "new". In both of these cases a row is logged at once, so the next start finds one.
        /// </summary>
        public RemoteServerData(string ep, string ip, Guid remoteServerID, ComponentInfo _usersHolder) : base($"RemoteServerStateHolder: {remoteServerID}")
        {
            this._usersHolder = _usersHolder;
            EndpointName = ep;
            IP = ip;
            RemoteServerID = remoteServerID;
            DownTime = TimeSpan.Zero;
            DateTime now = DateTime.UtcNow;
            // Filters on the log's link to this server; with the descending sort on DT and Top =
            // 1, the query returns only the newest entry.
            var criteria = new Criteria();
            criteria.Add(new Criterion(new Path(REMOTE_SERVER_LOG.sipRemoteServers), new ConstOperand(remoteServerID)));
            var qm = new QueryValue
            {
                EntityName = "DORVEZO.REMOTE_SERVER_LOG",
                Value = new LexemList { REMOTE_SERVER_LOG.siaDT, REMOTE_SERVER_LOG.sichStatus, REMOTE_SERVER_LOG.siaVersion },
            };
            qm.AddLexemToOrderBy(REMOTE_SERVER_LOG.siaDT);
            qm.OrderByDescending = new System.Collections.ArrayList() { true };
            qm.Top = 1;
            qm.Condition = criteria;
            // exp records a failed query, so result is only read when Run actually returned.
            GEst.Common.QueryValueResult result = null;
            bool exp = false;
            try
            {
                result = qm.Run();
            }
            catch (Exception)
            {
                exp = true;
            }
            if (!exp && result.Count == 1)
            {
                // Columns follow the LexemList order: 0 is DT, 1 is status, 2 is version. A
                // nonzero status means online, and a null version becomes an empty string.
                OnLine = (int)result[0, 1] != 0;
                Version = (result[0, 2] == null) ? String.Empty : (string)result[0, 2];

                // LastOffline is DateTime.MinValue while online; when offline, it keeps the time
                // of the logged offline entry.
                if (OnLine)
                    LastOffline = DateTime.MinValue;
                else
                    LastOffline = (DateTime)result[0, 0];
            }
            else
            {
                if (exp)
                {
                    OnLine = false;
                    Version = "error";
                    LastOffline = now;

                    LogStatus(now, RemoteServerID, OnLine, Version, ThreadName);
                }
                else
                {
                    OnLine = false;
                    Version = "new";
                    LastOffline = now;

                    LogStatus(now, RemoteServerID, OnLine, Version, ThreadName);
                }
            }
        }

        /// <summary>
        /// Read without the lock; writes go through Interlocked, so a reader sees either the old
        /// value or the new one.
        /// </summary>
        public bool OnLine
        {
            get { return online == 1; }
            set { System.Threading.Interlocked.Exchange(ref online, value ? 1 : 0); }
        }
        public string Version
        {
            get { lockSlim.EnterReadLock(); try { return version; } finally { lockSlim.ExitReadLock(); } }
            set { lockSlim.EnterWriteLock(); try { version = value; } finally { lockSlim.ExitWriteLock(); } }
        }
        public DateTime LastOffline
        {
            get { lockSlim.EnterReadLock(); try { return lastoffline; } finally { lockSlim.ExitReadLock(); } }
            set { lockSlim.EnterWriteLock(); try { lastoffline = value; } finally { lockSlim.ExitWriteLock(); } }
        }
        public TimeSpan DownTime
        {
            get { lockSlim.EnterReadLock(); try { return downTime; } finally { lockSlim.ExitReadLock(); } }
            set { lockSlim.EnterWriteLock(); try { downTime = value; } finally { lockSlim.ExitWriteLock(); } }
        }

        /// <summary>
        /// Parses alternating name and flag parts split on ';', where "1" means running and any
        /// other flag means not; for example "a;1;b;0" gives a true and b false. A null or empty
        /// string leaves the current map alone. Otherwise the map is replaced, not merged, so names
        /// missing from the new string disappear.
        /// </summary>
        public void SetServiceStatus(String servicesStatus)
        {
            lockSlim.EnterWriteLock();
            try
            {
                if (!String.IsNullOrEmpty(servicesStatus) && services != servicesStatus)
                {
                    String[] ss = servicesStatus.Split(';');

                    ServicesStatus = new Dictionary<string, bool>();

                    for (int i = 0; i < ss.Length; i += 2)
                    {
                        String key = ss[i];
                        Boolean value = ss[i + 1] == "1";
                        ServicesStatus.Add(key, value);
                    }
                }
            }
            finally { lockSlim.ExitWriteLock(); };
        }

        /// <param name="status">Если задано - true, иначе false</param>
        public void SetServiceStatus(String serviceName, Boolean status)
        {
            // Replaces the whole map, so afterwards it holds only this one name and every other
            // service reads as null.
            lockSlim.EnterWriteLock();
            try
            {
                ServicesStatus = new Dictionary<string, bool>();
                ServicesStatus.Add(serviceName, status);
            }
            finally { lockSlim.ExitWriteLock(); };
        }

        /// <summary>
        /// Returns null both before any status is set and for a name the last status did not list,
        /// so the two cases look the same to callers.
        /// </summary>
        public bool? GetServiceStatus(String serviceName)
        {
            lockSlim.EnterReadLock();

            try
            {
                if (ServicesStatus == null)
                    return null;

                if (ServicesStatus.TryGetValue(serviceName, out bool value))
                    return value;
                else
                    return null;
            }
            finally { lockSlim.ExitReadLock(); };
        }

        /// <summary>
        /// Сравнить две версии
        /// </summary>
        /// <param name="version_compared">версия, с которой сравниваем. Обычно текущая версия.</param>
        /// <param name="version_secured_compared">версия с которой, сравниваем криптографки. Передать null, если не нужно сравнивать</param>        
        public bool? VersionMoreOrEqual(String version_compared, String version_secured_compared)
        {
            bool? res = null;
            lockSlim.EnterReadLock();
            try
            {
                // Decides only when the stored version has more than two dot parts; an empty,
                // "new" or two-part version gives null.
                if (!String.IsNullOrEmpty(version) && version != "new")
                {
                    List<int> remote_version = version.Split('.').Select(n => Convert.ToInt32(n)).ToList(); ;
                    List<int> current_version = new List<int>();

                    if (remote_version.Count > 2)
                    {
                        #region Выбор версии для сравнения по второй цифре удалённой версии
                        // A second part equal to 1 selects the plain version to compare with, and
                        // any other value selects the secured one. If the selected string is null
                        // or empty, the answer is null.
                        String str_current_version = (remote_version[1] == 1) ? version_compared : version_secured_compared;

                        if (!String.IsNullOrEmpty(str_current_version))
                        {
                            current_version = str_current_version.Split('.').Select(n => Convert.ToInt32(n)).ToList();
                        }
                        else
                            return res;
                        #endregion

                        int maxLen = remote_version.Count;

                        #region Версии не равны, подгоним меньшую по количеству под длину большей
                        // Pads the shorter list with zeros so both have maxLen parts; for example,
                        // 2.1 compared with 2.1.5 becomes 2.1.0.
                        if (current_version.Count < maxLen)
                        {
                            foreach (var i in Enumerable.Range(0, maxLen - current_version.Count))
                            {
                                current_version.Add(0);
                            }
                        }
                        else if (current_version.Count > maxLen)
                        {
                            maxLen = current_version.Count;
                            foreach (var i in Enumerable.Range(0, maxLen - remote_version.Count))
                            {
                                remote_version.Add(0);
                            }
                        }
                        #endregion

                        // Parts are compared one by one from the left, and the first differing
                        // part decides. For example, 2.1.5 is greater than 2.1.0 and 1.10.0 is
                        // less than 2.0.0.
                        int left = 0;
                        int right = 0;

                        //Обрабатываем версии начиная со старших
                        for (int i = 0; i < maxLen; i++)
                        {
                            left = remote_version[i];
                            right = current_version[i];
                            if (left != right)
                                break;
                        }

                        // After the loop, left and right hold the first differing pair, or the
                        // last pair when all parts match. Because of that, equal versions give
                        // true: 2.1.5 against 2.1.5 ends with 5 >= 5.
                        return left >= right;
                    }
                }
            }
            finally { lockSlim.ExitReadLock(); };

            return res;
        }

        /// <summary>
        /// Runs one ping per pass and always returns true, so the thread keeps looping. Any
        /// exception is only logged as a row under ThreadName + " Exception".
        /// SecurityManager.BypassSecurity is reset in finally, even when the pass throws.
        /// </summary>
        protected override bool Loop(out TimeSpan timeout)
        {
            // для внутренних запросов обходим проверки безопасности
            SecurityManager.BypassSecurity = true;
            var now = DateTime.UtcNow;
            timeout = TimeSpan.FromSeconds(pingPeriodSeconds);
            try
            {
                string version;
                string services;
                // CheckState fills version and services only when it reports online; otherwise
                // both come back as empty strings.
                bool _OnLine = CheckState(EndpointName, IP, RemoteServerID, out version, out services);
                if (_OnLine)
                {
                    // The services map changes only on a successful ping, so an offline server
                    // keeps its last known map.
                    SetServiceStatus(services);
                }

                // Logging, broadcast and notifications happen only when the online state flips; a
                // steady state repeats none of them each pass.
                if (OnLine != _OnLine)
                {
                    if (_OnLine)
                    {
                        // Coming online resets LastOffline and DownTime and takes the version just
                        // reported. After the log row and status broadcast, it calls
                        // SendScheduleUpdates and StartServerLinkUpdate for this server; the
                        // offline branch makes neither call.
                        LastOffline = DateTime.MinValue;
                        DownTime = TimeSpan.Zero;
                        Version = version;
                        OnLine = true;

                        LogStatus(now, RemoteServerID, OnLine, Version, ThreadName);

                        DictionariesHolder.CurrentHolder.SendStatus(_OnLine, Version, RemoteServerID, LastOffline, IP);
                        DictionariesHolder.CurrentHolder.SendScheduleUpdates(null, RemoteServerID);
                        UpdateCardFileRemoteServerLinksHolder.CurrentHolder.StartServerLinkUpdate(RemoteServerID);
                    }
                    else
                    {
                        // Going offline keeps the last known Version and stamps LastOffline with
                        // this pass's start time.
                        LastOffline = now;
                        OnLine = false;

                        LogStatus(now, RemoteServerID, OnLine, Version, ThreadName);

                        DictionariesHolder.CurrentHolder.SendStatus(_OnLine, Version, RemoteServerID, LastOffline, IP);
                    }
                    //Отправка уведомлений об изменении статуса подключения к удаленному серверу.
                    var remoteServer = RemoteServerHolder.CurrentHolder.GetValue(RemoteServerID, true);
                    // IsntOnlineNotification is a bit mask: the email bit sends to email contacts,
                    // the sms bit sends to cell contacts, and 0 disables notification. With both
                    // bits set, every email and cell contact of each administrator is notified.
                    if (remoteServer != null && remoteServer.IsntOnlineNotification.Value > 0)
                    {
                        foreach (var administrator in remoteServer.RemoteServerAdministrators)
                        {
                            var  _administrator = (ACL_DORVEZO)administrator;
                            // An administrator whose user is not in the users holder is skipped.
                            var user = _usersHolder.Get<UsersHolder>().GetValue(_administrator.Users.UserID.Value, true) as USERS;
                            if (user == null)
                                continue;
                            foreach (var contact in user.UserContacts)
                            {
                                var userContact = ((USER_CONTACT)contact);

                                if (((userContact.ContactType.Value == CONSTS.ct_email) && (remoteServer.IsntOnlineNotification.Value&(int)NotificationsType.email) > 0) ||
                                   ((userContact.ContactType.Value == CONSTS.ct_cell) && (remoteServer.IsntOnlineNotification.Value & (int)NotificationsType.sms) > 0))
                                    EmailSmsMessagesHelper.SendAdminDORVEZOMail(IP, userContact.ContactValue.Value, userContact.ContactType.Value == CONSTS.ct_email, _OnLine, user.D16LoginInfo);
                            }
                        }
                    }
                }
                else
                {
                    // When the server stays online, a newly reported version is stored and logged
                    // on its own; offline passes never change Version.
                    if (_OnLine && version != Version)
                    {
                        Version = version;

                        LogStatus(now, RemoteServerID, OnLine, Version, ThreadName);
                    }
                }
            }
            catch (Exception x)
            {
                // The failure is recorded as a row with the stored state and the exception message
                // in LogInfo.
                LogStatus(now, RemoteServerID, OnLine, Version, ThreadName + " Exception", x.Message);
            }
            finally
            {
                // для внутренних запросов обходим проверки безопасности
                SecurityManager.BypassSecurity = false;
            }

            return true;
        }

        /// <summary>
        /// Sends an is_alive message. The server counts as reachable when it answers is_alive, or
        /// answers error without a Code, or with any Code other than
        /// invalid_dorvezo_identifer_in_soap.
        /// </summary>
        static bool CheckState(String endpointName, String ip, Guid remoteServerID, out String version, out String services)
        {
            var dt = PortalService.SendMessage("<?xml version=\"1.0\" encoding=\"utf-8\"?><data name=\"is_alive\" />",
                endpointName, ip, remoteServerID);
            var result = dt.Name == "is_alive" || (dt.Name == "error" && (!dt.Contains("Code") || (dt.GetInt("Code") != (int)ResultType.invalid_dorvezo_identifer_in_soap)));
            if (result)
            {
                version = dt.GetString("version", true);
                services = dt.GetString("services", true);
                return result;
            }

            version = string.Empty;
            services = string.Empty;
            return result;
        }

        /// <summary>
        /// Writes one REMOTE_SERVER_LOG row linked to the server, storing status as 1 or 0 and
        /// setting LogInfo only for non-empty text. A failed save is traced and swallowed, so
        /// callers never see it.
        /// </summary>
        public static void LogStatus(DateTime now, Guid remoteServerID, bool status, String version, String processName, string additionlInfo = null)
        {
            try
            {
                var log = (REMOTE_SERVER_LOG)BaseObject.GetInstance("DORVEZO.REMOTE_SERVER_LOG", true);
                log.RemoteServers = (REMOTE_SERVERS)log.Apartment.GetInstance("DORVEZO.REMOTE_SERVERS", remoteServerID);
                log.Status.Value = status ? 1 : 0;
                log.DT.Value = now;
                log.Version.Value = version;
                log.ProcessName.Value = processName;
                if (!String.IsNullOrEmpty(additionlInfo))
                    log.LogInfo.Value = additionlInfo;
                log.Save();
            }
            catch (Exception x)
            {
                TraceWrapper.WriteLine(string.Format("Ошибка при сохранении статуса удаленного сервера. RemoteServerStateHolder:{0}", x.ToString()));
            }
        }
    }
}
