/*
 * Defines the data object with pointers to a CARD_FILE and a REMOTE_LPU, plus a child list named
 * CardFileRemoteBranches. It has no computed attributes or initialization of its own. It only
 * declares names, constructors, the KernelGetObject overrides and typed accessors over the
 * inherited Fields collection.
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
    public class CARD_FILE_REMOTE_LPU : DORVEZODataObject
    {
        #region AttributeNames

        public const string aCardFileRemoteLpuID = "CardFileRemoteLpuID";

        #endregion

        #region PointerNames

        public const string pRemoteLpu = "RemoteLpu";
        public const string pCardFile = "CardFile";

        #endregion

        #region ChildNames

        public const string cCardFileRemoteBranches = "CardFileRemoteBranches";

        #endregion

        #region Idents

        public const string ObjectDescription = "Связка картотеки с ЛПУ";
        public const string _Entity = "DORVEZO.CARD_FILE_REMOTE_LPU";
        /// <summary>
        /// Step strings mirror the name constants but are separate literals, so keep both in step
        /// when renaming a field.
        /// </summary>
        public static readonly StepString siaCardFileRemoteLpuID = new StepString("CardFileRemoteLpuID");
        public static readonly StepString sipRemoteLpu = new StepString("RemoteLpu");
        public static readonly StepString sipCardFile = new StepString("CardFile");
        public static readonly StepString sicCardFileRemoteBranches = new StepString("CardFileRemoteBranches");

        #endregion

        #region ControllingAttributes

        #endregion

        #region Initialize

        #endregion

        #region Constructors

        public CARD_FILE_REMOTE_LPU() : base(_Entity)
        {
        }

        protected CARD_FILE_REMOTE_LPU(string DataName) : base(DataName)
        {
        }

        protected CARD_FILE_REMOTE_LPU(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment,
            pkValue)
        {
        }

        protected CARD_FILE_REMOTE_LPU(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Overrides the base factory hook, so objects made through it are CARD_FILE_REMOTE_LPU
            // built from the given description, apartment and key.
            return new CARD_FILE_REMOTE_LPU(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Passes the current DataName, not _Entity, so the new instance keeps this object's
            // entity name.
            return new CARD_FILE_REMOTE_LPU(DataName);
        }

        #endregion

        #region Properties

        #region AttributeProperties

        public GuidField CardFileRemoteLpuID
        {
            // If the field stored under this name is not a GuidField, the cast throws
            // InvalidCastException.
            get { return (GuidField) Fields[aCardFileRemoteLpuID]; }
        }

        #endregion

        #region PointerProperties

        public REMOTE_LPU RemoteLpu
        {
            // A null pointer value casts to null, so an unset RemoteLpu reads as null.
            get { return (REMOTE_LPU) Fields[pRemoteLpu].Value; }
            set { Fields[pRemoteLpu].Value = value; }
        }
        public CARD_FILE CardFile
        {
            get { return (CARD_FILE) Fields[pCardFile].Value; }
            // The setter writes straight to the field's Value; this class makes no check on the
            // assigned CARD_FILE.
            set { Fields[pCardFile].Value = value; }
        }
        #endregion

        #region ChildProperties

        public ChildList CardFileRemoteBranches
        {
            // There is no setter: the child list is reached only through this accessor, cast from
            // the field held in Fields.
            get { return (ChildList) Fields[cCardFileRemoteBranches]; }
        }

        #endregion

        #endregion
    }
}
