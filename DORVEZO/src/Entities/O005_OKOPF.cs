using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Data;
using GEst.Common.Fields;
using GEst.Common.Specifications;
using GEst.Description;
using GEst.Expression;

/// <summary>
/// Файл O005_OKOPF.cs
/// </summary>

namespace DORVEZO.Entities
{
    /// <summary>
    /// Общероссийский классификатор организационно-правовых форм
    /// </summary>
    [System.Serializable]
    public class O005_OKOPF:DORVEZODataObject
    {
        #region Public constants
        /// <summary>
        /// Идентификатор организационно-правовой формы
        /// </summary>
        public const string aOkopfID = "OkopfID";
        /// <summary>
        /// Код
        /// </summary>
        public const string aKOD = "KOD";
        /// <summary>
        /// Наименование
        /// </summary>
        public const string aNAME1 = "NAME1";
        /// <summary>
        /// Алгоритм
        /// </summary>
        public const string aALG = "ALG";
        /// <summary>
        /// Номер актуализации
        /// </summary>
        public const string aNOMAKT = "NOMAKT";
        /// <summary>
        /// Статус
        /// </summary>
        public const string aSTATUS = "STATUS";
        /// <summary>
        /// Дата последнего обновления
        /// </summary>
        public const string aDATA_UPD = "DATA_UPD";
        /// <summary>
        /// object-description
        /// </summary>
        public const string ObjectDescription = "Общероссийский классификатор организационно-правовых форм";
        /// <summary>
        /// Сущность
        /// </summary>
        public const string _Entity = "DORVEZO.O005_OKOPF";
        #endregion

        #region Lexems
        /// <summary>
        /// These lexems match the field names of the OKOPF classifier, such as KOD, NAME1 and ALG,
        /// and must stay in step with the constants above.
        /// </summary>
        public static readonly StepString siaOkopfID = new StepString(aOkopfID);
        public static readonly StepString siaKOD = new StepString(aKOD);
        public static readonly StepString siaNAME1 = new StepString(aNAME1);
        public static readonly StepString siaALG = new StepString(aALG);
        public static readonly StepString siaNOMAKT = new StepString(aNOMAKT);
        public static readonly StepString siaSTATUS = new StepString(aSTATUS);
        public static readonly StepString siaDATA_UPD = new StepString(aDATA_UPD);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="O005_OKOPF"/> class
        /// </summary>
        public O005_OKOPF():base(_Entity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="O005_OKOPF"/> class
        /// </summary>
        /// <param name="DataName"></param>
        protected O005_OKOPF(string DataName):base(DataName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="O005_OKOPF"/> class
        /// </summary>
        /// <param name="od">IObjectDescription in od</param>
        /// <param name="apartment">Apartment in apartment</param>
        /// <param name="pkValue">object in pkValue</param>
        protected O005_OKOPF(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="O005_OKOPF"/> class
        /// </summary>
        /// <param name="info">SerializationInfo in info</param>
        /// <param name="context">StreamingContext in context</param>
        protected O005_OKOPF(SerializationInfo info, StreamingContext context) : base(info, context)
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
            // F003_MO.OKOPF casts to this type, so the factory must return O005_OKOPF.
            return new O005_OKOPF(od, apartment, pkValue);
        }

        /// <summary>
        /// Внутренний метод наследования
        /// </summary>
        /// <returns>Объект</returns>
        protected override BaseObject KernelGetObject()
        {
            return new O005_OKOPF(DataName);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Идентификатор организационно-правовой формы
        /// </summary>
        public GuidField OkopfID
        {
            get
            {
                return (GuidField)Fields[aOkopfID];
            }
        }

        /// <summary>
        /// Код
        /// </summary>
        public StringField KOD
        {
            get
            {
                return (StringField)Fields[aKOD];
            }
        }

        /// <summary>
        /// Наименование
        /// </summary>
        public StringField NAME1
        {
            get
            {
                return (StringField)Fields[aNAME1];
            }
        }

        /// <summary>
        /// Алгоритм
        /// </summary>
        public StringField ALG
        {
            get
            {
                return (StringField)Fields[aALG];
            }
        }

        /// <summary>
        /// Номер актуализации
        /// </summary>
        public StringField NOMAKT
        {
            get
            {
                // NOMAKT is stored as a string, so it is ordered as text. For example, "10" sorts
                // before "9".
                return (StringField)Fields[aNOMAKT];
            }
        }

        /// <summary>
        /// Статус
        /// </summary>
        public DecimalField STATUS
        {
            get
            {
                // STATUS is a DecimalField, so comparisons must use a decimal value, not an int.
                return (DecimalField)Fields[aSTATUS];
            }
        }

        /// <summary>
        /// Дата последнего обновления
        /// </summary>
        public DateTimeField DATA_UPD
        {
            get
            {
                // DATA_UPD is a date and is independent of NOMAKT.
                return (DateTimeField)Fields[aDATA_UPD];
            }
        }
        #endregion

        #region Private methods
        #endregion
    }
}
