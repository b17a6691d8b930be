/*
 * Defines a data object with pointers to a REMOTE_BRANCH and a CARD_FILE_REMOTE_LPU, and a child
 * list named CardFileStates. Its values live in the inherited Fields collection and are looked up
 * by the string name constants below. The typed properties only cast what that collection returns.
 * The one computed attribute, CardFileStatesNumbers, is built on demand in CalculateAttribute by
 * walking the CardFileStates children. Every other attribute falls through to the base
 * calculation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
    [Serializable]
    public class CARD_FILE_REMOTE_BRANCH : DORVEZODataObject
    {
        #region AttributeNames

        public const string aCardFileRemoteBranchID = "CardFileRemoteBranchID";

        public const string aCardFileStatesNumbers = "CardFileStatesNumbers";

        #endregion

        #region PointerNames

        public const string pRemoteBranch = "RemoteBranch";
        public const string pCardFileRemoteLpu = "CardFileRemoteLpu";
        #endregion

        #region ChildNames

        public const string cCardFileStates = "CardFileStates";

        #endregion

        #region Idents

        public const string ObjectDescription = "Прикрепление в филиале ЛПУ";
        public const string _Entity = "DORVEZO.CARD_FILE_REMOTE_BRANCH";
        /// <summary>
        /// These step strings are built from their own literals, separate from the name constants
        /// above. Renaming an attribute means changing both the constant and the matching
        /// StepString.
        /// </summary>
        public static readonly StepString siaCardFileRemoteBranchID = new StepString("CardFileRemoteBranchID");
        public static readonly StepString sipRemoteBranch = new StepString("RemoteBranch");
        public static readonly StepString sipCardFileRemoteLpu = new StepString("CardFileRemoteLpu");
        public static readonly StepString sicCardFileStates = new StepString("CardFileStates");
        public static readonly StepString siaCardFileStatesNumbers = new StepString("CardFileStatesNumbers");

        #endregion

        #region ControllingAttributes

        #endregion

        #region Initialize

        #endregion

        #region Constructors

        public CARD_FILE_REMOTE_BRANCH() : base(_Entity)
        {
        }

        protected CARD_FILE_REMOTE_BRANCH(string DataName) : base(DataName)
        {
        }

        protected CARD_FILE_REMOTE_BRANCH(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected CARD_FILE_REMOTE_BRANCH(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Overrides the base factory hook, so objects made through it are this exact type,
            // loaded with the given description, apartment and primary key.
            return new CARD_FILE_REMOTE_BRANCH(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Uses this object's DataName rather than _Entity, so the new object keeps whatever
            // entity name the current one was built with.
            return new CARD_FILE_REMOTE_BRANCH(DataName);
        }

        #endregion

        #region Properties

        #region AttributeProperties

        public GuidField CardFileRemoteBranchID
        {
            get { return (GuidField) Fields[aCardFileRemoteBranchID]; }
        }

        #endregion

        #region PointerProperties

        public REMOTE_BRANCH RemoteBranch
        {
            // A null field value casts to null, so an unset RemoteBranch reads as null. A value of
            // any other type throws InvalidCastException.
            get { return (REMOTE_BRANCH) Fields[pRemoteBranch].Value; }
            set { Fields[pRemoteBranch].Value = value; }
        }
        public CARD_FILE_REMOTE_LPU CardFileRemoteLpu
        {
            get { return (CARD_FILE_REMOTE_LPU) Fields[pCardFileRemoteLpu].Value; }
            set { Fields[pCardFileRemoteLpu].Value = value; }
        }
        #endregion

        #region ChildProperties

        public ChildList CardFileStates
        {
            get { return (ChildList) Fields[cCardFileStates]; }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Fills CardFileStatesNumbers by joining each child state's StateNumber with ", ", in the
        /// order the child list enumerates. For example, states numbered 3 and 7 give "3, 7", and
        /// no children give an empty string.
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            if (of.Description.Name == aCardFileStatesNumbers)
            {
                List<string> stateNumbers = new List<string>();
                // The foreach casts every child to CARD_FILE_STATE, so any other object in the
                // list throws InvalidCastException.
                foreach (CARD_FILE_STATE state in CardFileStates)
                {
                    stateNumbers.Add(state.StateNumber.Value.ToString());
                }
                of.Value = String.Join(", ", stateNumbers.ToArray());
                // Returning here keeps the base calculation from also running for this attribute.
                return;
            }
            // Any attribute other than CardFileStatesNumbers is left to the base implementation.
            base.CalculateAttribute(of, step);
        }

        #endregion
    }
}
