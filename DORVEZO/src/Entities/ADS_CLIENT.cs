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
    /// Рекламодатель
    /// </summary>
    [Serializable]
    public class ADS_CLIENT : DORVEZODataObject
    {
        /// <summary>
        /// Строковая константа с именем поля AdsClientID
        /// </summary>
        public const string aAdsClientID = "AdsClientID";

        /// <summary>
        /// Строковая константа с именем поля Name
        /// </summary>
        public const string aName = "Name";

        /// <summary>
        /// Строковая константа с именем поля Contacts
        /// </summary>
        public const string aContacts = "Contacts";

        /// <summary>
        /// Строковая константа с именем подчиненного списка AdsCampaigns
        /// </summary>
        public const string cAdsCampaigns = "AdsCampaigns";

        /// <summary>
        /// Описание объекта
        /// </summary>
        public const string ObjectDescription = "Рекламодатель";

        /// <summary>
        /// Строковая константа с именем сущности _Entity
        /// </summary>
        public const string _Entity = "DORVEZO.ADS_CLIENT";
        /// <summary>
        /// Конструктор экземпляра.
        /// </summary>
        public ADS_CLIENT() : base("DORVEZO.ADS_CLIENT")
        {
        }

        /// <summary>
        /// Конструктор экземпляра. Вызывается из потомков.
        /// </summary>
        protected ADS_CLIENT(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Внутренний конструктор. Создает из ObjectDescription и ключа объект.
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Контекст</param>
        /// <param name="pkValue">значение ключа</param>
        protected ADS_CLIENT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Внутренний конструктор, использующийся при десериализации объекта.
        /// </summary>
        protected ADS_CLIENT(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory override for loading by key; must return ADS_CLIENT so Name, Contacts and the
        /// campaigns list are available.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ADS_CLIENT(od, apartment, pkValue);
        }

        /// <summary>
        /// Blank-instance factory that keeps DataName for descendants.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new ADS_CLIENT(DataName);
        }

        /// <summary>
        /// Поле, отвечающее за AdsClientID
        /// </summary>
        public GuidField AdsClientID
        {
            get
            {
                // Identifier field; the property is read-only, so the value is set through the
                // GuidField.
                return (GuidField)Fields[aAdsClientID];
            }
        }

        /// <summary>
        /// Поле, отвечающее за Name
        /// Имя рекламодателя
        /// </summary>
        public StringField Name
        {
            get
            {
                // Name is free text with no uniqueness or length check in this class.
                return (StringField)Fields[aName];
            }
        }

        /// <summary>
        /// Поле, отвечающее за Contacts
        /// Контакт рекламодателя
        /// </summary>
        public StringField Contacts
        {
            get
            {
                // Contacts is stored as one string; any structure inside it is not enforced here.
                return (StringField)Fields[aContacts];
            }
        }

        /// <summary>
        /// Cсылка на подчиненный список AdsCampaigns
        /// </summary>
        public ChildList AdsCampaigns
        {
            get
            {
                // Child list of this advertiser's campaigns, returned as the field; there is no
                // setter.
                return (ChildList)Fields[cAdsCampaigns];
            }
        }

        /// <summary>
        /// Именная константа для поля AdsClientID
        /// </summary>
        public static readonly StepString siaAdsClientID = new StepString(aAdsClientID);
        /// <summary>
        /// Именная константа для поля Name
        /// Имя рекламодателя
        /// </summary>
        public static readonly StepString siaName = new StepString(aName);
        /// <summary>
        /// Именная константа для поля Contacts
        /// Контакт рекламодателя
        /// </summary>
        public static readonly StepString siaContacts = new StepString(aContacts);

        /// <summary>
        /// Именная константа для подчиненного списка AdsCampaigns
        /// </summary>
        public static readonly StepString sicAdsCampaigns = new StepString(cAdsCampaigns);
    }
}
