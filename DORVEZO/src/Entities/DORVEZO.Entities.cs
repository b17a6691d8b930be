/*
 * Defines two persistent data objects joined by a parent-child link: a settings record and the
 * archive rows that belong to it. Each property looks up its value in the inherited Fields
 * collection by a string constant declared in the same class. The constant, the property and the
 * matching StepString therefore all carry the same name. Scalar properties return the field object
 * itself, while reference properties read or write the field's Value and cast it. The settings
 * record fills in its creation date and user when the base class calls Initialize.
 */
using System;
using System.Data;
using GEst;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Data;
using GEst.Data.SQL;
using GEst.Description;
using GEst.Xml;
using GEst.Common.UnitedFields;
using GEst.Kis;
using Cip;
using DORVEZO;

#nullable disable

namespace DORVEZO.Entities
{
    /// <summary>
    /// Each archive row points back to one settings object through InformingCitizensSettings, and
    /// the settings side lists such rows in its InformingCitizensArchives child list.
    /// </summary>
    [Serializable()]
    // Архив напоминаний о предстоящем визите в поликлинику
    public class INFORMING_CITIZENS_ARCHIVE : DORVEZODataObject
    {
        /// <summary>
        /// These names are the keys into Fields, so renaming one without changing the property that
        /// reads it makes that lookup fail at run time.
        /// </summary>
        public const string aInformingCitizensArchiveId = "InformingCitizensArchiveId";
        public const string aCreateDate = "CreateDate";
        public const string chStatus = "Status";
        public const string pInformingCitizensSettings = "InformingCitizensSettings";

        public const string ObjectDescription = "Архив напоминаний о предстоящем визите в поликлинику";
        public const string _Entity = "DORVEZO.INFORMING_CITIZENS_ARCHIVE";

        /// <summary>
        /// The parameterless constructor binds the object to its entity name, which is the same
        /// text as _Entity.
        /// </summary>
        public INFORMING_CITIZENS_ARCHIVE():base("DORVEZO.INFORMING_CITIZENS_ARCHIVE")
        {
        }

        protected INFORMING_CITIZENS_ARCHIVE(string DataName):base(DataName)
        {
        }

        /// <summary>
        /// KernelGetObject uses this constructor to build an instance for a given description,
        /// apartment and primary key value.
        /// </summary>
        protected INFORMING_CITIZENS_ARCHIVE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Passes the serialization data to the base constructor, so the [Serializable] type can be
        /// restored as this subclass.
        /// </summary>
        protected INFORMING_CITIZENS_ARCHIVE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
        {
        }

        /// <summary>
        /// These factory overrides let base-class code create new instances of this concrete type
        /// rather than of DORVEZODataObject; this one passes on the description, apartment and key.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            => new INFORMING_CITIZENS_ARCHIVE(od, apartment, pkValue);

        /// <summary>
        /// Creates a fresh instance with this object's DataName, so a name passed through the
        /// protected constructor carries over to new copies.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
            => new INFORMING_CITIZENS_ARCHIVE(this.DataName);

        /// <summary>
        /// The cast throws InvalidCastException if the field stored under this key is of another
        /// type.
        /// </summary>
        public GuidField InformingCitizensArchiveId
        {
            get
            {
                return (GuidField)Fields[aInformingCitizensArchiveId];
            }
        }

        public DateTimeField CreateDate
        {
            get
            {
                return (DateTimeField)Fields[aCreateDate];
            }
        }

        public ChoiceField Status
        {
            get
            {
                return (ChoiceField)Fields[chStatus];
            }
        }

        /// <summary>
        /// Unlike the scalar properties, this one reads and writes the referenced object through
        /// the field's Value, and a null Value yields null.
        /// </summary>
        public INFORMING_CITIZENS_SETTINGS InformingCitizensSettings
        {
            get
            {
                return (INFORMING_CITIZENS_SETTINGS)(Fields[pInformingCitizensSettings].Value);
            }
            set
            {
                Fields[pInformingCitizensSettings].Value = value;
            }
        }

        /// <summary>
        /// Integer codes 0, 1 and 2 that the Status choice field can hold, named only by their
        /// values.
        /// </summary>
        public static class _Status
        {
            public const int _0 = 0;

            public const int _1 = 1;

            public const int _2 = 2;
        }

        /// <summary>
        /// StepString wrappers of the same field names, one for each name constant above.
        /// </summary>
        public static readonly StepString siaInformingCitizensArchiveId = new StepString("InformingCitizensArchiveId");
        public static readonly StepString siaCreateDate = new StepString("CreateDate");
        public static readonly StepString sichStatus = new StepString("Status");
        public static readonly StepString sipInformingCitizensSettings = new StepString("InformingCitizensSettings");
    }

    /// <summary>
    /// A settings record owns its archive rows through the InformingCitizensArchives child list and
    /// also refers to a USERS object and a REMOTE_LPU object.
    /// </summary>
    [Serializable()]
    // Напоминаний о предстоящем визите в поликлинику
    public class INFORMING_CITIZENS_SETTINGS : DORVEZODataObject
    {
        /// <summary>
        /// Field keys for this class; each one matches its property name and the StepString value
        /// further down.
        /// </summary>
        public const string aInForceEnd = "InForceEnd";
        public const string aRecordingEndTime = "RecordingEndTime";
        public const string aTimeRequestToServer = "TimeRequestToServer";
        public const string aInformingCitizenSettingId = "InformingCitizenSettingId";
        public const string aRecordingStartTime = "RecordingStartTime";
        public const string aCreationDate = "CreationDate";
        public const string aInForceStart = "InForceStart";
        public const string chDayOfWeek = "DayOfWeek";
        public const string chForwardTo = "ForwardTo";
        public const string pUsers = "Users";
        public const string pRemoteLpu = "RemoteLpu";
        public const string cInformingCitizensArchives = "InformingCitizensArchives";

        public const string ObjectDescription = "Напоминаний о предстоящем визите в поликлинику";
        public const string _Entity = "DORVEZO.INFORMING_CITIZENS_SETTINGS";

        public INFORMING_CITIZENS_SETTINGS():base("DORVEZO.INFORMING_CITIZENS_SETTINGS")
        {
        }

        protected INFORMING_CITIZENS_SETTINGS(string DataName):base(DataName)
        {
        }

        protected INFORMING_CITIZENS_SETTINGS(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):base(od, apartment, pkValue)
        {
        }

        protected INFORMING_CITIZENS_SETTINGS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
        {
        }

        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            => new INFORMING_CITIZENS_SETTINGS(od, apartment, pkValue);

        protected override GEst.Common.BaseObject KernelGetObject()
            => new INFORMING_CITIZENS_SETTINGS(this.DataName);

        public DateTimeField InForceEnd
        {
            get
            {
                return (DateTimeField)Fields[aInForceEnd];
            }
        }

        public DateTimeField RecordingEndTime
        {
            get
            {
                return (DateTimeField)Fields[aRecordingEndTime];
            }
        }

        public DateTimeField TimeRequestToServer
        {
            get
            {
                return (DateTimeField)Fields[aTimeRequestToServer];
            }
        }

        public GuidField InformingCitizenSettingId
        {
            get
            {
                return (GuidField)Fields[aInformingCitizenSettingId];
            }
        }

        public DateTimeField RecordingStartTime
        {
            get
            {
                return (DateTimeField)Fields[aRecordingStartTime];
            }
        }

        public DateTimeField CreationDate
        {
            get
            {
                return (DateTimeField)Fields[aCreationDate];
            }
        }

        public DateTimeField InForceStart
        {
            get
            {
                return (DateTimeField)Fields[aInForceStart];
            }
        }

        public ChoiceField DayOfWeek
        {
            get
            {
                return (ChoiceField)Fields[chDayOfWeek];
            }
        }

        public ChoiceField ForwardTo
        {
            get
            {
                return (ChoiceField)Fields[chForwardTo];
            }
        }

        /// <summary>
        /// Initialize sets this to the current user, and it stays writable afterwards through the
        /// same field Value.
        /// </summary>
        public USERS Users
        {
            get
            {
                return (USERS)(Fields[pUsers].Value);
            }
            set
            {
                Fields[pUsers].Value = value;
            }
        }

        public REMOTE_LPU RemoteLpu
        {
            get
            {
                return (REMOTE_LPU)(Fields[pRemoteLpu].Value);
            }
            set
            {
                Fields[pRemoteLpu].Value = value;
            }
        }

        /// <summary>
        /// Returns the field object itself, so callers add or enumerate archive rows on this list;
        /// the property has no setter.
        /// </summary>
        public ChildList InformingCitizensArchives
        {
            get
            {
                return (ChildList)Fields[cInformingCitizensArchives];
            }
        }

        /// <summary>
        /// Seven codes, 0 through 6, with 0 declared last; nothing here ties a code to a particular
        /// day.
        /// </summary>
        public static class _DayOfWeek
        {
            public const int _1 = 1;

            public const int _2 = 2;

            public const int _3 = 3;

            public const int _4 = 4;

            public const int _5 = 5;

            public const int _6 = 6;

            public const int _0 = 0;
        }

        /// <summary>
        /// The three codes 0, 1 and 2 that the ForwardTo choice field can hold.
        /// </summary>
        public static class _ForwardTo
        {
            public const int _0 = 0;

            public const int _1 = 1;

            public const int _2 = 2;
        }

        protected override void Initialize()
        {
            // The base step runs before the two defaults below, so these assignments override
            // anything it put in CreationDate or Users.
            base.Initialize();
            // Takes the local date and drops its time part, so a call at 14:37 stores 00:00 of
            // that same day.
            this.CreationDate.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local).Date;
            // Stores the current user from LocalConfiguration in the Users reference.
            this.Users = LocalConfiguration.CurrentUser;
        }

        /// <summary>
        /// Static StepString forms of every field name of this class, built once when the type is
        /// initialized.
        /// </summary>
        public static readonly StepString siaInForceEnd = new StepString("InForceEnd");
        public static readonly StepString siaRecordingEndTime = new StepString("RecordingEndTime");
        public static readonly StepString siaTimeRequestToServer = new StepString("TimeRequestToServer");
        public static readonly StepString siaInformingCitizenSettingId = new StepString("InformingCitizenSettingId");
        public static readonly StepString siaRecordingStartTime = new StepString("RecordingStartTime");
        public static readonly StepString siaCreationDate = new StepString("CreationDate");
        public static readonly StepString siaInForceStart = new StepString("InForceStart");
        public static readonly StepString sichDayOfWeek = new StepString("DayOfWeek");
        public static readonly StepString sichForwardTo = new StepString("ForwardTo");
        public static readonly StepString sipUsers = new StepString("Users");
        public static readonly StepString sipRemoteLpu = new StepString("RemoteLpu");
        public static readonly StepString sicInformingCitizensArchives = new StepString("InformingCitizensArchives");
    }
}
