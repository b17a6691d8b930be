using System.Collections.Concurrent;
using VCLib.SDProcessing;

namespace DORVEZO.Server;

public class EsiaHolder
{
    /// <summary>
    /// Keyed by state string, so Add and TryGetValue can run from several threads at once.
    /// </summary>
    private ConcurrentDictionary<string, DataObject> innerHashtable = new ConcurrentDictionary<string, DataObject>();
    public static EsiaHolder CurrentHolder;

    public void Add(string state, DataObject dataObject)
    {
        // A duplicate state is silently ignored and the first stored object kept.
        innerHashtable.TryAdd(state, dataObject);
    }

    public bool TryGetValue(string state, out DataObject val)
    {
        return innerHashtable.TryGetValue(state, out val);
    }
}
