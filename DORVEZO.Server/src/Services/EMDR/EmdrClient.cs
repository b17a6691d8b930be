// Missing from the first commit: the EMDR registry proxy (service contract Emdr, its message contracts and the
// client EmdrClient, svcutil style on the .NET WCF client), written from its callers. The registry's address is
// appSettings["EmdrUrl"]; the binding is SOAP 1.1 over HTTP(S) without WS-Addressing: the endpoint's behavior
// ws.rosminzdrav.extensions.MessageInspector adds the addressing headers and signs the request.
using System.CodeDom.Compiler;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;

namespace DORVEZO.Server.Services.EMDR
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/", ConfigurationName = "DORVEZO.Server.Services.EMDR.Emdr")]
    public interface Emdr
    {
        [OperationContract(Action = "searchRegistryItem", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        searchRegistryItemResponse1 searchRegistryItem(searchRegistryItemRequest1 request);

        [OperationContract(Action = "demandContent", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        registerDocumentAcknowledgment demandContent(demandContentRequest1 request);

        [OperationContract(Action = "getMetadata", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        getMetadataResponse1 getMetadata(getMetadataRequest1 request);
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class searchRegistryItemRequest1
    {
        [MessageHeader(Namespace = "http://egisz.rosminzdrav.ru")]
        public transportHeader transportHeader;

        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/", Order = 0)]
        public searchRegistryItemRequest searchRegistryItemRequest;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class searchRegistryItemResponse1
    {
        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/", Order = 0)]
        public searchRegistryItemResponse searchRegistryItemResponse;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class demandContentRequest1
    {
        [MessageHeader(Namespace = "http://egisz.rosminzdrav.ru")]
        public transportHeader transportHeader;

        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/", Order = 0)]
        public demandContentRequest demandContentRequest;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class registerDocumentAcknowledgment
    {
        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/", Order = 0)]
        public acknowledgment acknowledgment;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class getMetadataRequest1
    {
        [MessageHeader(Namespace = "http://egisz.rosminzdrav.ru")]
        public transportHeader transportHeader;

        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/", Order = 0)]
        public getMetadataRequest getMetadataRequest;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class getMetadataResponse1
    {
        [MessageBodyMember(Namespace = "http://egisz.rosminzdrav.ru/iehr/emdr/service/", Order = 0)]
        public getMetadataResponse getMetadataResponse;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class EmdrClient : ClientBase<Emdr>, Emdr
    {
        public EmdrClient(EndpointConfiguration endpointConfiguration)
            : base(GetBindingForEndpoint(endpointConfiguration), GetEndpointAddress(endpointConfiguration))
        {
            this.Endpoint.Name = endpointConfiguration.ToString();
            // The endpoint's behavior, as the configuration set it: the message inspector adds the addressing headers
            // and signs the request with the client certificate (appSettings["EmdrCertificate"], a PKCS#12 file).
            this.ClientCredentials.ClientCertificate.Certificate = X509CertificateLoader.LoadPkcs12FromFile(
                System.IO.Path.Combine(AppContext.BaseDirectory, ConfigurationManager.AppSettings["EmdrCertificate"]), null);
            this.Endpoint.EndpointBehaviors.Add(new ws.rosminzdrav.extensions.MessageInspector());
        }

        /// <summary>The endpoint by its name (an EndpointConfiguration value), as the configuration-name constructor did.</summary>
        public EmdrClient(string endpointConfigurationName)
            : this((EndpointConfiguration)Enum.Parse(typeof(EndpointConfiguration), endpointConfigurationName))
        {
        }

        public searchRegistryItemResponse1 searchRegistryItem(searchRegistryItemRequest1 request)
        {
            return base.Channel.searchRegistryItem(request);
        }

        public registerDocumentAcknowledgment demandContent(demandContentRequest1 request)
        {
            return base.Channel.demandContent(request);
        }

        public getMetadataResponse1 getMetadata(getMetadataRequest1 request)
        {
            return base.Channel.getMetadata(request);
        }

        private static Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration)
        {
            if (endpointConfiguration == EndpointConfiguration.emdrPort)
            {
                var result = new BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = int.MaxValue;
                result.AllowCookies = true;
                if (GetEndpointAddress(endpointConfiguration).Uri.Scheme == Uri.UriSchemeHttps)
                    result.Security.Mode = BasicHttpSecurityMode.Transport;
                return result;
            }
            throw new InvalidOperationException(string.Format("Could not find endpoint with name '{0}'.", endpointConfiguration));
        }

        private static EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration)
        {
            if (endpointConfiguration == EndpointConfiguration.emdrPort)
            {
                string url = ConfigurationManager.AppSettings["EmdrUrl"];
                if (string.IsNullOrWhiteSpace(url))
                    throw new InvalidOperationException("The EMDR registry address is not configured (appSettings key 'EmdrUrl').");
                return new EndpointAddress(url.Trim());
            }
            throw new InvalidOperationException(string.Format("Could not find endpoint with name '{0}'.", endpointConfiguration));
        }

        public enum EndpointConfiguration
        {
            emdrPort,
        }
    }
}
