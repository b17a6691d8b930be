/*
 * Specializes QUEUE as a queue tied to a remote server. It adds an error-exchange string, a queue
 * type code and a link to REMOTE_SERVERS on top of the fields QUEUE carries. The new modifiers
 * hide QUEUE's ObjectDescription and _Entity, so the public constructor binds objects to this
 * type's entity name. The KernelGetObject overrides make objects the kernel creates come back as
 * this type instead of QUEUE.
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
    /// Очередь удаленного сервера
    /// </summary>
    [Serializable]
    public class REMOTE_SERVER_QUEUE : QUEUE
    {
        /// <summary>
        /// Очередь удаленного сервера
        /// </summary>
        public new const string ObjectDescription = "Очередь удаленного сервера";

        /// <summary>Имя сущности в метаданных</summary>
        public new const string _Entity = "DORVEZO.REMOTE_SERVER_QUEUE";

        /// <summary>
        /// ErrorExchange is a plain string field; no default is set here.
        /// </summary>
        public const string aErrorExchange = "ErrorExchange";
        public static readonly StepString siaErrorExchange = new StepString(aErrorExchange);
        public StringField ErrorExchange => (StringField)Fields[aErrorExchange];

        public const string chQueueType = "QueueType";
        public static readonly StepString sichQueueType = new StepString(chQueueType);
        /// <summary>
        /// _QueueType names a single code, 0, and no default is written for the field.
        /// </summary>
        public static class _QueueType
        {
            public const int _0 = 0;
        }
        public ChoiceField QueueType => (ChoiceField)Fields[chQueueType];

        public const string pRemoteServers = "RemoteServers";
        public static readonly StepString sipRemoteServers = new StepString(pRemoteServers);
        /// <summary>
        /// Returns the field's value cast to REMOTE_SERVERS. Null stays null, and a value of
        /// another type throws.
        /// </summary>
        public REMOTE_SERVERS RemoteServers
        {
            get { return (REMOTE_SERVERS)Fields[pRemoteServers].Value; }
            set { Fields[pRemoteServers].Value = value; }
        }

        #region Constructors
        /// <summary>
        /// Конструктор
        /// </summary>
        public REMOTE_SERVER_QUEUE()
            : base(_Entity)
        { }

        /// <summary>
        /// Forwards the data name to QUEUE's constructor.
        /// </summary>
        protected REMOTE_SERVER_QUEUE(string DataName)
            : base(DataName)
        { }

        protected REMOTE_SERVER_QUEUE(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// The serialization machinery calls a constructor with this signature when it restores an
        /// object.
        /// </summary>
        protected REMOTE_SERVER_QUEUE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
        #endregion Constructors

        #region Overriden methods

        /// <summary>
        /// Overrides QUEUE's factory so the kernel receives a REMOTE_SERVER_QUEUE.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new REMOTE_SERVER_QUEUE(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a fresh object bound to this object's DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new REMOTE_SERVER_QUEUE(this.DataName);
        }
        #endregion Overriden methods
    }
}
