/*
 * A WCF and CoreWCF behavior and message inspector that adds WS-Security signing to outgoing SOAP
 * messages and strips the security header from incoming ones. The signing certificate is captured
 * from service or client credentials while binding parameters are built, and every message that
 * passes through this instance shares it. Outgoing messages go through SignMessage. It loads the
 * envelope into a DOM, adds addressing and transport headers from the thread-static
 * HeaderAddrAttrs, and gives header children and the body wsu:Id values. It then signs each of
 * those parts and writes a wsse:Security block with the certificate. Incoming messages go through
 * RemoveSecurity, and each result is rebuilt as a new message of the original kind.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using VCLib.Crypto;
using GEst.Common;
using CoreMessage = CoreWCF.Channels.Message;
using CoreMessageVersion = CoreWCF.Channels.MessageVersion;
using CoreAddressingVersion = CoreWCF.Channels.AddressingVersion;
using GostCryptography.Base;

namespace ws.rosminzdrav.extensions
{
    internal class MessageInspector : CoreWCF.Configuration.BehaviorExtensionElement,

        CoreWCF.Description.IServiceBehavior,
        CoreWCF.Description.IEndpointBehavior,
        System.ServiceModel.Description.IEndpointBehavior,
        CoreWCF.Dispatcher.IDispatchMessageInspector,
        CoreWCF.Dispatcher.IClientMessageInspector,
        System.ServiceModel.Dispatcher.IClientMessageInspector
    {
        /// <summary>
        /// When this switch is on, signing time and total processing time are written to the trace.
        /// </summary>
        public static BooleanSwitch MessageInspectorDebug = BooleanSwitchHolder.Create(nameof(MessageInspectorDebug), "Отладка месседж инспектора", null, null);

        /// <summary>
        /// Exactly one of the two fields is set, either the CoreWCF message or the
        /// System.ServiceModel message, and each member branches on which one is non-null.
        /// </summary>
        private struct MessageWrapper
        {
            public CoreMessage _message1;
            public Message _message2;

            public MessageWrapper(CoreMessage message)
            {
                _message1 = message;
                _message2 = null;
            }
            public MessageWrapper(Message message)
            {
                _message1 = null;
                _message2 = message;
            }

            public void WriteMessage(XmlDictionaryWriter writer)
            {
                if (_message1 != null)
                    _message1.WriteMessage(writer);
                else
                    _message2.WriteMessage(writer);
            }

            /// <summary>
            /// This replaces the held message with one parsed from the reader, keeping the old
            /// message's version and allowing headers of any size.
            /// </summary>
            public void CreateMessage(XmlDictionaryReader reader)
            {
                if (_message1 != null)
                    _message1 = CoreMessage.CreateMessage(reader, int.MaxValue, _message1.Version);
                else
                    _message2 = Message.CreateMessage(reader, int.MaxValue, _message2.Version);
            }

            public bool IsSoap11
            {
                get
                {
                    return _message1 != null ? _message1.Version.Envelope == CoreWCF.EnvelopeVersion.Soap11
                        : _message2.Version.Envelope == EnvelopeVersion.Soap11;
                }
            }

            public bool IsAddressingNone
            {
                get
                {
                    return _message1 != null ? _message1.Version.Addressing == CoreAddressingVersion.None
                        : _message2.Version.Addressing == AddressingVersion.None;
                }
            }
        }

        /// <summary>
        /// Each thread has its own copy. The caller must fill it on the same thread before a
        /// message is sent, and the values stay for later messages on that thread until they are
        /// overwritten.
        /// </summary>
        [ThreadStatic]
        internal static AddrAttrs HeaderAddrAttrs;

        internal struct AddrAttrs
        {
            public Uri To;
            public string RelatesTo;
            public EndpointAddress ReplyTo;
            public EndpointAddress FaultTo;
            public string Action;
            public Guid MessageID;
            public string ClientEntityId;
        }

        /// <summary>
        /// This is set during AddBindingParameters and is still null if no credentials carried a
        /// certificate, in which case SignMessage throws.
        /// </summary>
        private X509Certificate2 _cert;

        public override Type BehaviorType => GetType();

        /// <summary>
        /// A behavior created from configuration starts without a certificate, so it must go
        /// through AddBindingParameters before it can sign.
        /// </summary>
        protected override object CreateBehavior() => new MessageInspector();

        /// <summary>
        /// Only the first ServiceCredentials parameter is used, and its service certificate becomes
        /// the signing certificate.
        /// </summary>
        void CoreWCF.Description.IServiceBehavior.AddBindingParameters(CoreWCF.Description.ServiceDescription serviceDescription, CoreWCF.ServiceHostBase serviceHostBase, Collection<CoreWCF.Description.ServiceEndpoint> endpoints, CoreWCF.Channels.BindingParameterCollection bindingParameters)
        {
            foreach (object parameter in bindingParameters)
            {
                if (parameter is CoreWCF.Description.ServiceCredentials serviceCredentials)
                {
                    _cert = serviceCredentials.ServiceCertificate.Certificate;
                    break;
                }
            }
        }

        void CoreWCF.Description.IServiceBehavior.ApplyDispatchBehavior(CoreWCF.Description.ServiceDescription serviceDescription, CoreWCF.ServiceHostBase serviceHostBase)
        {
            foreach (CoreWCF.Dispatcher.ChannelDispatcherBase dispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                if (dispatcherBase is CoreWCF.Dispatcher.ChannelDispatcher channelDispatcher)
                {
                    foreach (CoreWCF.Dispatcher.EndpointDispatcher endpoint in channelDispatcher.Endpoints)
                    {
                        endpoint.DispatchRuntime.MessageInspectors.Add(this);
                    }
                }
            }
        }

        void CoreWCF.Description.IServiceBehavior.Validate(CoreWCF.Description.ServiceDescription serviceDescription,
            CoreWCF.ServiceHostBase serviceHostBase)
        {
        }

        /// <summary>
        /// The service certificate takes priority, and the client certificate from
        /// ClientCredentials is only used when no service certificate was found.
        /// </summary>
        void CoreWCF.Description.IEndpointBehavior.AddBindingParameters(CoreWCF.Description.ServiceEndpoint endpoint, CoreWCF.Channels.BindingParameterCollection bindingParameters)
        {
            foreach (object parameter in bindingParameters)
            {
                if (parameter is CoreWCF.Description.ServiceCredentials serviceCredentials)
                {
                    _cert = serviceCredentials.ServiceCertificate.Certificate;
                    break;
                }
            }

            if (_cert == null)
            {
                foreach (object parameter in bindingParameters) {

                    if (parameter is System.ServiceModel.Description.ClientCredentials clientCredentials)
                    {
                        _cert = clientCredentials.ClientCertificate.Certificate;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// On the CoreWCF side this behavior works only for dispatch, and on the
        /// System.ServiceModel side only for clients; the other direction throws.
        /// </summary>
        void CoreWCF.Description.IEndpointBehavior.ApplyClientBehavior(CoreWCF.Description.ServiceEndpoint endpoint, CoreWCF.Dispatcher.ClientRuntime clientRuntime)
        {
            throw new NotSupportedException();
        }

        void CoreWCF.Description.IEndpointBehavior.ApplyDispatchBehavior(CoreWCF.Description.ServiceEndpoint endpoint, CoreWCF.Dispatcher.EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        void CoreWCF.Description.IEndpointBehavior.Validate(CoreWCF.Description.ServiceEndpoint endpoint)
        {
        }


        //===================================

        void System.ServiceModel.Description.IEndpointBehavior.AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
            foreach (object parameter in bindingParameters)
            {
                if (parameter is System.ServiceModel.Description.ClientCredentials clientCredentials)
                {
                    _cert = clientCredentials.ClientCertificate.Certificate;
                    break;
                }
            }
        }

        void System.ServiceModel.Description.IEndpointBehavior.ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.ClientMessageInspectors.Add(this);
        }

        void System.ServiceModel.Description.IEndpointBehavior.ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            throw new NotSupportedException();
        }

        void System.ServiceModel.Description.IEndpointBehavior.Validate(System.ServiceModel.Description.ServiceEndpoint endpoint)
        {
        }

        /// <summary>
        /// Empty requests pass through untouched. Others lose their wsse:Security header before
        /// dispatch, and no correlation state is passed on.
        /// </summary>
        object CoreWCF.Dispatcher.IDispatchMessageInspector.AfterReceiveRequest(ref CoreMessage request, CoreWCF.IClientChannel channel, CoreWCF.InstanceContext instanceContext)
        {
            if (request.IsEmpty)
                return null;

            request = RemoveSecurity(new MessageWrapper(request))._message1;
            return null;
        }

        void CoreWCF.Dispatcher.IDispatchMessageInspector.BeforeSendReply(ref CoreMessage reply, object correlationState)
        {
            // A reply with MessageVersion.None has no SOAP envelope to sign.
            if (reply == null || reply.Version == CoreMessageVersion.None)
                return; // сообщений нет, например когда 404 или 204 http код

            reply = SignMessage(new MessageWrapper(reply))._message1;
        }

        //======================

        void CoreWCF.Dispatcher.IClientMessageInspector.AfterReceiveReply(ref CoreMessage reply, object correlationState)
        {
            reply = RemoveSecurity(new MessageWrapper(reply))._message1;
        }

        object CoreWCF.Dispatcher.IClientMessageInspector.BeforeSendRequest(ref CoreMessage request, CoreWCF.IClientChannel channel)
        {
            request = SignMessage(new MessageWrapper(request))._message1;
            return null;
        }

        //======================

        void System.ServiceModel.Dispatcher.IClientMessageInspector.AfterReceiveReply(ref Message reply, object correlationState)
        {
            reply = RemoveSecurity(new MessageWrapper(reply))._message2;
        }

        object System.ServiceModel.Dispatcher.IClientMessageInspector.BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            request = SignMessage(new MessageWrapper(request))._message2;
            return null;
        }

        /// <summary>
        /// Serializes the message, edits and signs the DOM, then reads it back as a new message.
        /// The Ids handed out here and the References created later must stay in step.
        /// </summary>
        private MessageWrapper SignMessage(MessageWrapper reply)
        {
            Stopwatch mainSw = new Stopwatch();
            if (MessageInspectorDebug.Enabled)
                mainSw.Start();

            XmlDocument doc = new XmlDocument();
            MemoryStream ms = new MemoryStream();
            XmlDictionaryWriter writer = XmlDictionaryWriter.CreateTextWriter(ms, System.Text.Encoding.UTF8);

            reply.WriteMessage(writer);

            writer.Flush();

            ms.Position = 0;
            doc.Load(ms);

            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            // The same soapenv prefix is bound to whichever envelope namespace the message uses,
            // so the XPath queries below work for SOAP 1.1 and 1.2.
            if (reply.IsSoap11)
                manager.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            else
                manager.AddNamespace("soapenv", "http://www.w3.org/2003/05/soap-envelope");

            manager.AddNamespace("wsu", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
            manager.AddNamespace("wsse", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            manager.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
            manager.AddNamespace("a", "http://www.w3.org/2005/08/addressing");
            manager.AddNamespace("th", "http://egisz.rosminzdrav.ru");
            // This namespace is only used to find an Action header written under it, which is then
            // replaced by a WS-Addressing Action.
            manager.AddNamespace("none", "http://schemas.microsoft.com/ws/2005/05/addressing/none");

            XmlElement header = (XmlElement)doc.DocumentElement.SelectSingleNode("soapenv:Header", manager);

            // If the envelope has no Header, one is inserted before the body so the addressing,
            // transport and security elements have somewhere to go.
            if (header == null)
                header = (XmlElement)doc.DocumentElement.PrependChild(doc.CreateElement("Header", manager.LookupNamespace("soapenv")));

            // Addressing headers are only written by hand when the message version has no
            // addressing of its own. Each field of HeaderAddrAttrs that is unset is simply
            // skipped.
            if (reply.IsAddressingNone)
            {
                // Добавляем в хеадер инфу про адреса,
                // так как по дефолту адресация none.
                XmlElement elem = null;
                XmlElement parent = null;

                if (HeaderAddrAttrs.To != null)
                {
                    elem = doc.CreateElement("To", manager.LookupNamespace("a"));
                    elem.InnerText = HeaderAddrAttrs.To.ToString();
                    header.AppendChild(elem);
                }

                if (HeaderAddrAttrs.RelatesTo != null)
                {
                    elem = doc.CreateElement("RelatesTo", manager.LookupNamespace("a"));
                    elem.InnerText = HeaderAddrAttrs.RelatesTo;
                    header.AppendChild(elem);
                }

                if (HeaderAddrAttrs.Action != null)
                {
                    XmlNode action = header.SelectSingleNode("none:Action", manager);
                    if (action != null)
                        header.RemoveChild(action);

                    elem = doc.CreateElement("Action", manager.LookupNamespace("a"));
                    elem.InnerText = HeaderAddrAttrs.Action;
                    header.AppendChild(elem);
                }

                if (HeaderAddrAttrs.ReplyTo != null)
                {
                    elem = doc.CreateElement("ReplyTo", manager.LookupNamespace("a"));
                    parent = doc.CreateElement("Address", manager.LookupNamespace("a"));
                    parent.InnerText = HeaderAddrAttrs.ReplyTo.ToString();
                    elem.AppendChild(parent);
                    header.AppendChild(elem);
                }

                if (HeaderAddrAttrs.FaultTo != null)
                {
                    elem = doc.CreateElement("FaultTo", manager.LookupNamespace("a"));
                    parent = doc.CreateElement("Address", manager.LookupNamespace("a"));
                    parent.InnerText = HeaderAddrAttrs.FaultTo.ToString();
                    elem.AppendChild(parent);
                    header.AppendChild(elem);
                }

                // Guid.Empty is treated as no message id.
                if (HeaderAddrAttrs.MessageID != Guid.Empty)
                {
                    elem = doc.CreateElement("MessageID", manager.LookupNamespace("a"));
                    elem.InnerText = HeaderAddrAttrs.MessageID.ToString();
                    header.AppendChild(elem);
                }
            }

            // The transport header with the client entity id is added whatever the addressing
            // version is, and only when the id is non-empty.
            if (!string.IsNullOrEmpty(HeaderAddrAttrs.ClientEntityId))
            {
                XmlElement th = doc.CreateElement("transportHeader", manager.LookupNamespace("th"));
                XmlElement auth = doc.CreateElement("authInfo", manager.LookupNamespace("th"));
                XmlElement id = doc.CreateElement("clientEntityId", manager.LookupNamespace("th"));
                id.InnerText = HeaderAddrAttrs.ClientEntityId;
                auth.AppendChild(id);
                th.AppendChild(auth);
                header.AppendChild(th);
            }

            // Header children are numbered from 1 and the body gets the next number. For example,
            // if the header has To, Action and MessageID, they become _1, _2 and _3, the body
            // becomes _4, and the signing loop then references #_1 through #_4.
            int curId = 1;

            if (header != null)
            {
                foreach (object ch in header.ChildNodes)
                {
                    // emdrTransportHeader elements get no Id and take no number, so they are left
                    // out of the signature. Non-element nodes such as comments are skipped too.
                    if (ch is XmlElement xmlElement && xmlElement.LocalName != "emdrTransportHeader")
                    {
                        // Any soapenv:mustUnderstand attribute is removed from each element that
                        // is numbered.
                        xmlElement.RemoveAttribute("mustUnderstand", manager.LookupNamespace("soapenv"));
                        XmlAttribute attribute = xmlElement.Attributes.Prepend(doc.CreateAttribute("Id", manager.LookupNamespace("wsu")));
                        attribute.Value = "_" + curId++;
                    }
                }
            }

            ((XmlElement) doc.DocumentElement.SelectSingleNode("soapenv:Body", manager)).Attributes.Prepend(doc.CreateAttribute("Id", manager.LookupNamespace("wsu"))).Value = "_" + curId;

            // Реконнектим текст.
            string messageText = doc.InnerXml;
            doc = new XmlDocument();
            doc.Load(new StringReader(messageText));

            // The certificate is checked only after the DOM has been edited, so a missing
            // certificate still costs the full serialization.
            if (_cert == null)
                throw new Exception("Сертификат не найден.");

            var sw = new Stopwatch();
            if (MessageInspectorDebug.Enabled)
                sw.Start();

            SmevSignedXml signer = new SmevSignedXml(doc);
            // SignedInfo uses exclusive canonicalization, the same transform that each Reference
            // below applies.
            signer.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            signer.SigningKey = _cert.GetPrivateKeyAlgorithm();

            // For GOST keys the signature method is taken from the key. For other keys SignedXml
            // chooses its default.
            if (signer.SigningKey is GostAsymmetricAlgorithm)
                signer.SignedInfo.SignatureMethod = signer.SigningKey.SignatureAlgorithm;

            // There is one Reference per Id handed out above, and each is resolved through
            // SmevSignedXml.GetIdElement because the Ids are wsu-namespaced attributes.
            for (int i = 1; i <= curId; i++)
            {
                Reference reference = new Reference { Uri = "#_" + i };
                XmlDsigExcC14NTransform d = new XmlDsigExcC14NTransform();
                reference.AddTransform(d);
                signer.AddReference(reference);
            }

            signer.ComputeSignature();

            if (MessageInspectorDebug.Enabled)
            {
                TraceWrapper.WriteLine($"Подписание запроса за {sw.ElapsedMilliseconds} мс", nameof(MessageInspector));
                sw.Stop();
            }

            // The header is looked up again in the reparsed document, and any existing
            // wsse:Security is removed so the message ends up with just one security block.
            XmlNode headerSec = doc.DocumentElement.SelectSingleNode("soapenv:Header", manager);

            if (headerSec == null)
                headerSec = doc.DocumentElement.PrependChild(doc.CreateElement("Header", manager.LookupNamespace("soapenv")));
            else
            {
                XmlNode s = headerSec.SelectSingleNode("wsse:Security", manager);

                if (s != null)
                    headerSec.RemoveChild(s);
            }

            XmlNode security = headerSec.AppendChild(doc.CreateElement("Security", manager.LookupNamespace("wsse")));

            // The token's wsu:Id is a fresh UniqueId, and the KeyInfo reference below points to it
            // with a leading "#".
            var securityToken = new UniqueId().ToString();

            XmlNode binaryToken = security.AppendChild(doc.CreateElement("BinarySecurityToken", manager.LookupNamespace("wsse")));
            binaryToken.Attributes.Append(doc.CreateAttribute("Id", manager.LookupNamespace("wsu"))).Value = securityToken;

            binaryToken.Attributes.Append(doc.CreateAttribute("ValueType")).Value = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3";

            binaryToken.Attributes.Append(
                doc.CreateAttribute("EncodingType")).Value = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";

            // The token carries the certificate's raw encoded bytes in Base64.
            binaryToken.InnerText = Convert.ToBase64String(_cert.RawData);

            XmlElement xml = signer.GetXml();

            // KeyInfo is added to the imported Signature element after ComputeSignature. It sits
            // outside SignedInfo, so adding it later does not change the signature value.
            XmlNode childse = security.AppendChild(doc.ImportNode(xml, true)).AppendChild(doc.CreateElement("KeyInfo", manager.LookupNamespace("ds")))
                .AppendChild(doc.CreateElement("SecurityTokenReference", manager.LookupNamespace("wsse")))
                .AppendChild(doc.CreateElement("Reference", manager.LookupNamespace("wsse")));

            childse.Attributes.Append(doc.CreateAttribute("ValueType")).Value = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3";

            childse.Attributes.Append(doc.CreateAttribute("URI")).Value = "#" + securityToken;

            MemoryStream memoryStream = new MemoryStream();
            XmlDictionaryWriter xmlDictionaryWriter = XmlDictionaryWriter.CreateTextWriter(memoryStream, System.Text.Encoding.UTF8);
            doc.WriteTo(xmlDictionaryWriter);
            xmlDictionaryWriter.Flush();
            memoryStream.Position = 0;
            // The edited document is read back with maximum reader quotas so that large signed
            // envelopes are not rejected while the message is rebuilt.
            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(memoryStream, XmlDictionaryReaderQuotas.Max);

            reply.CreateMessage(reader);

            if (MessageInspectorDebug.Enabled)
            {
                TraceWrapper.WriteLine($"Полная обработка запроса {mainSw.ElapsedMilliseconds} мс", nameof(MessageInspector));
                mainSw.Stop();
            }

            return reply;
        }

        /// <summary>
        /// Deserializes the message, removes every wsse:Security element directly under
        /// Envelope/Header, and rebuilds a message of the same kind and version. When there is no
        /// Header, the message is rebuilt without any changes.
        /// </summary>
        private static MessageWrapper RemoveSecurity(MessageWrapper request)
        {
            XmlDocument doc = new XmlDocument();
            MemoryStream ms = new MemoryStream();
            XmlDictionaryWriter writer = XmlDictionaryWriter.CreateTextWriter(ms, System.Text.Encoding.UTF8);

            request.WriteMessage(writer);

            writer.Flush();

            ms.Position = 0;
            doc.Load(ms);

            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);

            if (request.IsSoap11)
                manager.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            else
                manager.AddNamespace("soapenv", "http://www.w3.org/2003/05/soap-envelope");

            manager.AddNamespace("wsu", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
            manager.AddNamespace("wsse", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            manager.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");

            XmlNode header = doc.DocumentElement.SelectSingleNode("soapenv:Header", manager);

            if (header != null)
            {
                foreach (XmlNode security in header.SelectNodes("/soapenv:Envelope/soapenv:Header/wsse:Security", manager))
                {
                    header.RemoveChild(security);
                }
            }

            MemoryStream memoryStream = new MemoryStream();
            XmlDictionaryWriter xmlDictionaryWriter = XmlDictionaryWriter.CreateTextWriter(memoryStream, System.Text.Encoding.UTF8);
            doc.WriteTo(xmlDictionaryWriter);
            xmlDictionaryWriter.Flush();
            memoryStream.Position = 0;
            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(memoryStream, XmlDictionaryReaderQuotas.Max);

            request.CreateMessage(reader);
            return request;
        }

        /// <summary>
        /// Lets References point to elements marked with wsu:Id. The base lookup matches only
        /// attributes named Id, id or ID that have no namespace.
        /// </summary>
        private class SmevSignedXml : SignedXml
        {
            public const string WSSecurityWSUNamespaceUrl = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

            public SmevSignedXml(XmlDocument document)
                : base(document)
            {
            }

            public override XmlElement GetIdElement(XmlDocument document, string idValue)
            {
                XmlElement xmlElement = base.GetIdElement(document, idValue);

                // The wsu lookup runs only when the base lookup finds nothing. For example, a
                // Reference to "#_3" gives idValue "_3", which matches the first element anywhere
                // with wsu:Id="_3".
                if (xmlElement == null)
                {
                    XmlNamespaceManager manager = new XmlNamespaceManager(document.NameTable);
                    manager.AddNamespace("wsu", WSSecurityWSUNamespaceUrl);
                    xmlElement = document.SelectSingleNode("//*[@wsu:Id='" + idValue + "']", manager) as XmlElement;
                }

                return xmlElement;
            }
        }
    }
}
