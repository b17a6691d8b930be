using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Xml.Schema;

namespace DORVEZO.Server.Services.EMDR
{
    [GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class searchRegistryItemRequest : EmdrRequestBase
    {

        private string organizationField;

        private string localUidField;

        private string kindField;

        private string documentNumberField;

        private System.DateTime creationDateField;

        private bool creationDateFieldSpecified;

        private System.DateTime creationDateBeginField;

        private bool creationDateBeginFieldSpecified;

        private System.DateTime creationDateEndField;

        private bool creationDateEndFieldSpecified;

        private System.DateTime registerDateBeginField;

        private bool registerDateBeginFieldSpecified;

        private System.DateTime registerDateEndField;

        private bool registerDateEndFieldSpecified;

        private string patientIdField;

        private string patientSnilsField;

        private int pageField;

        private bool pageFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string organization
        {
            get
            {
                return this.organizationField;
            }
            set
            {
                this.organizationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string localUid
        {
            get
            {
                return this.localUidField;
            }
            set
            {
                this.localUidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string kind
        {
            get
            {
                return this.kindField;
            }
            set
            {
                this.kindField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string documentNumber
        {
            get
            {
                return this.documentNumberField;
            }
            set
            {
                this.documentNumberField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 4)]
        public System.DateTime creationDate
        {
            get
            {
                return this.creationDateField;
            }
            set
            {
                this.creationDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool creationDateSpecified
        {
            get
            {
                return this.creationDateFieldSpecified;
            }
            set
            {
                this.creationDateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public System.DateTime creationDateBegin
        {
            get
            {
                return this.creationDateBeginField;
            }
            set
            {
                this.creationDateBeginField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool creationDateBeginSpecified
        {
            get
            {
                return this.creationDateBeginFieldSpecified;
            }
            set
            {
                this.creationDateBeginFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public System.DateTime creationDateEnd
        {
            get
            {
                return this.creationDateEndField;
            }
            set
            {
                this.creationDateEndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool creationDateEndSpecified
        {
            get
            {
                return this.creationDateEndFieldSpecified;
            }
            set
            {
                this.creationDateEndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public System.DateTime registerDateBegin
        {
            get
            {
                return this.registerDateBeginField;
            }
            set
            {
                this.registerDateBeginField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerDateBeginSpecified
        {
            get
            {
                return this.registerDateBeginFieldSpecified;
            }
            set
            {
                this.registerDateBeginFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public System.DateTime registerDateEnd
        {
            get
            {
                return this.registerDateEndField;
            }
            set
            {
                this.registerDateEndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerDateEndSpecified
        {
            get
            {
                return this.registerDateEndFieldSpecified;
            }
            set
            {
                this.registerDateEndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string patientId
        {
            get
            {
                return this.patientIdField;
            }
            set
            {
                this.patientIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public string patientSnils
        {
            get
            {
                return this.patientSnilsField;
            }
            set
            {
                this.patientSnilsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public int page
        {
            get
            {
                return this.pageField;
            }
            set
            {
                this.pageField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pageSpecified
        {
            get
            {
                return this.pageFieldSpecified;
            }
            set
            {
                this.pageFieldSpecified = value;
            }
        }
    }

    [GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class searchMatch
    {

        private string docKind;

        private bool isSemd;

        private bool isSemdSpecified;

        private string emdrIdField;

        private int documentVersionField;

        private bool documentVersionFieldSpecified;

        private string localUidField;

        private System.DateTime registrationDateField;

        private System.DateTime registrationDateTimeField;

        private System.Nullable<System.DateTime> storeTillDateField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 101)]
        public string DocKind
        {
            get
            {
                return this.docKind;
            }
            set
            {
                this.docKind = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 102)]
        public bool IsSemd
        {
            get
            {
                return this.isSemd;
            }
            set
            {
                this.isSemd = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsSemdSpecified
        {
            get
            {
                return this.isSemdSpecified;
            }
            set
            {
                this.isSemdSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string emdrId
        {
            get
            {
                return this.emdrIdField;
            }
            set
            {
                this.emdrIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public int documentVersion
        {
            get
            {
                return this.documentVersionField;
            }
            set
            {
                this.documentVersionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool documentVersionSpecified
        {
            get
            {
                return this.documentVersionFieldSpecified;
            }
            set
            {
                this.documentVersionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string localUid
        {
            get
            {
                return this.localUidField;
            }
            set
            {
                this.localUidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public System.DateTime registrationDate
        {
            get
            {
                return this.registrationDateField;
            }
            set
            {
                this.registrationDateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public System.DateTime registrationDateTime
        {
            get
            {
                return this.registrationDateTimeField;
            }
            set
            {
                this.registrationDateTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", IsNullable = true, Order = 5)]
        public System.Nullable<System.DateTime> storeTillDate
        {
            get
            {
                return this.storeTillDateField;
            }
            set
            {
                this.storeTillDateField = value;
            }
        }
    }

    [GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class registerDocumentRequest : EmdrRequestBase
    {

        private string messageIdField;

        private string localUidField;

        private string kindField;

        private string systemField;

        private string organizationField;

        private department departmentField;

        private string documentNumberField;

        private System.DateTime itemField;

        private ItemChoiceType itemElementNameField;

        private patient patientField;

        private assistance assistanceField;

        private binaryData docContentField;

        private binaryData orgSignatureField;

        private documentRecipient recipientField;

        private string descriptionField;

        private personalSignature[] personalSignatureField;

        private byte[] pluggableAttributesField;

        private association[] associationsField;

        private documentIdentifier replaceField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string messageId
        {
            get
            {
                return this.messageIdField;
            }
            set
            {
                this.messageIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string localUid
        {
            get
            {
                return this.localUidField;
            }
            set
            {
                this.localUidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string kind
        {
            get
            {
                return this.kindField;
            }
            set
            {
                this.kindField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string system
        {
            get
            {
                return this.systemField;
            }
            set
            {
                this.systemField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string organization
        {
            get
            {
                return this.organizationField;
            }
            set
            {
                this.organizationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public department department
        {
            get
            {
                return this.departmentField;
            }
            set
            {
                this.departmentField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string documentNumber
        {
            get
            {
                return this.documentNumberField;
            }
            set
            {
                this.documentNumberField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public System.DateTime Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("creationDate", Order = 7)]
        [System.Xml.Serialization.XmlElementAttribute("creationDateTime", Order = 7)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string ItemString
        {
            get { return this.ItemElementName == ItemChoiceType.creationDate ? this.Item.ToString("yyyy-MM-dd") : this.Item.ToString("yyyy-MM-ddTHH:mm:sszzzzzz"); }
            set { this.Item = System.DateTime.Parse((string)value); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName
        {
            get
            {
                return this.itemElementNameField;
            }
            set
            {
                this.itemElementNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public patient patient
        {
            get
            {
                return this.patientField;
            }
            set
            {
                this.patientField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public assistance assistance
        {
            get
            {
                return this.assistanceField;
            }
            set
            {
                this.assistanceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public binaryData docContent
        {
            get
            {
                return this.docContentField;
            }
            set
            {
                this.docContentField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public binaryData orgSignature
        {
            get
            {
                return this.orgSignatureField;
            }
            set
            {
                this.orgSignatureField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public documentRecipient recipient
        {
            get
            {
                return this.recipientField;
            }
            set
            {
                this.recipientField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("personalSignature", Order = 15)]
        public personalSignature[] personalSignature
        {
            get
            {
                return this.personalSignatureField;
            }
            set
            {
                this.personalSignatureField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary", Order = 16)]
        public byte[] pluggableAttributes
        {
            get
            {
                return this.pluggableAttributesField;
            }
            set
            {
                this.pluggableAttributesField = value;
            }
        }

        [XmlElement("associations", Order = 17)]
        public association[] associations
        {
            get { return this.associationsField; }
            set { this.associationsField = value; }
        }

        [XmlElement(Order = 18)]
        public documentIdentifier replace
        {
            get { return this.replaceField; }
            set { this.replaceField = value; }
        }
    }

    #region Получение шаблонов ЭМД из РЭМД

    public class Employee
    {

		private string LocalIdField;

		private string RoleField;

		private string SurnameField;

		private string NameField;

		private string PatrNameField;

		private DateTime BirthDateField;

		private bool BirthDateFieldSpecified;

		private string SnilsField;

		private string PostTypeField;

		private string SpecialityField;

		private string EmailField;

		private string PhoneField;

		[XmlElementAttribute(Order = 0)]
		public string LocalId
		{
			get
			{
				return this.LocalIdField;
			}
			set
			{
				this.LocalIdField = value;
			}
		}

		[XmlElementAttribute(Order = 1)]
		public string Role
		{
			get
			{
				return this.RoleField;
			}
			set
			{
				this.RoleField = value;
			}
		}

		[XmlElementAttribute(Order = 2)]
		public string Surname
		{
			get
			{
				return this.SurnameField;
			}
			set
			{
				this.SurnameField = value;
			}
		}

		[XmlElementAttribute(Order = 3)]
		public string Name
		{
			get
			{
				return this.NameField;
			}
			set
			{
				this.NameField = value;
			}
		}

		[XmlElementAttribute(Order = 4)]
		public string PatrName
		{
			get
			{
				return this.PatrNameField;
			}
			set
			{
				this.PatrNameField = value;
			}
		}

		[XmlElementAttribute(DataType = "date", Order = 5)]
		public DateTime BirthDate
		{
			get
			{
				return this.BirthDateField;
			}
			set
			{
				this.BirthDateField = value;
			}
		}

		[XmlIgnoreAttribute()]
		public bool BirthDateSpecified
		{
			get
			{
				return this.BirthDateFieldSpecified;
			}
			set
			{
				this.BirthDateFieldSpecified = value;
			}
		}

		[XmlElementAttribute(Order = 6)]
		public string Snils
		{
			get
			{
				return this.SnilsField;
			}
			set
			{
				this.SnilsField = value;
			}
		}

		[XmlElementAttribute(Order = 7)]
		public string PostType
		{
			get
			{
				return this.PostTypeField;
			}
			set
			{
				this.PostTypeField = value;
			}
		}

		[XmlElementAttribute(Order = 8)]
		public string Speciality
		{
			get
			{
				return this.SpecialityField;
			}
			set
			{
				this.SpecialityField = value;
			}
		}

		[XmlElementAttribute(Order = 9)]
		public string Email
		{
			get
			{
				return this.EmailField;
			}
			set
			{
				this.EmailField = value;
			}
		}

		[XmlElementAttribute(Order = 10)]
		public string Phone
		{
			get
			{
				return this.PhoneField;
			}
			set
			{
				this.PhoneField = value;
			}
		}
	}


	/// <summary>
	/// Класс, описывающий тип ЭМД
	/// </summary>
	[MessageContractAttribute(IsWrapped = false)]
    public partial class GetEmdrDocTypeResponse1
    {
        [MessageBodyMemberAttribute(Order = 0)]
        public GetEmdrDocTypeResponse GetEmdrDocTypeResponse;

        public GetEmdrDocTypeResponse1()
        {
        }

        public GetEmdrDocTypeResponse1(GetEmdrDocTypeResponse getEmdrDocTypeResponse)
        {
            this.GetEmdrDocTypeResponse = getEmdrDocTypeResponse;
        }
    }

    /// <summary>
    /// Класс, описывающий тип ЭМД
    /// </summary>
    [MessageContractAttribute(IsWrapped = false)]
    public partial class GetEmdrDocTypesRequest1
    {
        [MessageHeaderAttribute()]
        public transportHeader transportHeader;
        [MessageBodyMemberAttribute(Order = 0)]
        public GetEmdrDocTypeRequest GetEmdrDocTypeRequest;

        public GetEmdrDocTypesRequest1()
        {
        }

        public GetEmdrDocTypesRequest1(GetEmdrDocTypeRequest getEmdrDocTypeRequest, transportHeader transportHeader)
        {
            this.transportHeader = transportHeader;
            this.GetEmdrDocTypeRequest = getEmdrDocTypeRequest;
        }
    }

    /// <summary>
    /// Класс, описывающий тип ЭМД
    /// </summary>
    public partial class GetEmdrDocTypeResponse
    {
        private responseStatus statusField;
        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public responseStatus status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("errors", typeof(errors), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("EmdrDocTypeArray", typeof(DORVEZO.Server.Services.EMDR.EmdrDocType[]), Order = 1)]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }

    /// <summary>
    /// Класс, описывающий тип ЭМД
    /// </summary>
    public partial class EmdrDocType
    {

        private int CodeField;

        private string NameField;

        private EmdrDocType EhrDocTypeField;

        private List<RoleDocType> RoleDocTypeField;

        [XmlElementAttribute(Order = 0)]
        public int Code
        {
            get
            {
                return this.CodeField;
            }
            set
            {
                this.CodeField = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                this.NameField = value;
            }
        }

        [XmlElementAttribute(Order = 2)]
        public EmdrDocType EhrDocType
        {
            get
            {
                return this.EhrDocTypeField;
            }
            set
            {
                this.EhrDocTypeField = value;
            }
        }

        [XmlElementAttribute(Order = 3)]
        public List<RoleDocType> RoleDocTypeList
        {
            get
            {
                return this.RoleDocTypeField;
            }
            set
            {
                this.RoleDocTypeField = value;
            }
        }
    }

    /// <summary>
    /// Класс, описывающий роли врачей, подписывающих ЭМД
    /// </summary>
    public partial class RoleDocType
    {
        private string CodeField;
        private string NameField;

        [XmlElementAttribute(Order = 0)]
        public string Code
        {
            get
            {
                return this.CodeField;
            }
            set
            {
                this.CodeField = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                this.NameField = value;
            }
        }
    }

    /// <summary>
    /// Класс, описывающий запрос типов ЭМД
    /// </summary>
    public partial class GetEmdrDocTypeRequest
    {
        private string emdrIdField;

        private string grantingEmdrIdField;

        [XmlElementAttribute(Order = 0)]
        public string emdrId
        {
            get
            {
                return this.emdrIdField;
            }
            set
            {
                this.emdrIdField = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public string grantingEmdrId
        {
            get
            {
                return this.grantingEmdrIdField;
            }
            set
            {
                this.grantingEmdrIdField = value;
            }
        }
    }
    #endregion
}
