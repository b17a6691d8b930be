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

/*! \brief Информация об аутентификации с мобильного телефона
*/
namespace DORVEZO.Entities
{
    /// <summary>
    /// Mobile device registration record for a login; RegistrationEnd marks when it was taken off
    /// registration.
    /// </summary>
    [Serializable()]
    public class MOBILE_AUTHENTICATION_INFO : DORVEZODataObject
    {
        // Объявление полей
        public const string aMobileAuthenticationInfoID = "MobileAuthenticationInfoID"; // Идентификатор информации об аутентификации с мобильного телефона
        /// <summary>
        /// DeviceID is a string field, unlike the Guid identifiers of the record and of the
        /// request.
        /// </summary>
        public const string aDeviceID = "DeviceID"; // Идентификатор устройства
        public const string aRequestID = "RequestID"; // Идентификатор запроса
        public const string aRegistrationDate = "RegistrationDate"; // Дата регистрации
        public const string aDeviceName = "DeviceName"; // Наименование устройства
        public const string aDeviceInfo = "DeviceInfo"; // Описание устройства
        public const string aRegistrationEnd = "RegistrationEnd"; // Дата снятия с регистрации
        public const string aDeviceOSVersion = "DeviceOSVersion"; // Версия ОС на устройстве
        public const string pLoginInfo = "LoginInfo"; // Информация о входе в систему

        // Сигнатуры полей
        public static readonly GEst.Expression.StepString siaMobileAuthenticationInfoID = new GEst.Expression.StepString("MobileAuthenticationInfoID");
        public static readonly GEst.Expression.StepString siaDeviceID = new GEst.Expression.StepString("DeviceID");
        public static readonly GEst.Expression.StepString siaRequestID = new GEst.Expression.StepString("RequestID");
        public static readonly GEst.Expression.StepString siaRegistrationDate = new GEst.Expression.StepString("RegistrationDate");
        public static readonly GEst.Expression.StepString siaDeviceName = new GEst.Expression.StepString("DeviceName");
        public static readonly GEst.Expression.StepString siaDeviceInfo = new GEst.Expression.StepString("DeviceInfo");
        public static readonly GEst.Expression.StepString siaRegistrationEnd = new GEst.Expression.StepString("RegistrationEnd");
        public static readonly GEst.Expression.StepString siaDeviceOSVersion = new GEst.Expression.StepString("DeviceOSVersion");
        public static readonly GEst.Expression.StepString sipLoginInfo = new GEst.Expression.StepString("LoginInfo");

        // Для работы со свойствами определенных полей
        public const string _Entity = "DORVEZO.MOBILE_AUTHENTICATION_INFO"; // Имя сущности
        public const string ObjectDescription = "Информация об аутентификации с мобильного телефона";

        /// <summary>
        /// Binds the object to the DORVEZO.MOBILE_AUTHENTICATION_INFO description; every constant
        /// above must name an attribute of that description, or the Fields lookups fail.
        /// </summary>
        public MOBILE_AUTHENTICATION_INFO()
            : base(_Entity)
        { }

        protected MOBILE_AUTHENTICATION_INFO(string DataName)
            : base(DataName)
        { }

        #region Properties

        // Идентификатор информации об аутентификации с мобильного телефона
        public GuidField MobileAuthenticationInfoID { get { return (GuidField)Fields[aMobileAuthenticationInfoID]; } }

        // Идентификатор устройства
        public StringField DeviceID { get { return (StringField)Fields[aDeviceID]; } }

        // Идентификатор запроса
        public GuidField RequestID { get { return (GuidField)Fields[aRequestID]; } }

        // Дата регистрации
        public DateTimeField RegistrationDate { get { return (DateTimeField)Fields[aRegistrationDate]; } }

        // Наименование устройства
        public StringField DeviceName { get { return (StringField)Fields[aDeviceName]; } }

        // Описание устройства
        public StringField DeviceInfo { get { return (StringField)Fields[aDeviceInfo]; } }

        // Дата снятия с регистрации
        public DateTimeField RegistrationEnd { get { return (DateTimeField)Fields[aRegistrationEnd]; } }

        // Версия ОС на устройстве
        public StringField DeviceOSVersion { get { return (StringField)Fields[aDeviceOSVersion]; } }

        // Информация о входе в систему
        public LOGIN_INFO LoginInfo
        {
            // Reference field: reads and writes the linked LOGIN_INFO object itself.
            get { return (LOGIN_INFO)Fields[pLoginInfo].Value; }
            set { Fields[pLoginInfo].Value = value; }
        }

        #endregion

        // Для построения нового объекта
        #region Constructors
        protected MOBILE_AUTHENTICATION_INFO(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Used by the framework when loading an existing object by primary key.
        /// </summary>
        protected MOBILE_AUTHENTICATION_INFO(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// Factory hook so loaded objects come back as this subclass.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new MOBILE_AUTHENTICATION_INFO(od, apartment, pkValue);
        }
        #endregion Constructors

        /// <summary>
        /// Factory hook for a new, empty instance that keeps the same data name.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new MOBILE_AUTHENTICATION_INFO(base.DataName);
        }
    }
}
