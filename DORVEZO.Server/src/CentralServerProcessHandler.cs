/*
 * Handles two named processes on the central server and routes command objects to the code that
 * answers them. Prepare receives a process. For the central command it deserializes the string
 * payload, passes it to Process, which switches on the object's name, and serializes any non-null
 * result back into the process output. The commands cover person-to-clinic import, remote clinic
 * lists and medical exchange, update packages for client builds and the updater, and clinical
 * examination questionnaires. Person info is pushed to active remote clinics over the message
 * service, and CallInRemoteLpu forwards a request to one remote server. The person-to-clinic
 * import runs on a thread pool worker, guarded by a static counter so that a second run is refused
 * while one is in progress.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GEst.Common;
using VCLib.Common;
using VCLib.SDProcessing;
using DORVEZO.Entities;
using System.Threading;
using System.IO;
using Microsoft.Data.SqlClient;
using System.Data;
using GEst.Expression;
using DORVEZO.Server.Services;
using VCLib.Communication;
using System.Reflection;
using VCLib.Processes;
using VCLib.Extensions.BaseObject;
using System.Xml;
using Path = GEst.Expression.Path;

namespace DORVEZO.Server
{
    public class CentralServerProcessHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "CentralServerProcessHandler");

        /// <summary>
        /// Starts from the base list so inherited keys are kept, then adds the two process names
        /// that Prepare switches on; any other name reaching Prepare is aborted by its default
        /// branch.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var list = base.GetProcessKeys();
            list.Add(new ProcessKey("CentralServerProcess"));
            list.Add(new ProcessKey("SendPersonInfoProcess"));
            return list;
        }

        /// <summary>
        /// Dispatches by process name. The central command carries a serialized DataObject string.
        /// A null result from Process, as PersonLpuData always returns, leaves the process output
        /// untouched, so the caller gets no payload.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            string processName = process.Name;

            switch(processName)
            {
                case "SendPersonInfoProcess":
                    SendPersonInfo(process, processOutput);
                    break;
                case "CentralServerProcess":
                    // The payload must be the string form of a DataObject; a payload of any other
                    // type becomes null through the as cast, and the process is aborted.
                    string sInput = process.Object as string;
                    if(sInput == null)
                        process.Abort("Входной объект процесса не инициализирован.");
                    DataObject inputObject = DataObject.Deserialize(sInput);
                    DataObject resultOutputObject = Process(inputObject);
                    if(resultOutputObject != null)
                        processOutput[process] = DataObject.Serialize(resultOutputObject);
                    break;
                default:
                    process.Abort("Неверный вызов обработчика процесса.");
                    break;
            }
        }

        /// <summary>
        /// Chooses the handler by the object's Name. VaccinationsFromAllLpu and GetLastDateFG both
        /// go to the same exchange call on the remote clinic holder, which receives the whole
        /// object, name included. Unknown names throw ArgumentException rather than returning an
        /// error object.
        /// </summary>
        internal static DataObject Process(DataObject processObject)
        { 
            switch (processObject.Name)
            {
                case "PersonLpuData":
                    return PersonLpuData(processObject);
                case "RemoteLpuList":
                    return RemoteLpuHolder.CurrentHolder.GetRemoteLpuList(false, processObject.GetString("rc", true));
                case "GetNextUpdate":
                    return GetNextUpdate(processObject);
                case "VaccinationsFromAllLpu":
                    return RemoteLpuHolder.CurrentHolder.ExchangeMedicalInfo(processObject);
                case "GetLastDateFG":
                    return RemoteLpuHolder.CurrentHolder.ExchangeMedicalInfo(processObject);
                case "DorvezoRequst":
                    return DorvezoRequst(processObject);
                default:
                    throw new ArgumentException("Неизвестная команда центрального сервера.");               
            }
        }

        /// <summary>
        /// Builds the person list sent to remote clinics. The query returns person-school links
        /// with class, school UID and the person's name parts and birthday. It orders them by last,
        /// first and middle name, then birthday, then the link's begin date, so all links of one
        /// person arrive next to each other.
        /// </summary>
        private static DataObject GetPersonInfo()
        {
            Query query = new Query("DORVEZO.PERSON_SCHOOL");
            query.ReturnAttributes = new PathsCollection();
            query.ReturnAttributes.Add(new Path(DORVEZO.Entities.PERSON_SCHOOL.siaClassNumber));
            query.ReturnAttributes.Add(new Path(DORVEZO.Entities.PERSON_SCHOOL.siaClassLetter));
            query.ReturnAttributes.Add(new Path(DORVEZO.Entities.PERSON_SCHOOL.sipSchool, DORVEZO.Entities.SCHOOL.siaUID));
            query.ReturnAttributes.Add(new Path(DORVEZO.Entities.PERSON_LINK.sipPerson, DORVEZO.Entities.PERSON.siaLastName));
            query.ReturnAttributes.Add(new Path(DORVEZO.Entities.PERSON_LINK.sipPerson, DORVEZO.Entities.PERSON.siaFirstName));
            query.ReturnAttributes.Add(new Path(DORVEZO.Entities.PERSON_LINK.sipPerson, DORVEZO.Entities.PERSON.siaMiddleName));
            query.ReturnAttributes.Add(new Path(DORVEZO.Entities.PERSON_LINK.sipPerson, DORVEZO.Entities.PERSON.siaBirthday));
            query.AddLexemToOrderBy(new Path(DORVEZO.Entities.PERSON_LINK.sipPerson, DORVEZO.Entities.PERSON.siaLastName));
            query.AddLexemToOrderBy(new Path(DORVEZO.Entities.PERSON_LINK.sipPerson, DORVEZO.Entities.PERSON.siaFirstName));
            query.AddLexemToOrderBy(new Path(DORVEZO.Entities.PERSON_LINK.sipPerson, DORVEZO.Entities.PERSON.siaMiddleName));
            query.AddLexemToOrderBy(new Path(DORVEZO.Entities.PERSON_LINK.sipPerson, DORVEZO.Entities.PERSON.siaBirthday));
            query.AddLexemToOrderBy(new Path(DORVEZO.Entities.PERSON_LINK.siaBeginDate), true);

            QueryResult result = query.Run();
            DataObject outputObject = DataObject.GetNewInstance("PersonInfoData");
            DataObjectList persons = outputObject.SetList("Persons");
            string lastName;
            string firstName;
            string middleName;
            DateTime? birthday;
            string lastLastName = null, lastFirstName = null, lastMiddleName = null;
            DateTime? lastBirthday = null;
            // A row whose name parts and birthday equal the previous row's is skipped, so each
            // person appears once, with the school and class of the first of their links in that
            // order. Example: two school links for the same person give one entry carrying the
            // first link's school.
            foreach(PERSON_SCHOOL link in result)
            {
                // Reset on each pass so that an empty first or middle name or a null birthday in
                // this row compares as null instead of keeping the previous row's value.
                middleName = null;
                firstName = null;
                lastName = null;
                birthday = null;
                // The last name is read without an emptiness check, unlike the other parts, and is
                // always written to the output.
                lastName = link.Person.LastName.Value;
                if(!link.Person.FirstName.IsEmpty)
                    firstName = link.Person.FirstName.Value;
                if(!link.Person.MiddleName.IsEmpty)
                    middleName = link.Person.MiddleName.Value;
                if(!link.Person.Birthday.IsNull)
                    birthday = link.Person.Birthday.Value;
                if(lastLastName == lastName && lastFirstName == firstName && lastMiddleName == middleName && lastBirthday == birthday)
                    continue;
                lastLastName = lastName;
                lastFirstName = firstName;
                lastMiddleName = middleName;
                lastBirthday = birthday;
                // PersonID comes from the first link kept for the person; later duplicate rows
                // never reach this point.
                DataObject person = persons.Add("DORVEZO.PERSON");
                person.SetGuid("PersonID", link.Person.PersonID.Value);
                person.SetString("LastName", lastName);
                if(firstName != null)
                    person.SetString("FirstName", firstName);
                if(middleName != null)
                    person.SetString("MiddleName", middleName);
                if(birthday != null)
                    person.SetDateTime("Birthday", birthday.Value);
                // Optional attributes are written only when present, so a receiver must treat
                // FirstName, MiddleName, Birthday, UID, ClassNumber and ClassLetter as possibly
                // absent.
                if(link.School != null)
                    person.SetString("UID", link.School.UID.Value);
                if(link.ClassNumber.IsNull == false)
                    person.SetInt("ClassNumber", link.ClassNumber.Value);
                if(link.ClassLetter.IsNull == false)
                    person.SetString("ClassLetter", link.ClassLetter.Value);
            }
            return outputObject;
        }      

        /// <summary>
        /// Sends the same serialized person list to remote clinics one at a time and reports the
        /// outcome as a message box process added to the output. The process object may be an array
        /// of remote clinic IDs; when it is null, not a Guid array or empty, every active clinic
        /// receives the data.
        /// </summary>
        private void SendPersonInfo(Process process, ProcessOutput processOutput)
        {
            DateTime startTime = DateTime.UtcNow;
            Guid[] personAssignmentIDs = process.Object as Guid[];
            // Serialized once before the loop, so every clinic gets identical bytes and the query
            // runs a single time whatever the number of clinics.
            byte[] output = DataObject.SerializeToByteArray(GetPersonInfo());
            StringBuilder errors = new StringBuilder();
            foreach(REMOTE_LPU item in RemoteLpuHolder.CurrentHolder.GetValues())
            {
                if(item.IsActive.Value == false)
                    continue;
                // When an ID list is given, a clinic receives the data only if its RemoteLpuID
                // matches one of the values. Example: IDs {A, B} with active clinics A and C send
                // only to A.
                if(personAssignmentIDs != null && personAssignmentIDs.Length > 0)
                {
                    bool refLpu = false;
                    foreach(Guid personAssignmentID in personAssignmentIDs)
                    {
                        if(item.RemoteLpuID.Value.Equals(personAssignmentID))
                        {
                            refLpu = true;
                            break;
                        }
                    }
                    if(!refLpu)
                        continue;
                }
                Exception exception;
                // A null response means the send failed. The out exception is then added to the
                // error text and the loop moves on to the next clinic, so one unreachable clinic
                // does not stop the others.
                MsgResponse msgResponse = MsgService.Send(
                    "process_remote_lpu",
                    null,
                    output,
                    item.RemoteServers.EndpointName.Value,
                    item.RemoteServers.IP.Value,
                    out exception);
                if(msgResponse == null)
                {
                    errors.Append("Ошибка при обработке запроса для ЛПУ ");
                    errors.Append(item.Code.Value);
                    errors.Append(".");
                    errors.Append(item.Name.Value);
                    errors.Append(". Исключение: ");
                    errors.AppendLine(exception.ToString());
                    continue;
                }
                else
                {
                    // A response named "error" carries a serialized DataObject whose Description
                    // is added to the report; any other response name counts as success.
                    if(msgResponse.ResultName == "error")
                    {
                        DataObject reponseObject = DataObject.Deserialize(msgResponse.XML);
                        errors.Append("ЛПУ ");
                        errors.Append(item.Code.Value);
                        errors.Append(".");
                        errors.Append(item.Name.Value);
                        errors.Append(" вернул ошибку: ");
                        errors.AppendLine(reponseObject.GetString("Description"));
                    }
                }
            }
            // Errors are collected rather than thrown, so the client gets one summary box. It is
            // either a warning listing each failed clinic plus the elapsed time, or an information
            // box with the elapsed time, measured from the UTC time taken on entry.
            if(errors.Length > 0)
            {
                var messageBoxInfo = new ClientMessageBoxInfo();
                messageBoxInfo.Caption = "Синхронизация информации о персоне";
                errors.Insert(0, "При отправке информации о персоне произошли ошибки:\n");
                errors.Append("\nОбщее время выполнения: ");
                errors.Append(DateTime.UtcNow - startTime);
                messageBoxInfo.Text = errors.ToString();
                messageBoxInfo.Icon = GEst.Common.UI.MessageBoxIcon.Warning;
                // The message box is returned as its own client-side process, stored in the output
                // under itself as key.
                Process errorClientProcess = new Process("GenerateMessageBoxOnClient", messageBoxInfo);
                processOutput[errorClientProcess] = errorClientProcess;
            }
            else
            {
                var messageBoxInfo = new ClientMessageBoxInfo();
                messageBoxInfo.Caption = "Синхронизация информации о персоне";
                messageBoxInfo.Text = "Информация о персонах отправлена успешно. Общее время выполнения: " + (DateTime.UtcNow - startTime);
                messageBoxInfo.Icon = GEst.Common.UI.MessageBoxIcon.Information;
                Process successClientProcess = new Process("GenerateMessageBoxOnClient", messageBoxInfo);
                processOutput[successClientProcess] = successClientProcess;
            }
        }      

        /// <summary>
        /// StringWriter reports UTF-16 as its encoding, and XmlTextWriter writes that encoding into
        /// the XML declaration; overriding Encoding makes WriteStartDocument declare windows-1251
        /// instead.
        /// </summary>
        class Win1251StringWriter : StringWriter
        {
            public Win1251StringWriter(StringBuilder sb)
                : base(sb, System.Globalization.CultureInfo.CurrentCulture)
            {
            }
            public override Encoding Encoding
            {
                get
                {
                    return Encoding.GetEncoding("windows-1251");
                }
            }
        }

        /// <summary>
        /// Shows whether an import may start: 1 when idle, set to 0 by PersonLpuDataSync while a
        /// batch import runs, and restored in its finally block.
        /// </summary>
        private static int lockPersonInfo = 1; 
        
        /// <summary>
        /// Returns null at once so that Prepare writes no output; the import itself runs later on a
        /// thread pool worker. When the counter shows a run in progress, an exception is thrown
        /// instead of queueing.
        /// </summary>
        private static DataObject PersonLpuData(DataObject processObject)
        {
            if(lockPersonInfo > 0)
            {
                ExecAsync(processObject);
            }
            else
            {
                throw new Exception("Повторный запуск во время выполнения предыдущего процесса.");
            }
            return null;
        }        

        /// <summary>
        /// Writes the "ps" list into XML documents of at most 1000 "p" elements and hands each
        /// document to a stored procedure over its own connection. After the decrement, the finally
        /// block restores the counter on every exit, including the early return for a missing or
        /// empty list.
        /// </summary>
        private static void PersonLpuDataSync(DataObject dataObject)
        {
            // Checked again here, on the worker thread, before the counter is taken.
            if(lockPersonInfo == 0)
                return;
            Interlocked.Decrement(ref lockPersonInfo);
            try
            {
                DataObjectList listObject;
                if(!dataObject.TryGetList("ps", out listObject) || listObject.Count == 0) return;
                StringBuilder sb = new StringBuilder();
                Win1251StringWriter sw = new Win1251StringWriter(sb);
                XmlTextWriter writer = new XmlTextWriter(sw);
                writer.WriteStartDocument();
                writer.WriteStartElement("root");
                writer.WriteStartElement("ps");

                // count is the number of elements in the current document, and i is the position
                // in the whole list. Example: 2500 items flush at i = 999 and i = 1999 with 1000
                // elements each, and at i = 2499 with 500, giving three procedure calls.
                int count = 0;
                for(int i = 0; i < listObject.Count; i++)
                {
                    count++;
                    DataObject item = listObject[i];
                    writer.WriteStartElement("p");
                    writer.WriteAttributeString("pid", item.GetString("pid"));
                    writer.WriteAttributeString("num", item.GetString("num"));
                    writer.WriteAttributeString("lpu", item.GetString("lpu"));
                    writer.WriteAttributeString("reg", item.GetString("reg"));
                    writer.WriteAttributeString("rd", item.GetString("rd"));
                    writer.WriteEndElement();
                    if(count == 1000 || i == listObject.Count - 1)
                    {
                        // Closes the "ps" and "root" elements, the document and then the writers,
                        // so the buffer holds a complete XML document before it is sent.
                        writer.WriteEndElement(); 
                        writer.WriteEndElement();
                        writer.WriteEndDocument();
                        writer.Close();
                        sw.Close();
                        using(SqlConnection connection = new SqlConnection(GEst.Server.Configuration.ConnectionString))
                        {
                            connection.Open();
                            using(SqlCommand command = new SqlCommand("[dbo].[sp_ImportPersonLpuInfo]", connection))
                            {
                                command.CommandType = CommandType.StoredProcedure;
                                // The whole document goes in one text parameter, with the
                                // configuration's long command timeout, since a batch can hold up
                                // to 1000 rows.
                                command.Parameters.Add("@XmlDocument", SqlDbType.Text).Value = sb.ToString();
                                command.CommandTimeout = GEst.Server.Configuration.LongCommandTimeout;
                                command.ExecuteNonQuery();
                            }
                        }
                        // A fresh buffer and writer with the same root and ps openers are set up
                        // for the next batch, except when the flushing item is both the 1000th of
                        // its batch and the last in the list.
                        if(count != 1000 || i != listObject.Count - 1)
                        {
                            sb = new StringBuilder();
                            sw = new Win1251StringWriter(sb);
                            writer = new XmlTextWriter(sw);
                            writer.WriteStartDocument();
                            writer.WriteStartElement("root");
                            writer.WriteStartElement("ps");
                        }
                        // Reset after every flush so that the next document counts from zero.
                        count = 0;
                    }
                }
            }
            finally
            {
                Interlocked.Increment(ref lockPersonInfo);
            }
        }

        /// <summary>
        /// Forwards a request object to one remote server through the message service and returns
        /// the server's reply or an error object. Without rs, the server is found from the object's
        /// "lpu_code"; with rs, only its endpoint name and IP are fetched, and only if not yet
        /// read. Failures while opening or calling become a no-service error object rather than
        /// exceptions.
        /// </summary>
        internal static DataObject CallInRemoteLpu(DataObject dataObject, REMOTE_SERVERS rs = null)
        {
            if(rs == null)
            {
                REMOTE_LPU item = null;
                // An empty code throws. An unknown code returns the helper's not-found object,
                // which is told whether the lookup missed the database and gets the code with this
                // method's name appended.
                string lpuCode = dataObject.GetString("lpu_code", true);
                if(lpuCode.Length == 0)
                    throw new Exception("Не указан код удаленного ЛПУ.");
                item = RemoteLpuHolder.CurrentHolder.GetRemoteLPU(lpuCode, out bool dbMiss);
                if(item == null)
                    return Helper.remoteLpuNotFound(dbMiss, lpuCode + "(CallInRemoteLpu)");
                if(item.RemoteServers == null)
                    return PortalService.GetErrorDataObject(PortalService.Errors.PELVETEC_SERVER_NO_SERVICE);
                rs = item.RemoteServers;
                // A server that the state holder reports as offline is not contacted at all.
                if(RemoteServerStateHolder.CurrentHolder.IsOnline(item.RemoteServers) == false)
                    return PortalService.GetErrorDataObject(PortalService.Errors.PELVETEC_SERVER_NO_SERVICE);
                // Before sending, the code in the outgoing object is replaced with the code stored
                // on the found clinic record.
                dataObject.SetString("lpu_code", item.LpuCode.Value);
            }
            else
            {
                bool needFetch = false;
                // Only attributes that were not yet read are added to the fetch list, and Fetch
                // runs once even when both are missing.
                if(rs.EndpointName.WasReaded == false)
                {
                    rs.FetchAttributes.Add(DORVEZO.Entities.REMOTE_SERVERS.siaEndpointName);
                    needFetch = true;
                }
                if(rs.IP.WasReaded == false)
                {
                    rs.FetchAttributes.Add(DORVEZO.Entities.REMOTE_SERVERS.siaIP);
                    needFetch = true;
                }
                if(needFetch)
                    rs.Fetch();
            }            
            MsgRequest request = new MsgRequest();
            request.Name = "process_remote_lpu";
            // The object's Compress flag selects the binary form in Data; otherwise the XML text
            // goes in XML.
            if(dataObject.Compress)
                request.Data = DataObject.SerializeToByteArray(dataObject);
            else
                request.XML = DataObject.Serialize(dataObject);
            DataObject responseObject;
            using(MsgServiceClient client = new MsgServiceClient(rs.EndpointName.Value, rs.IP.Value))
            {
                try
                {
                    // Only a timeout while opening is caught here. The server is then pinged
                    // through the state holder and the caller gets the no-service error; other
                    // exceptions from Open propagate.
                    client.Open();
                }
                catch (TimeoutException)
                {
                    RemoteServerStateHolder.CurrentHolder.Ping(rs);
                    return PortalService.GetErrorDataObject(PortalService.Errors.PELVETEC_SERVER_NO_SERVICE);
                }
                MsgResponse response = null;
                try
                {
                    // Any exception from the call itself leads to the same ping and the same
                    // no-service error.
                    response = client.Operation(request);    
                }
                catch
                {
                    RemoteServerStateHolder.CurrentHolder.Ping(rs);
                    return PortalService.GetErrorDataObject(PortalService.Errors.PELVETEC_SERVER_NO_SERVICE);
                }
                
                // The reply is read from its XML form. An "updates" list is handed to the
                // dictionaries holder with this server's ID and then removed, so the caller
                // receives the reply without it.
                responseObject = DataObject.Deserialize(response.XML);
                DataObjectList updates;
                if(responseObject.TryGetList("updates", out updates))
                {
                    DictionariesHolder.CurrentHolder.SendScheduleUpdates(updates, rs.RemoteServersID.Value);
                    responseObject.Remove("updates");
                }                
            }            
            return responseObject;
        }
        
        /// <summary>
        /// Returns a fixed message for a null or empty reply, otherwise the Description of the
        /// deserialized object.
        /// </summary>
        private string GetErrorText(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return "Данные об ошибке не указаны.";
            var responseObject = DataObject.Deserialize(xml);

            return responseObject.GetString("Description", true); 
        }
        
        private static DataObject GetNextUpdate(DataObject processObject)
        {
            // Only the pelvetec and updater apps get build data. Any other value gets AbsentUpdate.
            DORVEZO.Processes.CollectCSUpdatesProcess.App app = (DORVEZO.Processes.CollectCSUpdatesProcess.App)processObject.GetInt("app");
            if(app == DORVEZO.Processes.CollectCSUpdatesProcess.App.Build)
                return GetNextBuild(processObject);
            if(app == DORVEZO.Processes.CollectCSUpdatesProcess.App.Updater)
                return GetUpdater(processObject);
            DataObject nextVersion = DataObject.GetNewInstance("next_version");
            nextVersion.SetInt("action", (int)UpdateFileData.UpdateAction.AbsentUpdate);
            return nextVersion;
        }

        /// <summary>
        /// Finds the next client build above the requested version and returns its metadata and
        /// file content. The query is limited to build type zero and one fixed product code.
        /// </summary>
        private static DataObject GetNextBuild(DataObject processObject)
        {
            string requestVersion = processObject.GetString("version");

            if(requestVersion.Split('.').Length < 4)
                requestVersion += ".0";

            var requestBuildVersion = new Version(requestVersion);
            var outputObject = DataObject.GetNewInstance("next_version");
            Criteria criteria = new Criteria();
            // The stored versions are compared as numeric versions after the query runs.
            criteria.Add(new Criterion(BUILD_FILE.sichBuildType, new ConstOperand((int)BUILD_FILE._BuildType._0)));
            criteria.Add(new Criterion(new Path(BUILD_FILE.sipCyrizoProduct, DORVEZO.Entities.CYRIZO_PRODUCT.siaCode), new ConstOperand("pelvetec")));
            Query query = new Query("DORVEZO.BUILD_FILE", criteria);
            query.ReturnAttributes = new PathsCollection(BUILD_FILE.siaBuildVersion);
            query.ReturnAttributes.Add(BUILD_FILE.siaBuildDescription);
            query.ReturnAttributes.Add(BUILD_FILE.siaRequiredVersion);
            query.ReturnAttributes.Add(BUILD_FILE.siaBuildDate);
            query.ReturnAttributes.Add(VCLib.Entities.FILE.siaName);           

            // Newer builds are ordered by version: the first is the build the client moves to, and the second, if
            // present, is only reported as a newer available version.
            QueryResult result = query.Run();
            var builds = new List<(Version Version, BUILD_FILE Build)>();
            foreach (BUILD_FILE item in result)
            {
                Version itemVersion = ParseBuildVersion(item.BuildVersion.Value);
                if (itemVersion != null && itemVersion > requestBuildVersion)
                    builds.Add((itemVersion, item));
            }
            builds.Sort((a, b) => a.Version.CompareTo(b.Version));

            // When no stored build is newer, the reply has AbsentUpdate and nothing else set.
            if (builds.Count == 0)
            { 
                outputObject.SetInt("action", (int)UpdateFileData.UpdateAction.AbsentUpdate);
                return outputObject;
            }
            //есть новая версия выше текущей, но она не для обновления
            if (builds.Count >= 2) outputObject.SetString("available_version", builds[1].Build.BuildVersion.Value);
            outputObject.SetInt("action", (int)UpdateFileData.UpdateAction.Update);
            BUILD_FILE buildVersion = builds[0].Build;
            outputObject.SetString("BuildVersion", buildVersion.BuildVersion.Value);
            outputObject.SetString("BuildDescription", buildVersion.BuildDescription.Value);
            outputObject.SetString("RequiredVersion", buildVersion.RequiredVersion.Value);
            outputObject.SetDateTime("BuildDate", buildVersion.BuildDate.Value);
            outputObject.SetString("Name", buildVersion.Name.Value);
            byte[] content = VCLib.Processes.GetFileContentProcess.Run(buildVersion.GetTheSame());//с созданием новой копии!!! иначе испоьзуется кэш клиента
            // The file bytes are embedded in the reply as Base64 text, and the reply object is
            // marked with Compress.
            outputObject.SetString("Content", Convert.ToBase64String(content, Base64FormattingOptions.None));
            outputObject.Compress = true;
            return outputObject;
        }

        /// <summary>
        /// Returns null for empty or unparsable values, so one bad stored version drops only that
        /// build instead of failing the request. Applies the same single ".0" padding as the
        /// request version.
        /// </summary>
        private static Version ParseBuildVersion(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            if (value.Split('.').Length < 4)
                value += ".0";
            Version version;
            return Version.TryParse(value, out version) ? version : null;
        }

        /// <summary>
        /// Compares the caller's updater application and library versions with the assembly
        /// versions of files in this server's assembly folder, and returns newer files as Base64
        /// content. Default file names are used when the request omits them; the caller's names are
        /// joined to the folder and must resolve inside it.
        /// </summary>
        private static DataObject GetUpdater(DataObject processObject)
        {
            string serverAppVersion = processObject.GetString("app_version");
            string serverDllVersion = processObject.GetString("dll_version");

            // Both version strings must be parsable by Version, or the constructor throws.
            var requestAppVersion = new Version(serverAppVersion);
            var requestDllVersion = new Version(serverDllVersion);
            var outputObject = DataObject.GetNewInstance("updater");

            string appName = processObject.Contains("app_file") ? processObject.GetString("app_file") : "PELVETEC.Updater.exe";
            string dllName = processObject.Contains("dll_file") ? processObject.GetString("dll_file") : "PELVETEC.UpdaterLib.dll";
            string xsltName = processObject.Contains("xslt_file") ? processObject.GetString("xslt_file") : "Usertransformer.xslt";

            var myAssembly =  Assembly.GetExecutingAssembly();
            string baseFolder = System.IO.Path.GetDirectoryName(myAssembly.Location);
            appName = System.IO.Path.Combine(baseFolder, appName);
            dllName = System.IO.Path.Combine(baseFolder, dllName);
            xsltName = System.IO.Path.Combine(baseFolder, xsltName);            
            // If any name resolves outside the server folder, or any of the three files is
            // missing, the reply is NotUpdater with no content.
            if (!IsInsideFolder(baseFolder, appName) || !IsInsideFolder(baseFolder, dllName) || !IsInsideFolder(baseFolder, xsltName)
                || !File.Exists(appName) || !File.Exists(dllName) || !File.Exists(xsltName))
            {
                outputObject.SetInt("action", (int)UpdateFileData.UpdateAction.NotUpdater);
                return outputObject;
            }

            // Assembly.LoadFile loads each file into the process to read its version; a file that
            // is not an assembly throws.
            Version vAppVer = Assembly.LoadFile(appName).GetName().Version;
            Version vDllVer = Assembly.LoadFile(dllName).GetName().Version;
            if (vAppVer == null || vDllVer == null)
            {
                outputObject.SetInt("action", (int)UpdateFileData.UpdateAction.NotUpdater);
                return outputObject;
            }

            if (vAppVer > requestAppVersion)
            {
                byte[] content = File.ReadAllBytes(
                    appName);
                outputObject.SetString("app_content", Convert.ToBase64String(content, Base64FormattingOptions.None));
            }

            if (vDllVer > requestDllVersion)
            {
                byte[] content = File.ReadAllBytes(
                    dllName);
                outputObject.SetString("dll_content", Convert.ToBase64String(content, Base64FormattingOptions.None));
            }
            // The transform file is sent when "get_xslt" is 1 or when either binary is sent, and
            // the action is Update in exactly those cases; otherwise the reply is NotRequire with
            // no content.
            var packXsltContent = processObject.GetInt("get_xslt") == 1;
            if (packXsltContent || vAppVer > requestAppVersion || vDllVer > requestDllVersion)
            {
                byte[] content = File.ReadAllBytes(
                    xsltName);
                outputObject.SetString("xslt_content", Convert.ToBase64String(content, Base64FormattingOptions.None));
            }

            if ((vAppVer > requestAppVersion || vDllVer > requestDllVersion) || packXsltContent)
            {
                outputObject.SetInt("action", (int)UpdateFileData.UpdateAction.Update);
                outputObject.Compress = true;
            }
            else
            {
                outputObject.SetInt("action", (int)UpdateFileData.UpdateAction.NotRequire);
            }
                
            return outputObject;
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string fullBase = System.IO.Path.GetFullPath(baseFolder);
            string fullPath = System.IO.Path.GetFullPath(path);
            string relative = System.IO.Path.GetRelativePath(fullBase, fullPath);
            if (relative == "." || System.IO.Path.IsPathRooted(relative))
                return false;
            return relative != ".." &&
                !relative.StartsWith(".." + System.IO.Path.DirectorySeparatorChar, StringComparison.Ordinal) &&
                !relative.StartsWith(".." + System.IO.Path.AltDirectorySeparatorChar, StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns the stored questionnaire answers of a patient's clinical examination. If the
        /// request has no "isOver75", an empty questions object without "is_data" is returned.
        /// </summary>
        private static DataObject DorvezoRequst(DataObject processObject)
        {
            DataObject questions = DataObject.GetNewInstance("clinical_examination_questions");
            if (processObject.Contains("isOver75"))
            {
                var isOver75 = processObject.GetInt("isOver75") == 1;
                Guid patientId = processObject.GetGuid("patient_id");
                // The card file must have a remote-server child whose PatientId equals the
                // requested patient_id, and a second criterion compares the linked examination's
                // ID with null.
                var criteria = new Criteria();
                var getPatient = new CriterionChildExists();
                getPatient.Path = new Path(DORVEZO.Entities.CARD_FILE.sicCardFileRemoteServers);
                getPatient.EntityName = "DORVEZO.CARD_FILE_REMOTE_SERVER";
                getPatient.Condition = new Criterion(new Path(DORVEZO.Entities.CARD_FILE_REMOTE_SERVER.siaPatientId), new ConstOperand(patientId));
                criteria.Add(getPatient);
                criteria.Add(new Criterion(new Path(DORVEZO.Entities.CARD_FILE.silClinicalExaminationBase, CLINICAL_EXAMINATION_BASE.siaClinicalExaminationBaseId), new ConstOperand(null), true));
                var query = new Query("DORVEZO.CARD_FILE", criteria);
                query.ReturnAttributes.Add(new Path(DORVEZO.Entities.CARD_FILE.silClinicalExaminationBase, CLINICAL_EXAMINATION_BASE.siaDateCreation));

                // When the flag is 1 the OVER75_V2 subtype is loaded and its QDISP_FROM75
                // attributes are read. When it is 0 the SURVEYS_V2 subtype is loaded and its
                // QDISP_TO75 attributes are read.
                if (!isOver75)
                {
                    query.ReturnAttributes.Add(new Path(DORVEZO.Entities.CARD_FILE.silClinicalExaminationBase,
                        new StepAs("DORVEZO.CLINICAL_EXAMINATION_SURVEYS_V2"), Step.All));
                }
                else
                {
                    query.ReturnAttributes.Add(new Path(DORVEZO.Entities.CARD_FILE.silClinicalExaminationBase,
                        new StepAs("DORVEZO.CLINICAL_EXAMINATION_OVER75_V2"), Step.All));
                }
                var result = query.Run();
                // Only the first returned card file is read. Its examination is cast to both
                // subtypes; the branch whose subtype matches the flag fills the list, and a
                // mismatch leaves the object without "is_data".
                if (result.Count > 0)
                {
                    DORVEZO.Entities.CARD_FILE cardFile = (DORVEZO.Entities.CARD_FILE)result[0];
                    var examinationToLessThan75 = cardFile.ClinicalExaminationBase as CLINICAL_EXAMINATION_SURVEYS_V2;
                    var examinationToGreaterThan75 = cardFile.ClinicalExaminationBase as CLINICAL_EXAMINATION_OVER75_V2;
                    questions = DataObject.GetNewInstance("clinical_examination_questions");
                    DataObjectList questionsList = null;
                    if (!isOver75 && examinationToLessThan75 != null)
                    {
                        questionsList = questions.SetList("questions");
                        // Every attribute of the subtype whose name contains the marker becomes a
                        // question item named after that attribute, even when no value is stored,
                        // in which case "answer" is left out.
                        foreach (var attributeDescription in examinationToLessThan75.Description.Attributes.Values)
                        {
                            if (attributeDescription.Name.Contains("QDISP_TO75"))
                            {
                                var questionObject = questionsList.Add(attributeDescription.Name);
                                // Non-choice string attributes get "is_string" set to 0 and a
                                // string answer. Non-choice non-string attributes and choice
                                // attributes get an integer answer through Convert.ToInt32. The
                                // cast assumes that every non-choice attribute has a value
                                // attribute description.
                                if (!attributeDescription.IsChoice)
                                {
                                    if (((GEst.Description.Realization.ValueAttributeDescription) attributeDescription).IsString)
                                    {
                                        questionObject.SetInt("is_string", 0);
                                        if (examinationToLessThan75.GetAttribute(new Path(new StepString(attributeDescription.Name))) != null)
                                            questionObject.SetString("answer",
                                                examinationToLessThan75.GetAttribute(new Path(new StepString(attributeDescription.Name)))
                                                    .ToString());
                                    }
                                    else
                                    {
                                        if (examinationToLessThan75.GetAttribute(new Path(new StepString(attributeDescription.Name))) != null)
                                            questionObject.SetInt("answer",
                                                Convert.ToInt32(examinationToLessThan75.GetAttribute(new Path(new StepString(attributeDescription.Name)))));
                                    }
                                }
                                else
                                {
                                    if (examinationToLessThan75.GetAttribute(new Path(new StepString(attributeDescription.Name))) != null)
                                        questionObject.SetInt("answer",
                                            Convert.ToInt32(examinationToLessThan75.GetAttribute(new Path(new StepString(attributeDescription.Name)))));
                                }
                            }
                        }
                        // Marks that a matching examination was found; the list may still be empty
                        // if no attribute name contains the marker.
                        questions.SetInt("is_data", 1);
                    }
                    else if (isOver75 && examinationToGreaterThan75 != null)
                    {
                        questionsList = questions.SetList("questions");
                        // Uses the same mapping as the branch above, with the over-75 subtype and
                        // its own name marker.
                        foreach (var attributeDescription in examinationToGreaterThan75.Description.Attributes.Values)
                        {
                            if (attributeDescription.Name.Contains("QDISP_FROM75"))
                            {
                                var questionObject = questionsList.Add(attributeDescription.Name);
                                if (!attributeDescription.IsChoice)
                                {
                                    if (((GEst.Description.Realization.ValueAttributeDescription) attributeDescription).IsString)
                                    {
                                        questionObject.SetInt("is_string", 0);
                                        if (examinationToGreaterThan75.GetAttribute(new Path(new StepString(attributeDescription.Name))) != null)
                                            questionObject.SetString("answer",
                                                examinationToGreaterThan75.GetAttribute(new Path(new StepString(attributeDescription.Name)))
                                                    .ToString());
                                    }
                                    else
                                    {
                                        if (examinationToGreaterThan75.GetAttribute(new Path(new StepString(attributeDescription.Name))) !=
                                            null)
                                            questionObject.SetInt("answer",
                                                Convert.ToInt32(
                                                    examinationToGreaterThan75.GetAttribute(new Path(new StepString(attributeDescription.Name)))));
                                    }
                                }
                                else
                                {
                                    if (examinationToGreaterThan75.GetAttribute(new Path(new StepString(attributeDescription.Name))) != null)
                                        questionObject.SetInt("answer",
                                            Convert.ToInt32(
                                                examinationToGreaterThan75.GetAttribute(new Path(new StepString(attributeDescription.Name)))));
                                }
                            }
                        }
                        questions.SetInt("is_data", 1);
                    }
                }
            }
            return questions;
        }

        /// <summary>
        /// Queues the object on the thread pool and returns at once; no result is reported back to
        /// the caller.
        /// </summary>
        internal static void ExecAsync(object stateInfo)
        {
            ThreadPool.QueueUserWorkItem(ThreadProc, stateInfo);
        }

        private static void ThreadProc(object stateInfo)
        {
            // Security checks are switched off while the worker runs and switched back on in the
            // finally block, even when the import throws.
            SecurityManager.BypassSecurity = true;
            try
            {
                // Only objects named PersonLpuData are processed; anything else is ignored.
                // Exceptions are written to the trace and not rethrown, since an unhandled
                // exception on a thread pool thread ends the process.
                DataObject dataObject = stateInfo as DataObject;
                if (dataObject != null && dataObject.Name == "PersonLpuData")
                    PersonLpuDataSync(dataObject);
            }
            catch (Exception ex)
            {
                TraceWrapper.WriteLine(ex.ToString());
            }
            finally
            {
                SecurityManager.BypassSecurity = false;
            }               
        }
    }
}
