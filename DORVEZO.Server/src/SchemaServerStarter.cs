/*
 * Registers the DORVEZO schema with the server starter in three stages: entity types in
 * BeforeStart, then in Start a queue-service check, overrides of two platform holders, and
 * registration of handler, holder and web service components, and finally a startup queue message
 * in AfterStart. Every stage works through the `starter` object passed to the constructor and kept
 * by the base class. The stop hooks do nothing. GetSettings is a separate static helper that turns
 * a "key=value;key=value" string into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Configuration;
using GEst.Server;
using GEst.Common;
using VCLib.Common;
using VCLib.SDProcessing;
using VCLib.Processes;
using VCLib.Server.Holders;
using DORVEZO.Common;
using DORVEZO.Server;
using DORVEZO.Server.Handlers;
using DORVEZO.Server.Services;
using DORVEZO.Server.Services.Mobile;
using DORVEZO.Server.Services.EMDR;
using DORVEZO.Server.Services.D16Api;
using LCNS.Entities;
using GEst.Common.Holders;


namespace DORVEZO.Server
{
    internal class SchemaServerStarter : SchemaStarter
    {
        /// <summary>
        /// Returned by Name, and also used in Start to build the configuration section name
        /// "DORVEZO.Server".
        /// </summary>
        public const string SchemaName = "DORVEZO";

        public SchemaServerStarter(Starter starter) : base(starter) { }

        public override string Name { get { return SchemaName; } }

        public override void BeforeStart()
        {
            // Entity types of two schemas are registered on the same starter, DORVEZO's first and
            // then LCNS's.
            DORVEZO.Entities.SchemaEntities.RegisterObjectTypes(starter);
            LCNS.Entities.SchemaEntities.RegisterObjectTypes(starter);
        }

        /// <summary>
        /// Runs the checks, overrides and registrations in the order shown.
        /// </summary>
        public override void Start()
        {
            // Reads the "DORVEZO.Server" config section early; the return value is discarded.
            ConfigurationManager.GetSection(SchemaName + ".Server");

            // Проверка сервиса очереди
            CheckService("MSMQ", TimeSpan.FromMinutes(1));

            // These override the platform's users and parameters holders with this schema's own
            // types.
            starter.OverrideComponent(GEst.Server.Holders.UsersHolder.Key, typeof(DORVEZO.Server.Holders.UsersHolder));
            starter.OverrideComponent(ParametersHolder.Key, typeof(DORVEZO.Server.Holders.ParametersHolder));

            // Inside this namespace the unqualified VersionHolder binds to
            // DORVEZO.Server.VersionHolder, so this adds an "lpu_list" cache entry, listing one
            // entity name, to the same type that the next line registers as a component.
            VersionHolder.AddCache("lpu_list", new List<string>{"DORVEZO.REMOTE_LPU"});
            starter.AddComponent(DORVEZO.Server.VersionHolder.Key, typeof(DORVEZO.Server.VersionHolder));

            // The ESIA holder is not registered through the starter; a new instance is assigned
            // directly to its static CurrentHolder.
            EsiaHolder.CurrentHolder = new EsiaHolder();
          
            // The state diagram holder is registered only when this configuration flag is on;
            // otherwise it is never added.
            if (Configuration.StateDiagramEnabled)
                starter.AddComponent(StateDiagramHolder.Key, typeof(StateDiagramHolder));

            // Each registration pairs a type's static Key with the type itself, so a component
            // added with another type's Key would be registered under the wrong name.
            starter.AddComponent(EmptyHandler.Key, typeof(EmptyHandler));
            starter.AddComponent(CheckFileExistProcessHandler.Key, typeof(CheckFileExistProcessHandler));
            starter.AddComponent(SaveNotifyHandler.Key, typeof(SaveNotifyHandler));
            starter.AddComponent(DeleteNotifyHandler.Key, typeof(DeleteNotifyHandler));
            // In this document, this handler's Initialize looks up the objects history manager,
            // and it asks to be notified of the KERNEL_INSERT, KERNEL_UPDATE and KERNEL_DELETE
            // processes.
            starter.AddComponent(HistoryWriterHandler.Key, typeof(HistoryWriterHandler));
            starter.AddComponent(ServicesProcessHandler.Key, typeof(ServicesProcessHandler));
            starter.AddComponent(DORVEZO.Server.GeoCodingProcessHandler.Key, typeof(DORVEZO.Server.GeoCodingProcessHandler));
            starter.AddComponent(ImportPersonHandler.Key, typeof(ImportPersonHandler));
            starter.AddComponent(ImportSiteDataFromWWWHandler.Key, typeof(ImportSiteDataFromWWWHandler));
            starter.AddComponent(CentralServerProcessHandler.Key, typeof(CentralServerProcessHandler));
            starter.AddComponent(MikronProcessHandler.Key, typeof(MikronProcessHandler));
            starter.AddComponent(StatisticProcessHandler.Key, typeof(StatisticProcessHandler));
            starter.AddComponent(DeleteOldRegistrationsProcessHandler.Key, typeof(DeleteOldRegistrationsProcessHandler));
            starter.AddComponent(UpdateUserRatingProcessHandler.Key, typeof(UpdateUserRatingProcessHandler));
            starter.AddComponent(FillBestDoctorsTableProcessHandler.Key, typeof(FillBestDoctorsTableProcessHandler));
            starter.AddComponent(PELVETECRequesRecordedPatientstHandler.Key, typeof(PELVETECRequesRecordedPatientstHandler));
            starter.AddComponent(NotifyUsersToActivateContactsProcessHandler.Key, typeof(NotifyUsersToActivateContactsProcessHandler));
            starter.AddComponent(UpdateCountCommentEventHandler.Key, typeof(UpdateCountCommentEventHandler));
            starter.AddComponent(UpdateLpuHolderProcessHandler.Key, typeof(UpdateLpuHolderProcessHandler));
            starter.AddComponent(RemoteServerProcessHandler.Key, typeof(RemoteServerProcessHandler));
            starter.AddComponent(PersonnelProcessHandler.Key, typeof(PersonnelProcessHandler));
            starter.AddComponent(LoginInfoProcessHandler.Key, typeof(LoginInfoProcessHandler));
            starter.AddComponent(UpdateAttachmentsProcessHandler.Key, typeof(UpdateAttachmentsProcessHandler));
            starter.AddComponent(EMDRIntegrationProcessHandler.Key, typeof(EMDRIntegrationProcessHandler));
            // From here on, the registrations are holders, each written with its full
            // DORVEZO.Server name.
            starter.AddComponent(DORVEZO.Server.SchoolHolder.Key, typeof(DORVEZO.Server.SchoolHolder));
            starter.AddComponent(DORVEZO.Server.RemoteLpuHolder.Key, typeof(DORVEZO.Server.RemoteLpuHolder));
            starter.AddComponent(DORVEZO.Server.SiteHolder.Key, typeof(DORVEZO.Server.SiteHolder));
            starter.AddComponent(DORVEZO.Server.SiteRegionHolder.Key, typeof(DORVEZO.Server.SiteRegionHolder));
            starter.AddComponent(DORVEZO.Server.PortalUsersHolder.Key, typeof(DORVEZO.Server.PortalUsersHolder));
            starter.AddComponent(DORVEZO.Server.PersonnelHolder.Key, typeof(DORVEZO.Server.PersonnelHolder));
            starter.AddComponent(DORVEZO.Server.InformingCitizensHolder.Key, typeof(DORVEZO.Server.InformingCitizensHolder));
            starter.AddComponent(DORVEZO.Server.MedicalExaminationServicesHolder.Key, typeof(DORVEZO.Server.MedicalExaminationServicesHolder));
            starter.AddComponent(DORVEZO.Server.RegistrationApplicationHolder.Key, typeof(DORVEZO.Server.RegistrationApplicationHolder));
            starter.AddComponent(DORVEZO.Server.PrivilegesHolder.Key, typeof(DORVEZO.Server.PrivilegesHolder));
            starter.AddComponent(DORVEZO.Server.SpecialityHolder.Key, typeof(DORVEZO.Server.SpecialityHolder));
            starter.AddComponent(DORVEZO.Server.SpecialityGroupHolder.Key, typeof(DORVEZO.Server.SpecialityGroupHolder));
            starter.AddComponent(DORVEZO.Server.PostTypeHolder.Key, typeof(DORVEZO.Server.PostTypeHolder));
            starter.AddComponent(DORVEZO.Server.SiteAreaHolder.Key, typeof(DORVEZO.Server.SiteAreaHolder));
            starter.AddComponent(DORVEZO.Server.SiteContentFileHolder.Key, typeof(DORVEZO.Server.SiteContentFileHolder));
            starter.AddComponent(DORVEZO.Server.DictionariesHolder.Key, typeof(DORVEZO.Server.DictionariesHolder));
            starter.AddComponent(DORVEZO.Server.RemoteServerHolder.Key, typeof(DORVEZO.Server.RemoteServerHolder));
            starter.AddComponent(DORVEZO.Server.RemoteBranchStateHolder.Key, typeof(DORVEZO.Server.RemoteBranchStateHolder));
            starter.AddComponent(DORVEZO.Server.RemoteServerStateHolder.Key, typeof(DORVEZO.Server.RemoteServerStateHolder));
            starter.AddComponent(DORVEZO.Server.UpdateCardFileRemoteServerLinksHolder.Key, typeof(DORVEZO.Server.UpdateCardFileRemoteServerLinksHolder));
            starter.AddComponent(DORVEZO.Server.KeyValueHolder.Key, typeof(DORVEZO.Server.KeyValueHolder));
            starter.AddComponent(DORVEZO.Server.DiscussionsHolder.Key, typeof(DORVEZO.Server.DiscussionsHolder));
            starter.AddComponent(DORVEZO.Server.DoctorVisitNotifyHolder.Key, typeof(DORVEZO.Server.DoctorVisitNotifyHolder));
            starter.AddComponent(DORVEZO.Server.SendingSmsHolder.Key, typeof(DORVEZO.Server.SendingSmsHolder));
            starter.AddComponent(DORVEZO.Server.RabbitMQHolder.Key, typeof(DORVEZO.Server.RabbitMQHolder));
            starter.AddComponent(DORVEZO.Server.BuildFilesHolder.Key, typeof(DORVEZO.Server.BuildFilesHolder));
            
            // Регистрация веб-сервисов
            WebServiceHolder.CurrentHolder.AddService("DORVEZO.Server.Services.MikronService", "MikronService", typeof(MikronService));
            // Each call passes the service's full type name, the name it is published under, and
            // the implementing type.
            WebServiceHolder.CurrentHolder.AddService("DORVEZO.Server.Services.MsgService", "MsgService", typeof(MsgService));
            WebServiceHolder.CurrentHolder.AddService("DORVEZO.Server.Services.Mobile.MedOrgService", "MedOrgService", typeof(MedOrgService));
            WebServiceHolder.CurrentHolder.AddService("DORVEZO.Server.Services.PortalService", "PortalService", typeof(PortalService));
            WebServiceHolder.CurrentHolder.AddService("DORVEZO.Server.Services.Mobile.DiagnosticsService", "DiagnosticsService", typeof(DiagnosticsService));
            WebServiceHolder.CurrentHolder.AddService("DORVEZO.Server.Services.D16Api.D16ApiService", "D16ApiService", typeof(D16ApiService));
            WebServiceHolder.CurrentHolder.AddService("DORVEZO.Server.Services.CyrizoWebPortalService", "CyrizoWebPortalService", typeof(CyrizoWebPortalService)); 
            // The second argument here is a human-readable display name rather than a short
            // service name.
            WebServiceHolder.CurrentHolder.AddService("DORVEZO.Server.Services.EMDR.EmdrMisCallbackService", "Сервис обратного вызова для асинхронной веб-службы Обмен сведениями об ЭМД", typeof(EmdrMisCallbackService));
        }

        /// <summary>
        /// Sends a dorvezo_started message with the UTC time and server version. Any failure is only
        /// traced, so startup is not aborted.
        /// </summary>
        public override void AfterStart()
        {
            // The version lookup, message build and send share one try, so a failure at any step
            // stops the message and is only traced.
            try
            {
                string version = GetServerVersionProcess.Run();
                // The message is a DataObject named "dorvezo_started" with a "time" field set to
                // UTC and a "version" field.
                DataObject ev = DataObject.GetNewInstance("dorvezo_started");
                ev.SetDateTime("time", DateTime.UtcNow);
                ev.SetString("version", version);
                // The message is sent through the DictionariesHolder instance registered above, by
                // way of its queue.
                DORVEZO.Server.DictionariesHolder.CurrentHolder.SendQueueMessage(ev);
            }
            catch (Exception ex)
            {
                // The trace line holds the prefix "PortalService: " followed by the full exception
                // text.
                TraceWrapper.WriteLine("PortalService: " + ex.ToString());
            }
        }

        /// <summary>
        /// Nothing needs to be released for this schema before stopping.
        /// </summary>
        public override void BeforeStop()
        {
           
        }

        public override void Stop()
        {
            
        }

        /// <summary>
        /// Распарсивает параметры сервера
        /// </summary>
        public static Dictionary<string, string> GetSettings(string settings)
        {
            // Keys are lowercased and trimmed, and values are trimmed; for example "Server=abc;
            // Port = 80;;flag" gives server→abc, port→80 and flag→"" (empty).
            var result = new Dictionary<string, string>();
            // Empty pieces from ";;" or a trailing ";" are dropped; a null settings string throws
            // before any parsing.
            var subStrings = settings.Split(new string[] {";"}, StringSplitOptions.RemoveEmptyEntries);
            foreach (var subString in subStrings)
            {
                // Empty pieces around "=" are dropped as well, so "=x" yields key "x" with an
                // empty value, and in "a=b=c" only "b" is kept as the value.
                var keyValue = subString.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                // The indexer overwrites, so when a key repeats, even with different case, the
                // last occurrence wins.
                result[keyValue[0].Trim().ToLower()] = keyValue.Length > 1 ? keyValue[1].Trim() : string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Start calls this with a one-minute wait; without waitTime, WaitForStatus blocks until
        /// the service runs.
        /// </summary>
        private static void CheckService(string serviceName, TimeSpan? waitTime = null)
        {
            try
            {
                // The controller targets the named service on the local machine; reading Status
                // for a missing service throws, and the catch below handles it.
                var checker = new ServiceController();
                checker.ServiceName = serviceName;
                // Only a Stopped service is started. Other states, such as StartPending or Paused,
                // are left untouched.
                if (checker.Status == ServiceControllerStatus.Stopped)
                {
                    checker.Start();
                    // WaitForStatus throws on timeout; the catch below logs it.
                    if (waitTime != null)
                        checker.WaitForStatus(ServiceControllerStatus.Running, waitTime.Value);
                    else
                        checker.WaitForStatus(ServiceControllerStatus.Running);
                    // This check logs at Error level when the service, once the wait is over, is
                    // still not reported as Running.
                    if (checker.Status != ServiceControllerStatus.Running)
                        TraceWrapper.WriteLine(string.Format("Сервис {0} не выполняется.", serviceName), "StartingApplication", VCLib.Common.Logging.LogLevel.Error);
                }
            }
            catch (Exception ex)
            {
                // Every error, including a timeout or a missing service, is logged under
                // "StartingApplication" and swallowed, so Start goes on registering components
                // even when the queue service is unavailable.
                TraceWrapper.WriteLine(ex.ToString(), "StartingApplication", VCLib.Common.Logging.LogLevel.Error);
            }

        }
    }
}
