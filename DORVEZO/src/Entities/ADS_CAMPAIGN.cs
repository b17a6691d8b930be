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
    /// Рекламная кампания
    /// </summary>
    [Serializable]
    public class ADS_CAMPAIGN : DORVEZODataObject
    {
        /// <summary>
        /// Строковая константа с именем поля AdsCampaignID
        /// </summary>
        public const string aAdsCampaignID = "AdsCampaignID";

        /// <summary>
        /// Строковая константа с именем поля StartDT
        /// </summary>
        public const string aStartDT = "StartDT";

        /// <summary>
        /// Строковая константа с именем поля EndDT
        /// </summary>
        public const string aEndDT = "EndDT";

        /// <summary>
        /// Строковая константа с именем поля AdsClient
        /// </summary>
        public const string pAdsClient = "AdsClient";

        /// <summary>
        /// Строковая константа с именем поля Site
        /// </summary>
        public const string pSite = "Site";

        /// <summary>
        /// Строковая константа с именем подчиненного списка AdsCampaignBlocks
        /// </summary>
        public const string cAdsCampaignBlocks = "AdsCampaignBlocks";

        /// <summary>
        /// Описание объекта
        /// </summary>
        public const string ObjectDescription = "Рекламная кампания";

        /// <summary>
        /// Строковая константа с именем сущности _Entity
        /// </summary>
        public const string _Entity = "DORVEZO.ADS_CAMPAIGN";
        /// <summary>
        /// Конструктор экземпляра.
        /// </summary>
        public ADS_CAMPAIGN() : base("DORVEZO.ADS_CAMPAIGN")
        {
        }

        /// <summary>
        /// Конструктор экземпляра. Вызывается из потомков.
        /// </summary>
        protected ADS_CAMPAIGN(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Внутренний конструктор. Создает из ObjectDescription и ключа объект.
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Контекст</param>
        /// <param name="pkValue">значение ключа</param>
        protected ADS_CAMPAIGN(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Внутренний конструктор, использующийся при десериализации объекта.
        /// </summary>
        protected ADS_CAMPAIGN(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory override for loading by key; it must produce ADS_CAMPAIGN so date fields and
        /// child lists are available on loaded campaigns.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ADS_CAMPAIGN(od, apartment, pkValue);
        }

        /// <summary>
        /// Blank-instance factory that keeps DataName, so a descendant entity keeps its own name.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new ADS_CAMPAIGN(DataName);
        }

        /// <summary>
        /// Поле, отвечающее за AdsCampaignID
        /// </summary>
        public GuidField AdsCampaignID
        {
            get
            {
                return (GuidField)Fields[aAdsCampaignID];
            }
        }

        /// <summary>
        /// Поле, отвечающее за StartDT
        /// Дата старта рекламной кампании
        /// </summary>
        public DateTimeField StartDT
        {
            get
            {
                // StartDT is returned as the field; nothing here checks it against EndDT.
                return (DateTimeField)Fields[aStartDT];
            }
        }

        /// <summary>
        /// Поле, отвечающее за EndDT
        /// Дата окнчания рекламной кампании
        /// </summary>
        public DateTimeField EndDT
        {
            get
            {
                // EndDT has no check in this class that it falls on or after StartDT, so any such
                // rule must be applied by the caller.
                return (DateTimeField)Fields[aEndDT];
            }
        }

        /// <summary>
        /// Ссылка на AdsClient
        /// </summary>
        public ADS_CLIENT AdsClient
        {
            get
            {
                // The cast requires the stored value to be an ADS_CLIENT or null.
                return (ADS_CLIENT)Fields[pAdsClient].Value;
            }
            set
            {
                // Changing the advertiser here only rewrites this reference; the client's
                // AdsCampaigns child list is a separate field in ADS_CLIENT.
                Fields[pAdsClient].Value = value;
            }
        }

        /// <summary>
        /// Ссылка на Site
        /// </summary>
        public SITE Site
        {
            get
            {
                // The cast requires the stored value to be a SITE or null.
                return (SITE)Fields[pSite].Value;
            }
            set
            {
                Fields[pSite].Value = value;
            }
        }

        /// <summary>
        /// Cсылка на подчиненный список AdsCampaignBlocks
        /// </summary>
        public ChildList AdsCampaignBlocks
        {
            get
            {
                // Child collection of campaign blocks, returned as the ChildList field itself;
                // there is no setter, so edit its contents instead of replacing it.
                return (ChildList)Fields[cAdsCampaignBlocks];
            }
        }

        /// <summary>
        /// Именная константа для поля AdsCampaignID
        /// </summary>
        public static readonly StepString siaAdsCampaignID = new StepString(aAdsCampaignID);
        /// <summary>
        /// Именная константа для поля StartDT
        /// Дата старта рекламной кампании
        /// </summary>
        public static readonly StepString siaStartDT = new StepString(aStartDT);
        /// <summary>
        /// Именная константа для поля EndDT
        /// Дата окнчания рекламной кампании
        /// </summary>
        public static readonly StepString siaEndDT = new StepString(aEndDT);
        /// <summary>
        /// Именная константа для поля AdsClient
        /// </summary>
        public static readonly StepString sipAdsClient = new StepString(pAdsClient);
        /// <summary>
        /// Именная константа для поля Site
        /// </summary>
        public static readonly StepString sipSite = new StepString(pSite);

        /// <summary>
        /// Именная константа для подчиненного списка AdsCampaignBlocks
        /// </summary>
        public static readonly StepString sicAdsCampaignBlocks = new StepString(cAdsCampaignBlocks);
    }
}
