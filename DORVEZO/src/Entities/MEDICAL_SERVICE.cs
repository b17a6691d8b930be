using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Data;
using GEst.Common.Fields;
using GEst.Common.Specifications;
using GEst.Description;
using GEst.Expression;

/// <summary>
/// Файл MEDICAL_SERVICE.cs
/// </summary>

namespace DORVEZO.Entities
{
    /// <summary>
    /// Медицинские услуги
    /// </summary>
    [System.Serializable]
    public class MEDICAL_SERVICE:DORVEZODataObject
    {
        #region Public constants
        /// <summary>
        /// Идентификатор медицинской услуги
        /// </summary>
        public const string aMedicalServiceID = "MedicalServiceID";
        /// <summary>
        /// Код медицинской услуги
        /// </summary>
        public const string aCode = "Code";
        /// <summary>
        /// Наименование медицинских услуг
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// object-description
        /// </summary>
        public const string ObjectDescription = "Медицинские услуги";
        /// <summary>
        /// Сущность
        /// </summary>
        public const string _Entity = "DORVEZO.MEDICAL_SERVICE";
        #endregion

        #region Lexems
        /// <summary>
        /// MEDICAL_SERVICE sets no defaults of its own and has no IsActive field, unlike SPECIALITY
        /// and POST_TYPE.
        /// </summary>
        public static readonly StepString siaMedicalServiceID = new StepString(aMedicalServiceID);
        public static readonly StepString siaCode = new StepString(aCode);
        public static readonly StepString siaName = new StepString(aName);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MEDICAL_SERVICE"/> class
        /// </summary>
        public MEDICAL_SERVICE():base(_Entity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MEDICAL_SERVICE"/> class
        /// </summary>
        /// <param name="DataName"></param>
        protected MEDICAL_SERVICE(string DataName):base(DataName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MEDICAL_SERVICE"/> class
        /// </summary>
        /// <param name="od">IObjectDescription in od</param>
        /// <param name="apartment">Apartment in apartment</param>
        /// <param name="pkValue">object in pkValue</param>
        protected MEDICAL_SERVICE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MEDICAL_SERVICE"/> class
        /// </summary>
        /// <param name="info">SerializationInfo in info</param>
        /// <param name="context">StreamingContext in context</param>
        protected MEDICAL_SERVICE(SerializationInfo info, StreamingContext context) : base(info, context)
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
            // The object must be of this exact type, so later casts to MEDICAL_SERVICE succeed.
            return new MEDICAL_SERVICE(od, apartment, pkValue);
        }

        /// <summary>
        /// Внутренний метод наследования
        /// </summary>
        /// <returns>Объект</returns>
        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_SERVICE(DataName);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Идентификатор медицинской услуги
        /// </summary>
        public GuidField MedicalServiceID
        {
            get
            {
                // The identifier is a Guid, which is why its property is a GuidField.
                return (GuidField)Fields[aMedicalServiceID];
            }
        }

        /// <summary>
        /// Код медицинской услуги
        /// </summary>
        public StringField Code
        {
            get
            {
                return (StringField)Fields[aCode];
            }
        }

        /// <summary>
        /// Наименование медицинских услуг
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
