// Stand-in for the framework's entity base classes (RaldaVia.Common.RaldaViaDataObject, VCLib.Entities.FILE) and
// the child lists of an entity.
using System.Collections;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace GEst.Common.Collections
{
	/// <summary>The children of an object: the objects of another entity whose parent attribute refers to it.</summary>
	public class ChildList : IObjectField, IEnumerable
	{
		readonly BaseObject owner;
		readonly AttributeDescription desc;
		List<BaseObject> items;
		readonly List<BaseObject> removed = new List<BaseObject>();

		internal ChildList(BaseObject owner, AttributeDescription desc)
		{
			this.owner = owner;
			this.desc = desc;
		}

		List<BaseObject> Items
		{
			get
			{
				if (items != null) return items;
				items = new List<BaseObject>();
				if (desc.Related == null || owner.IsNew) return items;
				foreach (var (entity, key) in GEst.Common.Store.Referring(desc.Related, desc.ParentAttribute, owner.PrimaryKey))
					items.Add(owner.Apartment.GetInstance(entity, key));
				return items;
			}
		}

		internal bool Loaded { get { return items != null || removed.Count > 0; } }
		internal bool IsModified { get { return removed.Count > 0 || (items != null && items.Any(i => i.IsModified())); } }
		internal void Reset() { items = null; removed.Clear(); }

		internal void Store()
		{
			var output = new VCLib.Common.ProcessOutput();
			foreach (var r in removed) VCLib.Common.ProcessEngine.Execute(GEst.Processes.LowLevel.KernelDeleteProcess.Create(r), output);
			removed.Clear();
			if (items != null)
				foreach (var i in items.ToList())
					if (i.IsModified()) VCLib.Common.ProcessEngine.StoreByKernel(i, null, output);
		}

		public BaseObject AddNewChild()
		{
			if (desc.Related == null) throw new InvalidOperationException($"Сущность списка {owner.DataName}.{desc.Name} не описана в схеме");
			var child = owner.Apartment.GetInstance(desc.Related, true);
			child.Fields[desc.ParentAttribute].Value = owner;
			Items.Add(child);
			return child;
		}

		public void Remove(BaseObject child)
		{
			var found = Items.FirstOrDefault(i => i == child || i.EqualsTo(child));
			if (found == null) return;
			Items.Remove(found);
			if (!found.IsNew) removed.Add(found);
		}

		public void RemoveAll() { foreach (var i in Items.ToList()) Remove(i); }

		public int Count { get { return Items.Count; } }
		public BaseObject this[int index] { get { return Items[index]; } }
		public IEnumerable<T> OfType<T>() { return Items.OfType<T>(); }

		public void Sort(IEnumerable<ILexem> order)
		{
			items = Query.Sort(Items, order.Select(l => (l, false)).ToList()).ToList();
		}

		public ChildList Value { get { return this; } }
		object IObjectField.Value { get { return this; } set { } }
		public IAttributeDescription Description { get { return desc; } }
		public bool WasEdited { get { return IsModified; } }
		public bool IsNull { get { return false; } }
		public bool WasReaded { get { return items != null; } }
		public IEnumerator<dynamic> GetEnumerator() { return Items.ToList().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}

namespace RaldaVia.Common
{
	[Serializable]
	public abstract class RaldaViaDataObject : BaseObject
	{
		protected RaldaViaDataObject(string DataName) : base(DataName) { }
		protected RaldaViaDataObject(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected RaldaViaDataObject(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}

namespace VCLib.Entities
{
	/// <summary>A stored file: its name, folder, content and hash.</summary>
	[Serializable]
	public class FILE : RaldaVia.Common.RaldaViaDataObject
	{
		public const string _Entity = "VCLib.FILE";
		public const string ObjectDescription = "Файл";
		public const string aFileID = "FileID";
		public const string aName = "Name";
		public const string aFolder = "Folder";
		public const string aContent = "Content";
		public const string aFileDescription = "FileDescription";
		public const string aCreateDateTime = "CreateDateTime";
		public const string aFileHash = "FileHash";
		public const string chFileNameForm = "FileNameForm";
		public static readonly StepString siaFileID = new StepString(aFileID);
		public static readonly StepString siaName = new StepString(aName);
		public static readonly StepString siaFolder = new StepString(aFolder);
		public static readonly StepString siaContent = new StepString(aContent);
		public static readonly StepString siaFileDescription = new StepString(aFileDescription);
		public static readonly StepString sichFileNameForm = new StepString(chFileNameForm);

		public FILE() : base(_Entity) { }
		protected FILE(string DataName) : base(DataName) { }
		protected FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected FILE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected internal override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new FILE(od, apartment, pkValue); }

		public GuidField FileID { get { return (GuidField)Fields[aFileID]; } }
		public StringField Name { get { return (StringField)Fields[aName]; } }
		public StringField Folder { get { return (StringField)Fields[aFolder]; } }
		public BinaryField Content { get { return (BinaryField)Fields[aContent]; } }
		public StringField FileDescription { get { return (StringField)Fields[aFileDescription]; } }
		public DateTimeField CreateDateTime { get { return (DateTimeField)Fields[aCreateDateTime]; } }
		public StringField FileHash { get { return (StringField)Fields[aFileHash]; } }
		public ChoiceField FileNameForm { get { return (ChoiceField)Fields[chFileNameForm]; } }

		/// <summary>The file's name as stored on disk: its key and its extension.</summary>
		public string GetName() { return FileID.Value + System.IO.Path.GetExtension(Name.Value ?? ""); }
	}
}
