using System;
using System.Collections.Generic;

using RaldaVia.Common;
using RaldaVia.Server;
using DORVEZO.Entities;
using RaldaVia.CoreWCF.Configuration;
using GEst.Expression;
using GEst.Common;

namespace DORVEZO.Server
{
    /// <summary>
    /// Обработчик процесса KickLoginInfoProcess
    /// </summary>
    class LoginInfoProcessHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "LoginInfoProcessHandler");

        /// <summary>
        /// Входы процессов
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> schema = base.GetProcessKeys();
            schema.Add(new ProcessKey("KickLoginInfoProcess", LOGIN_INFO._Entity));
            return schema;
        }

        /// <summary>
        /// Запустить процесс с именем key, добавить в указанный
        /// отложенный набор выполнения процессов и результатов их
        /// выполнения
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if(process.Name == "KickLoginInfoProcess")
            {
                LOGIN_INFO loginInfo = (LOGIN_INFO)process.Object;
                if(loginInfo == null)
                {
                    process.Abort("Не задан объект LOGIN_INFO");
                    return;
                }

                // The number of sessions ended is returned to the caller as sessionsCount.
                int removeCount = PortalUsersHolder.CurrentHolder.KickUser(loginInfo.LoginInfoID.Value);
                processOutput[@"sessionsCount"] = removeCount;
                // The holder's cleaning period of 5 seconds is returned to the caller together
                // with the session count.
                processOutput[@"cleanInactiveUsersPeriodSeconds"] = PortalUsersHolder.cleanInactiveUsersPeriodSeconds;
            }
        }
    }
}
