using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Data;
using GEst.Common.Fields;
using GEst.Common.Specifications;
using GEst.Description;
using GEst.Expression;

/// <summary>
/// Файл KEY_VALUE.cs
/// </summary>

namespace DORVEZO.Entities
{
    /// <summary>
    /// Справочник ключ-значение
    /// </summary>
    [System.Serializable]
    public class KEY_VALUE:DORVEZODataObject
    {
        #region Public constants
        /// <summary>
        /// Key value
        /// </summary>
        public const string aKeyValueID = "KeyValueID";
        /// <summary>
        /// Value
        /// </summary>
        public const string aValue = "Value";
        /// <summary>
        /// object-description
        /// </summary>
        public const string ObjectDescription = "Справочник ключ-значение";
        /// <summary>
        /// Сущность
        /// </summary>
        public const string _Entity = "DORVEZO.KEY_VALUE";
        #endregion

        #region Lexems
        /// <summary>
        /// KEY_VALUE has no Initialize override, so a new record starts with whatever defaults the
        /// base class gives.
        /// </summary>
        public static readonly StepString siaKeyValueID = new StepString(aKeyValueID);
        public static readonly StepString siaValue = new StepString(aValue);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="KEY_VALUE"/> class
        /// </summary>
        public KEY_VALUE():base(_Entity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KEY_VALUE"/> class
        /// </summary>
        /// <param name="DataName"></param>
        protected KEY_VALUE(string DataName):base(DataName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KEY_VALUE"/> class
        /// </summary>
        /// <param name="od">IObjectDescription in od</param>
        /// <param name="apartment">Apartment in apartment</param>
        /// <param name="pkValue">object in pkValue</param>
        protected KEY_VALUE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KEY_VALUE"/> class
        /// </summary>
        /// <param name="info">SerializationInfo in info</param>
        /// <param name="context">StreamingContext in context</param>
        protected KEY_VALUE(SerializationInfo info, StreamingContext context) : base(info, context)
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
            // This creates a KEY_VALUE for the given description and key. Returning another type
            // would break casts in code that loads these records.
            return new KEY_VALUE(od, apartment, pkValue);
        }

        /// <summary>
        /// Внутренний метод наследования
        /// </summary>
        /// <returns>Объект</returns>
        protected override BaseObject KernelGetObject()
        {
            return new KEY_VALUE(DataName);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Key value
        /// </summary>
        public StringField KeyValueID
        {
            get
            {
                // KeyValueID is a string key, not a Guid like the ID fields of the other
                // directories here.
                return (StringField)Fields[aKeyValueID];
            }
        }

        /// <summary>
        /// Value
        /// </summary>
        public StringField Value
        {
            get
            {
                return (StringField)Fields[aValue];
            }
        }
        #endregion

        #region Private methods
        #endregion
    }
}
