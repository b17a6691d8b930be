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

/*! \brief Автоматическое уведомление пользователя о каком-либо событии
*/
namespace DORVEZO.Entities
{
    /// <summary>
    /// Notification record tied to a login; the meaning of each NotificationType value is not
    /// defined here.
    /// </summary>
    [Serializable()]
    public class AUTOMATICAL_NOTIFICATION : DORVEZODataObject
    {
        // Объявление полей
        public const string aAutomaticalNotificationID = "AutomaticalNotificationID"; // Идентификатор автоматического уведомления пользователя
        public const string aCreationDT = "CreationDT"; // Дата-время создания
        public const string aLastNotificationDT = "LastNotificationDT"; // Дата-время последнего уведомления
        public const string chNotificationType = "NotificationType"; // Тип уведомления
        public const string pLoginInfo = "LoginInfo"; // Информация о входе в систему

        // Сигнатуры полей
        public static readonly GEst.Expression.StepString siaAutomaticalNotificationID = new GEst.Expression.StepString("AutomaticalNotificationID");
        public static readonly GEst.Expression.StepString siaCreationDT = new GEst.Expression.StepString("CreationDT");
        public static readonly GEst.Expression.StepString siaLastNotificationDT = new GEst.Expression.StepString("LastNotificationDT");
        public static readonly GEst.Expression.StepString sichNotificationType = new GEst.Expression.StepString("NotificationType");
        public static readonly GEst.Expression.StepString sipLoginInfo = new GEst.Expression.StepString("LoginInfo");

        // Значения полей
        public static class _NotificationType
        {
            /// <summary>
            /// Raw stored values of the NotificationType choice field.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
        }

        // Для работы со свойствами определенных полей
        public const string _Entity = "DORVEZO.AUTOMATICAL_NOTIFICATION"; // Имя сущности
        public const string ObjectDescription = "Автоматическое уведомление пользователя о каком-либо событии";

        /// <summary>
        /// Binds the object to the DORVEZO.AUTOMATICAL_NOTIFICATION description; the field names above
        /// have to match that description's attributes.
        /// </summary>
        public AUTOMATICAL_NOTIFICATION()
            : base(_Entity)
        { }

        protected AUTOMATICAL_NOTIFICATION(string DataName)
            : base(DataName)
        { }

        #region Properties

        // Идентификатор автоматического уведомления пользователя
        public GuidField AutomaticalNotificationID { get { return (GuidField)Fields[aAutomaticalNotificationID]; } }

        // Дата-время создания
        public DateTimeField CreationDT { get { return (DateTimeField)Fields[aCreationDT]; } }

        // Дата-время последнего уведомления
        public DateTimeField LastNotificationDT { get { return (DateTimeField)Fields[aLastNotificationDT]; } }

        // Тип уведомления
        public ChoiceField NotificationType { get { return (ChoiceField)Fields[chNotificationType]; } }

        // Информация о входе в систему
        public LOGIN_INFO LoginInfo
        {
            // Reference field: reads and writes the linked LOGIN_INFO object, not a key value.
            get { return (LOGIN_INFO)Fields[pLoginInfo].Value; }
            set { Fields[pLoginInfo].Value = value; }
        }

        #endregion

        // Для построения нового объекта
        #region Constructors
        protected AUTOMATICAL_NOTIFICATION(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Used by the framework when loading an existing object by primary key within an
        /// apartment.
        /// </summary>
        protected AUTOMATICAL_NOTIFICATION(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// Factory hook so the framework creates this subclass rather than the base type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new AUTOMATICAL_NOTIFICATION(od, apartment, pkValue);
        }
        #endregion Constructors

        /// <summary>
        /// Factory hook for a new, empty instance that keeps the same data name.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new AUTOMATICAL_NOTIFICATION(base.DataName);
        }
    }
}
