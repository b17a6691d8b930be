/*
 * Describes an item for sale with an id, price, name, integer code and a link to its
 * SALE_ITEM_GROUP. SERVICE derives from this class and inherits every accessor here. For that
 * reason the string constructor is protected and each level overrides KernelGetObject to produce
 * its own type. No defaults or calculated attributes are defined.
 */
namespace DORVEZO.Entities
{
    using System;

    using GEst.Common;
    using GEst.Common.Collections;
    using GEst.Common.Expressions;
    using GEst.Common.Fields;
    using GEst.Description;
    using GEst.Expression;
    using GEst.Kernel;

    /// <summary>
    /// Продаваемый элемент
    /// </summary>
    [Serializable]
    public class SALE_ITEM : DORVEZODataObject
    {
        /// <summary>
        /// Продаваемый элемент
        /// </summary>
        public const string ObjectDescription = "Продаваемый элемент";

        /// <summary>Имя сущности в метаданных</summary>
        public const string _Entity = "DORVEZO.SALE_ITEM";

        public const string aSaleItemID = "SaleItemID";
        public static readonly StepString siaSaleItemID = new StepString(aSaleItemID);
        public GuidField SaleItemID => (GuidField)Fields[aSaleItemID];

        /// <summary>
        /// Price is a DecimalField, so amounts are kept as exact decimals rather than binary
        /// floating point.
        /// </summary>
        public const string aPrice = "Price";
        public static readonly StepString siaPrice = new StepString(aPrice);
        public DecimalField Price => (DecimalField)Fields[aPrice];

        public const string aName = "Name";
        public static readonly StepString siaName = new StepString(aName);
        public StringField Name => (StringField)Fields[aName];

        /// <summary>
        /// Code is an IntField here, while SALE_ITEM_GROUP.Code is a string, so the two codes
        /// cannot be compared directly.
        /// </summary>
        public const string aCode = "Code";
        public static readonly StepString siaCode = new StepString(aCode);
        public IntField Code => (IntField)Fields[aCode];

        public const string pSaleItemGroup = "SaleItemGroup";
        public static readonly StepString sipSaleItemGroup = new StepString(pSaleItemGroup);
        /// <summary>
        /// Getter casts the field value to SALE_ITEM_GROUP; null stays null, and a value of another
        /// type throws.
        /// </summary>
        public SALE_ITEM_GROUP SaleItemGroup
        {
            get { return (SALE_ITEM_GROUP)Fields[pSaleItemGroup].Value; }
            set { Fields[pSaleItemGroup].Value = value; }
        }

        #region Constructors
        /// <summary>
        /// Конструктор
        /// </summary>
        public SALE_ITEM()
            : base(_Entity)
        { }

        /// <summary>
        /// Protected, so SERVICE can pass its own entity name through it. KernelGetObject() also
        /// uses it.
        /// </summary>
        protected SALE_ITEM(string DataName)
            : base(DataName)
        { }

        protected SALE_ITEM(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// The serialization machinery calls a constructor with this signature when it restores an
        /// object.
        /// </summary>
        protected SALE_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
        #endregion Constructors

        #region Overriden methods

        /// <summary>
        /// SERVICE overrides this again, so each level returns objects of its own type.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new SALE_ITEM(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a fresh object bound to this object's DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SALE_ITEM(this.DataName);
        }
        #endregion Overriden methods
    }
}
