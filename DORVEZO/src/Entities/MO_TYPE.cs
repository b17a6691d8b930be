using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Data;
using GEst.Common.Fields;
using GEst.Common.Specifications;
using GEst.Description;
using GEst.Expression;

/// <summary>
/// Файл MO_TYPE.cs
/// </summary>

namespace DORVEZO.Entities
{
    /// <summary>
    /// Тип МО
    /// </summary>
    [System.Serializable]
    public class MO_TYPE:DORVEZODataObject
    {
        #region Public constants
        /// <summary>
        /// Идентификатор типа медицинской организации
        /// </summary>
        public const string aMoTypeID = "MoTypeID";
        /// <summary>
        /// Код типа медицинской организации
        /// </summary>
        public const string aCode = "Code";
        /// <summary>
        /// Наименование типа медицинской организации
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// object-description
        /// </summary>
        public const string ObjectDescription = "Тип МО";
        /// <summary>
        /// Сущность
        /// </summary>
        public const string _Entity = "DORVEZO.MO_TYPE";
        #endregion

        #region Lexems
        /// <summary>
        /// MO_TYPE sets no defaults on creation, and its Code and Name lexems use the same field
        /// names as the other directories.
        /// </summary>
        public static readonly StepString siaMoTypeID = new StepString(aMoTypeID);
        public static readonly StepString siaCode = new StepString(aCode);
        public static readonly StepString siaName = new StepString(aName);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MO_TYPE"/> class
        /// </summary>
        public MO_TYPE():base(_Entity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MO_TYPE"/> class
        /// </summary>
        /// <param name="DataName"></param>
        protected MO_TYPE(string DataName):base(DataName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MO_TYPE"/> class
        /// </summary>
        /// <param name="od">IObjectDescription in od</param>
        /// <param name="apartment">Apartment in apartment</param>
        /// <param name="pkValue">object in pkValue</param>
        protected MO_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MO_TYPE"/> class
        /// </summary>
        /// <param name="info">SerializationInfo in info</param>
        /// <param name="context">StreamingContext in context</param>
        protected MO_TYPE(SerializationInfo info, StreamingContext context) : base(info, context)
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
            // F003_MO.MoType casts to this type, so the factory must return MO_TYPE.
            return new MO_TYPE(od, apartment, pkValue);
        }

        /// <summary>
        /// Внутренний метод наследования
        /// </summary>
        /// <returns>Объект</returns>
        protected override BaseObject KernelGetObject()
        {
            return new MO_TYPE(DataName);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Идентификатор типа медицинской организации
        /// </summary>
        public GuidField MoTypeID
        {
            get
            {
                // The type is identified by a Guid. Code is a separate string value.
                return (GuidField)Fields[aMoTypeID];
            }
        }

        /// <summary>
        /// Код типа медицинской организации
        /// </summary>
        public StringField Code
        {
            get
            {
                return (StringField)Fields[aCode];
            }
        }

        /// <summary>
        /// Наименование типа медицинской организации
        /// </summary>
        public StringField Name
        {
            get
            {
                return (StringField)Fields[aName];
            }
        }
        #endregion

        #region Private methods
        #endregion
    }
}
