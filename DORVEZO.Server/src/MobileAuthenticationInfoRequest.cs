/*
 * Finds and opens mobile authentication records for a request, kept in the
 * DORVEZO.MOBILE_AUTHENTICATION_INFO entity. A record counts as active while its RegistrationEnd
 * is unset. The lookup returns at most one active record, optionally narrowed to one record id.
 * Creation first ends every active record for the request, then builds a new record stamped with
 * the current time and returns it without saving it.
 */
using System;
using DORVEZO.Entities;
using GEst.Expression;
using GEst.Common;
using GEst.Processes.LowLevel;
using DORVEZO.Server;

namespace DORVEZO.Server
{
    public static class MobileAuthenticationInfoRequest
    {
        /// <summary>
        /// Получить действующее мобильное идентификационное устройство для указанного запроса
        /// </summary>
        public static MOBILE_AUTHENTICATION_INFO GetMobileAuthenticationInfosByRequestId(Guid requestId,
            Guid mobileInfoId)
        {
            // Each criterion added to this collection adds one more filter, so the query needs the
            // request id and, when given, the record id.
            Criteria criteria = new Criteria();
            criteria.Add(new Criterion(new Path(MOBILE_AUTHENTICATION_INFO.siaRequestID), new
                ConstOperand(requestId)));
            // Guid.Empty means no particular record was asked for, so any active record of the
            // request can match.
            if (mobileInfoId != Guid.Empty)
                criteria.Add(new Criterion(new Path(MOBILE_AUTHENTICATION_INFO.siaMobileAuthenticationInfoID),
                new ConstOperand(mobileInfoId)));
            // отсекаем временные приложения, отработавшие свой срок действия
            criteria.Add(new Criterion(new Path(MOBILE_AUTHENTICATION_INFO.siaRegistrationEnd), new ConstOperand(null)));

            Query query = new Query("DORVEZO.MOBILE_AUTHENTICATION_INFO", criteria);
            // Only the first match is fetched, so if a request has several active records the
            // caller gets just one of them.
            query.Top = 1;
            query.ReturnAttributes.Add(MOBILE_AUTHENTICATION_INFO.sipLoginInfo);

            QueryResult result = query.Run();

            // If no active record exists, the method returns null rather than throwing, and
            // callers must check for that.
            if (result.Count > 0)
                return (MOBILE_AUTHENTICATION_INFO)result[0];

            return null;
        }

        /// <summary>
        /// Создать для запроса запись о новом идентификационном устройстве, 
        /// чтобы в последующем с ним можно было работать
        /// </summary>
        public static MOBILE_AUTHENTICATION_INFO CreateMobileAuthenticationInfo(Guid requestId)
        {
            #region ЗАВЕРШАЕМ ВСЕ АКТИВНЫЕ ЗАПИСИ ДЛЯ ЭТОГО МИ

            // завершить все начатые записи, которые еще не завершены
            Criteria criteria = new Criteria();
            criteria.Add(new Criterion(new Path(MOBILE_AUTHENTICATION_INFO.siaRequestID), new
                ConstOperand(requestId)));
            criteria.Add(new Criterion(new Path(MOBILE_AUTHENTICATION_INFO.siaRegistrationEnd),
                new ConstOperand(null)));

            Query query = new Query("DORVEZO.MOBILE_AUTHENTICATION_INFO", criteria);
            // This query has no Top limit, so every still-open record of the request is found and
            // ended, not just the first one.
            QueryResult result = query.Run();
            if (result.Count > 0)
            {
                // One update process is built for the whole batch: the first record starts it and
                // later ones are added to it, so a single Run writes them all.
                VCLib.Common.Process updateProcess = null;

                foreach (MOBILE_AUTHENTICATION_INFO mai in result)
                {
                    // Open records are ended one second before now, so their end falls just before
                    // the RegistrationDate given to the new record below.
                    mai.RegistrationEnd.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local).AddSeconds(-1);

                    if (updateProcess == null)
                        updateProcess = KernelUpdateProcess.Create(mai);
                    else
                        updateProcess.Add(KernelUpdateProcess.Create(mai));
                }

                // This is only reached when the result had rows, so the loop ran at least once and
                // updateProcess is not null here.
                updateProcess.Run();
            }

            #endregion
            // завершили все активные записи

            // создаем новую
            MOBILE_AUTHENTICATION_INFO mAInfo = BaseObject.GetInstance("DORVEZO.MOBILE_AUTHENTICATION_INFO", true) as
                MOBILE_AUTHENTICATION_INFO;
            mAInfo.RegistrationDate.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local);
            mAInfo.RequestID.Value = requestId;

            // The new record has only its date and request id set and is not stored by this
            // method, so the caller must save it.
            return mAInfo;
        }
    }
}
