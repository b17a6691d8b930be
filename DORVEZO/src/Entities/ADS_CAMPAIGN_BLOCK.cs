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
    /// Блок рекламной кампании
    /// </summary>
    [Serializable]
    public class ADS_CAMPAIGN_BLOCK : DORVEZODataObject
    {
        /// <summary>
        /// Строковая константа с именем поля AdsCampaignBlockID
        /// </summary>
        public const string aAdsCampaignBlockID = "AdsCampaignBlockID";

        /// <summary>
        /// Строковая константа с именем поля AdsCampaign
        /// </summary>
        public const string pAdsCampaign = "AdsCampaign";

        /// <summary>
        /// Строковая константа с именем поля AdsBlock
        /// </summary>
        public const string pAdsBlock = "AdsBlock";

        /// <summary>
        /// Строковая константа с именем поля AdsContent
        /// </summary>
        public const string pAdsContent = "AdsContent";

        /// <summary>
        /// Строковая константа с именем подчиненного списка AdsSiteLinkCampaigns
        /// </summary>
        public const string cAdsSiteLinkCampaigns = "AdsSiteLinkCampaigns";

        /// <summary>
        /// Описание объекта
        /// </summary>
        public const string ObjectDescription = "Блок рекламной кампании";

        /// <summary>
        /// Строковая константа с именем сущности _Entity
        /// </summary>
        public const string _Entity = "DORVEZO.ADS_CAMPAIGN_BLOCK";
        /// <summary>
        /// Конструктор экземпляра.
        /// </summary>
        public ADS_CAMPAIGN_BLOCK() : base("DORVEZO.ADS_CAMPAIGN_BLOCK")
        {
        }

        /// <summary>
        /// Конструктор экземпляра. Вызывается из потомков.
        /// </summary>
        protected ADS_CAMPAIGN_BLOCK(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Внутренний конструктор. Создает из ObjectDescription и ключа объект.
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Контекст</param>
        /// <param name="pkValue">значение ключа</param>
        protected ADS_CAMPAIGN_BLOCK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Внутренний конструктор, использующийся при десериализации объекта.
        /// </summary>
        protected ADS_CAMPAIGN_BLOCK(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory override for loading by key; must return ADS_CAMPAIGN_BLOCK so the campaign,
        /// block and banner links work on loaded objects.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ADS_CAMPAIGN_BLOCK(od, apartment, pkValue);
        }

        /// <summary>
        /// Blank-instance factory that keeps DataName for descendants.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new ADS_CAMPAIGN_BLOCK(DataName);
        }

        /// <summary>
        /// Поле, отвечающее за AdsCampaignBlockID
        /// </summary>
        public GuidField AdsCampaignBlockID
        {
            get
            {
                // Identifier field; values are set through the GuidField since the property is
                // read-only.
                return (GuidField)Fields[aAdsCampaignBlockID];
            }
        }

        /// <summary>
        /// Ссылка на AdsCampaign
        /// </summary>
        public ADS_CAMPAIGN AdsCampaign
        {
            get
            {
                // The cast requires the stored value to be an ADS_CAMPAIGN or null.
                return (ADS_CAMPAIGN)Fields[pAdsCampaign].Value;
            }
            set
            {
                // This record ties a campaign to a block; reassigning the campaign moves this
                // block entry to another campaign.
                Fields[pAdsCampaign].Value = value;
            }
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
                Fields[pAdsBlock].Value = value;
            }
        }

        /// <summary>
        /// Ссылка на AdsContent
        /// </summary>
        public ADS_CONTENT AdsContent
        {
            get
            {
                // The cast requires the stored value to be an ADS_CONTENT or null; nothing here
                // checks that the banner belongs to the AdsBlock set on this record.
                return (ADS_CONTENT)Fields[pAdsContent].Value;
            }
            set
            {
                // Assigning a banner does not update the banner's own AdsBlock reference.
                Fields[pAdsContent].Value = value;
            }
        }

        /// <summary>
        /// Cсылка на подчиненный список AdsSiteLinkCampaigns
        /// </summary>
        public ChildList AdsSiteLinkCampaigns
        {
            get
            {
                // Child list of the page-template links for this campaign block, returned as the
                // field; edit its contents, since it cannot be replaced.
                return (ChildList)Fields[cAdsSiteLinkCampaigns];
            }
        }

        /// <summary>
        /// Именная константа для поля AdsCampaignBlockID
        /// </summary>
        public static readonly StepString siaAdsCampaignBlockID = new StepString(aAdsCampaignBlockID);
        /// <summary>
        /// Именная константа для поля AdsCampaign
        /// </summary>
        public static readonly StepString sipAdsCampaign = new StepString(pAdsCampaign);
        /// <summary>
        /// Именная константа для поля AdsBlock
        /// </summary>
        public static readonly StepString sipAdsBlock = new StepString(pAdsBlock);
        /// <summary>
        /// Именная константа для поля AdsContent
        /// </summary>
        public static readonly StepString sipAdsContent = new StepString(pAdsContent);

        /// <summary>
        /// Именная константа для подчиненного списка AdsSiteLinkCampaigns
        /// </summary>
        public static readonly StepString sicAdsSiteLinkCampaigns = new StepString(cAdsSiteLinkCampaigns);
    }
}
