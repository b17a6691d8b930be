/*
 * Describes a remote server record through typed accessors over the shared Fields collection:
 * stored attributes, choice codes, links to a city and a site area, and several child lists.
 * Initialize writes defaults when a new object is set up. IsOnline, Version and LastOffline have
 * no stored accessor. CalculateAttribute fills them on request by running a Process named by a
 * method constant against this object, but only while IsActive is true; otherwise it returns fixed
 * fallbacks. The protected constructors and the KernelGetObject overrides let the kernel create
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
    /// Удалённый сервер
    /// </summary>
    [Serializable]
    public class REMOTE_SERVERS : DORVEZODataObject
    {
        /// <summary>
        /// Удалённый сервер
        /// </summary>
        public const string ObjectDescription = "Удалённый сервер";

        /// <summary>Имя сущности в метаданных</summary>
        public const string _Entity = "DORVEZO.REMOTE_SERVERS";

        /// <summary>
        /// Each attribute follows one pattern: a name constant keys the Fields collection, a static
        /// StepString is built once from that name, and a property casts the stored field to its
        /// typed class. If a field is stored under the name with another type, the cast throws
        /// InvalidCastException.
        /// </summary>
        public const string aRemoteServersID = "RemoteServersID";
        public static readonly StepString siaRemoteServersID = new StepString(aRemoteServersID);
        public GuidField RemoteServersID => (GuidField)Fields[aRemoteServersID];

        public const string aIP = "IP";
        public static readonly StepString siaIP = new StepString(aIP);
        public StringField IP => (StringField)Fields[aIP];

        public const string aEndpointName = "EndpointName";
        public static readonly StepString siaEndpointName = new StepString(aEndpointName);
        public StringField EndpointName => (StringField)Fields[aEndpointName];

        public const string aIsActive = "IsActive";
        public static readonly StepString siaIsActive = new StepString(aIsActive);
        public BoolField IsActive => (BoolField)Fields[aIsActive];

        public const string aUpdateOrDeleteAttachments = "UpdateOrDeleteAttachments";
        public static readonly StepString siaUpdateOrDeleteAttachments = new StepString(aUpdateOrDeleteAttachments);
        public BoolField UpdateOrDeleteAttachments => (BoolField)Fields[aUpdateOrDeleteAttachments];

        /// <summary>
        /// The ChoiceField stores a plain int; the nested _RemoteServerType class only gives names
        /// to the codes 0, 1 and 2, and nothing here stops another int from being written.
        /// </summary>
        public const string chRemoteServerType = "RemoteServerType";
        public static readonly StepString sichRemoteServerType = new StepString(chRemoteServerType);
        public static class _RemoteServerType
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }
        public ChoiceField RemoteServerType => (ChoiceField)Fields[chRemoteServerType];

        /// <summary>
        /// Initialize sets Options to 0, which none of the _Options constants holds, so code that
        /// reads this field has to allow a value outside this list.
        /// </summary>
        public const string chOptions = "Options";
        public static readonly StepString sichOptions = new StepString(chOptions);
        public static class _Options
        {
            public const int _2 = 2;
            public const int _4 = 4;
            public const int _8 = 8;
        }
        public ChoiceField Options => (ChoiceField)Fields[chOptions];

        /// <summary>
        /// Initialize also starts this field at 0, outside its listed codes 1 and 2.
        /// </summary>
        public const string chIsntOnlineNotification = "IsntOnlineNotification";
        public static readonly StepString sichIsntOnlineNotification = new StepString(chIsntOnlineNotification);
        public static class _IsntOnlineNotification
        {
            public const int _1 = 1;
            public const int _2 = 2;
        }
        public ChoiceField IsntOnlineNotification => (ChoiceField)Fields[chIsntOnlineNotification];

        public const string pCity = "City";
        public static readonly StepString sipCity = new StepString(pCity);
        /// <summary>
        /// Reference properties read and write the field's Value directly. A null value comes back
        /// as null, and a value of another type makes the cast throw.
        /// </summary>
        public CITY City
        {
            get { return (CITY)Fields[pCity].Value; }
            set { Fields[pCity].Value = value; }
        }

        public const string pSiteArea = "SiteArea";
        public static readonly StepString sipSiteArea = new StepString(pSiteArea);
        public SITE_AREA SiteArea
        {
            get { return (SITE_AREA)Fields[pSiteArea].Value; }
            set { Fields[pSiteArea].Value = value; }
        }
        /// <summary>
        /// Child lists have no setter; callers change their contents through the returned ChildList
        /// instead of replacing it.
        /// </summary>
        public const string cRemoteServerLogs = "RemoteServerLogs";
        public static readonly StepString sicRemoteServerLogs = new StepString(cRemoteServerLogs);
        public ChildList RemoteServerLogs => (ChildList)Fields[cRemoteServerLogs];

        public const string cRemoteLpus = "RemoteLpus";
        public static readonly StepString sicRemoteLpus = new StepString(cRemoteLpus);
        public ChildList RemoteLpus => (ChildList)Fields[cRemoteLpus];

        public const string cCardFileRemoteServers = "CardFileRemoteServers";
        public static readonly StepString sicCardFileRemoteServers = new StepString(cCardFileRemoteServers);
        public ChildList CardFileRemoteServers => (ChildList)Fields[cCardFileRemoteServers];

        public const string cRemoteServerAdministrators = "RemoteServerAdministrators";
        public static readonly StepString sicRemoteServerAdministrators = new StepString(cRemoteServerAdministrators);
        public ChildList RemoteServerAdministrators => (ChildList)Fields[cRemoteServerAdministrators];

        public const string cRemoteServerServices = "RemoteServerServices";
        public static readonly StepString sicRemoteServerServices = new StepString(cRemoteServerServices);
        public ChildList RemoteServerServices => (ChildList)Fields[cRemoteServerServices];

        public const string cRemoteServerQueues = "RemoteServerQueues";
        public static readonly StepString sicRemoteServerQueues = new StepString(cRemoteServerQueues);
        public ChildList RemoteServerQueues => (ChildList)Fields[cRemoteServerQueues];

        public const string cRemoteServerRequests = "RemoteServerRequests";
        public static readonly StepString sicRemoteServerRequests = new StepString(cRemoteServerRequests);
        public ChildList RemoteServerRequests => (ChildList)Fields[cRemoteServerRequests];

        /// <summary>
        /// IsOnline, Version and LastOffline have only name constants and no property, because
        /// their values come from CalculateAttribute rather than from a stored field.
        /// </summary>
        public const string aIsOnline = "IsOnline";
        public static readonly StepString siaIsOnline = new StepString(aIsOnline);

        public const string aVersion = "Version";
        public static readonly StepString siaVersion = new StepString(aVersion);

        public const string aLastOffline = "LastOffline";
        public static readonly StepString siaLastOffline = new StepString(aLastOffline);
        /// <summary>
        /// Инициализация атрибутов
        /// </summary>
        protected override void Initialize()
        {
            // The defaults below are written after base.Initialize, so for these fields they win
            // over anything the base sets.
            base.Initialize();

            // A new server starts inactive, which keeps CalculateAttribute from running any
            // Process for it until IsActive is set to true.
            IsActive.Value = false;
            // The default endpoint name and connection string are ordinary string values in the
            // record and can be overwritten per server.
            EndpointName.Value = "DORVEZO.MsgService";
            IP.Value = "net.tcp://10.2.0.1:8713/MsgService";
            IsntOnlineNotification.Value = 0;
            RemoteServerType.Value = _RemoteServerType._0;
            Options.Value = 0;
        }

        /// <summary>
        /// Вычисление атрибутов
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            // The three checks are separate ifs, but at most one can match because the names
            // differ. base.CalculateAttribute still runs afterwards for every field, including
            // these three.
            if (of.Description.Name == aIsOnline)
            {
                if (IsActive.Value)
                {
                    // The Process gets the method name constant and this object. It runs with a
                    // default CancellationToken, which cannot be cancelled. Its result is looked
                    // up in the output by the process itself and cast to bool, so a null or
                    // non-bool result throws.
                    Process process = new Process(GetRemoteServerState, this);
                    ProcessOutput res = process.Run(new System.Threading.CancellationToken());
                    of.Value = (bool)res[process];
                }
                else
                {
                    // An inactive server reports false without running any Process.
                    of.Value = false;
                }
            }
            if (of.Description.Name == aVersion)
            {
                if (IsActive.Value)
                {
                    // The same pattern serves the version, but the result is cast to string, so a
                    // null result passes through as null.
                    Process process = new Process(GetRemoteServerVersion, this);
                    ProcessOutput res = process.Run(new System.Threading.CancellationToken());
                    of.Value = (string)res[process];
                }
                else
                {
                    // Inactive servers get an empty version string.
                    of.Value = string.Empty;
                }
            }
            if (of.Description.Name == aLastOffline)
            {
                if (IsActive.Value)
                {
                    Process process = new Process(GetRemoteServerLastOffline, this);
                    // Here the output is unboxed straight to DateTime, so a null or non-DateTime
                    // result throws.
                    DateTime res = (DateTime)process.Run(new System.Threading.CancellationToken())[process];
                    of.Value = res;
                }
                else
                {
                    // Inactive servers get DateTime.MinValue instead of a timestamp.
                    of.Value = DateTime.MinValue;
                }
            }
            base.CalculateAttribute(of, step);
        }

        #region Methodes

        /// <summary>
        /// These name constants are passed as the first argument to Process. The first three are
        /// the ones CalculateAttribute uses.
        /// </summary>
        public const string GetRemoteServerState = "GetRemoteServerState";
        public const string GetRemoteServerVersion = "GetRemoteServerVersion";
        public const string GetRemoteServerLastOffline = "GetRemoteServerLastOffline";
        public const string GetRemoteServerServicesStatus = "GetRemoteServerServicesStatus";
        public const string SetRemoteServerServicesStatus = "SetRemoteServerServicesStatus";
        public const string PingRemoteServer = "PingRemoteServer";
        public const string DoctorVisitNotifyServiceName = "DoctorVisitNotify";
        public const string GetRemoteServerRequestTypes = "GetRemoteServerRequestTypes";
        #endregion Methodes

        #region Constructors
        /// <summary>
        /// Конструктор
        /// </summary>
        public REMOTE_SERVERS()
            : base(_Entity)
        { }

        /// <summary>
        /// Takes an explicit data name. KernelGetObject() uses it to create a new object with the
        /// same data name as this one.
        /// </summary>
        protected REMOTE_SERVERS(string DataName)
            : base(DataName)
        { }

        /// <summary>
        /// Builds an object from a description, an apartment and a primary key value, all passed to
        /// the base unchanged. KernelGetObject(od, apartment, pkValue) relies on it.
        /// </summary>
        protected REMOTE_SERVERS(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// The serialization machinery calls a constructor with this signature when it restores an
        /// ISerializable type; the data is handed to the base unchanged.
        /// </summary>
        protected REMOTE_SERVERS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
        #endregion Constructors

        #region Overriden methods

        /// <summary>
        /// Returns a REMOTE_SERVERS instead of a base-typed object, so the result keeps this
        /// class's accessors and its CalculateAttribute.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new REMOTE_SERVERS(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a fresh object bound to this object's DataName, which can differ from _Entity
        /// when a subclass passed its own name.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new REMOTE_SERVERS(this.DataName);
        }
        #endregion Overriden methods
    }
}
