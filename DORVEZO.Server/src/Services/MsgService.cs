// Missing from the first commit: the program's MsgService (the registered service and its static client helpers), written from its callers (SchemaServerStarter, CentralServerProcessHandler, MikronProcessHandler, PortalService).
using System;
using VCLib.Communication;
using VCLib.SDProcessing;

namespace DORVEZO.Server.Services
{
    /// <summary>
    /// Сервис сообщений. Nothing in the first commit says what the hosted service serves, so it
    /// has no operation; its static members send a message to the MsgService of a clinic server
    /// and build the error replies.
    /// </summary>
    public class MsgService
    {
        /// <summary>
        /// Sends the request named name, with its XML or its binary data, to the MsgService at ip
        /// through the client endpoint endpointName. Returns the response, or null when the send
        /// failed; exception then holds the cause.
        /// </summary>
        public static MsgResponse Send(string name, string xml, byte[] data, string endpointName, string ip, out Exception exception)
        {
            exception = null;

            MsgRequest request = new MsgRequest();
            request.Name = name;
            if (data != null)
                request.Data = data;
            else
                request.XML = xml;

            try
            {
                using (MsgServiceClient client = new MsgServiceClient(endpointName, ip))
                {
                    client.Open();
                    return client.Operation(request);
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                return null;
            }
        }

        /// <summary>
        /// The error reply: an object named "error" whose Description holds the text, as the
        /// clinic servers answer.
        /// </summary>
        public static DataObject GetErrorDataObject(string description)
        {
            DataObject error = DataObject.GetNewInstance("error");
            error.SetString("Description", description);
            return error;
        }
    }
}
