// Stand-in for the framework's entity kernel (GEst.Common.BaseObject, Apartment): objects with typed fields,
// kept in an in-memory store in place of the application server's database.
using System.Collections;
using System.Runtime.Serialization;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using VCLib.Common;

namespace GEst
{
	/// <summary>
	/// Store holds each entity's rows as dictionaries keyed by primary key, and Row hands out a
	/// copy taken under a lock, or null for a null or unknown key. Apartment keeps one object per
	/// entity and key. It builds each object from an uninitialized instance of the described type
	/// through KernelGetObject, then loads the row into it. A key missing under the entity is tried
	/// under its derived entities. A BaseObject creates its fields on first use from the attribute
	/// descriptions and gathers set values (references by their key) in Row for serialization. Save
	/// and Delete each hand the object to a Process.
	/// </summary>
	public class ValidationContext { }
	public class RequiredAttributeContext : ValidationContext { }
	public class StyleContext : RequiredAttributeContext { }
	public class CommandsRequestType { }
}

namespace GEst.Common
{
	/// <summary>The in-memory database: entity name, then key, then the stored attribute values.</summary>
	public static class Store
	{
		internal static readonly Dictionary<string, Dictionary<object, Dictionary<string, object>>> Tables =
			new Dictionary<string, Dictionary<object, Dictionary<string, object>>>();

		internal static Dictionary<object, Dictionary<string, object>> Table(string entity)
		{
			if (!Tables.TryGetValue(entity, out var t)) Tables[entity] = t = new Dictionary<object, Dictionary<string, object>>();
			return t;
		}

		internal static Dictionary<string, object> Row(string entity, object key)
		{
			lock (Tables) return key != null && Table(entity).TryGetValue(key, out var r) ? new Dictionary<string, object>(r) : null;
		}

		internal static List<object> Keys(string entity)
		{
			lock (Tables) return Table(entity).Keys.ToList();
		}

		/// <summary>The stored objects of an entity and of the entities derived from it.</summary>
		internal static List<(string Entity, object Key)> KeysWithDerived(string entity)
		{
			return Description.ObjectDescription.WithDerived(entity).SelectMany(e => Keys(e).Select(k => (e, k))).ToList();
		}

		/// <summary>The stored objects of an entity (and derived ones) whose attribute refers to the key.</summary>
		internal static List<(string Entity, object Key)> Referring(string entity, string attribute, object key)
		{
			return KeysWithDerived(entity).Where(o => Row(o.Entity, o.Key) is Dictionary<string, object> row
				&& row.TryGetValue(attribute, out var p) && Equals(p, key)).ToList();
		}
	}

	/// <summary>One set of loaded objects: the same key gives the same object within it.</summary>
	public class Apartment
	{
		readonly Dictionary<string, BaseObject> objects = new Dictionary<string, BaseObject>();

		static string Id(string entity, object key) { return entity + "|" + key; }

		public BaseObject GetInstance(string entity, bool create)
		{
			var od = ObjectDescription.Get(entity);
			if (od == null) throw new ArgumentException("Неизвестная сущность " + entity);
			var prototype = (BaseObject)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(od.Type);
			var bo = prototype.KernelGetObject(od, this, null);
			bo.InitNew();
			return bo;
		}

		public BaseObject GetInstance(int index) { return GetInstance(ObjectDescription.Get(index).Name, true); }

		public BaseObject GetInstance(string entity, object key)
		{
			if (key is bool b) return GetInstance(entity, b);
			if (key == null) return null;
			lock (objects)
				if (objects.TryGetValue(Id(entity, key), out var known)) return known;
			var od = ObjectDescription.Get(entity);
			if (od == null) throw new ArgumentException("Неизвестная сущность " + entity);
			var row = Store.Row(entity, key);
			// An object of a derived entity is stored under its own entity (a CLINICAL_EXAMINATION_BASE as a CLINICAL_EXAMINATION_SURVEYS_V2).
			if (row == null) return ObjectDescription.WithDerived(entity).Where(e => e != entity && Store.Row(e, key) != null).Select(e => GetInstance(e, key)).FirstOrDefault();
			var prototype = (BaseObject)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(od.Type);
			var bo = prototype.KernelGetObject(od, this, key);
			bo.LoadRow(row);
			Add<BaseObject>(bo);
			return bo;
		}

		public void Add<T>(BaseObject bo) where T : BaseObject
		{
			if (bo.PrimaryKey == null) return;
			lock (objects) objects[Id(bo.DataName, bo.PrimaryKey)] = bo;
		}

		public BaseObject this[BaseObject bo]
		{
			get { return GetInstance(bo.DataName, bo.PrimaryKey); }
		}
	}

	[Serializable]
	public abstract class BaseObject : ISerializable
	{
		internal ObjectDescription od;
		Apartment apartment;
		readonly Dictionary<string, IObjectField> fields = new Dictionary<string, IObjectField>();
		bool isNew;
		bool initializing;

		public static readonly string NewObjectCommandName = "NewObject";
		public static readonly string DeleteObjectCommandName = "DeleteObject";

		protected BaseObject() { }

		protected BaseObject(string DataName)
		{
			od = ObjectDescription.Get(DataName, GetType());
			apartment = new Apartment();
			InitNew();
		}

		protected BaseObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			this.od = (ObjectDescription)od;
			this.apartment = apartment ?? new Apartment();
			if (pkValue != null) ((ObjectField)Field(od.PrimaryKey.Name)).Load(pkValue);
		}

		protected BaseObject(SerializationInfo info, StreamingContext context)
		{
			od = ObjectDescription.Get(info.GetString("DataName"));
			apartment = new Apartment();
			// The values go as two arrays: a serialized Dictionary is filled only after the whole graph is read.
			var names = (string[])info.GetValue("Names", typeof(string[]));
			var values = (object[])info.GetValue("Values", typeof(object[]));
			LoadRow(names.Zip(values).ToDictionary(p => p.First, p => p.Second));
			isNew = info.GetBoolean("IsNew");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			var row = Row();
			info.AddValue("DataName", DataName);
			info.AddValue("Names", row.Keys.ToArray());
			info.AddValue("Values", row.Values.ToArray());
			info.AddValue("IsNew", isNew);
		}

		protected virtual BaseObject KernelGetObject() { return null; }
		protected internal virtual BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return null; }

		internal void InitNew()
		{
			isNew = true;
			if (od.PrimaryKey != null && od.PrimaryKey.Name != null && Fields[od.PrimaryKey.Name] is GuidField g)
				g.Load(Guid.NewGuid());
			initializing = true;
			try { Initialize(); }
			finally { initializing = false; }
		}

		internal void LoadRow(Dictionary<string, object> row)
		{
			isNew = false;
			foreach (var kv in row)
				if (Field(kv.Key) is ObjectField f) f.Load(kv.Value);
		}

		/// <summary>The stored values: set or loaded attributes; references by key.</summary>
		internal Dictionary<string, object> Row()
		{
			var row = new Dictionary<string, object>();
			lock (fields)
				foreach (var kv in fields)
					if (kv.Value is ReferenceField r) { if (r.isSet) row[kv.Key] = r.Key; }
					else if (kv.Value is ObjectField f && f.isSet) row[kv.Key] = f.value;
			return row;
		}

		internal IObjectField Field(string name)
		{
			lock (fields)
			{
				if (fields.TryGetValue(name, out var f)) return f;
				var a = od.Attributes[name] as AttributeDescription;
				if (a == null) throw new ArgumentException($"Атрибут {name} не найден у {DataName}");
				if (a.FieldType == typeof(ChildList)) f = new ChildList(this, a);
				else
				{
					var of = (ObjectField)Activator.CreateInstance(a.FieldType);
					of.owner = this;
					of.desc = a;
					f = of;
				}
				fields[name] = f;
				return f;
			}
		}

		internal void CalculateField(ObjectField f)
		{
			if (initializing) return;
			StepString step = new StepString(f.desc.Name);
			CalculateAttribute(f, step);
		}

		public FieldsCollection Fields { get { return new FieldsCollection(this); } }

		public IObjectDescription Description { get { return od; } }
		public string DataName { get { return od.Name; } }
		public Apartment Apartment { get { return apartment; } internal set { apartment = value; } }
		public bool IsNew { get { return isNew; } }
		public object PrimaryKey { get { return od.PrimaryKey == null ? null : ((ObjectField)Field(od.PrimaryKey.Name)).value; } }
		public string PrimaryKeyAsString { get { return PrimaryKey?.ToString(); } }
		public PathsCollection FetchAttributes { get; set; } = new PathsCollection();

		public static BaseObject GetInstance(string entity, bool create) { return new Apartment().GetInstance(entity, create); }
		public static BaseObject GetInstance(string entity, object key) { return new Apartment().GetInstance(entity, key); }
		public static BaseObject GetInstance(string entity) { return GetInstance(entity, true); }
		public static BaseObject GetInstance(int index) { return new Apartment().GetInstance(index); }
		public static BaseObject GetInstance(int index, bool create) { return new Apartment().GetInstance(index); }
		public static IObjectDescription GetObjectDescription(string entity) { return ObjectDescription.Get(entity); }
		public static IObjectDescription GetObjectDescription(int index) { return ObjectDescription.Get(index); }

		/// <summary>Reads the stored values again, keeping the values and child lists edited since; an object that is not stored keeps its values.</summary>
		public void Fetch() { Fetch(true); }
		public void Fetch(bool fetchIfNotFetched)
		{
			var row = Store.Row(DataName, PrimaryKey);
			if (row == null) return;
			lock (fields) foreach (var kv in fields) if (kv.Value is ObjectField f && f.WasEdited) row.Remove(kv.Key);
			lock (fields) foreach (var c in fields.Values.OfType<ChildList>()) if (!c.IsModified) c.Reset();
			LoadRow(row);
		}

		public void Save() { new Process(Processes.SaveProcess.Name, this).Run(); }
		public void Delete() { new Process(Processes.DeleteProcess.Name, this).Run(); }

		public bool IsModified()
		{
			if (isNew) return true;
			lock (fields)
				return fields.Values.Any(f => f.WasEdited || (f is ChildList c && c.IsModified));
		}

		internal void Stored()
		{
			isNew = false;
			lock (fields)
				foreach (var f in fields.Values)
					if (f is ObjectField of) of.WasEdited = false;
		}

		/// <summary>A copy of the object with its values: a stored object's copy is the same stored object (its key, not new) with the values edited since.</summary>
		public BaseObject Clone()
		{
			var stored = isNew ? null : new Apartment().GetInstance(DataName, PrimaryKey);
			var copy = stored ?? Apartment.GetInstance(DataName, true);
			foreach (var kv in Row())
				if (kv.Key != od.PrimaryKey?.Name && (stored == null || Field(kv.Key).WasEdited)) copy.Fields[kv.Key].Value = kv.Value;
			return copy;
		}

		public bool EqualsTo(BaseObject other)
		{
			return other != null && other.DataName == DataName && Equals(other.PrimaryKey, PrimaryKey);
		}

		public T GetTheSame<T>() where T : BaseObject { return GetTheSame<T>(null); }
		public T GetTheSame<T>(Apartment apartment) where T : BaseObject { return (T)GetTheSameObject(apartment); }
		/// <summary>The same object loaded anew (typed as the caller's entity).</summary>
		public dynamic GetTheSame() { return GetTheSameObject(null); }
		public BaseObject GetTheSameObject() { return GetTheSameObject(null); }
		public BaseObject GetTheSameObject(Apartment apartment)
		{
			return (apartment ?? new Apartment()).GetInstance(DataName, PrimaryKey) ?? this;
		}

		public object GetAttribute(ILexem path) { return Lexem.Evaluate(path, this); }
		public string GetAttributeAsString(ILexem path) { return GetAttribute(path)?.ToString(); }

		public void SetAttribute(ILexem path, object value)
		{
			var p = Path.Of(path);
			BaseObject target = this;
			for (int i = 0; i < p.Steps.Count - 1 && target != null; i++)
				target = target.Fields[p.Steps[i].Name].Value as BaseObject;
			if (target != null) target.Fields[p.Steps[p.Steps.Count - 1].Name].Value = value;
		}

		/// <summary>Runs the entity's rules; the errors found are returned, nothing is thrown.</summary>
		public ValidateErrorsCollection Validate(ValidationContext context) { return InternalValidate(context); }

		protected virtual void Initialize() { }
		protected virtual void CalculateAttribute(IObjectField of, StepString step) { }
		protected virtual ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			var errors = new ValidateErrorsCollection();
			foreach (Path p in GetRequiredAttributes(new RequiredAttributeContext()))
				if (p.Steps.Count == 1 && od.Attributes.ContainsKey(p.Steps[0].Name) && Fields[p.Steps[0].Name].IsNull)
					errors[this, p.Steps[0]] = "Обязательное поле";
			return errors;
		}
		public virtual PathsCollection GetRequiredAttributes(RequiredAttributeContext context) { return new PathsCollection(); }
		public static PathsCollection GetRequiredAttributes(string entity, RequiredAttributeContext context)
		{
			return GetInstance(entity, true).GetRequiredAttributes(context);
		}
		public virtual void DefineCommands(CommandCollection commands, BaseObject obj, string name, CommandsRequestType requestType) { }
		public virtual string GetStyle(string styleType, string name) { return null; }

		public override string ToString() { return DataName + ":" + PrimaryKeyAsString; }
	}

	public class FieldsCollection : IEnumerable<IObjectField>
	{
		readonly BaseObject owner;
		internal FieldsCollection(BaseObject owner) { this.owner = owner; }
		public IObjectField this[string name] { get { return owner.Field(name); } }
		public IObjectField this[StepString step] { get { return owner.Field(step.Name); } }
		public IEnumerator<IObjectField> GetEnumerator()
		{
			return owner.Description.Attributes.Keys.Select(k => owner.Field(k)).GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ValidateErrorsCollection : List<string>
	{
		public string this[BaseObject bo, ILexem step]
		{
			get { return this.FirstOrDefault(e => e.StartsWith(Path.Of(step) + ": ")); }
			set { Add(Path.Of(step) + ": " + value); }
		}

		public void Join(ValidateErrorsCollection other)
		{
			if (other != null) AddRange(other);
		}
	}

	/// <summary>A save refused by the entity's rules.</summary>
	public class ValidationException : Exception
	{
		public ValidateErrorsCollection Errors { get; }
		public ValidationException(ValidateErrorsCollection errors) : base(string.Join("; ", errors)) { Errors = errors; }
	}
}
