// Missing from the first commit: the program's PortalService (the registered service and its static helpers for the clinic servers), written from its callers (SchemaServerStarter, CentralServerProcessHandler, RemoteServerProcessHandler, RemoteServerStateHolder, RemoteServerData, RemoteServerUpdateLinks, DoctorVisitNotify(.2)).
using System;
using GEst.Common;
using VCLib.Common;
using VCLib.Communication;
using VCLib.SDProcessing;
using DORVEZO.Entities;

namespace DORVEZO.Server.Services
{
    /// <summary>
    /// Сервис портала. Nothing in the first commit says what the hosted service serves, so it
    /// has no operation; its static members send the portal's messages to the clinic servers and
    /// build the error replies.
    /// </summary>
    public class PortalService
    {
        /// <summary>
        /// Errors the portal answers with itself.
        /// </summary>
        public enum Errors
        {
            /// <summary>
            /// The clinic server cannot be reached.
            /// </summary>
            PELVETEC_SERVER_NO_SERVICE
        }

        /// <summary>
        /// Card file ids taken by an exchange with a clinic server: Wait blocks while another
        /// exchange holds one of them, Set releases them.
        /// </summary>
        public static readonly Locker<Guid> cardfile_ids = new Locker<Guid>();

        /// <summary>
        /// The error reply for the error, in the form of MsgService.GetErrorDataObject.
        /// </summary>
        public static DataObject GetErrorDataObject(Errors error)
        {
            switch (error)
            {
                case Errors.PELVETEC_SERVER_NO_SERVICE:
                    // The code that the ping (RemoteServerData.CheckState) reads as offline.
                    DataObject noService = MsgService.GetErrorDataObject("Сервер ЛПУ недоступен.");
                    noService.SetInt("Code", (int)ResultType.invalid_dorvezo_identifer_in_soap);
                    return noService;
                default:
                    return MsgService.GetErrorDataObject(error.ToString());
            }
        }

        /// <summary>
        /// Sends the message to the server; its endpoint and address are fetched when the object
        /// does not carry them.
        /// </summary>
        public static DataObject SendMessage(string xml, REMOTE_SERVERS rs)
        {
            bool needFetch = false;
            if (rs.EndpointName.WasReaded == false)
            {
                rs.FetchAttributes.Add(REMOTE_SERVERS.siaEndpointName);
                needFetch = true;
            }
            if (rs.IP.WasReaded == false)
            {
                rs.FetchAttributes.Add(REMOTE_SERVERS.siaIP);
                needFetch = true;
            }
            if (needFetch)
                rs.Fetch();

            return SendMessage(xml, rs.EndpointName.Value, rs.IP.Value, rs.RemoteServersID.Value);
        }

        /// <summary>
        /// Sends the message (a serialized DataObject, sent under its own name) to the MsgService
        /// of the clinic server at ip and returns the answer. When the server cannot be reached
        /// or gives no answer, the failure is traced and the PELVETEC_SERVER_NO_SERVICE error is
        /// returned.
        /// </summary>
        public static DataObject SendMessage(string xml, string endpointName, string ip, Guid remoteServerID)
        {
            DataObject message = DataObject.Deserialize(xml);

            Exception exception;
            MsgResponse response = MsgService.Send(message.Name, xml, null, endpointName, ip, out exception);
            if (response == null)
            {
                TraceWrapper.WriteLine(string.Format("Ошибка при отправке сообщения {0} удаленному серверу {1} ({2}): {3}",
                    message.Name, remoteServerID, ip, exception));
                return GetErrorDataObject(Errors.PELVETEC_SERVER_NO_SERVICE);
            }

            DataObject answer = DataObject.Deserialize(response.XML);
            return answer ?? GetErrorDataObject(Errors.PELVETEC_SERVER_NO_SERVICE);
        }
    }
}
