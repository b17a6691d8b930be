/*
 * Typed wrapper over the DORVEZO.SMS_MESSAGES_LOG description, holding a Guid key, a creation
 * time, a ResultType choice and a SendingSmsInfo reference to a SENDING_SMS_INFO object.
 * Properties read the inherited Fields collection by the name constants, and the KernelGetObject
 * overrides make the base class build this type.
 */
using System;
using System.Runtime.Serialization;

using GEst;
using GEst.DataAccess;
using GEst.Description;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Message;
using GEst.GestResourceManager;
using GEst.Resources;

using DORVEZO.Common;

using LocalizeValue = GEst.Resources.ResourceString;

/*! \brief Лог отправляемых пользователям сообщений по СМС
*/
namespace DORVEZO.Entities
{
    [Serializable()]
    public class SMS_MESSAGES_LOG : DORVEZODataObject
    {
        // Объявление полей
        public const string aSmsMessagesLogID = "SmsMessagesLogID"; // Идентификатор лога СМС-сообщений
        public const string aCreationDateTime = "CreationDateTime"; // Дата-время создания записи
        /// <summary>
        /// Choice field whose codes are listed in _ResultType below.
        /// </summary>
        public const string chResultType = "ResultType"; // Результат
        /// <summary>
        /// Holds a SENDING_SMS_INFO object; that type lists logs of this type in its
        /// SmsMessagesLogs ChildList.
        /// </summary>
        public const string pSendingSmsInfo = "SendingSmsInfo"; // Информация об отправляемом СМС-сообщении

        // Сигнатуры полей
        public static readonly GEst.Expression.StepString siaSmsMessagesLogID = new GEst.Expression.StepString("SmsMessagesLogID");
        /// <summary>
        /// Signatures repeat the constants' text for use as Path steps, so renaming one without the
        /// other separates them.
        /// </summary>
        public static readonly GEst.Expression.StepString siaCreationDateTime = new GEst.Expression.StepString("CreationDateTime");
        public static readonly GEst.Expression.StepString sichResultType = new GEst.Expression.StepString("ResultType");
        public static readonly GEst.Expression.StepString sipSendingSmsInfo = new GEst.Expression.StepString("SendingSmsInfo");

        // Значения полей
        public static class _ResultType
        {
            /// <summary>
            /// The two codes of the ResultType choice, named after their values.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
        }

        // Для работы со свойствами определенных полей
        public const string _Entity = "DORVEZO.SMS_MESSAGES_LOG"; // Имя сущности
        public const string ObjectDescription = "Лог отправляемых пользователям сообщений по СМС";

        /// <summary>
        /// Binds the object to the DORVEZO.SMS_MESSAGES_LOG description.
        /// </summary>
        public SMS_MESSAGES_LOG()
            : base(_Entity)
        { }

        /// <summary>
        /// Lets the parameterless KernelGetObject create a blank log entry under the current
        /// DataName.
        /// </summary>
        protected SMS_MESSAGES_LOG(string DataName)
            : base(DataName)
        { }

        #region Properties

        // Идентификатор лога СМС-сообщений
        public GuidField SmsMessagesLogID { get { return (GuidField)Fields[aSmsMessagesLogID]; } }

        // Дата-время создания записи
        public DateTimeField CreationDateTime { get { return (DateTimeField)Fields[aCreationDateTime]; } }

        // Результат
        public ChoiceField ResultType { get { return (ChoiceField)Fields[chResultType]; } }

        // Информация об отправляемом СМС-сообщении
        public SENDING_SMS_INFO SendingSmsInfo
        {
            // Returns null when no message is set; another object type in the field throws
            // InvalidCastException.
            get { return (SENDING_SMS_INFO)Fields[pSendingSmsInfo].Value; }
            set { Fields[pSendingSmsInfo].Value = value; }
        }

        #endregion

        // Для построения нового объекта
        #region Constructors
        protected SMS_MESSAGES_LOG(SerializationInfo info, StreamingContext context) : base(info, context) { }

        protected SMS_MESSAGES_LOG(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// Gives the base class a typed SMS_MESSAGES_LOG when it builds an entry for a description
        /// and key.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new SMS_MESSAGES_LOG(od, apartment, pkValue);
        }
        #endregion Constructors

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new SMS_MESSAGES_LOG(base.DataName);
        }
    }
}
