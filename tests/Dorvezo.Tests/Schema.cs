// The tests share one started server and one in-memory store: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dorvezo.Tests;

/// <summary>The schema's entity types registered once, as the server's start does.</summary>
public static class Schema
{
	static readonly object gate = new object();
	static bool registered;

	public static void Register()
	{
		lock (gate)
		{
			if (registered) return;
			SchemaEntities.RegisterObjectTypes(new Starter());
			registered = true;
		}
	}
}
