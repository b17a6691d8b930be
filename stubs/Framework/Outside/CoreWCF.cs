// Stand-in for CoreWCF (the server side of WCF on .NET: CoreWCF, CoreWCF.Channels, CoreWCF.Configuration,
// CoreWCF.Description, CoreWCF.Dispatcher, CoreWCF.Security): not served by any registry here; only the members
// that DORVEZO.Server's MessageInspector and emdrClientCallbackPortClient call. A CoreWCF message keeps its envelope as XML
// text, so an inspector can write it out and build a new one from a reader. ClientBase<T> is the real WCF client
// (System.ServiceModel.ClientBase<T>) with the configuration-name constructors that .NET's WCF client lacks: the
// endpoint named N takes its address from appSettings[N] (an http or https address, basic SOAP 1.1 binding).
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Linq;

namespace CoreWCF
{
	public sealed class EnvelopeVersion
	{
		readonly string name;
		EnvelopeVersion(string name) { this.name = name; }

		public static EnvelopeVersion None { get; } = new EnvelopeVersion("EnvelopeNone");
		public static EnvelopeVersion Soap11 { get; } = new EnvelopeVersion("Soap11");
		public static EnvelopeVersion Soap12 { get; } = new EnvelopeVersion("Soap12");

		public override string ToString() { return name; }
	}

	public interface IClientChannel { }

	public sealed class InstanceContext { }

	public abstract class ServiceHostBase
	{
		public Collection<Dispatcher.ChannelDispatcherBase> ChannelDispatchers { get; } = new Collection<Dispatcher.ChannelDispatcherBase>();
	}

	/// <summary>The real WCF client; the endpoint named N is a basic HTTP(S) endpoint at appSettings[N].</summary>
	public class ClientBase<TChannel> : System.ServiceModel.ClientBase<TChannel> where TChannel : class
	{
		/// <summary>
		/// With no name, the endpoint name, and so the appSettings key, is the contract interface's
		/// type name; WCF instead uses the single client endpoint configured for the contract.
		/// </summary>
		protected ClientBase()
			: this(typeof(TChannel).Name) { }

		protected ClientBase(string endpointConfigurationName)
			: this(endpointConfigurationName, ConfiguredAddress(endpointConfigurationName)) { }

		protected ClientBase(string endpointConfigurationName, string remoteAddress)
			: this(endpointConfigurationName, new System.ServiceModel.EndpointAddress(remoteAddress)) { }

		protected ClientBase(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
			: base(BindingFor(remoteAddress), remoteAddress)
		{
			Endpoint.Name = endpointConfigurationName;
		}

		protected ClientBase(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
			: base(binding, remoteAddress) { }

		static System.ServiceModel.EndpointAddress ConfiguredAddress(string endpointConfigurationName)
		{
			string address = ConfigurationManager.AppSettings[endpointConfigurationName];
			if (string.IsNullOrWhiteSpace(address))
				throw new InvalidOperationException(string.Format("No address is configured for the endpoint '{0}' (appSettings key '{0}').", endpointConfigurationName));
			return new System.ServiceModel.EndpointAddress(address.Trim());
		}

		static System.ServiceModel.Channels.Binding BindingFor(System.ServiceModel.EndpointAddress address)
		{
			var binding = new System.ServiceModel.BasicHttpBinding
			{
				MaxBufferSize = int.MaxValue,
				MaxReceivedMessageSize = int.MaxValue,
				ReaderQuotas = XmlDictionaryReaderQuotas.Max,
				AllowCookies = true
			};
			if (address != null && address.Uri.Scheme == Uri.UriSchemeHttps)
				binding.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
			return binding;
		}
	}
}

namespace CoreWCF.Channels
{
	public sealed class AddressingVersion
	{
		readonly string name;
		AddressingVersion(string name) { this.name = name; }

		public static AddressingVersion None { get; } = new AddressingVersion("AddressingNone");
		public static AddressingVersion WSAddressing10 { get; } = new AddressingVersion("Addressing10");

		public override string ToString() { return name; }
	}

	public sealed class MessageVersion
	{
		MessageVersion(EnvelopeVersion envelope, AddressingVersion addressing)
		{
			Envelope = envelope;
			Addressing = addressing;
		}

		public EnvelopeVersion Envelope { get; }
		public AddressingVersion Addressing { get; }

		public static MessageVersion None { get; } = new MessageVersion(EnvelopeVersion.None, AddressingVersion.None);
		public static MessageVersion Soap11 { get; } = new MessageVersion(EnvelopeVersion.Soap11, AddressingVersion.None);
		public static MessageVersion Soap12WSAddressing10 { get; } = new MessageVersion(EnvelopeVersion.Soap12, AddressingVersion.WSAddressing10);

		public override string ToString() { return Envelope + " " + Addressing; }
	}

	/// <summary>A SOAP message held as the XML text of its envelope (of its body for MessageVersion.None).</summary>
	public abstract class Message
	{
		public abstract MessageVersion Version { get; }

		/// <summary>True when the body has no element.</summary>
		public abstract bool IsEmpty { get; }

		/// <summary>
		/// Each call writes the stored XML again, so this stub lets a message be written any number
		/// of times; in CoreWCF, as in WCF, a message can be written only once, and a second write
		/// throws.
		/// </summary>
		public void WriteMessage(XmlDictionaryWriter writer)
		{
			OnWriteMessage(writer);
		}

		protected abstract void OnWriteMessage(XmlDictionaryWriter writer);

		/// <summary>
		/// maxSizeOfHeaders is ignored here, and the envelope's namespace is never checked against
		/// version; CoreWCF limits the headers it buffers to that size and rejects an envelope of
		/// another SOAP version.
		/// </summary>
		public static Message CreateMessage(XmlDictionaryReader envelopeReader, int maxSizeOfHeaders, MessageVersion version)
		{
			if (envelopeReader == null) throw new ArgumentNullException(nameof(envelopeReader));
			if (version == null) throw new ArgumentNullException(nameof(version));
			envelopeReader.MoveToContent();
			return new BufferedMessage(envelopeReader.ReadOuterXml(), version);
		}

		sealed class BufferedMessage : Message
		{
			readonly string xml;
			readonly MessageVersion version;

			public BufferedMessage(string xml, MessageVersion version)
			{
				this.xml = xml;
				this.version = version;
			}

			public override MessageVersion Version { get { return version; } }

			public override bool IsEmpty
			{
				get
				{
					if (string.IsNullOrWhiteSpace(xml)) return true;
					XElement root = XElement.Parse(xml);
					if (version.Envelope == EnvelopeVersion.None) return false;
					XElement body = root.Elements().FirstOrDefault(e => e.Name.LocalName == "Body");
					return body == null || !body.HasElements;
				}
			}

			protected override void OnWriteMessage(XmlDictionaryWriter writer)
			{
				if (string.IsNullOrEmpty(xml)) return;
				using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
					writer.WriteNode(reader, true);
			}
		}
	}

	public class BindingParameterCollection : Collection<object> { }
}

namespace CoreWCF.Configuration
{
	/// <summary>A behavior that configuration names: the host creates it through CreateBehavior.</summary>
	public abstract class BehaviorExtensionElement
	{
		public abstract Type BehaviorType { get; }
		protected internal abstract object CreateBehavior();
	}
}

namespace CoreWCF.Security
{
	public sealed class X509CertificateRecipientServiceCredential
	{
		public X509Certificate2 Certificate { get; set; }
	}
}

namespace CoreWCF.Description
{
	/// <summary>
	/// ServiceDescription and ServiceEndpoint carry nothing in this stub, while CoreWCF's hold the
	/// service's endpoints and behaviors and each endpoint's address, binding and contract.
	/// </summary>
	public class ServiceDescription { }

	public class ServiceEndpoint { }

	public class ServiceCredentials
	{
		public Security.X509CertificateRecipientServiceCredential ServiceCertificate { get; } = new Security.X509CertificateRecipientServiceCredential();
	}

	public interface IServiceBehavior
	{
		void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, Channels.BindingParameterCollection bindingParameters);
		void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase);
		void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase);
	}

	public interface IEndpointBehavior
	{
		void AddBindingParameters(ServiceEndpoint endpoint, Channels.BindingParameterCollection bindingParameters);
		void ApplyClientBehavior(ServiceEndpoint endpoint, Dispatcher.ClientRuntime clientRuntime);
		void ApplyDispatchBehavior(ServiceEndpoint endpoint, Dispatcher.EndpointDispatcher endpointDispatcher);
		void Validate(ServiceEndpoint endpoint);
	}
}

namespace CoreWCF.Dispatcher
{
	public interface IDispatchMessageInspector
	{
		object AfterReceiveRequest(ref Channels.Message request, IClientChannel channel, InstanceContext instanceContext);
		void BeforeSendReply(ref Channels.Message reply, object correlationState);
	}

	public interface IClientMessageInspector
	{
		void AfterReceiveReply(ref Channels.Message reply, object correlationState);
		object BeforeSendRequest(ref Channels.Message request, IClientChannel channel);
	}

	public abstract class ChannelDispatcherBase { }

	public class ChannelDispatcher : ChannelDispatcherBase
	{
		public Collection<EndpointDispatcher> Endpoints { get; } = new Collection<EndpointDispatcher>();
	}

	public class EndpointDispatcher
	{
		public DispatchRuntime DispatchRuntime { get; } = new DispatchRuntime();
	}

	public sealed class DispatchRuntime
	{
		public Collection<IDispatchMessageInspector> MessageInspectors { get; } = new Collection<IDispatchMessageInspector>();
	}

	public sealed class ClientRuntime { }
}
