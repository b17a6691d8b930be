/*
 * Defines CHARGE as a TRANSACTION subtype that adds no attributes, pointers or children of its
 * own. It supplies only its entity name and description, the constructors, and KernelGetObject
 * overrides so objects built through those hooks are CHARGE rather than the base type.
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
    public class CHARGE : TRANSACTION
    {
        #region AttributeNames

        #endregion

        #region PointerNames

        #endregion

        #region ChildNames

        #endregion

        #region Idents

        public const string ObjectDescription = "Начисление";
        public const string _Entity = "DORVEZO.CHARGE";

        #endregion

        #region ControllingAttributes

        #endregion

        #region Initialize

        #endregion

        #region Constructors

        /// <summary>
        /// Passes _Entity up to TRANSACTION, so a plainly constructed CHARGE carries the
        /// DORVEZO.CHARGE entity name.
        /// </summary>
        public CHARGE() : base(_Entity)
        {
        }

        protected CHARGE(string DataName) : base(DataName)
        {
        }

        protected CHARGE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected CHARGE(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new CHARGE(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Reuses this object's DataName, not _Entity, for the new instance.
            return new CHARGE(DataName);
        }

        #endregion

        #region Properties

        #region AttributeProperties

        #endregion

        #region PointerProperties

        #endregion

        #region ChildProperties

        #endregion
        #endregion
    }
}
