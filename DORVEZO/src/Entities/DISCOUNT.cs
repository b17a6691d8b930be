/*
 * Defines a discount data object with a Guid key, a decimal DiscountPercent, an IsActual flag and
 * five pointers: SALE_ITEM, SALE_ITEM_GROUP, ACCOUNT, DISCOUNT_CATEGORY and DISCOUNT_DICTIONARY.
 * Every value is read or written through the inherited Fields collection by the name constants.
 * Nothing in this class enforces which pointers are filled or what range the percent takes.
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
    public class DISCOUNT : DORVEZODataObject
    {
        #region AttributeNames

        public const string aDiscountID = "DiscountID";

        public const string aDiscountPercent = "DiscountPercent";

        public const string aIsActual = "IsActual";
        #endregion

        #region PointerNames

        public const string pSaleItem = "SaleItem";
        public const string pSaleItemGroup = "SaleItemGroup";
        public const string pAccount = "Account";
        public const string pDiscountCategory = "DiscountCategory";
        public const string pDiscountDictionary = "DiscountDictionary";
        #endregion

        #region ChildNames

        #endregion

        #region Idents

        public const string ObjectDescription = "Скидка";
        public const string _Entity = "DORVEZO.DISCOUNT";
        /// <summary>
        /// Step strings repeat the name constants as separate literals; a rename must touch both.
        /// </summary>
        public static readonly StepString siaDiscountID = new StepString("DiscountID");
        public static readonly StepString siaDiscountPercent = new StepString("DiscountPercent");
        public static readonly StepString siaIsActual = new StepString("IsActual");
        public static readonly StepString sipSaleItem = new StepString("SaleItem");
        public static readonly StepString sipSaleItemGroup = new StepString("SaleItemGroup");
        public static readonly StepString sipAccount = new StepString("Account");
        public static readonly StepString sipDiscountCategory = new StepString("DiscountCategory");
        public static readonly StepString sipDiscountDictionary = new StepString("DiscountDictionary");

        #endregion

        #region ControllingAttributes

        #endregion

        #region Initialize

        #endregion

        #region Constructors

        public DISCOUNT() : base(_Entity)
        {
        }

        protected DISCOUNT(string DataName) : base(DataName)
        {
        }

        protected DISCOUNT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected DISCOUNT(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Overrides the base factory hook, so objects made through it are DISCOUNT built from
            // the given description, apartment and key.
            return new DISCOUNT(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // The new instance keeps this object's DataName rather than _Entity.
            return new DISCOUNT(DataName);
        }

        #endregion

        #region Properties

        #region AttributeProperties

        public GuidField DiscountID
        {
            get { return (GuidField) Fields[aDiscountID]; }
        }

        public DecimalField DiscountPercent
        {
            // Held as a DecimalField, so it can be used in arithmetic without parsing, unlike
            // CHARGE_OFF.Percent. Nothing here bounds it to 0 to 100.
            get { return (DecimalField) Fields[aDiscountPercent]; }
        }

        public BoolField IsActual
        {
            get { return (BoolField) Fields[aIsActual]; }
        }

        #endregion

        #region PointerProperties

        public SALE_ITEM SaleItem
        {
            // An unset pointer reads as null; any value that is not a SALE_ITEM throws
            // InvalidCastException.
            get { return (SALE_ITEM) Fields[pSaleItem].Value; }
            set { Fields[pSaleItem].Value = value; }
        }
        /// <summary>
        /// SaleItem and SaleItemGroup are separate pointers; this class neither requires one nor
        /// forbids setting both.
        /// </summary>
        public SALE_ITEM_GROUP SaleItemGroup
        {
            get { return (SALE_ITEM_GROUP) Fields[pSaleItemGroup].Value; }
            set { Fields[pSaleItemGroup].Value = value; }
        }
        public ACCOUNT Account
        {
            get { return (ACCOUNT) Fields[pAccount].Value; }
            set { Fields[pAccount].Value = value; }
        }
        public DISCOUNT_CATEGORY DiscountCategory
        {
            get { return (DISCOUNT_CATEGORY) Fields[pDiscountCategory].Value; }
            set { Fields[pDiscountCategory].Value = value; }
        }
        public DISCOUNT_DICTIONARY DiscountDictionary
        {
            get { return (DISCOUNT_DICTIONARY) Fields[pDiscountDictionary].Value; }
            // The assigned value, null included, goes straight to the field with no check here.
            set { Fields[pDiscountDictionary].Value = value; }
        }
        #endregion

        #region ChildProperties

        #endregion

        #endregion
    }
}
