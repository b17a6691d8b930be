// Missing from the first commit: the EMDR callback contract emdrClientCallbackPort (the registry calls it back on
// the MIS; EmdrMisCallbackService serves it, emdrClientCallbackPortClient calls it), its message contracts and the
// data types that Callback/DataTypes.cs does not hold, written from its callers.
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace DORVEZO.Server.Services.EMDR.Callback
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/", ConfigurationName = "DORVEZO.Server.Services.EMDR.Callback.emdrClientCallbackPort")]
    public interface emdrClientCallbackPort
    {
        [OperationContract(Action = "sendDocumentFile", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        sendDocumentFileResponse sendDocumentFile(sendDocumentFile request);

        [OperationContract(Action = "sendRegisterDocumentResult", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        sendRegisterDocumentResultResponse sendRegisterDocumentResult(sendRegisterDocumentResult request);

        [OperationContract(Action = "sendNotice", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        sendNoticeResponse sendNotice(sendNotice request);

        [OperationContract(Action = "getDocumentFile", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        getDocumentFileResponse1 getDocumentFile(getDocumentFile request);
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class sendDocumentFile
    {
        [MessageHeader(Namespace = "http://egisz.rosminzdrav.ru")]
        public transportHeader transportHeader;

        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/", Order = 0)]
        public sendDocumentFileRequest sendDocumentFileRequest;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class sendDocumentFileResponse
    {
        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/", Order = 0)]
        public callbackResponse callbackResponse;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class sendRegisterDocumentResult
    {
        [MessageHeader(Namespace = "http://egisz.rosminzdrav.ru")]
        public transportHeader transportHeader;

        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/", Order = 0)]
        public registerDocumentResult registerDocumentResult;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class sendRegisterDocumentResultResponse
    {
        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/", Order = 0)]
        public callbackResponse callbackResponse;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class sendNotice
    {
        [MessageHeader(Namespace = "http://egisz.rosminzdrav.ru")]
        public transportHeader transportHeader;

        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/", Order = 0)]
        public sendNoticeRequest sendNoticeRequest;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class sendNoticeResponse
    {
        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/", Order = 0)]
        public callbackResponse callbackResponse;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class getDocumentFile
    {
        [MessageHeader(Namespace = "http://egisz.rosminzdrav.ru")]
        public transportHeader transportHeader;

        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/", Order = 0)]
        public getDocumentFileRequest getDocumentFileRequest;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class getDocumentFileResponse1
    {
        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/", Order = 0)]
        public getDocumentFileResponse getDocumentFileResponse;
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    public partial class getDocumentFileResponse
    {
        [XmlElement(Order = 0)]
        public responseStatus status { get; set; }

        [XmlArray(Order = 1)]
        [XmlArrayItem("item", IsNullable = false)]
        public error[] errors { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    public enum responseStatus { success, error }

    /// <summary>The kind of link between two documents (the registry's schema is not in this repository).</summary>
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    public enum associationType { RPLC, APND, XFRM }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    public partial class error
    {
        [XmlElement(Order = 0)]
        public string code { get; set; }

        [XmlElement(Order = 1)]
        public string message { get; set; }
    }

    [GeneratedCode("svcutil", "4.8.3928.0")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code")]
    [XmlType(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    public partial class binaryData
    {
        [XmlElement(DataType = "base64Binary", Order = 0)]
        public byte[] data { get; set; }
    }
}
