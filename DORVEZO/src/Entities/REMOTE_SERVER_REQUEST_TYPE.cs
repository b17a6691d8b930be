/*
 * Holds a request type with a code, a name and a RequestType choice. REMOTE_SERVER_REQUEST points
 * to it through its RemoteServerRequestType property. There is no Initialize or CalculateAttribute
 * override, so every value comes from the base or is stored directly. The protected constructors
 * and the KernelGetObject overrides let the kernel create and restore objects of this exact type.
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
    /// Тип заявки
    /// </summary>
    [Serializable]
    public class REMOTE_SERVER_REQUEST_TYPE : DORVEZODataObject
    {
        /// <summary>
        /// Тип заявки
        /// </summary>
        public const string ObjectDescription = "Тип заявки";

        /// <summary>Имя сущности в метаданных</summary>
        public const string _Entity = "DORVEZO.REMOTE_SERVER_REQUEST_TYPE";

        public const string aRemoteServerRequestTypeID = "RemoteServerRequestTypeID";
        public static readonly StepString siaRemoteServerRequestTypeID = new StepString(aRemoteServerRequestTypeID);
        public GuidField RemoteServerRequestTypeID => (GuidField)Fields[aRemoteServerRequestTypeID];

        /// <summary>
        /// Code and Name are both strings; nothing here sets a default or enforces uniqueness.
        /// </summary>
        public const string aCode = "Code";
        public static readonly StepString siaCode = new StepString(aCode);
        public StringField Code => (StringField)Fields[aCode];

        public const string aName = "Name";
        public static readonly StepString siaName = new StepString(aName);
        public StringField Name => (StringField)Fields[aName];

        public const string chRequestType = "RequestType";
        public static readonly StepString sichRequestType = new StepString(chRequestType);
        /// <summary>
        /// _RequestType names two codes, 0 and 1. The class has no Initialize override, so the
        /// field starts with whatever the base gives it.
        /// </summary>
        public static class _RequestType
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }
        public ChoiceField RequestType => (ChoiceField)Fields[chRequestType];

        #region Constructors
        /// <summary>
        /// Конструктор
        /// </summary>
        public REMOTE_SERVER_REQUEST_TYPE()
            : base(_Entity)
        { }

        /// <summary>
        /// Forwards an explicit data name to the base. KernelGetObject() uses it.
        /// </summary>
        protected REMOTE_SERVER_REQUEST_TYPE(string DataName)
            : base(DataName)
        { }

        protected REMOTE_SERVER_REQUEST_TYPE(IObjectDescription od, Apartment apartment, Object pkValue)
            : base(od, apartment, pkValue)
        { }

        /// <summary>
        /// The serialization machinery calls a constructor with this signature when it restores an
        /// object.
        /// </summary>
        protected REMOTE_SERVER_REQUEST_TYPE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
        #endregion Constructors

        #region Overriden methods

        /// <summary>
        /// Returns a REMOTE_SERVER_REQUEST_TYPE so the result keeps these accessors.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new REMOTE_SERVER_REQUEST_TYPE(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a fresh object bound to this object's DataName.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new REMOTE_SERVER_REQUEST_TYPE(this.DataName);
        }
        #endregion Overriden methods
    }
}
