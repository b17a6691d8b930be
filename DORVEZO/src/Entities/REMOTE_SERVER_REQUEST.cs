/*
 * Links a remote server to a request type, with an active flag, a RepeatDays integer and a
 * delivery method code. Initialize marks new entries active and sets DeliveryMethod to 0. Both
 * links are reference properties that read and write their field's Value directly. The protected
 * constructors and the KernelGetObject overrides let the kernel create and restore objects of this
 * exact type.
 */
namespace DORVEZO.Entities
{
    using System;

    using GEst.Common;
    using GEst.Common.Collections;
    using GEst.Common.Expressions;
    using GEst.Common.Fields;
    using GEst.Description;
    using GEst.Expression;
    using GEst.Kernel;

    /// <summary>
    /// Тип запросов, обрабатываемый сервером
    /// </summary>
    [Serializable]
    public class REMOTE_SERVER_REQUEST : DORVEZODataObject
    {
        /// <summary>
        /// Тип запросов, обрабатываемый сервером
        /// </summary>
        public const string ObjectDescription = "Тип запросов, обрабатываемый сервером";

        /// <summary>Имя сущности в метаданных</summary>
        public const string _Entity = "DORVEZO.REMOTE_SERVER_REQUEST";

        public const string aRemoteServerRequestID = "RemoteServerRequestID";
        public static readonly StepString siaRemoteServerRequestID = new StepString(aRemoteServerRequestID);
        public GuidField RemoteServerRequestID => (GuidField)Fields[aRemoteServerRequestID];

        public const string aIsActive = "IsActive";
        public static readonly StepString siaIsActive = new StepString(aIsActive);
        public BoolField IsActive => (BoolField)Fields[aIsActive];

        /// <summary>
        /// RepeatDays is an IntField with no default set here, so it keeps whatever the base
        /// initialization gives it.
        /// </summary>
        public const string aRepeatDays = "RepeatDays";
        public static readonly StepString siaRepeatDays = new StepString(aRepeatDays);
        public IntField RepeatDays => (IntField)Fields[aRepeatDays];

        public const string chDeliveryMethod = "DeliveryMethod";
        public static readonly StepString sichDeliveryMethod = new StepString(chDeliveryMethod);
        /// <summary>
        /// The listed codes are 2, 4 and 8, but Initialize writes 0, which none of them holds.
        /// </summary>
        public static class _DeliveryMethod
        {
            public const int _2 = 2;
            public const int _4 = 4;
            public const int _8 = 8;
        }
        public ChoiceField DeliveryMethod => (ChoiceField)Fields[chDeliveryMethod];

        public const string pRemoteServers = "RemoteServers";
        public static readonly StepString sipRemoteServers = new StepString(pRemoteServers);
        /// <summary>
        /// Getter casts the field value to REMOTE_SERVERS; null stays null, and a value of another
        /// type throws.
        /// </summary>
        public REMOTE_SERVERS RemoteServers
        {
            get { return (REMOTE_SERVERS)Fields[pRemoteServers].Value; }
            set { Fields[pRemoteServers].Value = value; }
        }

        public const string pRemoteServerRequestType = "RemoteServerRequestType";
        public static readonly StepString sipRemoteServerRequestType = new StepString(pRemoteServerRequestType);
        /// <summary>
        /// Same pattern for the request type link, cast to REMOTE_SERVER_REQUEST_TYPE.
        /// </summary>
        public REMOTE_SERVER_REQUEST_TYPE RemoteServerRequestType
        {
            get { return (REMOTE_SERVER_REQUEST_TYPE)Fields[pRemoteServerRequestType].Value; }
            set { Fields[pRemoteServerRequestType].Value = value; }
        }
        /// <summary>
        /// Инициализация атрибутов
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // A new REMOTE_SERVERS starts inactive, but a new request entry starts active.
            IsActive.Value = true;
            DeliveryMethod.Value = 0;
        }

        #region Constructors
        /// <summary>
        /// Конструктор
        /// </summary>
        public REMOTE_SERVER_REQUEST()
            : base(_Entity)
        { }

        /// <summary>
        /// Forwards an explicit data name to the base. KernelGetObject() uses it.
        /// </summary>
        protected REMOTE_SERVER_REQUEST(string DataName)
            : base(DataName)
        { }

        protected REMOTE_SERVER_REQUEST(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// The serialization machinery calls a constructor with this signature when it restores an
        /// object.
        /// </summary>
        protected REMOTE_SERVER_REQUEST(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
        #endregion Constructors

        #region Overriden methods

        /// <summary>
        /// Returns a REMOTE_SERVER_REQUEST so the result keeps these accessors and defaults.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new REMOTE_SERVER_REQUEST(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a fresh object bound to this object's DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new REMOTE_SERVER_REQUEST(this.DataName);
        }
        #endregion Overriden methods
    }
}
