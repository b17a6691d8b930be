// Stand-in for the framework's typed attribute fields (GEst.Common.Fields): one field object per attribute
// of an entity, holding its value in memory; references and child lists are fields too.
using System.Collections;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;

namespace GEst.Common.Fields
{
	public interface IObjectField
	{
		object Value { get; set; }
		IAttributeDescription Description { get; }
		bool WasEdited { get; }
		bool WasReaded { get; }
		bool IsNull { get; }
	}

	public class ObjectField : IObjectField
	{
		internal BaseObject owner;
		internal AttributeDescription desc;
		internal object value;
		internal bool isSet;
		bool calculating;

		public IAttributeDescription Description { get { return desc; } }
		public bool WasEdited { get; set; }
		public bool WasReaded { get; internal set; }

		internal object Raw
		{
			get
			{
				if (!isSet && !calculating && owner != null)
				{
					calculating = true;
					try { owner.CalculateField(this); }
					finally { calculating = false; }
				}
				return value;
			}
		}

		public object Value
		{
			get { return Read(); }
			set { Write(value); }
		}

		internal virtual object Read() { return Raw; }

		internal virtual void Write(object v)
		{
			if (calculating) { value = Convert(v); return; }
			value = Convert(v);
			isSet = true;
			WasEdited = true;
		}

		internal void Load(object v)
		{
			value = v;
			isSet = true;
			WasReaded = true;
			WasEdited = false;
		}

		protected virtual object Convert(object v) { return v; }

		public bool IsNull { get { return Read() == null; } }
		public bool IsEmpty { get { var v = Read(); return v == null || v as string == ""; } }
		public bool HasValue { get { return !IsNull; } }

		public override string ToString() { return Read()?.ToString(); }
	}

	public class TypedField<T> : ObjectField
	{
		public new T Value
		{
			get { var v = Read(); return v == null ? default(T) : (T)v; }
			set { Write(value); }
		}

		protected override object Convert(object v)
		{
			if (v == null || v is T) return v;
			if (typeof(T) == typeof(Guid)) return v is string s ? Guid.Parse(s) : v;
			return System.Convert.ChangeType(v, typeof(T));
		}
	}

	public class StringField : TypedField<string> { }
	public class BoolField : TypedField<bool> { }
	public class GuidField : TypedField<Guid> { }
	public class IntField : TypedField<int> { }
	public class LongField : TypedField<long> { }
	public class ByteField : TypedField<byte> { }
	public class DecimalField : TypedField<decimal> { }
	public class BinaryField : TypedField<byte[]> { }
	public class ChoiceField : TypedField<int> { }

	public class DateTimeField : TypedField<DateTime>
	{
		public new bool IsNull
		{
			get { return base.IsNull; }
			set { if (value) Write(null); }
		}
	}

	/// <summary>A reference to another entity: kept as the object, or as its key until it is read.</summary>
	public class ReferenceField : ObjectField
	{
		internal override object Read()
		{
			var v = Raw;
			if (v == null && !isSet && desc.ParentAttribute != null && !owner.IsNew) v = LinkedKey();
			if (v == null || v is BaseObject) return v;
			var obj = owner.Apartment.GetInstance(desc.Related, v);
			value = obj;
			return obj;
		}

		internal object Key
		{
			get { var v = Raw; return v is BaseObject bo ? bo.PrimaryKey : v; }
		}

		/// <summary>For a link: the key of the stored object whose parent attribute refers to the owner.</summary>
		object LinkedKey()
		{
			return Store.Referring(desc.Related, desc.ParentAttribute, owner.PrimaryKey).Select(o => o.Key).FirstOrDefault();
		}
	}
}
