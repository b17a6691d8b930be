using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
    /// <summary>
    /// Баннер
    /// </summary>
    [Serializable]
    public class ADS_CONTENT : VCLib.Entities.FILE
    {
        /// <summary>
        /// Строковая константа с именем поля AdsBlock
        /// </summary>
        public const string pAdsBlock = "AdsBlock";

        /// <summary>
        /// Описание объекта
        /// </summary>
        public const string ObjectDescription = "Баннер";

        /// <summary>
        /// Строковая константа с именем сущности _Entity
        /// </summary>
        public const string _Entity = "DORVEZO.ADS_CONTENT";
        /// <summary>
        /// Конструктор экземпляра.
        /// </summary>
        public ADS_CONTENT() : base("DORVEZO.ADS_CONTENT")
        {
        }

        /// <summary>
        /// Конструктор экземпляра. Вызывается из потомков.
        /// </summary>
        protected ADS_CONTENT(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Внутренний конструктор. Создает из ObjectDescription и ключа объект.
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Контекст</param>
        /// <param name="pkValue">значение ключа</param>
        protected ADS_CONTENT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Внутренний конструктор, использующийся при десериализации объекта.
        /// </summary>
        protected ADS_CONTENT(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory override for loading by key; must return ADS_CONTENT so the AdsBlock link is
        /// available on loaded banners.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ADS_CONTENT(od, apartment, pkValue);
        }

        /// <summary>
        /// Blank-instance factory that keeps DataName for descendants.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new ADS_CONTENT(DataName);
        }

        /// <summary>
        /// Ссылка на AdsBlock
        /// </summary>
        public ADS_BLOCK AdsBlock
        {
            get
            {
                // The cast requires the stored value to be an ADS_BLOCK or null.
                return (ADS_BLOCK)Fields[pAdsBlock].Value;
            }
            set
            {
                // Setting the block here does not change the AdsContent reference held by that
                // ADS_BLOCK.
                Fields[pAdsBlock].Value = value;
            }
        }

        /// <summary>
        /// Именная константа для поля AdsBlock
        /// </summary>
        public static readonly StepString sipAdsBlock = new StepString(pAdsBlock);
    }
}
