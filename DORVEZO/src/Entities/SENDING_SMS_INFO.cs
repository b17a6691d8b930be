/*
 * Typed wrapper over the DORVEZO.SENDING_SMS_INFO entity description. Each attribute has a string
 * name constant, a StepString with the same text for building paths, and a property that reads the
 * matching entry of the inherited Fields collection. Scalar attributes come back as field objects.
 * LoginInfo is read and written through the object stored in its field Value, and SmsMessagesLogs
 * is a ChildList. The KernelGetObject overrides make the base class create instances of this type,
 * either blank or for a given description and key.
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

/*! \brief Информация об отправляемом СМС-сообщении
*/
namespace DORVEZO.Entities
{
    /// <summary>
    /// Serializable, together with the protected SerializationInfo constructor, lets instances go
    /// through .NET runtime serialization, with the stream data handed to the base constructor.
    /// </summary>
    [Serializable()]
    public class SENDING_SMS_INFO : DORVEZODataObject
    {
        // Объявление полей
        public const string aSendingSmsInfoID = "SendingSmsInfoID"; // Идентификатор отправляемого СМС-сообщения
        /// <summary>
        /// The prefix follows the property type below: a for plain scalar fields, ch for
        /// ChoiceField, p for a referenced object and c for a ChildList. Each string is the key the
        /// properties use to look up Fields.
        /// </summary>
        public const string aSmsText = "SmsText"; // Текст сообщения
        public const string aTelephoneNumber = "TelephoneNumber"; // Номер телефона
        public const string aCreationDateTime = "CreationDateTime"; // Дата-время создания сообщения
        public const string aDeliveryEndDateTime = "DeliveryEndDateTime"; // Дата-время конца периода доставки
        public const string aSendingToServerDateTime = "SendingToServerDateTime"; // Дата-время отправления на сервер
        public const string aDeliveryStartDateTime = "DeliveryStartDateTime"; // Дата-время начала периода доставки
        public const string aNextDeliveryDT = "NextDeliveryDT"; // Дата-время следующей попытки доставки
        public const string chSendingStatus = "SendingStatus"; // Состояние отправки
        public const string chMessageType = "MessageType"; // Тип сообщения
        public const string pLoginInfo = "LoginInfo"; // Кто создал уведомление о событии
        /// <summary>
        /// Exposed as a ChildList; SMS_MESSAGES_LOG in turn carries a SendingSmsInfo reference of
        /// this type.
        /// </summary>
        public const string cSmsMessagesLogs = "SmsMessagesLogs"; // Лог отправленных по СМС сообщений

        // Сигнатуры полей
        public static readonly GEst.Expression.StepString siaSendingSmsInfoID = new GEst.Expression.StepString("SendingSmsInfoID");
        /// <summary>
        /// Each StepString repeats its constant's text so it can serve as a Path step, the way
        /// USERS builds fetch paths from its signatures; a constant and its signature must be
        /// renamed together.
        /// </summary>
        public static readonly GEst.Expression.StepString siaSmsText = new GEst.Expression.StepString("SmsText");
        public static readonly GEst.Expression.StepString siaTelephoneNumber = new GEst.Expression.StepString("TelephoneNumber");
        public static readonly GEst.Expression.StepString siaCreationDateTime = new GEst.Expression.StepString("CreationDateTime");
        public static readonly GEst.Expression.StepString siaDeliveryEndDateTime = new GEst.Expression.StepString("DeliveryEndDateTime");
        public static readonly GEst.Expression.StepString siaSendingToServerDateTime = new GEst.Expression.StepString("SendingToServerDateTime");
        public static readonly GEst.Expression.StepString siaDeliveryStartDateTime = new GEst.Expression.StepString("DeliveryStartDateTime");
        public static readonly GEst.Expression.StepString siaNextDeliveryDT = new GEst.Expression.StepString("NextDeliveryDT");
        public static readonly GEst.Expression.StepString sichSendingStatus = new GEst.Expression.StepString("SendingStatus");
        public static readonly GEst.Expression.StepString sichMessageType = new GEst.Expression.StepString("MessageType");
        public static readonly GEst.Expression.StepString sipLoginInfo = new GEst.Expression.StepString("LoginInfo");
        public static readonly GEst.Expression.StepString sicSmsMessagesLogs = new GEst.Expression.StepString("SmsMessagesLogs");

        // Значения полей
        public static class _MessageType
        {
            /// <summary>
            /// Integer codes for the MessageType choice, each named after its own value, 0 through
            /// 7.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
            public const int _6 = 6;
            public const int _7 = 7;
        }

        /// <summary>
        /// Integer codes 0 through 3 for the SendingStatus choice, named the same way.
        /// </summary>
        public static class _SendingStatus
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
        }

        // Для работы со свойствами определенных полей
        public const string _Entity = "DORVEZO.SENDING_SMS_INFO"; // Имя сущности
        public const string ObjectDescription = "Информация об отправляемом СМС-сообщении";

        /// <summary>
        /// Binds the object to the DORVEZO.SENDING_SMS_INFO description.
        /// </summary>
        public SENDING_SMS_INFO()
            : base(_Entity)
        { }

        /// <summary>
        /// Used by the parameterless KernelGetObject to make a blank instance under the current
        /// object's DataName instead of the fixed _Entity, so an object built under another
        /// description name keeps that name.
        /// </summary>
        protected SENDING_SMS_INFO(string DataName)
            : base(DataName)
        { }

        #region Properties

        // Идентификатор отправляемого СМС-сообщения
        public IntField SendingSmsInfoID { get { return (IntField)Fields[aSendingSmsInfoID]; } }

        // Текст сообщения
        public StringField SmsText { get { return (StringField)Fields[aSmsText]; } }

        // Номер телефона
        public StringField TelephoneNumber { get { return (StringField)Fields[aTelephoneNumber]; } }

        // Дата-время создания сообщения
        public DateTimeField CreationDateTime { get { return (DateTimeField)Fields[aCreationDateTime]; } }

        // Дата-время конца периода доставки
        public DateTimeField DeliveryEndDateTime { get { return (DateTimeField)Fields[aDeliveryEndDateTime]; } }

        // Дата-время отправления на сервер
        public DateTimeField SendingToServerDateTime { get { return (DateTimeField)Fields[aSendingToServerDateTime]; } }

        // Дата-время начала периода доставки
        public DateTimeField DeliveryStartDateTime { get { return (DateTimeField)Fields[aDeliveryStartDateTime]; } }

        // Дата-время следующей попытки доставки
        public DateTimeField NextDeliveryDT { get { return (DateTimeField)Fields[aNextDeliveryDT]; } }

        // Состояние отправки
        public ChoiceField SendingStatus { get { return (ChoiceField)Fields[chSendingStatus]; } }

        // Тип сообщения
        public ChoiceField MessageType { get { return (ChoiceField)Fields[chMessageType]; } }

        // Кто создал уведомление о событии
        public LOGIN_INFO LoginInfo
        {
            // A null Value casts to null; a value of another type throws InvalidCastException.
            get { return (LOGIN_INFO)Fields[pLoginInfo].Value; }
            set { Fields[pLoginInfo].Value = value; }
        }

        // Лог отправленных по СМС сообщений
        public ChildList SmsMessagesLogs { get { return (ChildList)Fields[cSmsMessagesLogs]; } }

        #endregion

        // Для построения нового объекта
        #region Constructors
        protected SENDING_SMS_INFO(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Called from KernelGetObject below when the framework needs an object for a given
        /// description, apartment and primary key value.
        /// </summary>
        protected SENDING_SMS_INFO(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// Override so that objects loaded by key come back as SENDING_SMS_INFO and the typed
        /// properties above can be used on them.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new SENDING_SMS_INFO(od, apartment, pkValue);
        }
        #endregion Constructors

        /// <summary>
        /// Blank counterpart of the override above, keyed by DataName rather than by a description
        /// and key.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new SENDING_SMS_INFO(base.DataName);
        }
    }
}
