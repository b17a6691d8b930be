// Missing from the first commit: the data types of the EMDR registry proxy (svcutil output for the service
// namespace; request classes that survive are in EmdrMethods.cs), written from its callers.
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace DORVEZO.Server.Services.EMDR
{
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public enum responseStatus { success, error }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/", IncludeInSchema = false)]
    public enum ItemChoiceType { creationDate, creationDateTime }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru")]
    public partial class transportHeader
    {
        [XmlElement(Order = 0)]
        public authInfo authInfo { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru")]
    public partial class authInfo
    {
        [XmlElement(Order = 0)]
        public string clientEntityId { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class error
    {
        [XmlElement(Order = 0)]
        public string code { get; set; }

        [XmlElement(Order = 1)]
        public string message { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class errors
    {
        [XmlElement("item", Order = 0)]
        public error[] item { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class searchRegistryItemResponse
    {
        [XmlElement(Order = 0)]
        public responseStatus status { get; set; }

        [XmlElement("errors", typeof(errors), Order = 1)]
        [XmlElement("searchMatches", typeof(searchMatches), Order = 1)]
        public object Item { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class searchMatches
    {
        [XmlElement("item", Order = 0)]
        public searchMatch[] item { get; set; }

        [XmlElement(Order = 1)]
        public page page { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class page
    {
        [XmlElement(Order = 0)]
        public int itemsPerPage { get; set; }

        [XmlElement(Order = 1)]
        public bool hasNext { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class demandContentRequest : EmdrRequestBase
    {
        [XmlElement(Order = 0)]
        public string messageId { get; set; }

        [XmlElement(Order = 1)]
        public string emdrId { get; set; }
    }

    /// <summary>The registry's synchronous answer to a request whose result comes later on the callback.</summary>
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class acknowledgment
    {
        [XmlElement(Order = 0)]
        public responseStatus status { get; set; }

        [XmlElement("errors", typeof(errors), Order = 1)]
        [XmlElement("messageId", typeof(string), Order = 1)]
        public object Item { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class getMetadataRequest : EmdrRequestBase
    {
        [XmlElement(Order = 0)]
        public string emdrId { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class getMetadataResponse
    {
        [XmlElement(Order = 0)]
        public responseStatus status { get; set; }

        [XmlElement("errors", typeof(errors), Order = 1)]
        [XmlElement("metadata", typeof(metadata), Order = 1)]
        public object Item { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class metadata
    {
        [XmlElement(Order = 0)]
        public int documentVersion { get; set; }

        [XmlIgnore]
        public bool documentVersionSpecified { get; set; }

        [XmlElement(Order = 1)]
        public string kind { get; set; }

        [XmlElement(Order = 2)]
        public string systemName { get; set; }

        [XmlElement(Order = 3)]
        public string region { get; set; }

        [XmlElement(Order = 4)]
        public string organization { get; set; }

        [XmlElement(Order = 5)]
        public department department { get; set; }

        [XmlElement(Order = 6)]
        public string documentNumber { get; set; }

        [XmlElement(Order = 7)]
        public DateTime creationDate { get; set; }

        [XmlElement(DataType = "date", IsNullable = true, Order = 8)]
        public DateTime? storeTillDate { get; set; }

        [XmlElement(Order = 9)]
        public DateTime registrationDate { get; set; }

        [XmlElement(Order = 10)]
        public string patientSnils { get; set; }

        [XmlElement(Order = 11)]
        public string patientLocalId { get; set; }

        [XmlElement(Order = 12)]
        public string description { get; set; }

        [XmlElement("signer", Order = 13)]
        public signer[] signer { get; set; }

        [XmlElement(Order = 14)]
        public string contentType { get; set; }

        [XmlElement(DataType = "base64Binary", Order = 15)]
        public byte[] pluggableAttributes { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class department
    {
        [XmlElement(Order = 0)]
        public string localId { get; set; }

        [XmlElement(Order = 1)]
        public string name { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class signer
    {
        [XmlElement(Order = 0)]
        public string localId { get; set; }

        [XmlElement(Order = 1)]
        public string role { get; set; }

        [XmlElement(Order = 2)]
        public string surname { get; set; }

        [XmlElement(Order = 3)]
        public string name { get; set; }

        [XmlElement(Order = 4)]
        public string patrName { get; set; }

        [XmlElement(DataType = "date", Order = 5)]
        public DateTime birthDate { get; set; }

        [XmlIgnore]
        public bool birthDateSpecified { get; set; }

        [XmlElement(Order = 6)]
        public string snils { get; set; }

        [XmlElement(Order = 7)]
        public string position { get; set; }

        [XmlElement(Order = 8)]
        public string speciality { get; set; }

        [XmlElement(Order = 9)]
        public string organization { get; set; }

        [XmlElement(Order = 10)]
        public string email { get; set; }

        [XmlElement(Order = 11)]
        public string phone { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class binaryData
    {
        [XmlElement(DataType = "base64Binary", Order = 0)]
        public byte[] data { get; set; }
    }

    // Parts of registerDocumentRequest (EmdrMethods.cs), which no caller sends: no member is used.

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class patient { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class assistance { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class documentRecipient { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class personalSignature { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class association { }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/")]
    public partial class documentIdentifier { }
}
