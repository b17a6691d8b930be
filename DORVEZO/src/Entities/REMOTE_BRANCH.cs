/*
 * Defines a branch record in the same name-keyed style: each property reaches its field in Fields
 * through a nameof constant, and a StepString twin exists for path building. Beyond scalar, choice
 * and parent fields, it has link fields that hold single related objects and child lists reached
 * as ChildList. Static GetInstance helpers create or load instances, through a given Apartment or
 * the base class. Initialize fills defaults, creates an address and seven worktime children.
 * InternalValidate rejects a Code shared with another branch of the same parent, and
 * GetRequiredAttributes names the sibling codes that this check reads.
 */
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Entities;
using GEst.Expression;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using RaldaVia.Entities;
using L = GEst.Expression.Path;
using S = GEst.Expression.StepString;

namespace DORVEZO.Entities
{
    /// <summary>
    /// Serialization works with the protected SerializationInfo constructor, which forwards to the
    /// base class.
    /// </summary>
    [Serializable]
    public class REMOTE_BRANCH : DORVEZODataObject
    {
        #region DataType Underlyings

        /// <summary>
        /// Keys of plain data fields. nameof keeps each key equal to its property name, so a rename
        /// cannot break the lookup.
        /// </summary>
        public const string aRemoteBranchID = nameof(RemoteBranchID);
        public const string aCode = nameof(Code);
        public const string aName = nameof(Name);
        public const string aAboutHtml = nameof(AboutHtml);
        public const string aTerritoryHtml = nameof(TerritoryHtml);
        public const string aServicesHtml = nameof(ServicesHtml);
        public const string aStructureHtml = nameof(StructureHtml);
        public const string aShortName = nameof(ShortName);
        public const string aPictureD16 = nameof(PictureD16);
        public const string aOrderNum = nameof(OrderNum);
        public const string aAddressString = nameof(AddressString);
        public const string aHasCenterHealth = nameof(HasCenterHealth);
        public const string aIsActive = nameof(IsActive);
        public const string aContactsHtml = nameof(ContactsHtml);
        public const string aOMSFlag = nameof(OMSFlag);
        public const string aDMSFlag = nameof(DMSFlag);
        public const string aMoneyFlag = nameof(MoneyFlag);
        public const string aFormedScheduleDate = nameof(FormedScheduleDate);
        public const string aConsaltingFlag = nameof(ConsaltingFlag);
        public const string aHoliday = nameof(Holiday);
        public const string aStructedInfo = nameof(StructedInfo);
        public const string aTerritoryHash = nameof(TerritoryHash);
        public const string aPersonnelHash = nameof(PersonnelHash);
        public const string aServiceHash = nameof(ServiceHash);
        public const string aStructuredBed = nameof(StructuredBed);
        public const string aRating = nameof(Rating);
        public const string aRatingCountVotes = nameof(RatingCountVotes);
        public const string aCountDaysDisplaySchedule = nameof(CountDaysDisplaySchedule);

        #endregion

        #region DataType Steps

        /// <summary>
        /// StepString forms of the data keys. InternalValidate uses siaCode as the error key, and
        /// GetRequiredAttributes uses it as the final step of a path.
        /// </summary>
        public static readonly S siaRemoteBranchID = new S(nameof(RemoteBranchID));
        public static readonly S siaCode = new S(nameof(Code));
        public static readonly S siaName = new S(nameof(Name));
        public static readonly S siaAboutHtml = new S(nameof(AboutHtml));
        public static readonly S siaTerritoryHtml = new S(nameof(TerritoryHtml));
        public static readonly S siaServicesHtml = new S(nameof(ServicesHtml));
        public static readonly S siaStructureHtml = new S(nameof(StructureHtml));
        public static readonly S siaShortName = new S(nameof(ShortName));
        public static readonly S siaPictureD16 = new S(nameof(PictureD16));
        public static readonly S siaOrderNum = new S(nameof(OrderNum));
        public static readonly S siaAddressString = new S(nameof(AddressString));
        public static readonly S siaHasCenterHealth = new S(nameof(HasCenterHealth));
        public static readonly S siaIsActive = new S(nameof(IsActive));
        public static readonly S siaContactsHtml = new S(nameof(ContactsHtml));
        public static readonly S siaOMSFlag = new S(nameof(OMSFlag));
        public static readonly S siaDMSFlag = new S(nameof(DMSFlag));
        public static readonly S siaMoneyFlag = new S(nameof(MoneyFlag));
        public static readonly S siaFormedScheduleDate = new S(nameof(FormedScheduleDate));
        public static readonly S siaConsaltingFlag = new S(nameof(ConsaltingFlag));
        public static readonly S siaHoliday = new S(nameof(Holiday));
        public static readonly S siaStructedInfo = new S(nameof(StructedInfo));
        public static readonly S siaTerritoryHash = new S(nameof(TerritoryHash));
        public static readonly S siaPersonnelHash = new S(nameof(PersonnelHash));
        public static readonly S siaServiceHash = new S(nameof(ServiceHash));
        public static readonly S siaStructuredBed = new S(nameof(StructuredBed));
        public static readonly S siaRating = new S(nameof(Rating));
        public static readonly S siaRatingCountVotes = new S(nameof(RatingCountVotes));
        public static readonly S siaCountDaysDisplaySchedule = new S(nameof(CountDaysDisplaySchedule));

        #endregion

        #region Choice Underlyings

        /// <summary>
        /// Keys of the four fields that the Data region casts to ChoiceField.
        /// </summary>
        public const string chLpuType = nameof(LpuType);
        public const string chCategory = nameof(Category);
        public const string chServices = nameof(Services);
        public const string chAdminAccess = nameof(AdminAccess);

        #endregion

        #region Choice Steps

        public static readonly S sichLpuType = new S(nameof(LpuType));
        public static readonly S sichCategory = new S(nameof(Category));
        public static readonly S sichServices = new S(nameof(Services));
        public static readonly S sichAdminAccess = new S(nameof(AdminAccess));

        #endregion

        #region Parent Underlyings

        /// <summary>
        /// Keys of parent fields, whose Value holds the related object.
        /// </summary>
        public const string pRemoteLpu = nameof(RemoteLpu);
        public const string pAddress = nameof(Address);
        public const string pBranchManager = nameof(BranchManager);

        #endregion

        #region Parent Steps

        public static readonly S sipRemoteLpu = new S(nameof(RemoteLpu));
        public static readonly S sipAddress = new S(nameof(Address));
        public static readonly S sipBranchManager = new S(nameof(BranchManager));

        #endregion

        #region Link Underlyings

        /// <summary>
        /// Keys of link fields, which also hold a single related object in Value, with accessors
        /// shaped like the parent ones.
        /// </summary>
        public const string lRemoteBranchPicture = nameof(RemoteBranchPicture);
        public const string lRemoteBranchPicturePreview = nameof(RemoteBranchPicturePreview);
        public const string lEstimate = nameof(Estimate);

        #endregion

        #region Link Steps

        public static readonly S silRemoteBranchPicture = new S(nameof(RemoteBranchPicture));
        public static readonly S silRemoteBranchPicturePreview = new S(nameof(RemoteBranchPicturePreview));
        public static readonly S silEstimate = new S(nameof(Estimate));

        #endregion

        #region Child Underlyings

        /// <summary>
        /// Keys of child collections. Each field is cast to ChildList.
        /// </summary>
        public const string cBranchContacts = nameof(BranchContacts);
        public const string cNews = nameof(News);
        public const string cQuestions = nameof(Questions);
        public const string cComplaints = nameof(Complaints);
        public const string cRemoteBranchWorktimes = nameof(RemoteBranchWorktimes);
        public const string cRemoteBranchMedicalServices = nameof(RemoteBranchMedicalServices);
        public const string cPersonnelLpus = nameof(PersonnelLpus);
        public const string cRemoteBranchStates = nameof(RemoteBranchStates);
        public const string cReviews = nameof(Reviews);
        public const string cCommentators = nameof(Commentators);
        public const string cRemoteBranchBeds = nameof(RemoteBranchBeds);
        public const string cCardFileRemoteBranchs = nameof(CardFileRemoteBranchs);
        public const string cServicePayDocs = nameof(ServicePayDocs);

        #endregion

        #region Child Steps

        /// <summary>
        /// StepString forms of the child keys.
        /// </summary>
        public static readonly S sicBranchContacts = new S(nameof(BranchContacts));
        public static readonly S sicNews = new S(nameof(News));
        public static readonly S sicQuestions = new S(nameof(Questions));
        public static readonly S sicComplaints = new S(nameof(Complaints));
        public static readonly S sicRemoteBranchWorktimes = new S(nameof(RemoteBranchWorktimes));
        public static readonly S sicRemoteBranchMedicalServices = new S(nameof(RemoteBranchMedicalServices));
        public static readonly S sicPersonnelLpus = new S(nameof(PersonnelLpus));
        public static readonly S sicRemoteBranchStates = new S(nameof(RemoteBranchStates));
        public static readonly S sicReviews = new S(nameof(Reviews));
        public static readonly S sicCommentators = new S(nameof(Commentators));
        public static readonly S sicRemoteBranchBeds = new S(nameof(RemoteBranchBeds));
        public static readonly S sicCardFileRemoteBranchs = new S(nameof(CardFileRemoteBranchs));
        public static readonly S sicServicePayDocs = new S(nameof(ServicePayDocs));

        #endregion

        #region Object Descripion Properties

        public const string ObjectDescription = "Филиал удаленного ЛПУ";
        /// <summary>
        /// Entity name used by the public constructor and passed to both GetInstance helpers.
        /// </summary>
        public const string _Entity = @"DORVEZO.REMOTE_BRANCH";

        #endregion


        #region Constructors

        /// <summary>
        /// New instance bound to _Entity. Derived types pass their own name through the protected
        /// string overload.
        /// </summary>
        public REMOTE_BRANCH() : base(_Entity) { }

        protected REMOTE_BRANCH(string DataName) : base(DataName) { }

        /// <summary>
        /// Used by KernelGetObject to build an instance for a known primary key inside an
        /// Apartment.
        /// </summary>
        protected REMOTE_BRANCH(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected REMOTE_BRANCH(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Overridden so that base-class creation through this hook yields REMOTE_BRANCH rather
        /// than the base type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new REMOTE_BRANCH(od, apartment, pkValue);
        }

        /// <summary>
        /// Keeps the current DataName, so copies of a derived instance carry that instance's name,
        /// not _Entity.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new REMOTE_BRANCH(DataName);
        }

        /// <summary>
        /// With no apartment, the static base GetInstance is used; otherwise the apartment's own
        /// GetInstance. isNew defaults to true. In both cases the result is cast, which throws if
        /// the created object is not a REMOTE_BRANCH.
        /// </summary>
        public static REMOTE_BRANCH GetInstance(bool isNew = true, Apartment apartment = null)
        {
            return apartment == null
                ? (REMOTE_BRANCH)GetInstance(_Entity, isNew)
                : (REMOTE_BRANCH)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Same routing as the overload above, but passes a primary key, so it asks for an existing
        /// object rather than a new one.
        /// </summary>
        public static REMOTE_BRANCH GetInstance(object primaryKey, Apartment apartment = null)
        {
            return apartment == null
                ? (REMOTE_BRANCH)GetInstance(_Entity, primaryKey)
                : (REMOTE_BRANCH)apartment.GetInstance(_Entity, primaryKey);
        } 

        #endregion


        #region Data

        /// <summary>
        /// Every accessor here casts what Fields holds under its key. A field of another type under
        /// that key throws InvalidCastException.
        /// </summary>
        public GuidField RemoteBranchID => (GuidField)Fields[aRemoteBranchID];

        public StringField Code => (StringField)Fields[aCode];

        public StringField Name => (StringField)Fields[aName];

        public StringField AboutHtml => (StringField)Fields[aAboutHtml];

        public StringField TerritoryHtml => (StringField)Fields[aTerritoryHtml];

        public StringField ServicesHtml => (StringField)Fields[aServicesHtml];

        public StringField StructureHtml => (StringField)Fields[aStructureHtml];

        public StringField ShortName => (StringField)Fields[aShortName];

        public StringField PictureD16 => (StringField)Fields[aPictureD16];

        /// <summary>
        /// Initialize sets this to 0 on a new branch.
        /// </summary>
        public IntField OrderNum => (IntField)Fields[aOrderNum];

        public StringField AddressString => (StringField)Fields[aAddressString];

        public BoolField HasCenterHealth => (BoolField)Fields[aHasCenterHealth];

        /// <summary>
        /// Initialize sets this to true, so a new branch starts active. All the other flags in this
        /// region start false.
        /// </summary>
        public BoolField IsActive => (BoolField)Fields[aIsActive];

        public StringField ContactsHtml => (StringField)Fields[aContactsHtml];

        public BoolField OMSFlag => (BoolField)Fields[aOMSFlag];

        public BoolField DMSFlag => (BoolField)Fields[aDMSFlag];

        public BoolField MoneyFlag => (BoolField)Fields[aMoneyFlag];

        public StringField FormedScheduleDate => (StringField)Fields[aFormedScheduleDate];

        public BoolField ConsaltingFlag => (BoolField)Fields[aConsaltingFlag];

        public StringField Holiday => (StringField)Fields[aHoliday];

        /// <summary>
        /// Initialize sets this to 0x00.
        /// </summary>
        public ByteField StructedInfo => (ByteField)Fields[aStructedInfo];

        public StringField TerritoryHash => (StringField)Fields[aTerritoryHash];

        public StringField PersonnelHash => (StringField)Fields[aPersonnelHash];

        public StringField ServiceHash => (StringField)Fields[aServiceHash];

        public BoolField StructuredBed => (BoolField)Fields[aStructuredBed];

        /// <summary>
        /// Initialize starts Rating at 0, with RatingCountVotes also at 0.
        /// </summary>
        public DecimalField Rating => (DecimalField)Fields[aRating];

        public IntField RatingCountVotes => (IntField)Fields[aRatingCountVotes];

        /// <summary>
        /// Initialize sets this to 60.
        /// </summary>
        public IntField CountDaysDisplaySchedule => (IntField)Fields[aCountDaysDisplaySchedule];

        public ChoiceField LpuType => (ChoiceField)Fields[chLpuType];

        public ChoiceField Category => (ChoiceField)Fields[chCategory];

        /// <summary>
        /// Initialize starts this at 0, which matches none of the _Services constants.
        /// </summary>
        public ChoiceField Services => (ChoiceField)Fields[chServices];

        public ChoiceField AdminAccess => (ChoiceField)Fields[chAdminAccess];

        /// <summary>
        /// Getter casts the stored Value, so null gives null and a wrong type throws.
        /// InternalValidate dereferences this value without a null check.
        /// </summary>
        public REMOTE_LPU RemoteLpu { get => (REMOTE_LPU)(Fields[pRemoteLpu].Value) ; set => Fields[pRemoteLpu].Value = value; }

        /// <summary>
        /// Always set by Initialize on a new instance. InternalValidate calls Validate on it
        /// directly.
        /// </summary>
        public ADDRESS Address { get => (ADDRESS)(Fields[pAddress].Value) ; set => Fields[pAddress].Value = value; }

        public PERSONNEL BranchManager { get => (PERSONNEL)(Fields[pBranchManager].Value) ; set => Fields[pBranchManager].Value = value; }

        /// <summary>
        /// Link property: reads and writes Fields[lRemoteBranchPicture].Value, cast to the picture
        /// type.
        /// </summary>
        public REMOTE_BRANCH_PICTURE RemoteBranchPicture { get => (REMOTE_BRANCH_PICTURE)(Fields[lRemoteBranchPicture].Value) ; set => Fields[lRemoteBranchPicture].Value = value; }

        public REMOTE_BRANCH_PICTURE_PREVIEW RemoteBranchPicturePreview { get => (REMOTE_BRANCH_PICTURE_PREVIEW)(Fields[lRemoteBranchPicturePreview].Value) ; set => Fields[lRemoteBranchPicturePreview].Value = value; }

        public ESTIMATE_BRANCH Estimate { get => (ESTIMATE_BRANCH)(Fields[lEstimate].Value) ; set => Fields[lEstimate].Value = value; }

        /// <summary>
        /// Collection properties return the field itself cast to ChildList. Initialize calls
        /// AddNewChild on RemoteBranchWorktimes.
        /// </summary>
        public ChildList BranchContacts => (ChildList)Fields[cBranchContacts];

        public ChildList News => (ChildList)Fields[cNews];

        public ChildList Questions => (ChildList)Fields[cQuestions];

        public ChildList Complaints => (ChildList)Fields[cComplaints];

        /// <summary>
        /// Initialize adds seven entries here, one for each value from 1 to 7.
        /// </summary>
        public ChildList RemoteBranchWorktimes => (ChildList)Fields[cRemoteBranchWorktimes];

        public ChildList RemoteBranchMedicalServices => (ChildList)Fields[cRemoteBranchMedicalServices];

        public ChildList PersonnelLpus => (ChildList)Fields[cPersonnelLpus];

        public ChildList RemoteBranchStates => (ChildList)Fields[cRemoteBranchStates];

        public ChildList Reviews => (ChildList)Fields[cReviews];

        public ChildList Commentators => (ChildList)Fields[cCommentators];

        public ChildList RemoteBranchBeds => (ChildList)Fields[cRemoteBranchBeds];

        public ChildList CardFileRemoteBranchs => (ChildList)Fields[cCardFileRemoteBranchs];

        public ChildList ServicePayDocs => (ChildList)Fields[cServicePayDocs];

        #endregion

        #region Static properties
        #endregion

        #region Inner Types
        /// <summary>
        /// Holds the single constant 1. Initialize sets AdminAccess to 0, and GetRequiredAttributes
        /// lists AdminAccess as required during validation.
        /// </summary>
        public static class _AdminAccess
        {
            #region Constants
                                                
            public const int _1 = 1;
            #endregion
        }
        /// <summary>
        /// Constants 1 through 7. Initialize picks 1 as the default for Category.
        /// </summary>
        public static class _Category
        {
            #region Constants
                                                
            public const int _1 = 1;
                               
            public const int _2 = 2;
                               
            public const int _3 = 3;
                               
            public const int _4 = 4;
                               
            public const int _5 = 5;
                               
            public const int _6 = 6;
                               
            public const int _7 = 7;
            #endregion
        }
        /// <summary>
        /// Constants 1 through 4. Initialize picks 1 as the default for LpuType.
        /// </summary>
        public static class _LpuType
        {
            #region Constants
                                                
            public const int _1 = 1;
                               
            public const int _2 = 2;
                               
            public const int _3 = 3;
                               
            public const int _4 = 4;
            #endregion
        }
        /// <summary>
        /// Each constant is a distinct power of two from 2 to 256, so a sum is unambiguous. For
        /// example, 2 + 8 = 10 can only come from _2 and _8. Initialize starts Services at 0, which
        /// includes none.
        /// </summary>
        public static class _Services
        {
            #region Constants
                                                
            public const int _2 = 2;
                               
            public const int _4 = 4;
                               
            public const int _8 = 8;
                               
            public const int _16 = 16;
                               
            public const int _32 = 32;
                               
            public const int _64 = 64;
                               
            public const int _128 = 128;
                               
            public const int _256 = 256;
            #endregion
        }
        #endregion


        #region Required

        /// <summary>
        /// Calls base.Initialize first, so the base setup runs before these defaults overwrite
        /// field values.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            HasCenterHealth.Value = false;
            OrderNum.Value = 0;
            LpuType.Value = 1;
            Category.Value = 1;
            OMSFlag.Value = false;
            DMSFlag.Value = false;
            MoneyFlag.Value = false;
            ConsaltingFlag.Value = false;
            StructedInfo.Value = 0x00;
            IsActive.Value = true;
            StructuredBed.Value = false;
            Rating.Value = 0;
            RatingCountVotes.Value = 0;
            Services.Value = 0;
            // Creates a fresh address in the same Apartment, with isNew true. This is what keeps
            // InternalValidate's call to Address.Validate from hitting null on a new branch.
            Address = (ADDRESS)Apartment.GetInstance("DORVEZO.ADDRESS", true);
            // Adds one worktime child for each i from 1 to 7. Each child's DaysOfWeek is looked up
            // in the current enum holder under "DaysOfWeek" with key i.
            for (int i = 1; i <= 7; i++)
            {
                ((REMOTE_BRANCH_WORKTIME)RemoteBranchWorktimes.AddNewChild()).DaysOfWeek = BaseEnumHolder.CurrentHolder["DaysOfWeek", i, null];
            }

            // AdminAccess starts at 0, and CountDaysDisplaySchedule at 60 days of schedule.
            AdminAccess.Value = 0;
            CountDaysDisplaySchedule.Value = 60;
        }
        /// <summary>
        /// Starts from the base errors, adds every error from the owned address, then compares this
        /// branch's Code with each sibling under the same RemoteLpu.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            ValidateErrorsCollection result = base.InternalValidate(context);
            result.Join(Address.Validate(context));

            // The parent's RemoteBranchs can include this branch itself, so the ID test below
            // skips it. Throws if RemoteLpu is null.
            foreach (REMOTE_BRANCH rb in RemoteLpu.RemoteBranchs)
            {
                // Example: siblings A and B both have Code "01". Validating A, B has a different
                // ID and an equal code, so the error is set. A branch compared with itself is
                // skipped because its IDs match.
                if (rb.RemoteBranchID.Value != RemoteBranchID.Value && rb.Code.Value == Code.Value)
                {
                    // The error is keyed by this object and siaCode. Several duplicates assign the
                    // same key again rather than adding new keys.
                    result[this, siaCode] = "Филиал с таким кодом уже существует в текущем ЛПУ.";
                }
            }

            return result;
        }
        /// <summary>
        /// Extends the base list only when the context is a ValidationContext, naming the data that
        /// InternalValidate reads.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            PathsCollection res = base.GetRequiredAttributes(context);

            if (context is ValidationContext)
            {
                // Path RemoteLpu → RemoteBranchs → Code covers the sibling codes compared during
                // validation.
                res.Add(new L(sipRemoteLpu, REMOTE_LPU.sicRemoteBranchs, siaCode));
                // Nests the address's own required attributes under the Address step, matching the
                // Address.Validate call in InternalValidate.
                res.GetCollection(sipAddress).Add(GetRequiredAttributes("DORVEZO.ADDRESS", context));
                // Marks AdminAccess as required during validation.
                res.Add(sichAdminAccess);
            }
            return res;
        }
        #endregion
    }
}
