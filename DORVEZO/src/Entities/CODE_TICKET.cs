/*
 * Defines a code-ticket data object holding a Code string, a creation time, an extra parameter
 * string, a used flag, a TicketType choice and a pointer to LOGIN_INFO. Initialize stamps
 * CreationDT with the current UTC time and clears IsUsed before the base initialization runs. The
 * nested _TicketType class declares eight integer constants, 0 through 7, alongside the TicketType
 * choice.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
    [Serializable]
    public class CODE_TICKET : DORVEZODataObject
    {
        #region AttributeNames

        public const string aCodeTicketID = "CodeTicketID";

        public const string aCode = "Code";

        public const string aCreationDT = "CreationDT";

        public const string aAdditionalParam = "AdditionalParam";

        public const string aIsUsed = "IsUsed";
        #endregion

        #region PointerNames

        public const string pLoginInfo = "LoginInfo";

        #endregion

        #region ChoicesNames

        /// <summary>
        /// Choice names get their own region, apart from attributes and pointers; the accessor
        /// below returns this one as a ChoiceField.
        /// </summary>
        public const string chTicketType = "TicketType";

        #endregion

        #region ChildNames

        #endregion

        #region Idents

        public const string ObjectDescription = "Код-тикет";
        public const string _Entity = "DORVEZO.CODE_TICKET";
        public static readonly StepString siaCodeTicketID = new StepString("CodeTicketID");
        public static readonly StepString siaCode = new StepString("Code");
        public static readonly StepString siaCreationDT = new StepString("CreationDT");
        public static readonly StepString siaAdditionalParam = new StepString("AdditionalParam");
        public static readonly StepString siaIsUsed = new StepString("IsUsed");
        /// <summary>
        /// The sich prefix marks the choice field's step string, matching sia for attributes and
        /// sip for pointers.
        /// </summary>
        public static readonly StepString sichTicketType = new StepString("TicketType");
        public static readonly StepString sipLoginInfo = new StepString("LoginInfo");

        #endregion

        #region ControllingAttributes

        #endregion

        #region Initialize

        #endregion

        #region Constructors

        public CODE_TICKET() : base(_Entity)
        {
        }

        protected CODE_TICKET(string DataName) : base(DataName)
        {
        }

        protected CODE_TICKET(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected CODE_TICKET(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Overrides the base factory hook, so objects made through it are CODE_TICKET.
            return new CODE_TICKET(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Reuses this object's DataName for the new instance rather than _Entity.
            return new CODE_TICKET(DataName);
        }

        #endregion

        #region Properties

        #region AttributeProperties

        public GuidField CodeTicketID
        {
            get { return (GuidField) Fields[aCodeTicketID]; }
        }

        public StringField Code
        {
            get { return (StringField) Fields[aCode]; }
        }

        public DateTimeField CreationDT
        {
            // Set from DateTime.UtcNow in Initialize, so the stored value is UTC.
            get { return (DateTimeField) Fields[aCreationDT]; }
        }

        public StringField AdditionalParam
        {
            get { return (StringField) Fields[aAdditionalParam]; }
        }

        public BoolField IsUsed
        {
            // Starts false after Initialize; this class never sets it to true.
            get { return (BoolField) Fields[aIsUsed]; }
        }

        #endregion

        #region ChoiceProperties

        public ChoiceField TicketType
        {
            get { return (ChoiceField) Fields[chTicketType]; }
        }

        #endregion

        #region PointerProperties

        public LOGIN_INFO LoginInfo
        {
            get { return (LOGIN_INFO) Fields[pLoginInfo].Value; }
            set { Fields[pLoginInfo].Value = value; }
        }

        #endregion

        #region ChildProperties

        #endregion

        #endregion

        #region Methods

        protected override void Initialize()
        {
            // The defaults are written before base.Initialize, so the base initialization runs
            // with CreationDT and IsUsed already set. The timestamp is the moment Initialize runs.
            CreationDT.Value = DateTime.UtcNow;
            IsUsed.Value = false;
            base.Initialize();
        }

        #endregion

        #region _TicketType

        /// <summary>
        /// Each constant equals the number in its name, so the names add nothing beyond the
        /// integers 0 to 7.
        /// </summary>
        public static class _TicketType
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
            public const int _6 = 6;
            public const int _7 = 7;
        }

        #endregion
    }
}
