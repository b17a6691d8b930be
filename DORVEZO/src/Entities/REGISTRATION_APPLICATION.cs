/*
 * Defines a record type whose values all live in the inherited Fields collection, keyed by name.
 * Each property looks up its field with a string constant made by nameof, so a key always equals
 * its property's name. Scalar and choice properties return the typed field object itself. Parent
 * properties read and write that field's Value as a related object. Each key also has a StepString
 * twin, and the two KernelGetObject overrides let the base class create instances of this concrete
 * type.
 */
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Entities;
using System;
using System.Runtime.Serialization;
using RaldaVia.Entities;
using S = GEst.Expression.StepString;

namespace DORVEZO.Entities
{
    /// <summary>
    /// Paired with the protected SerializationInfo constructor, which passes stored state to the
    /// base class when an instance is deserialized.
    /// </summary>
    [Serializable]
    public class REGISTRATION_APPLICATION : DORVEZODataObject
    {
        #region DataType Underlyings

        /// <summary>
        /// Keys of plain data fields in Fields. Because each one uses nameof, renaming a property
        /// renames its key, and the lookup in the Data region still matches.
        /// </summary>
        public const string aRegistrationApplicationID = nameof(RegistrationApplicationID);
        public const string aLpuCode = nameof(LpuCode);
        public const string aStateNumber = nameof(StateNumber);
        public const string aCreationDT = nameof(CreationDT);
        public const string aFreeAddressString = nameof(FreeAddressString);
        public const string aTelNumber = nameof(TelNumber);
        public const string aBranchCode = nameof(BranchCode);
        public const string aComment = nameof(Comment);
        public const string aCommentsLpu = nameof(CommentsLpu);
        public const string aCreationProcessDate = nameof(CreationProcessDate);
        public const string aPolicyNumber = nameof(PolicyNumber);
        public const string aDocument = nameof(Document);
        public const string aLastName = nameof(LastName);
        public const string aFirstName = nameof(FirstName);
        public const string aFatherName = nameof(FatherName);
        public const string aBirthday = nameof(Birthday);
        public const string aSnilsNumber = nameof(SnilsNumber);
        public const string aCardFileDeletedData = nameof(CardFileDeletedData);

        #endregion

        #region DataType Steps

        /// <summary>
        /// StepString forms of the same keys, created once per type. Each wraps exactly the same
        /// name as its matching constant, for code that needs a path step instead of a plain
        /// string.
        /// </summary>
        public static readonly S siaRegistrationApplicationID = new S(nameof(RegistrationApplicationID));
        public static readonly S siaLpuCode = new S(nameof(LpuCode));
        public static readonly S siaStateNumber = new S(nameof(StateNumber));
        public static readonly S siaCreationDT = new S(nameof(CreationDT));
        public static readonly S siaFreeAddressString = new S(nameof(FreeAddressString));
        public static readonly S siaTelNumber = new S(nameof(TelNumber));
        public static readonly S siaBranchCode = new S(nameof(BranchCode));
        public static readonly S siaComment = new S(nameof(Comment));
        public static readonly S siaCommentsLpu = new S(nameof(CommentsLpu));
        public static readonly S siaCreationProcessDate = new S(nameof(CreationProcessDate));
        public static readonly S siaPolicyNumber = new S(nameof(PolicyNumber));
        public static readonly S siaDocument = new S(nameof(Document));
        public static readonly S siaLastName = new S(nameof(LastName));
        public static readonly S siaFirstName = new S(nameof(FirstName));
        public static readonly S siaFatherName = new S(nameof(FatherName));
        public static readonly S siaBirthday = new S(nameof(Birthday));
        public static readonly S siaSnilsNumber = new S(nameof(SnilsNumber));
        public static readonly S siaCardFileDeletedData = new S(nameof(CardFileDeletedData));

        #endregion

        #region Choice Underlyings

        /// <summary>
        /// Keys of the two fields that the Data region casts to ChoiceField.
        /// </summary>
        public const string chStatus = nameof(Status);
        public const string chReasonAttachments = nameof(ReasonAttachments);

        #endregion

        #region Choice Steps

        public static readonly S sichStatus = new S(nameof(Status));
        public static readonly S sichReasonAttachments = new S(nameof(ReasonAttachments));

        #endregion

        #region Parent Underlyings

        /// <summary>
        /// Keys of fields that hold a whole related object in their Value rather than a scalar.
        /// </summary>
        public const string pCardFile = nameof(CardFile);
        public const string pSex = nameof(Sex);
        public const string pLoginInfo = nameof(LoginInfo);

        #endregion

        #region Parent Steps

        public static readonly S sipCardFile = new S(nameof(CardFile));
        public static readonly S sipSex = new S(nameof(Sex));
        public static readonly S sipLoginInfo = new S(nameof(LoginInfo));

        #endregion

        #region Object Descripion Properties

        public const string ObjectDescription = "Заявка на прикрепление";
        /// <summary>
        /// Entity name that the public constructor hands to the base class.
        /// </summary>
        public const string _Entity = @"DORVEZO.REGISTRATION_APPLICATION";

        #endregion


        #region Constructors

        /// <summary>
        /// Binds a new instance to _Entity. Derived types use the protected string overload to
        /// supply their own name instead.
        /// </summary>
        public REGISTRATION_APPLICATION() : base(_Entity) { }

        protected REGISTRATION_APPLICATION(string DataName) : base(DataName) { }

        /// <summary>
        /// Builds an instance for a given primary key inside an Apartment; KernelGetObject calls
        /// it.
        /// </summary>
        protected REGISTRATION_APPLICATION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected REGISTRATION_APPLICATION(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Factory hook overridden so that base-class code creating objects through it gets this
        /// concrete type back, not the base type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new REGISTRATION_APPLICATION(od, apartment, pkValue);
        }

        /// <summary>
        /// Reuses the current DataName rather than _Entity, so a copy made from a derived instance
        /// keeps that instance's name.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new REGISTRATION_APPLICATION(DataName);
        }

        #endregion


        #region Data

        /// <summary>
        /// Every accessor in this region casts the entry found under its key. If Fields holds a
        /// different field type there, the cast throws InvalidCastException.
        /// </summary>
        public GuidField RegistrationApplicationID => (GuidField)Fields[aRegistrationApplicationID];

        public StringField LpuCode => (StringField)Fields[aLpuCode];

        public IntField StateNumber => (IntField)Fields[aStateNumber];

        public DateTimeField CreationDT => (DateTimeField)Fields[aCreationDT];

        public StringField FreeAddressString => (StringField)Fields[aFreeAddressString];

        public StringField TelNumber => (StringField)Fields[aTelNumber];

        public StringField BranchCode => (StringField)Fields[aBranchCode];

        public StringField Comment => (StringField)Fields[aComment];

        public StringField CommentsLpu => (StringField)Fields[aCommentsLpu];

        public DateTimeField CreationProcessDate => (DateTimeField)Fields[aCreationProcessDate];

        public StringField PolicyNumber => (StringField)Fields[aPolicyNumber];

        public StringField Document => (StringField)Fields[aDocument];

        public StringField LastName => (StringField)Fields[aLastName];

        public StringField FirstName => (StringField)Fields[aFirstName];

        public StringField FatherName => (StringField)Fields[aFatherName];

        public DateTimeField Birthday => (DateTimeField)Fields[aBirthday];

        public StringField SnilsNumber => (StringField)Fields[aSnilsNumber];

        public StringField CardFileDeletedData => (StringField)Fields[aCardFileDeletedData];

        /// <summary>
        /// The nested _Status class below holds integer constants 0 to 3 under the matching name.
        /// </summary>
        public ChoiceField Status => (ChoiceField)Fields[chStatus];

        public ChoiceField ReasonAttachments => (ChoiceField)Fields[chReasonAttachments];

        /// <summary>
        /// Getter casts Fields[pCardFile].Value, so a null Value yields null and a value of another
        /// type throws. Setter stores the object straight into that Value.
        /// </summary>
        public CARD_FILE CardFile { get => (CARD_FILE)(Fields[pCardFile].Value) ; set => Fields[pCardFile].Value = value; }

        /// <summary>
        /// Typed as ENUMS from the VCLib.Entities namespace rather than as a type from this
        /// namespace.
        /// </summary>
        public VCLib.Entities.ENUMS Sex { get => (VCLib.Entities.ENUMS)(Fields[pSex].Value) ; set => Fields[pSex].Value = value; }

        public LOGIN_INFO LoginInfo { get => (LOGIN_INFO)(Fields[pLoginInfo].Value) ; set => Fields[pLoginInfo].Value = value; }

        #endregion

        #region Static properties
        #endregion

        #region Inner Types
        /// <summary>
        /// Constants named after their own values; _0 and _1 are the only members.
        /// </summary>
        public static class _ReasonAttachments
        {
            #region Constants
                                                
            public const int _0 = 0;
                               
            public const int _1 = 1;
            #endregion
        }
        /// <summary>
        /// Four constants, 0 through 3, each named after its own value.
        /// </summary>
        public static class _Status
        {
            #region Constants
                                                
            public const int _0 = 0;
                               
            public const int _1 = 1;
                               
            public const int _2 = 2;
                               
            public const int _3 = 3;
            #endregion
        }
        #endregion

    }

}
