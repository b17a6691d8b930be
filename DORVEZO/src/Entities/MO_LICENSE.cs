using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Data;
using GEst.Common.Fields;
using GEst.Common.Specifications;
using GEst.Description;
using GEst.Expression;

/// <summary>
/// Файл MO_LICENSE.cs
/// </summary>

namespace DORVEZO.Entities
{
    /// <summary>
    /// Лицензия медицинской организации
    /// </summary>
    [System.Serializable]
    public class MO_LICENSE:DORVEZODataObject
    {
        #region Public constants
        /// <summary>
        /// Идентификатор лицензии медицинской организации
        /// </summary>
        public const string aMoLicenseID = "MoLicenseID";
        /// <summary>
        /// Номер документа
        /// </summary>
        public const string aN_DOC = "N_DOC";
        /// <summary>
        /// Дата начала действия
        /// </summary>
        public const string aD_START = "D_START";
        /// <summary>
        /// Дата окончания действия
        /// </summary>
        public const string aDATA_E = "DATA_E";
        /// <summary>
        /// Медицинская организация
        /// </summary>
        public const string pF003Mo = "F003Mo";
        /// <summary>
        /// object-description
        /// </summary>
        public const string ObjectDescription = "Лицензия медицинской организации";
        /// <summary>
        /// Сущность
        /// </summary>
        public const string _Entity = "DORVEZO.MO_LICENSE";
        #endregion

        #region Lexems
        public static readonly StepString siaMoLicenseID = new StepString(aMoLicenseID);
        public static readonly StepString siaN_DOC = new StepString(aN_DOC);
        public static readonly StepString siaD_START = new StepString(aD_START);
        public static readonly StepString siaDATA_E = new StepString(aDATA_E);
        /// <summary>
        /// The p prefix marks F003Mo as a reference to the owning F003_MO, which lists its licences
        /// through MoLicenses.
        /// </summary>
        public static readonly StepString sipF003Mo = new StepString(pF003Mo);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MO_LICENSE"/> class
        /// </summary>
        public MO_LICENSE():base(_Entity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MO_LICENSE"/> class
        /// </summary>
        /// <param name="DataName"></param>
        protected MO_LICENSE(string DataName):base(DataName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MO_LICENSE"/> class
        /// </summary>
        /// <param name="od">IObjectDescription in od</param>
        /// <param name="apartment">Apartment in apartment</param>
        /// <param name="pkValue">object in pkValue</param>
        protected MO_LICENSE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MO_LICENSE"/> class
        /// </summary>
        /// <param name="info">SerializationInfo in info</param>
        /// <param name="context">StreamingContext in context</param>
        protected MO_LICENSE(SerializationInfo info, StreamingContext context) : base(info, context)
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
            // This must return MO_LICENSE so that items of F003_MO.MoLicenses cast to this type.
            return new MO_LICENSE(od, apartment, pkValue);
        }

        /// <summary>
        /// Внутренний метод наследования
        /// </summary>
        /// <returns>Объект</returns>
        protected override BaseObject KernelGetObject()
        {
            return new MO_LICENSE(DataName);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Идентификатор лицензии медицинской организации
        /// </summary>
        public GuidField MoLicenseID
        {
            get
            {
                return (GuidField)Fields[aMoLicenseID];
            }
        }

        /// <summary>
        /// Номер документа
        /// </summary>
        public StringField N_DOC
        {
            get
            {
                return (StringField)Fields[aN_DOC];
            }
        }

        /// <summary>
        /// Дата начала действия
        /// </summary>
        public DateTimeField D_START
        {
            get
            {
                // The start date lives in D_START and the end date in DATA_E. The two names do not
                // follow one pattern, so check which is which when writing queries.
                return (DateTimeField)Fields[aD_START];
            }
        }

        /// <summary>
        /// Дата окончания действия
        /// </summary>
        public DateTimeField DATA_E
        {
            get
            {
                return (DateTimeField)Fields[aDATA_E];
            }
        }

        /// <summary>
        /// Медицинская организация
        /// </summary>
        public DORVEZO.Entities.F003_MO F003Mo
        {
            get
            {
                // The cast throws if the field holds an object of another entity.
                return (DORVEZO.Entities.F003_MO)Fields[pF003Mo].Value;
            }
            set
            {
                // Setting this ties the licence to an organisation.
                Fields[pF003Mo].Value = value;
            }
        }
        #endregion

        #region Private methods
        #endregion
    }
}
