// Stand-in for the framework's entity descriptions (GEst.Description): built from the entity classes
// themselves (their a*/ch*/p*/l*/c* constants and typed properties) and from the schema file shipped with DORVEZO
// for what a class does not tell (the entity of a child list).
using System.Reflection;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace GEst.Description
{
	public interface IAttribute
	{
		string Name { get; }
	}

	public interface IAttributeDescription : IAttribute
	{
		bool IsChild { get; }
		bool IsCalculating { get; }
		bool IsLink { get; }
		bool IsRequired { get; }
		bool IsPrimaryKey { get; }
		bool IsMappedToDB { get; }
		bool IsChoice { get; }
		bool IsParent { get; }
		MappingInfo MappingInfo { get; }
		VCLib.SDProcessing.DataType Type { get; }
	}

	public interface IReferenceAttributeDescription : IAttributeDescription
	{
		IObjectDescription RelatedObjectDescription { get; }
	}

	/// <summary>Where an entity or an attribute is kept in the server's SQL database.</summary>
	public class MappingInfo
	{
		public class Table
		{
			public string Name { get; internal set; }
		}

		public bool IsStored { get; internal set; } = true;
		public string WrappedName { get; internal set; }
		public System.Data.DbType Type { get; internal set; }
		public Table[] Tables { get; internal set; }
	}

	public interface IObjectDescription
	{
		int Index { get; }
		string Name { get; }
		string Description { get; }
		AttributeDescriptions Attributes { get; }
		IAttributeDescription PrimaryKey { get; }
		MappingInfo MappingInfo { get; }
		bool IsHierarchical { get; }
		IObjectDescription BaseDescription { get; }
	}

	public class AttributeDescriptions : Dictionary<string, IAttributeDescription>
	{
		public new IAttributeDescription this[string name]
		{
			get { TryGetValue(name, out var a); return a; }
		}

		public IAttributeDescription UncheckedGetValue(string name) { return this[name]; }
	}

	public class AttributeDescription : IReferenceAttributeDescription
	{
		public string Name { get; internal set; }
		public Type FieldType { get; internal set; }
		/// <summary>Entity name of a reference, or of the children of a child list.</summary>
		public string Related { get; internal set; }
		/// <summary>For a child list: the child's attribute that refers to the parent.</summary>
		public string ParentAttribute { get; internal set; }
		public bool IsChild { get { return FieldType == typeof(ChildList); } }
		public bool IsLink { get { return FieldType == typeof(ReferenceField); } }
		public bool IsCalculating { get; internal set; }
		public bool IsRequired { get; internal set; }
		public bool IsPrimaryKey { get; internal set; }
		public bool IsMappedToDB { get { return !IsCalculating; } }
		public bool IsChoice { get { return FieldType == typeof(ChoiceField); } }
		public bool IsParent { get; internal set; }
		public MappingInfo MappingInfo { get; private set; } = new MappingInfo();

		/// <summary>The description of the kind its field says: a value, a choice (with its named codes), a reference.</summary>
		internal static AttributeDescription Typed(AttributeDescription a, Type entity)
		{
			AttributeDescription t = a;
			if (a.FieldType == typeof(ChoiceField))
			{
				var codes = entity.GetNestedType("_" + a.Name)?.GetFields().Where(f => f.IsLiteral && f.FieldType == typeof(int));
				t = new Realization.ChoiceAttributeDescription(codes?.ToDictionary(f => (int)f.GetRawConstantValue(), f => f.Name) ?? new Dictionary<int, string>());
			}
			else if (typeof(ObjectField).IsAssignableFrom(a.FieldType) && a.FieldType != typeof(ReferenceField))
				t = new Realization.ValueAttributeDescription();
			t.Name = a.Name;
			t.FieldType = a.FieldType;
			t.Related = a.Related;
			t.ParentAttribute = a.ParentAttribute;
			t.MappingInfo = new MappingInfo { WrappedName = "[" + a.Name + "]", Type = a.FieldType == typeof(GuidField) ? System.Data.DbType.Guid : System.Data.DbType.Object };
			return t;
		}

		public VCLib.SDProcessing.DataType Type
		{
			get
			{
				if (IsLink) return VCLib.SDProcessing.DataType.Reference;
				if (IsChild) return VCLib.SDProcessing.DataType.Child;
				if (IsPrimaryKey) return VCLib.SDProcessing.DataType.Key;
				var t = FieldType.BaseType.IsGenericType ? FieldType.BaseType.GetGenericArguments()[0] : typeof(string);
				if (IsChoice) return VCLib.SDProcessing.DataType.Choice;
				return Enum.TryParse<VCLib.SDProcessing.DataType>(t == typeof(byte[]) ? "Binary" : t == typeof(int) || t == typeof(byte) ? "Int" : t == typeof(long) ? "Long" : t == typeof(bool) ? "Bool" : t.Name, out var d) ? d : VCLib.SDProcessing.DataType.String;
			}
		}
		public IObjectDescription RelatedObjectDescription { get { return Related == null ? null : ObjectDescription.Get(Related); } }
		public override string ToString() { return Name; }
	}

	public class ObjectDescription : IObjectDescription
	{
		static readonly Dictionary<string, ObjectDescription> byName = new Dictionary<string, ObjectDescription>();
		static readonly Dictionary<int, ObjectDescription> byIndex = new Dictionary<int, ObjectDescription>();
		static Dictionary<string, string[]> children;
		/// <summary>The indexes that the schema file fixes (index entity number); the other entities get the free numbers.</summary>
		static Dictionary<string, int> indexes;

		public int Index { get; private set; }
		public string Name { get; private set; }
		public string Description { get; private set; }
		public Type Type { get; private set; }
		public AttributeDescriptions Attributes { get; } = new AttributeDescriptions();
		public IAttributeDescription PrimaryKey { get; private set; }
		public MappingInfo MappingInfo { get; } = new MappingInfo();
		public bool IsHierarchical { get { return false; } }
		public IObjectDescription BaseDescription { get { return null; } }

		/// <summary>The registered entity types, by entity name.</summary>
		public static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

		/// <summary>The entity and the registered entities derived from it: their objects are objects of the entity too.</summary>
		internal static List<string> WithDerived(string name)
		{
			var t = Get(name)?.Type;
			lock (byName) return Types.Where(kv => kv.Key == name || (t != null && kv.Value.IsSubclassOf(t))).Select(kv => kv.Key).ToList();
		}


		public static ObjectDescription Get(int index)
		{
			lock (byName)
			{
				if (byIndex.TryGetValue(index, out var d)) return d;
				ReadSchema();
				var name = indexes.FirstOrDefault(kv => kv.Value == index).Key;
				return name == null ? null : Get(name);
			}
		}

		public static ObjectDescription Get(string name, Type type = null)
		{
			if (name == null) return null;
			lock (byName)
			{
				if (byName.TryGetValue(name, out var d)) return d;
				if (!Types.TryGetValue(name, out var t)) t = type;
				if (t == null) return null;
				d = new ObjectDescription { Name = name, Type = t, Index = NextIndex(name) };
				byName[name] = d;
				byIndex[d.Index] = d;
				d.Build();
				return d;
			}
		}

		static int NextIndex(string name)
		{
			ReadSchema();
			if (indexes.TryGetValue(name, out var fixedIndex)) return fixedIndex;
			int i = 0;
			while (byIndex.ContainsKey(i) || indexes.ContainsValue(i)) i++;
			return i;
		}

		static void ReadSchema()
		{
			if (children != null) return;
			indexes = new Dictionary<string, int>();
			var read = new Dictionary<string, string[]>();
			var file = System.IO.Path.Combine(AppContext.BaseDirectory, "schema.txt");
			if (System.IO.File.Exists(file))
				foreach (var line in System.IO.File.ReadAllLines(file))
				{
					var p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (p.Length != 3 || line.StartsWith("#")) continue;
					if (p[0] == "index") indexes[p[1]] = int.Parse(p[2]);
					else read[p[0]] = new[] { p[1], p[2] };
				}
			children = read;
		}

		static string[] ChildOf(string entity, string attribute)
		{
			ReadSchema();
			children.TryGetValue(entity + "." + attribute, out var r);
			return r;
		}

		void Build()
		{
			ReadSchema();
			var consts = Type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
				.Where(f => f.IsLiteral && f.FieldType == typeof(string))
				.OrderBy(f => Depth(f.DeclaringType)).ToList();
			var od = consts.FirstOrDefault(f => f.Name == "ObjectDescription");
			Description = od == null ? Name : (string)od.GetRawConstantValue();
			foreach (var f in consts)
			{
				string prefix = new string(f.Name.TakeWhile(char.IsLower).ToArray());
				if (prefix.Length == f.Name.Length || !(prefix == "a" || prefix == "ch" || prefix == "p" || prefix == "l" || prefix == "c")) continue;
				string name = (string)f.GetRawConstantValue();
				if (string.IsNullOrEmpty(name) || Attributes.ContainsKey(name)) continue;
				var a = new AttributeDescription { Name = name };
				// The entity's own property, where it hides one of a base class of the same name (CYRIZO_PRODUCT.Description).
				var prop = Type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.Name == name).OrderByDescending(p => Depth(p.DeclaringType)).FirstOrDefault();
				var pt = prop?.PropertyType;
				if (pt != null && typeof(BaseObject).IsAssignableFrom(pt))
				{
					a.FieldType = typeof(ReferenceField);
					a.Related = Types.FirstOrDefault(kv => kv.Value == pt).Key ?? EntityName(pt);
					// A link that the schema file names is the one object of its entity that refers to this one.
					var l = prefix == "l" ? ChildOf(Name, name) : null;
					if (l != null) { a.Related = l[0]; a.ParentAttribute = l[1]; }
				}
				else if (pt == typeof(ChildList) || (pt == null && prefix == "c"))
				{
					a.FieldType = typeof(ChildList);
					var c = ChildOf(Name, name);
					if (c != null) { a.Related = c[0]; a.ParentAttribute = c[1]; }
				}
				else if (pt != null && typeof(ObjectField).IsAssignableFrom(pt)) a.FieldType = pt;
				else if (prefix == "p" || prefix == "l") a.FieldType = typeof(ReferenceField);
				else a.FieldType = prefix == "ch" ? typeof(ChoiceField) : typeof(StringField);
				a = AttributeDescription.Typed(a, Type);
				// The reference by which the object is a child of another (a list's parent attribute in the schema file).
				a.IsParent = a.IsLink && children.Values.Any(c => c[0] == Name && c[1] == name);
				Attributes.Add(name, a);
				if (PrimaryKey == null && a.FieldType == typeof(GuidField) && prefix == "a")
				{
					a.IsPrimaryKey = true;
					PrimaryKey = a;
				}
			}
			MappingInfo.Tables = new[] { new MappingInfo.Table { Name = Name.Substring(Name.LastIndexOf('.') + 1) } };
			if (PrimaryKey == null && Attributes["ID"] is AttributeDescription id)
			{
				id.IsPrimaryKey = true;
				PrimaryKey = id;
			}
			// An attribute whose name ends in ID and names the entity is its key, where there is one; with no Guid
			// key, it is the key whatever its type (KEY_VALUE.KeyValueID is a string).
			string shortName = Name.Substring(Name.LastIndexOf('.') + 1).Replace("_", "");
			var named = Attributes.Values.OfType<AttributeDescription>()
				.FirstOrDefault(a => (a.FieldType == typeof(GuidField) || PrimaryKey == null) && string.Equals(a.Name, shortName + "ID", StringComparison.OrdinalIgnoreCase));
			if (named != null && named != PrimaryKey && (PrimaryKey as AttributeDescription)?.Name != "FileID")
			{
				if (PrimaryKey is AttributeDescription old) old.IsPrimaryKey = false;
				named.IsPrimaryKey = true;
				PrimaryKey = named;
			}
		}

		static int Depth(Type t)
		{
			int d = 0;
			for (; t != null; t = t.BaseType) d++;
			return d;
		}

		internal static string EntityName(Type t)
		{
			var f = t.GetField("_Entity", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			return f == null ? t.FullName : (string)f.GetValue(null);
		}

		public override string ToString() { return Name; }
	}
}

namespace GEst.Description.Realization
{
	/// <summary>A choice attribute: its codes with their names (the entity's nested _Name constants).</summary>
	public class ChoiceAttributeDescription : AttributeDescription
	{
		readonly Dictionary<int, string> pairs;
		internal ChoiceAttributeDescription(Dictionary<int, string> pairs) { this.pairs = pairs; }
		public IEnumerator<KeyValuePair<int, string>> Pairs { get { return pairs.GetEnumerator(); } }
		public int Count { get { return pairs.Count; } }
	}

	public class ValueAttributeDescription : AttributeDescription
	{
		public bool IsString { get { return FieldType == typeof(StringField); } }
	}
}
