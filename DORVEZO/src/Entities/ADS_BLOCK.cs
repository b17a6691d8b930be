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
    /// Рекламный блок
    /// </summary>
    [Serializable]
    public class ADS_BLOCK : DORVEZODataObject
    {
        /// <summary>
        /// Строковая константа с именем поля AdsBlockID
        /// </summary>
        public const string aAdsBlockID = "AdsBlockID";

        /// <summary>
        /// Строковая константа с именем поля Num
        /// </summary>
        public const string aNum = "Num";

        /// <summary>
        /// Строковая константа с именем поля HttpLink
        /// </summary>
        public const string aHttpLink = "HttpLink";

        /// <summary>
        /// Строковая константа с именем поля SiteGroup
        /// </summary>
        public const string pSiteGroup = "SiteGroup";

        /// <summary>
        /// Строковая константа с именем поля список AdsContent
        /// </summary>
        public const string lAdsContent = "AdsContent";

        /// <summary>
        /// Описание объекта
        /// </summary>
        public const string ObjectDescription = "Рекламный блок";

        /// <summary>
        /// Строковая константа с именем сущности _Entity
        /// </summary>
        public const string _Entity = "DORVEZO.ADS_BLOCK";
        /// <summary>
        /// Конструктор экземпляра.
        /// </summary>
        public ADS_BLOCK() : base("DORVEZO.ADS_BLOCK")
        {
        }

        /// <summary>
        /// Конструктор экземпляра. Вызывается из потомков.
        /// </summary>
        protected ADS_BLOCK(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Внутренний конструктор. Создает из ObjectDescription и ключа объект.
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Контекст</param>
        /// <param name="pkValue">значение ключа</param>
        protected ADS_BLOCK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Внутренний конструктор, использующийся при десериализации объекта.
        /// </summary>
        protected ADS_BLOCK(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory override for loading by key; returning any other type would break casts to
        /// ADS_BLOCK done by callers of the loaded object.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ADS_BLOCK(od, apartment, pkValue);
        }

        /// <summary>
        /// Blank-instance factory that keeps the current DataName, so descendants created with
        /// their own entity name stay that entity.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new ADS_BLOCK(DataName);
        }

        /// <summary>
        /// Поле, отвечающее за AdsBlockID
        /// </summary>
        public GuidField AdsBlockID
        {
            get
            {
                // The identifier is exposed as a GuidField; read and assign its value through the
                // field, since the property itself has no setter.
                return (GuidField)Fields[aAdsBlockID];
            }
        }

        /// <summary>
        /// Поле, отвечающее за Num
        /// </summary>
        public IntField Num
        {
            get
            {
                // Num is an IntField handed out as the field, so range or ordering rules, if any,
                // live outside this class.
                return (IntField)Fields[aNum];
            }
        }

        /// <summary>
        /// Поле, отвечающее за HttpLink
        /// </summary>
        public StringField HttpLink
        {
            get
            {
                // HttpLink is stored as plain text; this accessor does no URL validation.
                return (StringField)Fields[aHttpLink];
            }
        }

        /// <summary>
        /// Ссылка на SiteGroup
        /// </summary>
        public SITE_GROUP SiteGroup
        {
            get
            {
                // The cast requires the stored value to be a SITE_GROUP or null.
                return (SITE_GROUP)Fields[pSiteGroup].Value;
            }
            set
            {
                Fields[pSiteGroup].Value = value;
            }
        }

        /// <summary>
        /// Ссылка на список AdsContent подчиненных объектов
        /// Баннеры
        /// </summary>
        public ADS_CONTENT AdsContent
        {
            get
            {
                // Despite the list-style constant name, this value is cast to a single
                // ADS_CONTENT, so the field must hold one banner object, not a collection.
                return (ADS_CONTENT)Fields[lAdsContent].Value;
            }
            set
            {
                // Setting this replaces the single referenced banner; it does not add to a list.
                Fields[lAdsContent].Value = value;
            }
        }

        /// <summary>
        /// Именная константа для поля AdsBlockID
        /// </summary>
        public static readonly StepString siaAdsBlockID = new StepString(aAdsBlockID);
        /// <summary>
        /// Именная константа для поля Num
        /// </summary>
        public static readonly StepString siaNum = new StepString(aNum);
        /// <summary>
        /// Именная константа для поля HttpLink
        /// </summary>
        public static readonly StepString siaHttpLink = new StepString(aHttpLink);
        /// <summary>
        /// Именная константа для поля SiteGroup
        /// </summary>
        public static readonly StepString sipSiteGroup = new StepString(pSiteGroup);

        /// <summary>
        /// Именная константа для списка AdsContent
        /// Баннеры
        /// </summary>
        public static readonly StepString silAdsContent = new StepString(lAdsContent);
    }
}
