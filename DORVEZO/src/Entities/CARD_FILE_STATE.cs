/*
 * Defines the card-file state entity, which holds an identifier, a UTC creation time, a state
 * number and pointers to its owning CARD_FILE_REMOTE_BRANCH and to a REMOTE_BRANCH_STATE.
 * Initialize stamps CreationDT when an object is set up, and CalculateAttribute derives
 * LocalCreationDT from that stored time on request. The parent CARD_FILE_REMOTE_BRANCH reads
 * StateNumber from each of its CardFileStates children to build its joined CardFileStatesNumbers
 * text. The KernelGetObject overrides let the base class build instances of this exact type.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
    /// <summary>
    /// One attachment area of a card file in a remote branch; the creation time is kept in UTC.
    /// </summary>
    [Serializable]
    public class CARD_FILE_STATE : DORVEZODataObject
    {
        #region AttributeNames

        public const string aCardFileStateID = "CardFileStateID";

        public const string aCreationDT = "CreationDT";

        /// <summary>
        /// The parent's CardFileStatesNumbers calculation calls Value.ToString on this field for
        /// every child, so a state left without a number breaks that calculation.
        /// </summary>
        public const string aStateNumber = "StateNumber";

        /// <summary>
        /// Computed attribute with no typed property; it is produced in CalculateAttribute.
        /// </summary>
        public const string aLocalCreationDT = "LocalCreationDT";
        #endregion

        #region PointerNames

        /// <summary>
        /// Names the pointer to the CARD_FILE_REMOTE_BRANCH attachment that this state belongs to.
        /// </summary>
        public const string pCardFileRemoteBranch = "CardFileRemoteBranch";
        public const string pRemoteBranchState = "RemoteBranchState";
        #endregion

        #region ChildNames

        #endregion

        #region Idents

        public const string ObjectDescription = "Участок прикрепления";
        /// <summary>
        /// Passed to the base class by the public parameterless constructor, which is the
        /// constructor used to create a new state.
        /// </summary>
        public const string _Entity = "DORVEZO.CARD_FILE_STATE";
        /// <summary>
        /// Each StepString ident repeats the string of the attribute or pointer name constant with
        /// the same suffix, so the two must be kept identical when either is renamed.
        /// </summary>
        public static readonly StepString siaCardFileStateID = new StepString("CardFileStateID");
        public static readonly StepString siaCreationDT = new StepString("CreationDT");
        public static readonly StepString siaStateNumber = new StepString("StateNumber");
        public static readonly StepString sipCardFileRemoteBranch = new StepString("CardFileRemoteBranch");
        public static readonly StepString sipRemoteBranchState = new StepString("RemoteBranchState");
        public static readonly StepString siaLocalCreationDT = new StepString("LocalCreationDT");

        #endregion

        #region ControllingAttributes

        #endregion

        #region Initialize

        #endregion

        #region Constructors

        public CARD_FILE_STATE() : base(_Entity)
        {
        }

        protected CARD_FILE_STATE(string DataName) : base(DataName)
        {
        }

        protected CARD_FILE_STATE(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected CARD_FILE_STATE(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Called by the base class so that objects it loads by primary key are CARD_FILE_STATE
        /// instances and keep these overrides.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new CARD_FILE_STATE(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new CARD_FILE_STATE(DataName);
        }

        #endregion

        #region Properties

        #region AttributeProperties

        public GuidField CardFileStateID
        {
            get { return (GuidField) Fields[aCardFileStateID]; }
        }

        public DateTimeField CreationDT
        {
            get { return (DateTimeField) Fields[aCreationDT]; }
        }

        /// <summary>
        /// Typed as IntField, so the parent gets plain integers to join, such as "3, 7, 12".
        /// </summary>
        public IntField StateNumber
        {
            get { return (IntField) Fields[aStateNumber]; }
        }

        #endregion

        #region PointerProperties

        public CARD_FILE_REMOTE_BRANCH CardFileRemoteBranch
        {
            get { return (CARD_FILE_REMOTE_BRANCH) Fields[pCardFileRemoteBranch].Value; }
            set { Fields[pCardFileRemoteBranch].Value = value; }
        }
        public REMOTE_BRANCH_STATE RemoteBranchState
        {
            get { return (REMOTE_BRANCH_STATE) Fields[pRemoteBranchState].Value; }
            set { Fields[pRemoteBranchState].Value = value; }
        }
        #endregion

        #region ChildProperties

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// CreationDT is stamped in UTC before base initialisation runs.
        /// </summary>
        protected override void Initialize()
        {
            // DateTime.UtcNow has Kind Utc, which is the kind the LocalCreationDT conversion
            // treats as universal time and shifts to local time.
            CreationDT.Value = DateTime.UtcNow;
            base.Initialize();
        }

        /// <summary>
        /// Computes LocalCreationDT from CreationDT; other attributes go to the base calculation.
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            // Example: on a server at UTC+3, a state created at 09:00 UTC yields a LocalCreationDT
            // of 12:00, while CreationDT itself stays 09:00.
            if (of.Description.Name == aLocalCreationDT)
            {
                // Converts the stored UTC time to the server's local time zone, not the client's.
                of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
                // Return early so the base calculation does not replace the converted value.
                return;
            }
            // Every attribute other than LocalCreationDT, including CreationDT and StateNumber, is
            // handled here.
            base.CalculateAttribute(of, step);
        }

        #endregion
    }
}
