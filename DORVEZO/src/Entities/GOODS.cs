/*
 * Defines GOODS as a SALE_ITEM subtype that adds one pointer, ServiceItem, on top of what
 * SALE_ITEM provides. It has no attributes or children of its own. Its constructors pass the
 * entity name up, and the KernelGetObject overrides make instances of GOODS.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
    [Serializable]
    public class GOODS : SALE_ITEM
    {
        #region AttributeNames

        #endregion

        #region PointerNames

        public const string pServiceItem = "ServiceItem";
        #endregion

        #region ChildNames

        #endregion

        #region Idents

        public const string ObjectDescription = "Товар";
        public const string _Entity = "DORVEZO.GOODS";
        public static readonly StepString sipServiceItem = new StepString("ServiceItem");

        #endregion

        #region ControllingAttributes

        #endregion

        #region Initialize

        #endregion

        #region Constructors

        /// <summary>
        /// Passes the DORVEZO.GOODS entity name to SALE_ITEM, so a plainly constructed object
        /// carries the GOODS name.
        /// </summary>
        public GOODS() : base(_Entity)
        {
        }

        protected GOODS(string DataName) : base(DataName)
        {
        }

        protected GOODS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected GOODS(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new GOODS(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Reuses this object's DataName rather than _Entity for the new instance.
            return new GOODS(DataName);
        }

        #endregion

        #region Properties

        #region AttributeProperties

        #endregion

        #region PointerProperties

        public SERVICE_ITEM ServiceItem
        {
            // An unset pointer reads as null; a non-SERVICE_ITEM value throws InvalidCastException
            // on the cast.
            get { return (SERVICE_ITEM) Fields[pServiceItem].Value; }
            set { Fields[pServiceItem].Value = value; }
        }

        #endregion

        #region ChildProperties

        #endregion

        #endregion
    }
}
