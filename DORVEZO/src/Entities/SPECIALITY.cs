using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Data;
using GEst.Common.Fields;
using GEst.Common.Specifications;
using GEst.Description;
using GEst.Expression;

/// <summary>
/// Файл SPECIALITY.cs
/// </summary>

namespace DORVEZO.Entities
{
    /// <summary>
    /// Специальность
    /// </summary>
    [System.Serializable]
    public class SPECIALITY:DORVEZODataObject
    {
        #region Public constants
        /// <summary>
        /// Идентификатор специальности
        /// </summary>
        public const string aSpecialityID = "SpecialityID";
        /// <summary>
        /// Код специальности
        /// </summary>
        public const string aCode = "Code";
        /// <summary>
        /// Наименование специальности
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// действие
        /// </summary>
        public const string aIsActive = "IsActive";
        /// <summary>
        /// object-description
        /// </summary>
        public const string ObjectDescription = "Специальность";
        /// <summary>
        /// Сущность
        /// </summary>
        public const string _Entity = "DORVEZO.SPECIALITY";
        #endregion

        #region Lexems
        /// <summary>
        /// SPECIALITY has the same Code, Name and IsActive lexems as POST_TYPE, but no references
        /// to other entities.
        /// </summary>
        public static readonly StepString siaSpecialityID = new StepString(aSpecialityID);
        public static readonly StepString siaCode = new StepString(aCode);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaIsActive = new StepString(aIsActive);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SPECIALITY"/> class
        /// </summary>
        public SPECIALITY():base(_Entity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SPECIALITY"/> class
        /// </summary>
        /// <param name="DataName"></param>
        protected SPECIALITY(string DataName):base(DataName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SPECIALITY"/> class
        /// </summary>
        /// <param name="od">IObjectDescription in od</param>
        /// <param name="apartment">Apartment in apartment</param>
        /// <param name="pkValue">object in pkValue</param>
        protected SPECIALITY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SPECIALITY"/> class
        /// </summary>
        /// <param name="info">SerializationInfo in info</param>
        /// <param name="context">StreamingContext in context</param>
        protected SPECIALITY(SerializationInfo info, StreamingContext context) : base(info, context)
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
            // The factory must return SPECIALITY so that casts of loaded objects succeed.
            return new SPECIALITY(od, apartment, pkValue);
        }

        /// <summary>
        /// Внутренний метод наследования
        /// </summary>
        /// <returns>Объект</returns>
        protected override BaseObject KernelGetObject()
        {
            return new SPECIALITY(DataName);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Идентификатор специальности
        /// </summary>
        public GuidField SpecialityID
        {
            get
            {
                return (GuidField)Fields[aSpecialityID];
            }
        }

        /// <summary>
        /// Код специальности
        /// </summary>
        public StringField Code
        {
            get
            {
                return (StringField)Fields[aCode];
            }
        }

        /// <summary>
        /// Наименование специальности
        /// </summary>
        public StringField Name
        {
            get
            {
                return (StringField)Fields[aName];
            }
        }

        /// <summary>
        /// действие
        /// </summary>
        public BoolField IsActive
        {
            get
            {
                return (BoolField)Fields[aIsActive];
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Внутренний метод наследованмия
        /// </summary>
        protected override void Initialize()
        {
            // base.Initialize is called first, so the field collection is ready before IsActive is
            // set.
            base.Initialize();
            // New specialities default to active, the same as POST_TYPE.
            IsActive.Value = true;
        }
        #endregion
    }
}
