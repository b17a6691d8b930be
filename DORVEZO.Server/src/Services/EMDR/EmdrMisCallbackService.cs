/*
 * Implements emdrClientCallbackPort, answering each operation with a response object built
 * locally. Every handler turns on SecurityManager.BypassSecurity for the call and turns it off
 * again in a finally block. sendDocumentFile is the only handler that passes data on. It finds a
 * pending entry in the shared EmdrCallback table by relatesToMessage, stores the file as Base64
 * text or an error string in it, and signals its event. getDocumentFile answers with an error
 * built by ReturnError, while sendRegisterDocumentResult reports success.
 */
using GEst.Common;
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using VCLib.Common.Logging;
using VCLib.Server.Holders;
using DORVEZO.Server.Services.EMDR.Callback;
using static DORVEZO.Server.Handlers.EMDRIntegrationProcessHandler;

namespace DORVEZO.Server.Services.EMDR
{
	public class EmdrMisCallbackService : emdrClientCallbackPort
	{

		public const string ServiceName = "DORVEZO.Server.Services.EMDR.EmdrMisCallbackService";

		#region Служебные свойства
		/// <summary>
		/// Получает адрес вызывающего сервиса
		/// </summary>
		/// <remarks>
		/// Адрес получается из имени класса сервиса
		/// </remarks>
		static internal Uri ReplyToAddress
		{
			// The lookup runs once. On failure a plain object is cached as a marker, so later
			// reads skip the lookup and the `as Uri` cast turns that marker into null.
			get
			{
				if (replyToAddress == null)
				{
					WebServiceHolder.WebServiceInfo serviceInfo;
					// The first base address is used only when the service is registered under
					// ServiceName, has a host and lists at least one base address.
					if (WebServiceHolder.CurrentHolder.TryGetValue(ServiceName, out serviceInfo) && serviceInfo.Host != null && serviceInfo.ServiceInfo.BaseAddresses.Count > 0)
						replyToAddress = serviceInfo.ServiceInfo.BaseAddresses[0];
					else
						replyToAddress = new object();
				}
				return replyToAddress as Uri;
			}
		}
		static object replyToAddress = null;

		/// <summary>
		/// Переключатель журнала вызовов сервиса EmdrMisCallbackService
		/// </summary>
		static internal BooleanSwitch EmdrCallbackLog = BooleanSwitchHolder.Create("EmdrCallback", "Лог callback-запросов РЭМД", null, null);
		#endregion

		#region sendRegisterDocumentResult
		public sendRegisterDocumentResultResponse sendRegisterDocumentResult(sendRegisterDocumentResult request)
		{
			sendRegisterDocumentResultResponse resp = new sendRegisterDocumentResultResponse();
			resp.callbackResponse = new callbackResponse();
			SecurityManager.BypassSecurity = true;
			try
			{
				resp.callbackResponse.status = Callback.responseStatus.success;
			}
			catch (Exception e)
			{
				if (EmdrCallbackLog.Enabled)
					TraceWrapper.WriteLine(e.Message);
				resp.callbackResponse.status = Callback.responseStatus.error;
			}
			finally
			{
				SecurityManager.BypassSecurity = false;
			}
			return resp;
		}
		#endregion

		#region getDocumentFile
		public getDocumentFileResponse1 getDocumentFile(getDocumentFile request)
		{
			var resp = new getDocumentFileResponse1();
			resp.getDocumentFileResponse = new getDocumentFileResponse();

			SecurityManager.BypassSecurity = true;
			try
			{
				resp.getDocumentFileResponse.status = Callback.responseStatus.error;
				// Always answers with error status and one code "1" not-found error built from the
				// request's kind, localUid and emdrId.
				resp.getDocumentFileResponse.errors = ReturnError(request.getDocumentFileRequest.kind, request.getDocumentFileRequest.localUid, request.getDocumentFileRequest.emdrId);
			}
			finally
			{
				SecurityManager.BypassSecurity = false;
			}
			return resp;
		}
		#endregion

		#region sendDocumentFile
		public sendDocumentFileResponse sendDocumentFile(sendDocumentFile request)
        {
			sendDocumentFileResponse resp = new sendDocumentFileResponse();
			resp.callbackResponse = new callbackResponse();

			SecurityManager.BypassSecurity = true;
			try
			{
				string relatesToMessage = request.sendDocumentFileRequest.relatesToMessage;
				if (string.IsNullOrEmpty(relatesToMessage))
				{
					resp.callbackResponse.errors = new Callback.error[] { new Callback.error() { code = "3001", message = "В запросе не передан relatesToMessage" } };
				}
				else
				{
    				string errorMessage = string.Empty;
					EmdrCallbackResult callbackResult = null;
					// The lookup, the write of the result and the Set all happen under one lock on
					// the shared table.
					lock (EmdrCallback)
					{
						if (EmdrCallback.TryGetValue(relatesToMessage, out callbackResult))
						{
							// With error status, each error is appended as "Код: c; Сообщение: m.
							// ". For example, errors (10, a) and (20, b) give "Код: 10; Сообщение:
							// a. Код: 20; Сообщение: b. ". An error status with no errors leaves
							// ResultObject null but still signals the event.
							if (request.sendDocumentFileRequest.status == Callback.responseStatus.error)
							{
								if (request.sendDocumentFileRequest.errors != null && request.sendDocumentFileRequest.errors.Length > 0) 
								{
									request.sendDocumentFileRequest.errors.ToList().ForEach(e => errorMessage += string.Format("Код: {0}; Сообщение: {1}. ", e.code, e.message));
									callbackResult.ResultObject = errorMessage;
								}
							}
							else 
							{
								Callback.binaryData file = request.sendDocumentFileRequest.file;
								if (file == null || file.data == null)
								{
									// Missing content is reported in two places: to the caller as
									// code 3002, and as formatted text in the pending result.
									Callback.error[] e = new Callback.error[] { new Callback.error() { code = "3002", message = "В запросе не передан контент документа" } };
									resp.callbackResponse.errors = e;
									callbackResult.ResultObject = string.Format("Код: {0}; Сообщение: {1}. ", e[0].code, e[0].message);
								}
								else
								{
									callbackResult.ResultObject = Convert.ToBase64String(file.data);
								}
							}
							// Set runs only after ResultObject is written, so whatever waits on
							// the event reads the stored result.
							callbackResult.ResetEvent.Set();
						}
						else
						{
							// An unknown relatesToMessage only adds a 3003 error to the response;
							// nothing is signalled.
							resp.callbackResponse.errors = new Callback.error[] { new Callback.error() { code = "3003", message = "Не найден идентификатор исходного запроса РМИС: relatesToMessage. Возможно клиент МИС, создавший запрос не дождался время ожидание операции" } };
						}
					}
				}
			}
			catch (Exception e)
			{
				// The exception is logged only when the switch is on. The response is still
				// returned with any errors set before the failure.
				if (EmdrCallbackLog.Enabled)
					TraceWrapper.WriteLine(e.ToString(), "DORVEZO.Server.Services.EMDR.EmdrMisCallbackService:sendDocumentFile", LogLevel.Error);
			}
			finally
			{
				SecurityManager.BypassSecurity = false;
			}
			return resp;
        }
		#endregion

		#region sendNotice

		/// <summary>
		/// Holds one pending exchange. ResultObject carries a Base64 string or an error text, and
		/// ResetEvent stays unsignalled until sendDocumentFile sets it.
		/// </summary>
		internal class EmdrCallbackResult
		{
			public object ResultObject = null;
			public ManualResetEvent ResetEvent = new ManualResetEvent(false);
		}
		public sendNoticeResponse sendNotice(sendNotice request)
		{
			var resp = new sendNoticeResponse();
			resp.callbackResponse = new callbackResponse();
			SecurityManager.BypassSecurity = true;
			try
			{
				
			}
			finally
			{
				SecurityManager.BypassSecurity = false;
			}
			return resp;
		}
		
		#endregion

		#region Методы

		/// <summary>
		/// Создает сообщение об ошибке
		/// </summary>
		/// <param name="kind">ОИД типа ЭМД</param>
		/// <param name="localUid">Идентификатор документа в локальной ИС</param>
		/// <param name="emdrId">Глобальный уникальный идентификатор документа</param>
		Callback.error[] ReturnError(string kind, string localUid, string emdrId)
        {
			string message = string.Format("Не найден ЭМД с типом: {0}, идентификатором localID: {1}, идентификатором emdrID: {2}", kind, localUid, emdrId);
			// The returned array always holds exactly one error, and the message is traced only
			// when the EmdrCallback switch is on.
			var errors = new Callback.error[] { new Callback.error() { code = "1", message = message } };
			if (EmdrCallbackLog.Enabled)
				TraceWrapper.WriteLine(message);
			return errors;
		}
		#endregion
	}
}
