/*
 * Describes a group of sale items with an id, a string code, a name and a SaleItems child list. It
 * has no defaults or calculated attributes. The protected constructors and the KernelGetObject
 * overrides let the kernel create and restore objects of this exact type.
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
    /// Группы товаров
    /// </summary>
    [Serializable]
    public class SALE_ITEM_GROUP : DORVEZODataObject
    {
        /// <summary>
        /// Группы товаров
        /// </summary>
        public const string ObjectDescription = "Группы товаров";

        /// <summary>Имя сущности в метаданных</summary>
        public const string _Entity = "DORVEZO.SALE_ITEM_GROUP";

        public const string aSaleItemGroupID = "SaleItemGroupID";
        public static readonly StepString siaSaleItemGroupID = new StepString(aSaleItemGroupID);
        public GuidField SaleItemGroupID => (GuidField)Fields[aSaleItemGroupID];

        public const string aCode = "Code";
        public static readonly StepString siaCode = new StepString(aCode);
        /// <summary>
        /// Code is a string here, unlike the integer SALE_ITEM.Code.
        /// </summary>
        public StringField Code => (StringField)Fields[aCode];

        public const string aName = "Name";
        public static readonly StepString siaName = new StepString(aName);
        public StringField Name => (StringField)Fields[aName];

        /// <summary>
        /// SaleItems has no setter; entries are changed through the returned ChildList.
        /// </summary>
        public const string cSaleItems = "SaleItems";
        public static readonly StepString sicSaleItems = new StepString(cSaleItems);
        public ChildList SaleItems => (ChildList)Fields[cSaleItems];

        #region Constructors
        /// <summary>
        /// Конструктор
        /// </summary>
        public SALE_ITEM_GROUP()
            : base(_Entity)
        { }

        /// <summary>
        /// Forwards an explicit data name to the base. KernelGetObject() uses it.
        /// </summary>
        protected SALE_ITEM_GROUP(string DataName)
            : base(DataName)
        { }

        protected SALE_ITEM_GROUP(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// The serialization machinery calls a constructor with this signature when it restores an
        /// object.
        /// </summary>
        protected SALE_ITEM_GROUP(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
        #endregion Constructors

        #region Overriden methods

        /// <summary>
        /// Returns a SALE_ITEM_GROUP so the result keeps these accessors.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new SALE_ITEM_GROUP(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a fresh object bound to this object's DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SALE_ITEM_GROUP(this.DataName);
        }
        #endregion Overriden methods
    }
}
