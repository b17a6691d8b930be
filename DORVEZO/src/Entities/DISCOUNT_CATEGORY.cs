/*
 * Defines a discount category data object with a Code, a Name, a Guid key and a child list named
 * Discounts. It holds no logic of its own. The typed properties cast fields found by name in the
 * inherited Fields collection, and the constructors and KernelGetObject overrides make instances
 * of this exact type.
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
    public class DISCOUNT_CATEGORY : DORVEZODataObject
    {
        #region AttributeNames

        public const string aCode = "Code";

        public const string aName = "Name";

        public const string aDiscountCategoryID = "DiscountCategoryID";
        #endregion

        #region PointerNames

        #endregion

        #region ChildNames

        public const string cDiscounts = "Discounts";

        #endregion

        #region Idents

        public const string ObjectDescription = "Категория скидок";
        public const string _Entity = "DORVEZO.DISCOUNT_CATEGORY";
        /// <summary>
        /// Step strings mirror the name constants as separate literals; change both on a rename.
        /// </summary>
        public static readonly StepString siaCode = new StepString("Code");
        public static readonly StepString siaName = new StepString("Name");
        public static readonly StepString siaDiscountCategoryID = new StepString("DiscountCategoryID");
        public static readonly StepString sicDiscounts = new StepString("Discounts");

        #endregion

        #region ControllingAttributes

        #endregion

        #region Initialize

        #endregion

        #region Constructors

        public DISCOUNT_CATEGORY() : base(_Entity)
        {
        }

        protected DISCOUNT_CATEGORY(string DataName) : base(DataName)
        {
        }

        protected DISCOUNT_CATEGORY(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected DISCOUNT_CATEGORY(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Overrides the base factory hook, so objects made through it are DISCOUNT_CATEGORY.
            return new DISCOUNT_CATEGORY(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // Passes the current DataName, so the copy keeps this object's entity name.
            return new DISCOUNT_CATEGORY(DataName);
        }

        #endregion

        #region Properties

        #region AttributeProperties

        public StringField Code
        {
            get { return (StringField) Fields[aCode]; }
        }

        public StringField Name
        {
            get { return (StringField) Fields[aName]; }
        }

        public GuidField DiscountCategoryID
        {
            get { return (GuidField) Fields[aDiscountCategoryID]; }
        }

        #endregion

        #region PointerProperties

        #endregion

        #region ChildProperties

        public ChildList Discounts
        {
            // DISCOUNT carries its own DiscountCategory pointer, but nothing in this class keeps
            // that pointer and this child list in step.
            get { return (ChildList) Fields[cDiscounts]; }
        }

        #endregion

        #endregion
    }
}
