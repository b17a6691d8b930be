/*
 * Holds one availability log entry for a remote server: a timestamp, version, process name, log
 * text, status code and a link to the owning REMOTE_SERVERS. Initialize stamps DT with the current
 * UTC time when the object is set up, and CalculateAttribute derives LocalDT from it each time it
 * is requested. The protected constructors and the KernelGetObject overrides let the kernel create
 * and restore objects of this exact type.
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
    using VCLib.Common;

    /// <summary>
    /// Лог доступности сервера удаленного ЛПУ
    /// </summary>
    [Serializable]
    public class REMOTE_SERVER_LOG : DORVEZODataObject
    {
        /// <summary>
        /// Лог доступности сервера удаленного ЛПУ
        /// </summary>
        public const string ObjectDescription = "Лог доступности сервера удаленного ЛПУ";

        /// <summary>Имя сущности в метаданных</summary>
        public const string _Entity = "DORVEZO.REMOTE_SERVER_LOG";

        public const string aRemoteServerLogID = "RemoteServerLogID";
        public static readonly StepString siaRemoteServerLogID = new StepString(aRemoteServerLogID);
        public GuidField RemoteServerLogID => (GuidField)Fields[aRemoteServerLogID];

        public const string aDT = "DT";
        public static readonly StepString siaDT = new StepString(aDT);
        public DateTimeField DT => (DateTimeField)Fields[aDT];

        public const string aVersion = "Version";
        public static readonly StepString siaVersion = new StepString(aVersion);
        public StringField Version => (StringField)Fields[aVersion];

        public const string aProcessName = "ProcessName";
        public static readonly StepString siaProcessName = new StepString(aProcessName);
        public StringField ProcessName => (StringField)Fields[aProcessName];

        public const string aLogInfo = "LogInfo";
        public static readonly StepString siaLogInfo = new StepString(aLogInfo);
        public StringField LogInfo => (StringField)Fields[aLogInfo];

        /// <summary>
        /// Status takes one of the two codes in _Status, 0 or 1. Initialize sets no default for it.
        /// </summary>
        public const string chStatus = "Status";
        public static readonly StepString sichStatus = new StepString(chStatus);
        public static class _Status
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }
        public ChoiceField Status => (ChoiceField)Fields[chStatus];

        public const string pRemoteServers = "RemoteServers";
        public static readonly StepString sipRemoteServers = new StepString(pRemoteServers);
        /// <summary>
        /// Returns the field's value cast to REMOTE_SERVERS. A null value stays null, and a value
        /// of another type throws.
        /// </summary>
        public REMOTE_SERVERS RemoteServers
        {
            get { return (REMOTE_SERVERS)Fields[pRemoteServers].Value; }
            set { Fields[pRemoteServers].Value = value; }
        }

        /// <summary>
        /// LocalDT has no stored property; it is computed from DT in CalculateAttribute.
        /// </summary>
        public const string aLocalDT = "LocalDT";
        public static readonly StepString siaLocalDT = new StepString(aLocalDT);

        /// <summary>
        /// Инициализация атрибутов
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // DT is stored in UTC, and LocalDT converts it to local time when asked.
            DT.Value = DateTime.UtcNow;
        }

        /// <summary>
        /// Вычисление атрибутов
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            if (of.Description.Name == aLocalDT)
            {
                // ToLocalTime uses the time zone of the machine running this code. For example, DT
                // at 12:00 UTC on a machine at UTC+3 gives 15:00. A DateTime already marked Local
                // comes back unchanged.
                of.Value = TimeZone.CurrentTimeZone.ToLocalTime(DT.Value);
                // Returning here skips base.CalculateAttribute for LocalDT, so the base cannot
                // overwrite the computed value. Other fields fall through to the base.
                return;
            }
            base.CalculateAttribute(of, step);
        }

        #region Constructors
        /// <summary>
        /// Конструктор
        /// </summary>
        public REMOTE_SERVER_LOG()
            : base(_Entity)
        { }

        /// <summary>
        /// Forwards an explicit data name to the base. KernelGetObject() uses it to copy this
        /// object's DataName.
        /// </summary>
        protected REMOTE_SERVER_LOG(string DataName)
            : base(DataName)
        { }

        protected REMOTE_SERVER_LOG(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// The serialization machinery calls a constructor with this signature when it restores an
        /// object.
        /// </summary>
        protected REMOTE_SERVER_LOG(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
        #endregion Constructors

        #region Overriden methods

        /// <summary>
        /// Returns a REMOTE_SERVER_LOG so the result keeps the LocalDT calculation.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new REMOTE_SERVER_LOG(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a fresh object bound to this object's DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new REMOTE_SERVER_LOG(this.DataName);
        }
        #endregion Overriden methods
    }
}
