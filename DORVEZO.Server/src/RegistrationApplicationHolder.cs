/*
 * Every 15 minutes, finds recent registration applications that match a set of filters and hands
 * them to a data-exchange process. A background loop thread starts and stops along with the
 * holder. Each pass runs one query with security checks bypassed and passes any rows it finds to a
 * named `Process`. The constructor stores the instance in the static `CurrentHolder`, so that
 * field refers to the most recently constructed holder.
 */
namespace DORVEZO.Server
{
    using System;
    using System.Collections.Generic;
    using GEst.Common;
    using GEst.Common.Collections;
    using GEst.Entities;
    using GEst.Expression;
    using GEst.Threading;
    using VCLib.Common;
    using VCLib.Common.Logging;
    using VCLib.Entities;
    using DORVEZO.Entities;
    using REGISTRATION_APPLICATION = DORVEZO.Entities.REGISTRATION_APPLICATION;


    public class RegistrationApplicationHolder : HolderBase
    {
        #region Key

        /// <summary>
        /// Ключ компонента
        /// </summary>
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO",
            "RegistrationApplicationHolder");
        #endregion

        #region Singleton

        /// <summary>
        /// Экземпляр держателя
        /// </summary>
        public static RegistrationApplicationHolder CurrentHolder;

        #endregion

        /// <summary>
        /// Created together with the holder, but its loop runs only between `OnStart` and `OnStop`.
        /// </summary>
        private SendingThread sendingThread = new SendingThread();
        public RegistrationApplicationHolder()
        {
            CurrentHolder = this;
        }

        #region HolderBase Members

        /// <summary>
        /// Запуск держателя
        /// </summary>
        protected override void OnStart(Dictionary<string, object> data)
        {
            this.sendingThread.Start();
        }

        protected override void OnStop()
        {
            this.sendingThread.Stop();
        }
        #endregion

        private class SendingThread: SafeLoopThread
        {
            public SendingThread()
                :base("SendingThread")
            {
            }

            /// <summary>
            /// One pass of the loop. Exceptions are caught and logged, and `timeout` is assigned
            /// after the catch, so every pass, failed or not, sets a 15-minute wait.
            /// </summary>
            protected override bool Loop(out TimeSpan timeout)
            {
                try
                {
                    using (new BypassSecuritySection())
                    {
                        Criteria critSubsystem = new Criteria();
                        // The creation date must be later than 14 days before the local time from
                        // `LocalConfiguration`, or be empty (`GreaterOrNull`). For example, at
                        // 10:00 on the 20th, the cutoff is 10:00 on the 6th.
                        critSubsystem.Add(new Criterion(new Path(REGISTRATION_APPLICATION.siaCreationDT), new ConstOperand(LocalConfiguration.GetDateTime(DateTimeKind.Local).AddDays(-14)), GEst.Expression.CriterionOperator.GreaterOrNull));
                        critSubsystem.Add(new Criterion(new Path(REGISTRATION_APPLICATION.sipCardFile, CARD_FILE.sipSex), new BaseObjectOperand("VCLib.ENUMS", (object)null, (string)null), true));

                        // `ConditionType.Any` makes the two status values alternatives: an
                        // application with status choice 0 or status choice 1 matches this group.
                        Criteria critStatus = new Criteria(ConditionType.Any);
                        critStatus.Add(new Criterion(new Path(REGISTRATION_APPLICATION.sichStatus), new ChoiceOperand(0, "DORVEZO.REGISTRATION_APPLICATION", "Status")));
                        critStatus.Add(new Criterion(new Path(REGISTRATION_APPLICATION.sichStatus), new ChoiceOperand(1, "DORVEZO.REGISTRATION_APPLICATION", "Status")));

                        critSubsystem.Add(critStatus);
                        critSubsystem.Add(new Criterion(new Path(REGISTRATION_APPLICATION.sipCardFile, CARD_FILE.siaCardFileID), new ConstOperand((ConstOperand) null), true));

				        Query query = new Query("DORVEZO.REGISTRATION_APPLICATION", critSubsystem);
				        // Besides all of the application's own attributes, the query fetches paths
				        // through the card file to its remote-server records. This way the process
				        // receives patient ids and servers along with the applicant's name,
				        // birthday, policy, SNILS and sex name.
				        query.ReturnAttributes.Add(new Path(new StepAll()));
                        query.ReturnAttributes.Add(new Path(REGISTRATION_APPLICATION.sipCardFile, CARD_FILE.sicCardFileRemoteServers, CARD_FILE_REMOTE_SERVER.siaPatientId));
                        query.ReturnAttributes.Add(new Path(REGISTRATION_APPLICATION.sipCardFile, CARD_FILE.sicCardFileRemoteServers, CARD_FILE_REMOTE_SERVER.sipRemoteServers));
                        query.ReturnAttributes.Add(new Path(REGISTRATION_APPLICATION.siaLastName));
                        query.ReturnAttributes.Add(new Path(REGISTRATION_APPLICATION.siaFirstName));
                        query.ReturnAttributes.Add(new Path(REGISTRATION_APPLICATION.siaFatherName));
                        query.ReturnAttributes.Add(new Path(REGISTRATION_APPLICATION.siaBirthday));
                        query.ReturnAttributes.Add(new Path(REGISTRATION_APPLICATION.siaPolicyNumber));
                        query.ReturnAttributes.Add(new Path(REGISTRATION_APPLICATION.siaSnilsNumber));
                        query.ReturnAttributes.Add(new Path(REGISTRATION_APPLICATION.sipSex, VCLib.Entities.ENUMS.siaName));
                        QueryResult result = query.Run();
                        // The process is started only when the query returns rows, so an empty
                        // result does no exchange work on that pass.
                        if (result.Count > 0)
                        {
                            new Process("DataExchangePELVETECRegistrationApplication", result).Run();
                        }
                    }
                }
                catch (Exception exc)
                {
                    // The full exception text is written at error level, and the loop goes on to
                    // set its timeout.
                    TraceWrapper.WriteLine("SendingThread Exception: " + exc.ToString(), "RegistrationApplicationHolder", LogLevel.Error);
                }

                timeout = TimeSpan.FromMinutes(15);
                return true;
            }
        }
    }
}
