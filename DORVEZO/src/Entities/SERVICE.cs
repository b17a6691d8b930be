/*
 * Specializes SALE_ITEM as a service without adding fields. It inherits every SALE_ITEM accessor
 * and only rebinds the entity name through its hiding _Entity and ObjectDescription constants. Its
 * constructors forward to SALE_ITEM's, and the KernelGetObject overrides make the kernel produce
 * SERVICE objects instead of SALE_ITEM ones.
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
    /// Услуга
    /// </summary>
    [Serializable]
    public class SERVICE : SALE_ITEM
    {
        /// <summary>
        /// Услуга
        /// </summary>
        public new const string ObjectDescription = "Услуга";

        /// <summary>Имя сущности в метаданных</summary>
        public new const string _Entity = "DORVEZO.SERVICE";
        #region Constructors
        /// <summary>
        /// Конструктор
        /// </summary>
        public SERVICE()
            : base(_Entity)
        { }

        /// <summary>
        /// Forwards the data name to SALE_ITEM's protected constructor.
        /// </summary>
        protected SERVICE(string DataName)
            : base(DataName)
        { }

        protected SERVICE(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// The serialization machinery calls a constructor with this signature when it restores an
        /// object.
        /// </summary>
        protected SERVICE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
        #endregion Constructors

        #region Overriden methods

        /// <summary>
        /// Overrides SALE_ITEM's factory so the kernel receives a SERVICE.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new SERVICE(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a fresh object bound to this object's DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SERVICE(this.DataName);
        }
        #endregion Overriden methods
    }
}
