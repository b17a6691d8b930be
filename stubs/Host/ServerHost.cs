// Stand-in for the application server's host: it loads the DORVEZO.Server assembly, creates its schema starter
// by reflection (the class is internal), runs BeforeStart and Start, starts the registered components, runs
// AfterStart, and serves the registered web services that have a service contract over SOAP/HTTP (SoapCore on
// ASP.NET Core) at their addresses; Stop runs BeforeStop, Stop and the components' OnStop, and ends the serving.
using System.Reflection;
using System.ServiceModel;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using SoapCore;
using GEst.Common;
using GEst.Server;
using GEst.Description;
using VCLib.Common;
using VCLib.Server.Holders;

namespace Host
{
	public class ServerHost
	{
		public Starter Starter { get; } = new Starter();
		public SchemaStarter Schema { get; private set; }
		WebApplication services;

		public void Start()
		{
			var assembly = Assembly.Load("DORVEZO.Server");
			var type = assembly.GetTypes().Single(t => typeof(SchemaStarter).IsAssignableFrom(t) && !t.IsAbstract);
			Schema = (SchemaStarter)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { Starter }, null);
			Schema.BeforeStart();
			Schema.Start();
			Starter.StartComponents();
			Schema.AfterStart();
			ServeWebServices();
		}

		/// <summary>Serves each registered service with an address whose class or interface is a service contract.</summary>
		void ServeWebServices()
		{
			var served = WebServiceHolder.CurrentHolder.Values.Where(s => s.Host != null).Select(s => (info: s, contract: new[] { s.ServiceType }
				.Concat(s.ServiceType.GetInterfaces()).FirstOrDefault(t => t.IsDefined(typeof(ServiceContractAttribute))))).Where(s => s.contract != null).ToList();
			if (served.Count == 0)
				return;
			var builder = WebApplication.CreateSlimBuilder();
			builder.Logging.ClearProviders();
			builder.Services.AddSoapCore();
			foreach (var s in served)
				builder.Services.AddTransient(s.info.ServiceType);
			services = builder.Build();
			foreach (var url in served.Select(s => s.info.ServiceInfo.BaseAddresses[0].GetLeftPart(UriPartial.Authority)).Distinct())
				services.Urls.Add(url);
			foreach (var s in served)
			{
				// The serializer the contract's clients use: XmlSerializer where it says so.
				bool xml = s.contract.IsDefined(typeof(XmlSerializerFormatAttribute)) || s.contract.GetMethods().Any(m => m.IsDefined(typeof(XmlSerializerFormatAttribute)));
				((IApplicationBuilder)services).UseSoapEndpoint(s.info.ServiceType, s.info.ServiceInfo.BaseAddresses[0].AbsolutePath, new SoapEncoderOptions(),
					xml ? SoapSerializer.XmlSerializer : SoapSerializer.DataContractSerializer);
			}
			services.Start();
		}

		public void Stop()
		{
			Schema.BeforeStop();
			Schema.Stop();
			Starter.StopComponents();
			services?.StopAsync().Wait();
		}

		public string Report()
		{
			return $"schema {Schema.Name} started: {ObjectDescription.Types.Count} entity types, "
				+ $"{Component.All.Count} components, {WebServiceHolder.CurrentHolder.Count} services";
		}
	}
}
