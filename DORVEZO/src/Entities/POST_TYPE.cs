using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Data;
using GEst.Common.Fields;
using GEst.Common.Specifications;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;

/// <summary>
/// Файл POST_TYPE.cs
/// </summary>

namespace DORVEZO.Entities
{
    /// <summary>
    /// Должность
    /// </summary>
    [System.Serializable]
    public class POST_TYPE:DORVEZODataObject
    {
        #region Public constants
        /// <summary>
        /// Идентификатор типа должности
        /// </summary>
        public const string aPostTypeID = "PostTypeID";
        /// <summary>
        /// Код должности
        /// </summary>
        public const string aCode = "Code";
        /// <summary>
        /// Наименование должности
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// Действие
        /// </summary>
        public const string aIsActive = "IsActive";
        /// <summary>
        /// Группа должностей
        /// </summary>
        public const string pPostTypeGroup = "PostTypeGroup";
        /// <summary>
        /// Группа специальностей
        /// </summary>
        public const string pSpecialityGroup = "SpecialityGroup";
        /// <summary>
        /// object-description
        /// </summary>
        public const string ObjectDescription = "Должность";
        /// <summary>
        /// Сущность
        /// </summary>
        public const string _Entity = "DORVEZO.POST_TYPE";
        #endregion
        #region Lexems
        public static readonly StepString siaPostTypeID = new StepString(aPostTypeID);
        public static readonly StepString siaCode = new StepString(aCode);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaIsActive = new StepString(aIsActive);
        /// <summary>
        /// PostTypeGroup refers to ENUMS from RaldaVia.Entities, not to an DORVEZO entity.
        /// </summary>
        public static readonly StepString sipPostTypeGroup = new StepString(pPostTypeGroup);
        public static readonly StepString sipSpecialityGroup = new StepString(pSpecialityGroup);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="POST_TYPE"/> class
        /// </summary>
        public POST_TYPE():base(_Entity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="POST_TYPE"/> class
        /// </summary>
        /// <param name="DataName"></param>
        protected POST_TYPE(string DataName):base(DataName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="POST_TYPE"/> class
        /// </summary>
        /// <param name="od">IObjectDescription in od</param>
        /// <param name="apartment">Apartment in apartment</param>
        /// <param name="pkValue">object in pkValue</param>
        protected POST_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="POST_TYPE"/> class
        /// </summary>
        /// <param name="info">SerializationInfo in info</param>
        /// <param name="context">StreamingContext in context</param>
        protected POST_TYPE(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region KernelGetObject
        /// <summary>
        /// Внутренний метод для наследования
        /// </summary>
        /// <param name="od">IObjectDescription in od</param>
        /// <param name="apartment">Apartment in apartment</param>
        /// <param name="pkValue">object in pkValue</param>
        /// <returns>Объект</returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new POST_TYPE(od, apartment, pkValue);
        }

        /// <summary>
        /// Внутренний метод наследования
        /// </summary>
        /// <returns>Объект</returns>
        protected override BaseObject KernelGetObject()
        {
            return new POST_TYPE(DataName);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Идентификатор типа должности
        /// </summary>
        public GuidField PostTypeID
        {
            get
            {
                return (GuidField)Fields[aPostTypeID];
            }
        }

        /// <summary>
        /// Код должности
        /// </summary>
        public StringField Code
        {
            get
            {
                return (StringField)Fields[aCode];
            }
        }

        /// <summary>
        /// Наименование должности
        /// </summary>
        public StringField Name
        {
            get
            {
                return (StringField)Fields[aName];
            }
        }

        /// <summary>
        /// Действие
        /// </summary>
        public BoolField IsActive
        {
            get
            {
                return (BoolField)Fields[aIsActive];
            }
        }

        /// <summary>
        /// Группа должностей
        /// </summary>
        public ENUMS PostTypeGroup
        {
            get
            {
                // The cast throws if the field holds any object other than ENUMS.
                return (ENUMS)Fields[pPostTypeGroup].Value;
            }
            set
            {
                Fields[pPostTypeGroup].Value = value;
            }
        }

        /// <summary>
        /// Группа специальностей
        /// </summary>
        public DORVEZO.Entities.SPECIALITY_GROUP SpecialityGroup
        {
            get
            {
                // This is the parent side of SPECIALITY_GROUP.PostTypes.
                return (DORVEZO.Entities.SPECIALITY_GROUP)Fields[pSpecialityGroup].Value;
            }
            set
            {
                Fields[pSpecialityGroup].Value = value;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Внутренний метод наследованмия
        /// </summary>
        protected override void Initialize()
        {
            // Base initialisation must run first, so that the IsActive field exists and any
            // default set by the base class is overwritten, not the other way round.
            base.Initialize();
            // New posts start active. Records loaded by key keep their stored value only if
            // Initialize is not run for them.
            IsActive.Value = true;
        }
        #endregion
    }
}
