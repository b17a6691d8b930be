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
    /// Связка страниц размещения и блоков рекламной кампании
    /// </summary>
    [Serializable]
    public class ADS_SITE_LINK_CAMPAIGN : DORVEZODataObject
    {
        /// <summary>
        /// Строковая константа с именем поля AdsSiteLinkCampaignID
        /// </summary>
        public const string aAdsSiteLinkCampaignID = "AdsSiteLinkCampaignID";

        /// <summary>
        /// Строковая константа с именем поля AdsSiteLink
        /// </summary>
        public const string pAdsSiteLink = "AdsSiteLink";

        /// <summary>
        /// Строковая константа с именем поля AdsCampaignBlock
        /// </summary>
        public const string pAdsCampaignBlock = "AdsCampaignBlock";

        /// <summary>
        /// Описание объекта
        /// </summary>
        public const string ObjectDescription = "Связка страниц размещения и блоков рекламной кампании";

        /// <summary>
        /// Строковая константа с именем сущности _Entity
        /// </summary>
        public const string _Entity = "DORVEZO.ADS_SITE_LINK_CAMPAIGN";
        /// <summary>
        /// Конструктор экземпляра.
        /// </summary>
        public ADS_SITE_LINK_CAMPAIGN() : base("DORVEZO.ADS_SITE_LINK_CAMPAIGN")
        {
        }

        /// <summary>
        /// Конструктор экземпляра. Вызывается из потомков.
        /// </summary>
        protected ADS_SITE_LINK_CAMPAIGN(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Внутренний конструктор. Создает из ObjectDescription и ключа объект.
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Контекст</param>
        /// <param name="pkValue">значение ключа</param>
        protected ADS_SITE_LINK_CAMPAIGN(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Внутренний конструктор, использующийся при десериализации объекта.
        /// </summary>
        protected ADS_SITE_LINK_CAMPAIGN(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory override for loading by key; must return ADS_SITE_LINK_CAMPAIGN so both link
        /// ends are reachable.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ADS_SITE_LINK_CAMPAIGN(od, apartment, pkValue);
        }

        /// <summary>
        /// Blank-instance factory that keeps DataName for descendants.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new ADS_SITE_LINK_CAMPAIGN(DataName);
        }

        /// <summary>
        /// Поле, отвечающее за AdsSiteLinkCampaignID
        /// </summary>
        public GuidField AdsSiteLinkCampaignID
        {
            get
            {
                // Identifier of the link record, separate from the keys of the two records it
                // joins.
                return (GuidField)Fields[aAdsSiteLinkCampaignID];
            }
        }

        /// <summary>
        /// Ссылка на AdsSiteLink
        /// </summary>
        public ADS_SITE_LINK AdsSiteLink
        {
            get
            {
                // The cast requires the stored value to be an ADS_SITE_LINK or null.
                return (ADS_SITE_LINK)Fields[pAdsSiteLink].Value;
            }
            set
            {
                // No duplicate check here; the same template and campaign block pair can be linked
                // more than once unless prevented elsewhere.
                Fields[pAdsSiteLink].Value = value;
            }
        }

        /// <summary>
        /// Ссылка на AdsCampaignBlock
        /// </summary>
        public ADS_CAMPAIGN_BLOCK AdsCampaignBlock
        {
            get
            {
                // The cast requires the stored value to be an ADS_CAMPAIGN_BLOCK or null.
                return (ADS_CAMPAIGN_BLOCK)Fields[pAdsCampaignBlock].Value;
            }
            set
            {
                // Reassigning moves this link to another campaign block; the block's
                // AdsSiteLinkCampaigns child list is a separate field.
                Fields[pAdsCampaignBlock].Value = value;
            }
        }

        /// <summary>
        /// Именная константа для поля AdsSiteLinkCampaignID
        /// </summary>
        public static readonly StepString siaAdsSiteLinkCampaignID = new StepString(aAdsSiteLinkCampaignID);
        /// <summary>
        /// Именная константа для поля AdsSiteLink
        /// </summary>
        public static readonly StepString sipAdsSiteLink = new StepString(pAdsSiteLink);
        /// <summary>
        /// Именная константа для поля AdsCampaignBlock
        /// </summary>
        public static readonly StepString sipAdsCampaignBlock = new StepString(pAdsCampaignBlock);
    }
}
