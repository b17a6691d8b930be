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
    /// Шаблон url страниц размещения рекламы
    /// </summary>
    [Serializable]
    public class ADS_SITE_LINK : DORVEZODataObject
    {
        /// <summary>
        /// Строковая константа с именем поля AdsSiteLinkID
        /// </summary>
        public const string aAdsSiteLinkID = "AdsSiteLinkID";

        /// <summary>
        /// Строковая константа с именем поля LinkTemplate
        /// </summary>
        public const string aLinkTemplate = "LinkTemplate";

        /// <summary>
        /// Описание объекта
        /// </summary>
        public const string ObjectDescription = "Шаблон url страниц размещения рекламы";

        /// <summary>
        /// Строковая константа с именем сущности _Entity
        /// </summary>
        public const string _Entity = "DORVEZO.ADS_SITE_LINK";
        /// <summary>
        /// Конструктор экземпляра.
        /// </summary>
        public ADS_SITE_LINK() : base("DORVEZO.ADS_SITE_LINK")
        {
        }

        /// <summary>
        /// Конструктор экземпляра. Вызывается из потомков.
        /// </summary>
        protected ADS_SITE_LINK(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Внутренний конструктор. Создает из ObjectDescription и ключа объект.
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Контекст</param>
        /// <param name="pkValue">значение ключа</param>
        protected ADS_SITE_LINK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Внутренний конструктор, использующийся при десериализации объекта.
        /// </summary>
        protected ADS_SITE_LINK(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory override for loading by key; must return ADS_SITE_LINK so LinkTemplate is
        /// available on loaded templates.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ADS_SITE_LINK(od, apartment, pkValue);
        }

        /// <summary>
        /// Blank-instance factory that keeps DataName for descendants.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new ADS_SITE_LINK(DataName);
        }

        /// <summary>
        /// Поле, отвечающее за AdsSiteLinkID
        /// </summary>
        public GuidField AdsSiteLinkID
        {
            get
            {
                // Identifier field; the property is read-only, so the value is set through the
                // GuidField.
                return (GuidField)Fields[aAdsSiteLinkID];
            }
        }

        /// <summary>
        /// Поле, отвечающее за LinkTemplate
        /// Url архива с сайта источника, куда вставлен баннер
        /// </summary>
        public StringField LinkTemplate
        {
            get
            {
                // The template is stored as plain text; this class does no matching or format
                // check on it.
                return (StringField)Fields[aLinkTemplate];
            }
        }

        /// <summary>
        /// Именная константа для поля AdsSiteLinkID
        /// </summary>
        public static readonly StepString siaAdsSiteLinkID = new StepString(aAdsSiteLinkID);
        /// <summary>
        /// Именная константа для поля LinkTemplate
        /// Url архива с сайта источника, куда вставлен баннер
        /// </summary>
        public static readonly StepString siaLinkTemplate = new StepString(aLinkTemplate);
    }
}
