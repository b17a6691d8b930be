/*
 * Declares six stored entity types, each exposing its columns and links as typed properties that
 * look up the inherited Fields collection by a string name constant and cast the result. Every
 * type has two KernelGetObject overrides that hand the base machinery a concrete instance: one
 * built from a description, an apartment and a key value, and one built from the data name alone.
 * Static StepString wrappers repeat the same names; REMOTE_LPU_DOCUMENT and SITE_AREA show them
 * used as query criteria and as keys for validation errors. Some types override Initialize to seed
 * field values, and InternalValidate to add their own errors after the base checks.
 */
using System;
using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.SD.Processing;
using VCLib.Entities;
using VCLib.Common;

namespace DORVEZO.Entities
{
  /// <summary>
  /// Entity with a state number, a state identifier, hash and profile strings, an owning
  /// REMOTE_BRANCH and three child lists. Each property finds its field by exact string at run
  /// time, so a misspelt name constant is not caught by the compiler and shows up only when that
  /// property is read.
  /// </summary>
  [Serializable]
    public class REMOTE_BRANCH_STATE : DORVEZODataObject
    {
        #region Описание полей

        /// <summary>
        /// Keys into Fields. The names starting with a belong to properties that return a typed
        /// field object, pRemoteBranch belongs to the property read through the field's Value, and
        /// the c names belong to ChildList properties. The StepString block further down mirrors
        /// these one to one, so a renamed key must be changed there too.
        /// </summary>
        public const string
            aRemoteBranchStateID = "RemoteBranchStateID",
            aState = "State",
            aRemoteStateID = "RemoteStateID",
            aStateHash = "StateHash",
            aStateProfile = "StateProfile",
            pRemoteBranch = "RemoteBranch",
            cStatePersonnels = "StatePersonnels",
            cBranchTerritorys = "BranchTerritorys",
            cCardFileStates = "CardFileStates";
        #endregion Описание полей

        #region Статические константы

        /// <summary>
        /// Участок филиала
        /// </summary>
        public new const string ObjectDescription = "Участок филиала";
        /// <summary>
        /// DORVEZO.REMOTE_BRANCH_STATE
        /// </summary>
        public const string _Entity = "DORVEZO.REMOTE_BRANCH_STATE";
        #endregion Статические константы

        #region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public REMOTE_BRANCH_STATE(): base("DORVEZO.REMOTE_BRANCH_STATE")
        {
        }
		 
        /// <summary>
        /// Lets KernelGetObject() and any subclass create an instance under a data name other than
        /// the literal in the public constructor. It only forwards the name to the base.
        /// </summary>
        protected REMOTE_BRANCH_STATE(string DataName): base(DataName)
        {
        }

		/// <summary>
        /// Вызывается при загрузке объекта из БД.
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        protected REMOTE_BRANCH_STATE(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
		
        /// <summary>
        /// Deserialization constructor with the signature the .NET serialization runtime looks for.
        /// It forwards both arguments unchanged, so all restoring happens in the base; this class
        /// declares no instance fields of its own that would need restoring.
        /// </summary>
        protected REMOTE_BRANCH_STATE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {} 
        #endregion Конструкторы

        #region Методы сущности

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при загрузке объекта)
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        /// <returns></returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Returns this exact type, so objects obtained through this factory can be cast to
            // REMOTE_BRANCH_STATE and use the typed properties below. The three arguments are
            // passed straight on to the matching protected constructor.
            return new REMOTE_BRANCH_STATE(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при создании нового объекта)
        /// </summary>
        /// <returns></returns>
        protected override BaseObject KernelGetObject()
        {
            // Passes this instance's DataName rather than the literal, so an object created
            // through the protected name constructor produces new objects under that same name.
            return new REMOTE_BRANCH_STATE(DataName);
        }
        #endregion Методы сущности

        #region Описание полей

        /// <summary>
        /// Key field of the entity. The explicit cast throws InvalidCastException if the field
        /// stored under aRemoteBranchStateID is of another type.
        /// </summary>
        public GuidField RemoteBranchStateID
        {
            get { return (GuidField)Fields[aRemoteBranchStateID]; }
        }

        /// <summary>
        /// Returns the field object itself, not its number, so callers read or assign through its
        /// Value, as the Initialize overrides further down do with OrderNum.
        /// </summary>
        public IntField State
        {
            get { return (IntField)Fields[aState]; }
        }

        public GuidField RemoteStateID
        {
            get { return (GuidField)Fields[aRemoteStateID]; }
        }

        public StringField StateHash
        {
            get { return (StringField)Fields[aStateHash]; }
        }

        public StringField StateProfile
        {
            get { return (StringField)Fields[aStateProfile]; }
        }

        /// <summary>
        /// Reference properties differ from the typed-field ones: the getter casts the field's
        /// Value to the entity type, so an unset link comes back as null, because a null reference
        /// casts without error. The setter writes straight into the same field's Value.
        /// </summary>
        public REMOTE_BRANCH RemoteBranch
        {
            get { return (REMOTE_BRANCH)Fields[pRemoteBranch].Value; }
            set { Fields[pRemoteBranch].Value = value; }
        }

        /// <summary>
        /// Returns the ChildList held in Fields, the same object on every call, so items that
        /// callers add or remove go into the collection the entity owns.
        /// </summary>
        public ChildList StatePersonnels
        {
            get { return (ChildList)Fields[cStatePersonnels]; } 
        }

        public ChildList BranchTerritorys
        {
            get { return (ChildList)Fields[cBranchTerritorys]; } 
        }

        public ChildList CardFileStates
        {
            get { return (ChildList)Fields[cCardFileStates]; } 
        }
        #endregion Описание полей

        #region Критерии доступа

        /// <summary>
        /// Criteria steps built once, when the type initializes, and shared by all instances. Each
        /// wraps the same string as its constant; the validations further down pass such steps to
        /// Criterion and use them as error keys, so a mismatch would point a query or an error at
        /// the wrong field.
        /// </summary>
        public static readonly StepString
            /// <summary>
            /// RemoteBranchStateID
            /// </summary>
            siaRemoteBranchStateID = new StepString(aRemoteBranchStateID),
            /// <summary>
            /// State
            /// </summary>
            siaState = new StepString(aState),
            /// <summary>
            /// RemoteStateID
            /// </summary>
            siaRemoteStateID = new StepString(aRemoteStateID),
            /// <summary>
            /// StateHash
            /// </summary>
            siaStateHash = new StepString(aStateHash),
            /// <summary>
            /// StateProfile
            /// </summary>
            siaStateProfile = new StepString(aStateProfile),
            /// <summary>
            /// RemoteBranch
            /// </summary>
            sipRemoteBranch = new StepString(pRemoteBranch),
            /// <summary>
            /// StatePersonnels
            /// </summary>
            sicStatePersonnels = new StepString(cStatePersonnels),
            /// <summary>
            /// BranchTerritorys
            /// </summary>
            sicBranchTerritorys = new StepString(cBranchTerritorys),
            /// <summary>
            /// CardFileStates
            /// </summary>
            sicCardFileStates = new StepString(cCardFileStates);

        #endregion Критерии доступа
    }

  /// <summary>
  /// Entity holding a begin time, an end time, a days-of-week reference and an owning
  /// REMOTE_BRANCH. It has no Initialize or InternalValidate override, so new instances get only
  /// what the base class sets.
  /// </summary>
  [Serializable]
    public class REMOTE_BRANCH_WORKTIME : DORVEZODataObject
    {
        #region Описание полей

        /// <summary>
        /// Only the first three names map to typed fields. DaysOfWeek and RemoteBranch are read
        /// through the field's Value and cast to ENUMS and to REMOTE_BRANCH.
        /// </summary>
        public const string
            aRemoteBranchWorktimeID = "RemoteBranchWorktimeID",
            aWorkBegin = "WorkBegin",
            aWorkEnd = "WorkEnd",
            pDaysOfWeek = "DaysOfWeek",
            pRemoteBranch = "RemoteBranch";
        #endregion Описание полей

        #region Статические константы

        /// <summary>
        /// Время работы филиала
        /// </summary>
        public new const string ObjectDescription = "Время работы филиала";
        /// <summary>
        /// DORVEZO.REMOTE_BRANCH_WORKTIME
        /// </summary>
        public const string _Entity = "DORVEZO.REMOTE_BRANCH_WORKTIME";
        #endregion Статические константы

        #region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public REMOTE_BRANCH_WORKTIME(): base("DORVEZO.REMOTE_BRANCH_WORKTIME")
        {
        }
		 
        /// <summary>
        /// Forwards a caller-chosen data name to the base; KernelGetObject() relies on it to keep
        /// an instance's own name.
        /// </summary>
        protected REMOTE_BRANCH_WORKTIME(string DataName): base(DataName)
        {
        }

		/// <summary>
        /// Вызывается при загрузке объекта из БД.
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        protected REMOTE_BRANCH_WORKTIME(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
		
        /// <summary>
        /// Signature used by .NET deserialization; it forwards both arguments and restores nothing
        /// itself.
        /// </summary>
        protected REMOTE_BRANCH_WORKTIME(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {} 
        #endregion Конструкторы

        #region Методы сущности

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при загрузке объекта)
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        /// <returns></returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Factory for an instance built from description, apartment and key, typed as
            // REMOTE_BRANCH_WORKTIME so the properties below are reachable after a cast.
            return new REMOTE_BRANCH_WORKTIME(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при создании нового объекта)
        /// </summary>
        /// <returns></returns>
        protected override BaseObject KernelGetObject()
        {
            // Reuses this object's DataName, not the constant literal, when building a fresh
            // instance.
            return new REMOTE_BRANCH_WORKTIME(DataName);
        }
        #endregion Методы сущности

        #region Описание полей

        public GuidField RemoteBranchWorktimeID
        {
            get { return (GuidField)Fields[aRemoteBranchWorktimeID]; }
        }

        /// <summary>
        /// WorkBegin and WorkEnd are returned as field objects; the time values themselves are read
        /// and written through each field's Value.
        /// </summary>
        public DateTimeField WorkBegin
        {
            get { return (DateTimeField)Fields[aWorkBegin]; }
        }

        public DateTimeField WorkEnd
        {
            get { return (DateTimeField)Fields[aWorkEnd]; }
        }

        /// <summary>
        /// Casts the stored Value to ENUMS. A stored object of another reference type throws
        /// InvalidCastException, while null comes back as null.
        /// </summary>
        public ENUMS DaysOfWeek
        {
            get { return (ENUMS)Fields[pDaysOfWeek].Value; }
            set { Fields[pDaysOfWeek].Value = value; }
        }

        public REMOTE_BRANCH RemoteBranch
        {
            get { return (REMOTE_BRANCH)Fields[pRemoteBranch].Value; }
            set { Fields[pRemoteBranch].Value = value; }
        }
        #endregion Описание полей

        #region Критерии доступа

        /// <summary>
        /// One step per name constant above, in the same order and with the same strings.
        /// </summary>
        public static readonly StepString
            /// <summary>
            /// RemoteBranchWorktimeID
            /// </summary>
            siaRemoteBranchWorktimeID = new StepString(aRemoteBranchWorktimeID),
            /// <summary>
            /// WorkBegin
            /// </summary>
            siaWorkBegin = new StepString(aWorkBegin),
            /// <summary>
            /// WorkEnd
            /// </summary>
            siaWorkEnd = new StepString(aWorkEnd),
            /// <summary>
            /// DaysOfWeek
            /// </summary>
            sipDaysOfWeek = new StepString(pDaysOfWeek),
            /// <summary>
            /// RemoteBranch
            /// </summary>
            sipRemoteBranch = new StepString(pRemoteBranch);

        #endregion Критерии доступа
    }

  /// <summary>
  /// Entity with a description, an ordering number, an owning REMOTE_LPU and two separate picture
  /// references, one full-size and one preview. OrderNum gets a starting value in Initialize.
  /// </summary>
  [Serializable]
    public class REMOTE_LPU_CERTIFICATE : DORVEZODataObject
    {
        #region Описание полей

        /// <summary>
        /// Typed-field names start with a, the REMOTE_LPU reference with p, and the two picture
        /// references with l. All three p and l entries are resolved through the field's Value in
        /// their properties.
        /// </summary>
        public const string
            aRemoteLpuCertificateID = "RemoteLpuCertificateID",
            aDescr = "Descr",
            aOrderNum = "OrderNum",
            pRemoteLpu = "RemoteLpu",
            lCertificatePicture = "CertificatePicture",
            lCertificatePicturePreview = "CertificatePicturePreview";
        #endregion Описание полей

        #region Статические константы

        /// <summary>
        /// Сертификат ЛПУ
        /// </summary>
        public new const string ObjectDescription = "Сертификат ЛПУ";
        /// <summary>
        /// DORVEZO.REMOTE_LPU_CERTIFICATE
        /// </summary>
        public const string _Entity = "DORVEZO.REMOTE_LPU_CERTIFICATE";
        #endregion Статические константы

        #region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public REMOTE_LPU_CERTIFICATE(): base("DORVEZO.REMOTE_LPU_CERTIFICATE")
        {
        }
		 
        /// <summary>
        /// Forwards a custom data name to the base; KernelGetObject() uses it to carry the
        /// instance's name over.
        /// </summary>
        protected REMOTE_LPU_CERTIFICATE(string DataName): base(DataName)
        {
        }

		/// <summary>
        /// Вызывается при загрузке объекта из БД.
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        protected REMOTE_LPU_CERTIFICATE(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
		
        /// <summary>
        /// Deserialization entry point; the base restores all state from the SerializationInfo.
        /// </summary>
        protected REMOTE_LPU_CERTIFICATE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {} 
        #endregion Конструкторы

        #region Методы сущности

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при загрузке объекта)
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        /// <returns></returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Returns a REMOTE_LPU_CERTIFICATE built from the given description, apartment and
            // key.
            return new REMOTE_LPU_CERTIFICATE(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при создании нового объекта)
        /// </summary>
        /// <returns></returns>
        protected override BaseObject KernelGetObject()
        {
            // Uses this object's DataName, so new instances keep the name this one was created
            // with.
            return new REMOTE_LPU_CERTIFICATE(DataName);
        }

        /// <summary>
        /// Sets OrderNum to 0 and only then calls base.Initialize. Because the base runs second,
        /// any value it assigns to OrderNum would replace this 0.
        /// </summary>
        protected override void Initialize()
        {
            OrderNum.Value = 0;
            base.Initialize();
        }

        #endregion Методы сущности

        #region Описание полей

        public GuidField RemoteLpuCertificateID
        {
            get { return (GuidField)Fields[aRemoteLpuCertificateID]; }
        }

        public StringField Descr
        {
            get { return (StringField)Fields[aDescr]; }
        }

        public IntField OrderNum
        {
            get { return (IntField)Fields[aOrderNum]; }
        }

        public REMOTE_LPU RemoteLpu
        {
            get { return (REMOTE_LPU)Fields[pRemoteLpu].Value; }
            set { Fields[pRemoteLpu].Value = value; }
        }

        /// <summary>
        /// Picture and preview are two independent references. Setting one leaves the other as it
        /// was, so code that replaces the image has to set both to keep them matching.
        /// </summary>
        public CERTIFICATE_PICTURE CertificatePicture
        {
            get { return (CERTIFICATE_PICTURE)Fields[lCertificatePicture].Value; }
            set { Fields[lCertificatePicture].Value = value; }
        }

        public CERTIFICATE_PICTURE_PREVIEW CertificatePicturePreview
        {
            get { return (CERTIFICATE_PICTURE_PREVIEW)Fields[lCertificatePicturePreview].Value; }
            set { Fields[lCertificatePicturePreview].Value = value; }
        }
        #endregion Описание полей

        #region Критерии доступа

        /// <summary>
        /// Steps for all six constants, shared by every instance because they are static readonly.
        /// </summary>
        public static readonly StepString
            /// <summary>
            /// RemoteLpuCertificateID
            /// </summary>
            siaRemoteLpuCertificateID = new StepString(aRemoteLpuCertificateID),
            /// <summary>
            /// Описание
            /// </summary>
            siaDescr = new StepString(aDescr),
            /// <summary>
            /// Порядковый номер
            /// </summary>
            siaOrderNum = new StepString(aOrderNum),
            /// <summary>
            /// RemoteLpu
            /// </summary>
            sipRemoteLpu = new StepString(pRemoteLpu),
            /// <summary>
            /// CertificatePicture
            /// </summary>
            silCertificatePicture = new StepString(lCertificatePicture),
            /// <summary>
            /// CertificatePicturePreview
            /// </summary>
            silCertificatePicturePreview = new StepString(lCertificatePicturePreview);

        #endregion Критерии доступа
    }

  /// <summary>
  /// File entity attached to a REMOTE_LPU, adding a second name and an ordering number to what FILE
  /// provides. New documents are checked for a name, an extension and a duplicate name before they
  /// pass validation.
  /// </summary>
  [Serializable]
    public class REMOTE_LPU_DOCUMENT : FILE
    {
        #region Описание полей

        /// <summary>
        /// The new modifier hides any same-named members inherited from FILE, so inside this class
        /// aOrderNum and the others resolve to the values declared here.
        /// </summary>
        public new const string
            aName2 = "Name2",
            aOrderNum = "OrderNum",
            pRemoteLpu = "RemoteLpu";
        #endregion Описание полей

        #region Статические константы

        /// <summary>
        /// Документ ЛПУ
        /// </summary>
        public new const string ObjectDescription = "Документ ЛПУ";
        /// <summary>
        /// DORVEZO.REMOTE_LPU_DOCUMENT
        /// </summary>
        public const string _Entity = "DORVEZO.REMOTE_LPU_DOCUMENT";
        #endregion Статические константы

        #region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public REMOTE_LPU_DOCUMENT(): base("DORVEZO.REMOTE_LPU_DOCUMENT")
        {
        }
		 
        /// <summary>
        /// Forwards a custom data name to FILE; KernelGetObject() depends on it to reproduce this
        /// object's name.
        /// </summary>
        protected REMOTE_LPU_DOCUMENT(string DataName): base(DataName)
        {
        }

		/// <summary>
        /// Вызывается при загрузке объекта из БД.
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        protected REMOTE_LPU_DOCUMENT(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
		
        /// <summary>
        /// Deserialization constructor; FILE's constructor does all the restoring.
        /// </summary>
        protected REMOTE_LPU_DOCUMENT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {} 
        #endregion Конструкторы

        #region Методы сущности

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при загрузке объекта)
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        /// <returns></returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Builds a REMOTE_LPU_DOCUMENT for the given description, apartment and key.
            return new REMOTE_LPU_DOCUMENT(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при создании нового объекта)
        /// </summary>
        /// <returns></returns>
        protected override BaseObject KernelGetObject()
        {
            // Creates a fresh instance carrying this object's DataName.
            return new REMOTE_LPU_DOCUMENT(DataName);
        }

        /// <summary>
        /// Runs FILE's validation first and adds the name rules to the same collection, so callers
        /// receive base and local errors together.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            ValidateErrorsCollection Result = base.InternalValidate(context);

            // Name rules apply only to new documents. An already stored document returns the base
            // result unchanged, even if its Name has been edited since.
            if (!IsNew)
                return Result;

            // A null or empty Name adds one error and skips the extension and duplicate checks.
            // Errors are keyed by siaName, which this class does not declare and takes from its
            // base.
            if (Name.IsNull || Name.Value == string.Empty)
                Result[this, siaName] = "Имя файла обязательное поле";
            else
            {
                // GetExtension returns the text from the last dot, including the dot, so
                // "report.pdf" gives ".pdf" and goes on to the duplicate check, while "report"
                // gives an empty string and is rejected.
                string ext = System.IO.Path.GetExtension(Name.Value);
                // The duplicate lookup runs only after the extension is accepted. It queries
                // REMOTE_LPU_DOCUMENT records whose Name equals this exact value and rejects the
                // document when the count is above zero, so the query runs on every validation of
                // a new document with a usable name.
                if (string.IsNullOrEmpty(ext) || ext == ".")
                    Result[this, siaName] = "Файл должен иметь расширение";
                else
                    if (new Query(_Entity, new Criterion(siaName, new ConstOperand(Name.Value))).Run().Count > 0)
                    Result[this, siaName] = "Файл с таким именем уже существует";
            }

            // At most one name message is added, because the three branches exclude each other;
            // the base errors come back alongside it.
            return Result;
        }

        /// <summary>
        /// Sets OrderNum to 0 before FILE's initialization, so any value the base assigns to
        /// OrderNum afterwards wins.
        /// </summary>
        protected override void Initialize()
        {
            OrderNum.Value = 0;
            base.Initialize();
        }

        #endregion Методы сущности

        #region Описание полей

        /// <summary>
        /// Second name string kept beside FILE's Name; InternalValidate above checks only Name and
        /// never reads this field.
        /// </summary>
        public StringField Name2
        {
            get { return (StringField)Fields[aName2]; }
        }

        public IntField OrderNum
        {
            get { return (IntField)Fields[aOrderNum]; }
        }

        public REMOTE_LPU RemoteLpu
        {
            get { return (REMOTE_LPU)Fields[pRemoteLpu].Value; }
            set { Fields[pRemoteLpu].Value = value; }
        }
        #endregion Описание полей

        #region Критерии доступа

        /// <summary>
        /// Steps only for the three constants declared here; the siaName used in validation comes
        /// from the base.
        /// </summary>
        public static readonly StepString
            /// <summary>
            /// Название2
            /// </summary>
            siaName2 = new StepString(aName2),
            /// <summary>
            /// Порядковый номер
            /// </summary>
            siaOrderNum = new StepString(aOrderNum),
            /// <summary>
            /// RemoteLpu
            /// </summary>
            sipRemoteLpu = new StepString(pRemoteLpu);

        #endregion Критерии доступа
    }

  /// <summary>
  /// Site entity with a domain name, an active flag, a mobile flag and a SITE_GROUP reference;
  /// Initialize sets the active flag.
  /// </summary>
  [Serializable]
    public class SITE : DORVEZODataObject
    {
        #region Описание полей

        /// <summary>
        /// Four typed-field names and one reference name, pSiteGroup, which is resolved through the
        /// field's Value.
        /// </summary>
        public const string
            aSiteID = "SiteID",
            aDomainName = "DomainName",
            aIsActive = "IsActive",
            aIsMobile = "IsMobile",
            pSiteGroup = "SiteGroup";
        #endregion Описание полей

        #region Статические константы

        /// <summary>
        /// Web сайты
        /// </summary>
        public new const string ObjectDescription = "Web сайты";
        /// <summary>
        /// DORVEZO.SITE
        /// </summary>
        public const string _Entity = "DORVEZO.SITE";
        #endregion Статические константы

        #region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SITE(): base("DORVEZO.SITE")
        {
        }
		 
        /// <summary>
        /// Forwards a custom data name to the base so KernelGetObject() can reuse it.
        /// </summary>
        protected SITE(string DataName): base(DataName)
        {
        }

		/// <summary>
        /// Вызывается при загрузке объекта из БД.
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        protected SITE(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
		
        /// <summary>
        /// Deserialization constructor that forwards to the base and restores nothing itself.
        /// </summary>
        protected SITE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {} 
        #endregion Конструкторы

        #region Методы сущности

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при загрузке объекта)
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        /// <returns></returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Returns a SITE built from the given description, apartment and key.
            return new SITE(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при создании нового объекта)
        /// </summary>
        /// <returns></returns>
        protected override BaseObject KernelGetObject()
        {
            // Creates a new SITE under this object's DataName.
            return new SITE(DataName);
        }

        /// <summary>
        /// Calls base.Initialize first and then sets IsActive to true, so this assignment is the
        /// last write in the method and overrides whatever the base sets. The other Initialize
        /// overrides in the document set their default before the base call instead.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            IsActive.Value = true;
        }
        #endregion Методы сущности

        #region Описание полей

        public GuidField SiteID
        {
            get { return (GuidField)Fields[aSiteID]; }
        }

        public StringField DomainName
        {
            get { return (StringField)Fields[aDomainName]; }
        }

        /// <summary>
        /// IsActive and IsMobile are separate BoolField values; only IsActive gets a default,
        /// IsMobile stays as the base leaves it.
        /// </summary>
        public BoolField IsActive
        {
            get { return (BoolField)Fields[aIsActive]; }
        }

        public BoolField IsMobile
        {
            get { return (BoolField)Fields[aIsMobile]; }
        }

        public SITE_GROUP SiteGroup
        {
            get { return (SITE_GROUP)Fields[pSiteGroup].Value; }
            set { Fields[pSiteGroup].Value = value; }
        }
        #endregion Описание полей

        #region Критерии доступа

        /// <summary>
        /// Steps for the five constants, in the same order and with the same strings.
        /// </summary>
        public static readonly StepString
            /// <summary>
            /// SiteID
            /// </summary>
            siaSiteID = new StepString(aSiteID),
            /// <summary>
            /// Доменное имя
            /// </summary>
            siaDomainName = new StepString(aDomainName),
            /// <summary>
            /// Активен
            /// </summary>
            siaIsActive = new StepString(aIsActive),
            /// <summary>
            /// Используется для мобильной версии сайта
            /// </summary>
            siaIsMobile = new StepString(aIsMobile),
            /// <summary>
            /// SiteGroup
            /// </summary>
            sipSiteGroup = new StepString(pSiteGroup);

        #endregion Критерии доступа
    }

  /// <summary>
  /// City entity with a name, an ordering number, link and code strings, two corner coordinates,
  /// default phone settings, an AccessFlag choice, a region link, a KLADR city or district link,
  /// and four child lists. Validation requires exactly one of the two KLADR links to be set.
  /// </summary>
  [Serializable]
    public class SITE_AREA : DORVEZODataObject
    {
        #region Описание полей

        /// <summary>
        /// Names start with a for typed fields, chAccessFlag for the choice field, p for single
        /// references read through Value and c for ChildList collections.
        /// </summary>
        public const string
            aSiteAreaID = "SiteAreaID",
            aName = "Name",
            aOrderNum = "OrderNum",
            aHrefName = "HrefName",
            aCode = "Code",
            aLeftUpLatitude = "LeftUpLatitude",
            aLeftUpLongitude = "LeftUpLongitude",
            aRightDownLatitude = "RightDownLatitude",
            aRightDownLongitude = "RightDownLongitude",
            aTelCodeDefault = "TelCodeDefault",
            aTelNumberCountDefault = "TelNumberCountDefault",
            chAccessFlag = "AccessFlag",
            pSiteRegion = "SiteRegion",
            pCityKLADR = "CityKLADR",
            pRajonKLADR = "RajonKLADR",
            cPoliticalDistricts = "PoliticalDistricts",
            cMetroStations = "MetroStations",
            cRemoteLpus = "RemoteLpus",
            cRemoteServers = "RemoteServers";

        /// <summary>
        /// Константы 
        /// </summary>
        public static class _AccessFlag
        {
            /// <summary>
            /// _AccessFlag holds the int constants 2 and 4. Const values are copied into any code
            /// that uses them when that code is compiled, so changing one means rebuilding the code
            /// that uses it.
            /// </summary>
            public const int _2 = 2;
            public const int _4 = 4;
        }
        #endregion Описание полей

        #region Статические константы

        /// <summary>
        /// Города в регионе
        /// </summary>
        public new const string ObjectDescription = "Города в регионе";
        /// <summary>
        /// DORVEZO.SITE_AREA
        /// </summary>
        public const string _Entity = "DORVEZO.SITE_AREA";
        #endregion Статические константы

        #region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SITE_AREA(): base("DORVEZO.SITE_AREA")
        {
        }
		 
        /// <summary>
        /// Forwards a custom data name to the base; KernelGetObject() passes this object's DataName
        /// through it.
        /// </summary>
        protected SITE_AREA(string DataName): base(DataName)
        {
        }

		/// <summary>
        /// Вызывается при загрузке объекта из БД.
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        protected SITE_AREA(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
		
        /// <summary>
        /// Deserialization constructor; all restoring is left to the base.
        /// </summary>
        protected SITE_AREA(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {} 
        #endregion Конструкторы

        #region Методы сущности

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при загрузке объекта)
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        /// <returns></returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Returns a SITE_AREA built from the given description, apartment and key.
            return new SITE_AREA(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при создании нового объекта)
        /// </summary>
        /// <returns></returns>
        protected override BaseObject KernelGetObject()
        {
            // Creates a new SITE_AREA carrying this object's DataName.
            return new SITE_AREA(DataName);
        }

        /// <summary>
        /// Sets OrderNum from the number that COMMON_GEN_NUMBERS.GenerateNumber returns for this
        /// entity name and the "order_num_site_area" key. The call is made every time Initialize
        /// runs, and it comes before base.Initialize, so any OrderNum the base assigns afterwards
        /// replaces it.
        /// </summary>
        protected override void Initialize()
        {
            OrderNum.Value = COMMON_GEN_NUMBERS.GenerateNumber(_Entity, "order_num_site_area");						
			base.Initialize();
        }

        /// <summary>
        /// Adds one cross-field rule to the base errors: a SITE_AREA must point to a KLADR city or
        /// to a KLADR district, not both and not neither.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            ValidateErrorsCollection Result = base.InternalValidate(context);

			 // The XOR is true only when exactly one link is null. A city with no district gives
			 // false ^ true = true, so no error. Both null gives true ^ true = false, and both set
			 // gives false ^ false = false, and each of those adds the message. The message is
			 // attached to the district step, not the city step.
			 if (!((CityKLADR == null) ^ (RajonKLADR == null)))
				Result[this, sipRajonKLADR] = "Необходимо указать строго или город, или район из КЛАДРа.";
			

            // Returns base and local errors in one collection; at most one local entry is added.
            return Result;
        }
        #endregion Методы сущности

        #region Описание полей

        public GuidField SiteAreaID
        {
            get { return (GuidField)Fields[aSiteAreaID]; }
        }

        public StringField Name
        {
            get { return (StringField)Fields[aName]; }
        }

        public IntField OrderNum
        {
            get { return (IntField)Fields[aOrderNum]; }
        }

        public StringField HrefName
        {
            get { return (StringField)Fields[aHrefName]; }
        }

        public StringField Code
        {
            get { return (StringField)Fields[aCode]; }
        }

        /// <summary>
        /// Corner coordinates are held as strings, not numbers, so any numeric use of the bounding
        /// box has to parse these four values first.
        /// </summary>
        public StringField LeftUpLatitude
        {
            get { return (StringField)Fields[aLeftUpLatitude]; }
        }

        public StringField LeftUpLongitude
        {
            get { return (StringField)Fields[aLeftUpLongitude]; }
        }

        public StringField RightDownLatitude
        {
            get { return (StringField)Fields[aRightDownLatitude]; }
        }

        public StringField RightDownLongitude
        {
            get { return (StringField)Fields[aRightDownLongitude]; }
        }

        /// <summary>
        /// TelCodeDefault and TelNumberCountDefault are plain IntField values with no default or
        /// check in this class.
        /// </summary>
        public IntField TelCodeDefault
        {
            get { return (IntField)Fields[aTelCodeDefault]; }
        }

        public IntField TelNumberCountDefault
        {
            get { return (IntField)Fields[aTelNumberCountDefault]; }
        }

        /// <summary>
        /// Choice field whose int constants 2 and 4 are grouped in _AccessFlag above.
        /// </summary>
        public ChoiceField AccessFlag
        {
            get { return (ChoiceField)Fields[chAccessFlag]; }
        }

        public SITE_REGION SiteRegion
        {
            get { return (SITE_REGION)Fields[pSiteRegion].Value; }
            set { Fields[pSiteRegion].Value = value; }
        }

        /// <summary>
        /// CityKLADR and RajonKLADR each return null when unset, which is exactly what
        /// InternalValidate tests. Setting both, or clearing both, makes the entity fail
        /// validation.
        /// </summary>
        public CITY CityKLADR
        {
            get { return (CITY)Fields[pCityKLADR].Value; }
            set { Fields[pCityKLADR].Value = value; }
        }

        public RAJON RajonKLADR
        {
            get { return (RAJON)Fields[pRajonKLADR].Value; }
            set { Fields[pRajonKLADR].Value = value; }
        }

        /// <summary>
        /// Each child list is the ChildList object stored in Fields, returned as the same instance
        /// on every call.
        /// </summary>
        public ChildList PoliticalDistricts
        {
            get { return (ChildList)Fields[cPoliticalDistricts]; } 
        }

        public ChildList MetroStations
        {
            get { return (ChildList)Fields[cMetroStations]; } 
        }

        public ChildList RemoteLpus
        {
            get { return (ChildList)Fields[cRemoteLpus]; } 
        }

        public ChildList RemoteServers
        {
            get { return (ChildList)Fields[cRemoteServers]; } 
        }
        #endregion Описание полей

        #region Критерии доступа

        /// <summary>
        /// Steps for all nineteen constants. sipRajonKLADR also serves as the error key for the
        /// city-or-district rule above.
        /// </summary>
        public static readonly StepString
            /// <summary>
            /// SiteAreaID
            /// </summary>
            siaSiteAreaID = new StepString(aSiteAreaID),
            /// <summary>
            /// Название
            /// </summary>
            siaName = new StepString(aName),
            /// <summary>
            /// Порядковый номер
            /// </summary>
            siaOrderNum = new StepString(aOrderNum),
            /// <summary>
            /// Строка в ссылке
            /// </summary>
            siaHrefName = new StepString(aHrefName),
            /// <summary>
            /// Код
            /// </summary>
            siaCode = new StepString(aCode),
            /// <summary>
            /// Широта верхнего левого угла
            /// </summary>
            siaLeftUpLatitude = new StepString(aLeftUpLatitude),
            /// <summary>
            /// Долгота верхнего левого угла
            /// </summary>
            siaLeftUpLongitude = new StepString(aLeftUpLongitude),
            /// <summary>
            /// Широта нижнего правого угла
            /// </summary>
            siaRightDownLatitude = new StepString(aRightDownLatitude),
            /// <summary>
            /// Долгота нижнего правого угла
            /// </summary>
            siaRightDownLongitude = new StepString(aRightDownLongitude),
            /// <summary>
            /// TelCodeDefault
            /// </summary>
            siaTelCodeDefault = new StepString(aTelCodeDefault),
            /// <summary>
            /// TelNumberCountDefault
            /// </summary>
            siaTelNumberCountDefault = new StepString(aTelNumberCountDefault),
            /// <summary>
            /// AccessFlag
            /// </summary>
            sichAccessFlag = new StepString(chAccessFlag),
            /// <summary>
            /// SiteRegion
            /// </summary>
            sipSiteRegion = new StepString(pSiteRegion),
            /// <summary>
            /// Г.
            /// </summary>
            sipCityKLADR = new StepString(pCityKLADR),
            /// <summary>
            /// Р-Н
            /// </summary>
            sipRajonKLADR = new StepString(pRajonKLADR),
            /// <summary>
            /// Юрисдикции
            /// </summary>
            sicPoliticalDistricts = new StepString(cPoliticalDistricts),
            /// <summary>
            /// Метро
            /// </summary>
            sicMetroStations = new StepString(cMetroStations),
            /// <summary>
            /// ЛПУ
            /// </summary>
            sicRemoteLpus = new StepString(cRemoteLpus),
            /// <summary>
            /// Серверы в городе
            /// </summary>
            sicRemoteServers = new StepString(cRemoteServers);

        #endregion Критерии доступа
    }

  /// <summary>
  /// Counter entity storing a name, a JavaScript snippet as text, two choice values and a
  /// SITE_GROUP reference. It adds no defaults and no validation of its own.
  /// </summary>
  [Serializable]
    public class SITE_COUNTER : DORVEZODataObject
    {
        #region Описание полей

        /// <summary>
        /// Three typed-field names, two choice names starting with ch, and the SiteGroup reference
        /// read through the field's Value.
        /// </summary>
        public const string
            aSiteCounterID = "SiteCounterID",
            aName = "Name",
            aJavaScriptCode = "JavaScriptCode",
            chScheme = "Scheme",
            chPosition = "Position",
            pSiteGroup = "SiteGroup";

        /// <summary>
        /// Константы 
        /// </summary>
        public static class _Scheme
        {
            /// <summary>
            /// _Scheme holds the int constants 0 and 1; as const values they are compiled into the
            /// code that uses them.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
        }

        /// <summary>
        /// Константы 
        /// </summary>
        public static class _Position
        {
            /// <summary>
            /// _Position also holds 0 and 1. These values equal the _Scheme ones, so the enclosing
            /// class name is what tells them apart in code.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
        }
        #endregion Описание полей

        #region Статические константы

        /// <summary>
        /// Счетчик на сайте
        /// </summary>
        public new const string ObjectDescription = "Счетчик на сайте";
        /// <summary>
        /// DORVEZO.SITE_COUNTER
        /// </summary>
        public const string _Entity = "DORVEZO.SITE_COUNTER";
        #endregion Статические константы

        #region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SITE_COUNTER(): base("DORVEZO.SITE_COUNTER")
        {
        }
		 
        /// <summary>
        /// Forwards a custom data name to the base so KernelGetObject() can create instances under
        /// it.
        /// </summary>
        protected SITE_COUNTER(string DataName): base(DataName)
        {
        }

		/// <summary>
        /// Вызывается при загрузке объекта из БД.
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        protected SITE_COUNTER(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
		
        /// <summary>
        /// Deserialization constructor; the base restores all state.
        /// </summary>
        protected SITE_COUNTER(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {} 
        #endregion Конструкторы

        #region Методы сущности

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при загрузке объекта)
        /// </summary>
        /// <param name="od"></param>
        /// <param name="apartment"></param>
        /// <param name="pkValue"></param>
        /// <returns></returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Returns a SITE_COUNTER built from the given description, apartment and key.
            return new SITE_COUNTER(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание фактически возвращаемого объекта(вызывается при создании нового объекта)
        /// </summary>
        /// <returns></returns>
        protected override BaseObject KernelGetObject()
        {
            // Creates a new SITE_COUNTER carrying this object's DataName.
            return new SITE_COUNTER(DataName);
        }
        #endregion Методы сущности

        #region Описание полей

        public GuidField SiteCounterID
        {
            get { return (GuidField)Fields[aSiteCounterID]; }
        }

        public StringField Name
        {
            get { return (StringField)Fields[aName]; }
        }

        /// <summary>
        /// The snippet is stored in a plain StringField; this class neither changes nor checks its
        /// contents.
        /// </summary>
        public StringField JavaScriptCode
        {
            get { return (StringField)Fields[aJavaScriptCode]; }
        }

        /// <summary>
        /// Scheme and Position are separate ChoiceField values, each with its own constant group
        /// above.
        /// </summary>
        public ChoiceField Scheme
        {
            get { return (ChoiceField)Fields[chScheme]; }
        }

        public ChoiceField Position
        {
            get { return (ChoiceField)Fields[chPosition]; }
        }

        /// <summary>
        /// Reading casts the field's Value to SITE_GROUP, so an unset group returns null; assigning
        /// writes into the same Value.
        /// </summary>
        public SITE_GROUP SiteGroup
        {
            get { return (SITE_GROUP)Fields[pSiteGroup].Value; }
            set { Fields[pSiteGroup].Value = value; }
        }
        #endregion Описание полей

        #region Критерии доступа

        /// <summary>
        /// Steps for the six constants, static and shared by all instances like the other blocks in
        /// the document.
        /// </summary>
        public static readonly StepString
            /// <summary>
            /// SiteCounterID
            /// </summary>
            siaSiteCounterID = new StepString(aSiteCounterID),
            /// <summary>
            /// Примечание
            /// </summary>
            siaName = new StepString(aName),
            /// <summary>
            /// Код JavaScript
            /// </summary>
            siaJavaScriptCode = new StepString(aJavaScriptCode),
            /// <summary>
            /// Схема
            /// </summary>
            sichScheme = new StepString(chScheme),
            /// <summary>
            /// Поместить счетчик
            /// </summary>
            sichPosition = new StepString(chPosition),
            /// <summary>
            /// SiteGroup
            /// </summary>
            sipSiteGroup = new StepString(pSiteGroup);

        #endregion Критерии доступа
    }
}
