// Stand-in for the framework's message object (VCLib.SDProcessing.DataObject): a named set of values, lists
// and nested objects, serialized to XML for processes, queues and the clinic-server exchange.
using System.Collections;
using System.Globalization;
using System.Xml.Linq;

namespace VCLib.SDProcessing
{
	/// <summary>
	/// Keeps named entries in one dictionary, where ints, Guids and dates are stored as
	/// invariant-culture strings and lists and nested objects as objects, so the typed getters
	/// parse strings back. Xml writes a "data" element with a value, list or object child per
	/// entry, marking null with null="1", and FromXml rebuilds from it, so read-back scalars are
	/// strings.
	/// </summary>
	public class DataObject
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public string Name { get; private set; }
		public bool Compress { get; set; }

		DataObject(string name) { Name = name; }

		public static DataObject GetNewInstance(string name) { return new DataObject(name); }

		public int Count { get { return values.Count; } }
		public bool Contains(string name) { return values.ContainsKey(name); }
		public void Remove(string name) { values.Remove(name); }

		object Get(string name, bool allowMissing)
		{
			if (values.TryGetValue(name, out var v)) return v;
			if (allowMissing) return null;
			throw new KeyNotFoundException($"В объекте {Name} нет значения {name}");
		}

		public void SetString(string name, object value) { values[name] = value?.ToString(); }
		public string GetString(string name) { return GetString(name, false); }
		public string GetString(string name, bool allowMissing) { return Get(name, allowMissing) as string; }

		public void SetGuid(string name, Guid value) { values[name] = value.ToString(); }
		public Guid GetGuid(string name)
		{
			var s = GetString(name);
			return string.IsNullOrEmpty(s) ? Guid.Empty : Guid.Parse(s);
		}

		public void SetInt(string name, int value) { values[name] = value.ToString(CultureInfo.InvariantCulture); }
		public int GetInt(string name) { return int.Parse(GetString(name), CultureInfo.InvariantCulture); }


		public void SetDateTime(string name, DateTime value) { values[name] = value.ToString("o", CultureInfo.InvariantCulture); }
		public DateTime GetDateTime(string name) { return DateTime.Parse(GetString(name), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind); }

		public DataObjectList SetList(string name) { var l = new DataObjectList(); values[name] = l; return l; }
		public DataObjectList GetList(string name) { return (DataObjectList)Get(name, false); }
		public bool TryGetList(string name, out DataObjectList list) { list = Get(name, true) as DataObjectList; return list != null; }

		public DataObject SetDataObject(string name) { var d = new DataObject(name); values[name] = d; return d; }
		public DataObject GetDataObject(string name) { return (DataObject)Get(name, false); }

		/// <summary>Copies the values of another object; existing ones are kept unless overwrite.</summary>
		public void MergeFrom(DataObject other, bool overwrite)
		{
			foreach (var kv in other.values)
				if (overwrite || !values.ContainsKey(kv.Key)) values[kv.Key] = kv.Value;
		}

		public string Xml { get { return ToXml().ToString(SaveOptions.DisableFormatting); } }

		internal XElement ToXml()
		{
			var e = new XElement("data", new XAttribute("name", Name));
			foreach (var kv in values)
				switch (kv.Value)
				{
					case DataObjectList l: e.Add(new XElement("list", new XAttribute("name", kv.Key), l.Select(d => d.ToXml()))); break;
					case DataObject d: e.Add(new XElement("object", new XAttribute("name", kv.Key), d.ToXml())); break;
					case null: e.Add(new XElement("value", new XAttribute("name", kv.Key), new XAttribute("null", "1"))); break;
					default: e.Add(new XElement("value", new XAttribute("name", kv.Key), kv.Value)); break;
				}
			return e;
		}

		internal static DataObject FromXml(XElement e)
		{
			var d = new DataObject((string)e.Attribute("name"));
			foreach (var c in e.Elements())
			{
				string n = (string)c.Attribute("name");
				switch (c.Name.LocalName)
				{
					case "list":
						var l = new DataObjectList();
						l.AddRange(c.Elements().Select(FromXml));
						d.values[n] = l;
						break;
					case "object": d.values[n] = FromXml(c.Elements().First()); break;
					default: d.values[n] = c.Attribute("null") != null ? null : c.Value; break;
				}
			}
			return d;
		}

		public static string Serialize(DataObject d) { return d?.Xml; }
		public static byte[] SerializeToByteArray(DataObject d) { return System.Text.Encoding.UTF8.GetBytes(Serialize(d)); }
		public static DataObject Deserialize(string xml) { return string.IsNullOrEmpty(xml) ? null : FromXml(XElement.Parse(xml)); }

		public override string ToString() { return Xml; }
	}

	public class DataObjectList : List<DataObject>
	{
		public DataObject Add(string name) { var d = DataObject.GetNewInstance(name); base.Add(d); return d; }
		public DataObject AddFromXml(string xml) { var d = DataObject.Deserialize(xml); base.Add(d); return d; }
	}
}
