/*
 * Holds an entry of a service reference list with a string code, a name, an id and a type code.
 * Unlike SERVICE, it derives directly from DORVEZODataObject, so it has no price or group link. It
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
    /// Справочник услуг
    /// </summary>
    [Serializable]
    public class SERVICE_ITEM : DORVEZODataObject
    {
        /// <summary>
        /// Справочник услуг
        /// </summary>
        public const string ObjectDescription = "Справочник услуг";

        /// <summary>Имя сущности в метаданных</summary>
        public const string _Entity = "DORVEZO.SERVICE_ITEM";

        /// <summary>
        /// Code is a string field, read and written through the shared Fields collection like every
        /// accessor here.
        /// </summary>
        public const string aCode = "Code";
        public static readonly StepString siaCode = new StepString(aCode);
        public StringField Code => (StringField)Fields[aCode];

        public const string aName = "Name";
        public static readonly StepString siaName = new StepString(aName);
        public StringField Name => (StringField)Fields[aName];

        public const string aServiceItemID = "ServiceItemID";
        public static readonly StepString siaServiceItemID = new StepString(aServiceItemID);
        public GuidField ServiceItemID => (GuidField)Fields[aServiceItemID];

        public const string chServiceItemType = "ServiceItemType";
        public static readonly StepString sichServiceItemType = new StepString(chServiceItemType);
        /// <summary>
        /// _ServiceItemType names three codes, 0 to 2. No default is written, so the field starts
        /// with whatever the base gives it.
        /// </summary>
        public static class _ServiceItemType
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }
        public ChoiceField ServiceItemType => (ChoiceField)Fields[chServiceItemType];

        #region Constructors
        /// <summary>
        /// Конструктор
        /// </summary>
        public SERVICE_ITEM()
            : base(_Entity)
        { }

        /// <summary>
        /// Forwards an explicit data name to the base. KernelGetObject() uses it.
        /// </summary>
        protected SERVICE_ITEM(string DataName)
            : base(DataName)
        { }

        protected SERVICE_ITEM(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// The serialization machinery calls a constructor with this signature when it restores an
        /// object.
        /// </summary>
        protected SERVICE_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
        #endregion Constructors

        #region Overriden methods

        /// <summary>
        /// Returns a SERVICE_ITEM so the result keeps these accessors.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new SERVICE_ITEM(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a fresh object bound to this object's DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SERVICE_ITEM(this.DataName);
        }
        #endregion Overriden methods
    }
}
