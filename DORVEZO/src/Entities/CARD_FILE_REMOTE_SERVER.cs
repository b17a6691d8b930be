/*
 * Defines the data object with pointers to a CARD_FILE and a REMOTE_SERVERS record, carrying a
 * patient Guid, a NeedUpdate flag and an AmbulanceCardIDs string. Unlike its neighbours, it offers
 * static GetInstance helpers. These obtain instances either through the inherited static
 * GetInstance or through a supplied Apartment. Initialize is overridden so NeedUpdate starts out
 * false.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
    [Serializable]
    public class CARD_FILE_REMOTE_SERVER : DORVEZODataObject
    {
        #region AttributeNames

        public const string aCardFileRemoteServerID = "CardFileRemoteServerID";

        public const string aPatientId = "PatientId";

        public const string aNeedUpdate = "NeedUpdate";

        public const string aAmbulanceCardIDs = "AmbulanceCardIDs";

        #endregion

        #region PointerNames

        public const string pRemoteServers = "RemoteServers";
        public const string pCardFile = "CardFile";
        #endregion

        #region ChildNames

        #endregion

        #region Idents

        public const string ObjectDescription = "Связка файла картотеки с удалённым сервером";
        public const string _Entity = "DORVEZO.CARD_FILE_REMOTE_SERVER";
        /// <summary>
        /// Step strings repeat the name constants as separate literals; rename both together.
        /// </summary>
        public static readonly StepString siaCardFileRemoteServerID = new StepString("CardFileRemoteServerID");
        public static readonly StepString siaPatientId = new StepString("PatientId");
        public static readonly StepString siaNeedUpdate = new StepString("NeedUpdate");
        public static readonly StepString siaAmbulanceCardIDs = new StepString("AmbulanceCardIDs");
        public static readonly StepString sipRemoteServers = new StepString("RemoteServers");
        public static readonly StepString sipCardFile = new StepString("CardFile");

        #endregion

        #region ControllingAttributes

        #endregion

        #region Initialize

        #endregion

        #region Constructors

        public CARD_FILE_REMOTE_SERVER() : base(_Entity)
        {
        }

        protected CARD_FILE_REMOTE_SERVER(string DataName) : base(DataName)
        {
        }

        protected CARD_FILE_REMOTE_SERVER(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected CARD_FILE_REMOTE_SERVER(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Overrides the base factory hook, so objects made through it are
            // CARD_FILE_REMOTE_SERVER.
            return new CARD_FILE_REMOTE_SERVER(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Uses the current DataName, so the new object keeps this instance's entity name
            // rather than _Entity.
            return new CARD_FILE_REMOTE_SERVER(DataName);
        }

        #endregion

        #region Properties

        #region AttributeProperties

        public GuidField CardFileRemoteServerID
        {
            get { return (GuidField) Fields[aCardFileRemoteServerID]; }
        }

        public GuidField PatientId
        {
            get { return (GuidField) Fields[aPatientId]; }
        }

        public BoolField NeedUpdate
        {
            get { return (BoolField) Fields[aNeedUpdate]; }
        }

        /// <summary>
        /// All the identifiers sit in one StringField; this class does no splitting or checking of
        /// its content.
        /// </summary>
        public StringField AmbulanceCardIDs
        {
            get { return (StringField) Fields[aAmbulanceCardIDs]; }
        }

        #endregion

        #region PointerProperties

        public REMOTE_SERVERS RemoteServers
        {
            // A null field value reads back as null; any non-REMOTE_SERVERS value throws
            // InvalidCastException.
            get { return (REMOTE_SERVERS) Fields[pRemoteServers].Value; }
            set { Fields[pRemoteServers].Value = value; }
        }

        public CARD_FILE CardFile
        {
            get { return (CARD_FILE) Fields[pCardFile].Value; }
            set { Fields[pCardFile].Value = value; }
        }

        #endregion

        #region ChildProperties

        #endregion

        #endregion

        #region Methods

        #region GetInstance

        /// <summary>
        /// With no apartment, this goes through the inherited static GetInstance; otherwise it goes
        /// through the apartment. isNew is passed on unchanged in both cases. The result is cast,
        /// which throws InvalidCastException if the entity name yields another type.
        /// </summary>
        public static CARD_FILE_REMOTE_SERVER GetInstance(bool isNew = true, Apartment apartment = null)
        {
            return apartment == null
                ? (CARD_FILE_REMOTE_SERVER) GetInstance(_Entity, isNew)
                : (CARD_FILE_REMOTE_SERVER) apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Same routing, by primary key. An argument whose static type is bool binds to the isNew
        /// overload above instead, so box it as object to reach this one.
        /// </summary>
        public static CARD_FILE_REMOTE_SERVER GetInstance(object primaryKey, Apartment apartment = null)
        {
            return apartment == null
                ? (CARD_FILE_REMOTE_SERVER) GetInstance(_Entity, primaryKey)
                : (CARD_FILE_REMOTE_SERVER) apartment.GetInstance(_Entity, primaryKey);
        }

        #endregion

        protected override void Initialize()
        {
            // Base initialization runs first, so setting NeedUpdate afterwards overwrites any
            // value the base left there.
            base.Initialize();
            NeedUpdate.Value = false;
        }

        #endregion
    }
}
