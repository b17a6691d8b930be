using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Data;
using GEst.Common.Fields;
using GEst.Common.Specifications;
using GEst.Description;
using GEst.Expression;

/// <summary>
/// Файл SPECIALITY_GROUP.cs
/// </summary>

namespace DORVEZO.Entities
{
    /// <summary>
    /// Группа специальностей
    /// </summary>
    [System.Serializable]
    public class SPECIALITY_GROUP:DORVEZODataObject
    {
        #region Public constants
        /// <summary>
        /// Идентификатор группы специальностей
        /// </summary>
        public const string aSpecialityGroupID = "SpecialityGroupID";
        /// <summary>
        /// Наименование группы специальностей
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// Краткое наименование группы специальностей
        /// </summary>
        public const string aNameS = "NameS";
        /// <summary>
        /// Порядковый номер
        /// </summary>
        public const string aOrderNum = "OrderNum";
        /// <summary>
        /// Типы должностей
        /// </summary>
        public const string cPostTypes = "PostTypes";
        /// <summary>
        /// object-description
        /// </summary>
        public const string ObjectDescription = "Группа специальностей";
        /// <summary>
        /// Сущность
        /// </summary>
        public const string _Entity = "DORVEZO.SPECIALITY_GROUP";
        #endregion

        #region Lexems
        public static readonly StepString siaSpecialityGroupID = new StepString(aSpecialityGroupID);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaNameS = new StepString(aNameS);
        public static readonly StepString siaOrderNum = new StepString(aOrderNum);
        /// <summary>
        /// This holds the child list of posts. On the POST_TYPE side, the SpecialityGroup property
        /// refers back here.
        /// </summary>
        public static readonly StepString sicPostTypes = new StepString(cPostTypes);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SPECIALITY_GROUP"/> class
        /// </summary>
        public SPECIALITY_GROUP():base(_Entity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SPECIALITY_GROUP"/> class
        /// </summary>
        /// <param name="DataName"></param>
        protected SPECIALITY_GROUP(string DataName):base(DataName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SPECIALITY_GROUP"/> class
        /// </summary>
        /// <param name="od">IObjectDescription in od</param>
        /// <param name="apartment">Apartment in apartment</param>
        /// <param name="pkValue">object in pkValue</param>
        protected SPECIALITY_GROUP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SPECIALITY_GROUP"/> class
        /// </summary>
        /// <param name="info">SerializationInfo in info</param>
        /// <param name="context">StreamingContext in context</param>
        protected SPECIALITY_GROUP(SerializationInfo info, StreamingContext context) : base(info, context)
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
            // POST_TYPE.SpecialityGroup casts to this type, so the factory must return
            // SPECIALITY_GROUP.
            return new SPECIALITY_GROUP(od, apartment, pkValue);
        }

        /// <summary>
        /// Внутренний метод наследования
        /// </summary>
        /// <returns>Объект</returns>
        protected override BaseObject KernelGetObject()
        {
            return new SPECIALITY_GROUP(DataName);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Идентификатор группы специальностей
        /// </summary>
        public GuidField SpecialityGroupID
        {
            get
            {
                return (GuidField)Fields[aSpecialityGroupID];
            }
        }

        /// <summary>
        /// Наименование группы специальностей
        /// </summary>
        public StringField Name
        {
            get
            {
                return (StringField)Fields[aName];
            }
        }

        /// <summary>
        /// Краткое наименование группы специальностей
        /// </summary>
        public StringField NameS
        {
            get
            {
                return (StringField)Fields[aNameS];
            }
        }

        /// <summary>
        /// Порядковый номер
        /// </summary>
        public IntField OrderNum
        {
            get
            {
                // OrderNum is filled in by Initialize. A value set later overwrites it.
                return (IntField)Fields[aOrderNum];
            }
        }

        /// <summary>
        /// Типы должностей
        /// </summary>
        public ChildList PostTypes
        {
            get
            {
                // The list contents come from POST_TYPE records whose SpecialityGroup points to
                // this group.
                return (ChildList)Fields[cPostTypes];
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Внутренний метод наследованмия
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // This finds the largest OrderNum among all stored groups, so each new group is placed
            // after them.
            var qv = new QueryValue
            {
                EntityName = _Entity,
                Value = new Maximum(siaOrderNum)
            };
            // This runs a query on each Initialize, so creating a group needs access to the data
            // store.
            var x = qv.Run();

            // If the maximum is 200, the new number is 300. With no rows, numbering starts at 100.
            // An empty maximum (DBNull) on a returned row is treated the same as no rows. Two
            // groups created at the same time can get the same number.
            if (x.Count > 0 && x[0, 0] is int)
                OrderNum.Value = 100 + (int)x[0, 0];
            else
                OrderNum.Value = 100;
        }
        #endregion
    }
}
