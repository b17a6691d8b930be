// Stand-in for the application server's host: it loads the DORVEZO.Server assembly, creates its schema starter
// by reflection (the class is internal), runs BeforeStart and Start, starts the registered components, runs
// AfterStart; Stop runs BeforeStop, Stop and the components' OnStop.
using System.Reflection;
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

		public void Start()
		{
			var assembly = Assembly.Load("DORVEZO.Server");
			var type = assembly.GetTypes().Single(t => typeof(SchemaStarter).IsAssignableFrom(t) && !t.IsAbstract);
			Schema = (SchemaStarter)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { Starter }, null);
			Schema.BeforeStart();
			Schema.Start();
			Starter.StartComponents();
			Schema.AfterStart();
		}

		public void Stop()
		{
			Schema.BeforeStop();
			Schema.Stop();
			Starter.StopComponents();
		}

		public string Report()
		{
			return $"schema {Schema.Name} started: {ObjectDescription.Types.Count} entity types, "
				+ $"{Component.All.Count} components, {WebServiceHolder.CurrentHolder.Count} services";
		}
	}
}
