// Missing from the first commit: the Mikron web service, written from its callers (SchemaServerStarter) and its internal entry MikronProcessHandler.Process.
using System;
using System.ServiceModel;
using GEst.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Server.Services
{
    /// <summary>
    /// Сервис Микрон: the requests of the MikronProcess (registration, card files, entries,
    /// home visits...) as a web service.
    /// </summary>
    [ServiceContract]
    public class MikronService
    {
        /// <summary>
        /// Runs the request (a serialized DataObject named by its command) and returns the
        /// serialized answer, or null when the command gives none. A failure is traced and
        /// answered with an error object.
        /// </summary>
        [OperationContract]
        public string Process(string xml)
        {
            try
            {
                DataObject answer = MikronProcessHandler.Process(DataObject.Deserialize(xml));
                return answer == null ? null : DataObject.Serialize(answer);
            }
            catch (Exception ex)
            {
                TraceWrapper.WriteLine(ex.ToString(), "MikronService", VCLib.Common.Logging.LogLevel.Error);
                return DataObject.Serialize(MsgService.GetErrorDataObject(ex.Message));
            }
        }
    }
}
