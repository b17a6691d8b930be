// Stand-in for the framework's query language (GEst.Expression): paths, criteria, queries and value queries,
// evaluated over the objects of the in-memory store.
using System.Collections;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;

namespace GEst.Expression
{
	public interface ILexem { }

	public abstract class Lexem : ILexem
	{
		/// <summary>The value of a lexem for an object: a path's value, a constant, a count.</summary>
		public static object Evaluate(ILexem lexem, BaseObject bo, Scope scope = null)
		{
			switch (lexem)
			{
				case null: return null;
				case ConstOperand c: return c.Value;
				case BaseObjectOperand b: return b.Key;
				case QueryValue q: return q.Scalar(new Scope(bo, scope));
				case LexemList l: return l.Select(x => Evaluate(x, bo, scope)).ToList();
				case Step s when s.IsAll: return bo;
				default: return Values(Path.Of(lexem), bo, scope).FirstOrDefault();
			}
		}

		public object Evaluate(BaseObject bo, object context) { return Evaluate(this, bo); }

		/// <summary>All values a path reaches (more than one through a child list).</summary>
		internal static IEnumerable<object> Values(Path path, BaseObject bo, Scope scope)
		{
			var start = scope != null && path.OwnerQueryLevel > 0 ? scope.Outer(path.OwnerQueryLevel) : bo;
			IEnumerable<object> current = new object[] { start };
			foreach (var step in path.Steps)
			{
				if (step.IsAll) continue;
				var next = new List<object>();
				if (step is StepAs)
				{
					current = current.Where(o => o is BaseObject b && b.DataName == step.Name).ToList();
					continue;
				}
				foreach (var o in current)
				{
					if (!(o is BaseObject ob)) continue;
					if (!ob.Description.Attributes.ContainsKey(step.Name)) continue;
					var f = ob.Fields[step.Name];
					if (f is ChildList cl) next.AddRange(cl.Cast<object>());
					else next.Add(f.Value);
				}
				current = next;
			}
			return current;
		}
	}

	public class Step : Lexem
	{
		public static readonly Step All = new StepAll();
		public static Path operator +(Step a, Step b) { return new Path(a, b); }
		public string Name { get; protected set; }
		internal virtual bool IsAll { get { return false; } }
		public override string ToString() { return Name; }
	}

	public class StepAll : Step
	{
		public StepAll() { Name = "*"; }
		internal override bool IsAll { get { return true; } }
	}

	/// <summary>A step that goes on only with the objects of the named entity.</summary>
	public class StepAs : Step
	{
		public StepAs(string entity) { Name = entity; }
	}

	public class StepString : Step
	{
		public StepString(string name) { Name = name; }
		public static explicit operator StepString(string name) { return new StepString(name); }
	}

	public class Path : Lexem
	{
		public List<Step> Steps { get; } = new List<Step>();
		public int OwnerQueryLevel { get; set; }

		public Path(params ILexem[] steps)
		{
			foreach (var s in steps)
				if (s is Path p) Steps.AddRange(p.Steps);
				else Steps.Add((Step)s);
		}

		public Path(params StepString[] steps) : this(steps.Cast<ILexem>().ToArray()) { }

		internal static Path Of(ILexem lexem) { return lexem as Path ?? new Path(lexem); }
		public static Path operator +(Path a, Step b) { return new Path(a, b); }

		public override string ToString() { return string.Join(".", Steps); }
	}

	public class PathsCollection : List<Path>
	{
		PathsCollection parent;
		Step prefix;
		public PathsCollection() { }
		public PathsCollection(ILexem lexem) { Add(lexem); }
		public void Add(ILexem lexem)
		{
			if (lexem == null) return;
			if (parent != null) parent.Add(new Path(prefix, lexem));
			else base.Add(Path.Of(lexem));
		}
		public void Add(PathsCollection paths) { foreach (var p in paths) Add(p); }
		public void AddRange(params Path[] paths) { foreach (var p in paths) Add(p); }
		/// <summary>The paths below a step: what is added to it is added here behind the step.</summary>
		public PathsCollection GetCollection(StepString step) { return new PathsCollection { parent = this, prefix = step }; }
	}

	public class PathsList : List<Path>
	{
		public PathsList(Path path) { Add(path); }
	}

	public class LexemList : Lexem, IEnumerable<ILexem>
	{
		readonly List<ILexem> items = new List<ILexem>();
		public LexemList() { }
		public LexemList(params ILexem[] lexems) { items.AddRange(lexems); }
		public LexemList(IEnumerable values)
		{
			foreach (var v in values) items.Add(v as ILexem ?? new ConstOperand(v));
		}
		public void Add(ILexem lexem) { items.Add(lexem); }
		public IEnumerator<ILexem> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ConstOperand : Lexem
	{
		public object Value { get; }
		public ConstOperand() { }
		public ConstOperand(object value) { Value = value is ConstOperand c ? c.Value : value; }
	}

	public class BaseObjectOperand : Lexem
	{
		public object Key { get; }
		public BaseObjectOperand(BaseObject bo) { Key = bo?.PrimaryKey; }
		public BaseObjectOperand(string entity, object key) { Key = key; }
		public BaseObjectOperand(string entity, object key, string name) { Key = key; }
		public BaseObjectOperand(BaseObject bo, string name) : this(bo) { }
	}

	/// <summary>Counts the rows of a value query.</summary>
	public class Count : Lexem { }

	/// <summary>Reads a condition written as XML: Criteria (type And/Or) holding Criterion (op, path, value).</summary>
	public static class XmlHRSerializer
	{
		public static object ReadString(string xml)
		{
			return string.IsNullOrEmpty(xml) ? null : Read(System.Xml.Linq.XElement.Parse(xml));
		}

		static Condition Read(System.Xml.Linq.XElement e)
		{
			if (e.Name.LocalName == "Criterion")
			{
				var path = new Path(((string)e.Attribute("path")).Split('.').Select(s => (ILexem)new StepString(s)).ToArray());
				var op = Enum.Parse<CriterionOperator>((string)e.Attribute("op") ?? "EQ");
				return new Criterion(path, new ConstOperand((string)e.Attribute("value")), op);
			}
			var c = new Criteria(Enum.Parse<ConditionType>((string)e.Attribute("type") ?? "And"));
			foreach (var child in e.Elements()) c.Add(Read(child));
			return c;
		}
	}

	public enum CriterionOperator { EQ, NOTEQ, More, MoreThan, GT, LE, GreaterOrNull, In, C_IN, Belongs }

	public enum ConditionType { And, Or, Any }

	/// <summary>Objects of the outer queries, for paths with an OwnerQueryLevel.</summary>
	public class Scope
	{
		readonly BaseObject obj;
		readonly Scope outer;
		internal Scope(BaseObject obj, Scope outer) { this.obj = obj; this.outer = outer; }
		internal BaseObject Outer(int level)
		{
			var s = this;
			for (int i = 1; i < level && s.outer != null; i++) s = s.outer;
			return s.obj;
		}
	}

	public abstract class Condition : Lexem
	{
		internal abstract bool Matches(BaseObject bo, Scope scope);
	}

	public class Criterion : Condition
	{
		public const string COMPARE_OPERATOR_IN = "IN";
		readonly ILexem left;
		readonly ILexem right;
		readonly CriterionOperator op;

		public Criterion(ILexem left, object right) : this(left, right, CriterionOperator.EQ) { }
		public Criterion(ILexem left, object right, bool not) : this(left, right, not ? CriterionOperator.NOTEQ : CriterionOperator.EQ) { }
		public Criterion(ILexem left, object right, string op) : this(left, right, op == COMPARE_OPERATOR_IN ? CriterionOperator.In : CriterionOperator.EQ) { }
		/// <summary>The left lexem compared with the right one, or with a plain value.</summary>
		public Criterion(ILexem left, object right, CriterionOperator op)
		{
			this.left = left;
			this.right = right as ILexem ?? new ConstOperand(right);
			this.op = op;
		}

		internal override bool Matches(BaseObject bo, Scope scope)
		{
			object r = right is ConstOperand c ? c.Value : Evaluate(right, bo, scope);
			var values = Values(Path.Of(left), bo, scope).Select(Key).ToList();
			if (values.Count == 0) values.Add(null);
			if (op == CriterionOperator.NOTEQ) return values.All(v => !Same(v, Key(r)));
			return values.Any(v => Test(v, r));
		}

		bool Test(object v, object r)
		{
			switch (op)
			{
				case CriterionOperator.In:
				case CriterionOperator.C_IN:
				case CriterionOperator.Belongs:
					return r is IEnumerable e && !(r is string) && e.Cast<object>().Any(x => Same(v, Key(x is ConstOperand co ? co.Value : x)));
				case CriterionOperator.More:
				case CriterionOperator.MoreThan:
				case CriterionOperator.GT:
					return v != null && Compare(v, r) > 0;
				case CriterionOperator.GreaterOrNull:
					return v == null || Compare(v, r) >= 0;
				case CriterionOperator.LE:
					return v != null && Compare(v, r) <= 0;
				default:
					return Same(v, Key(r));
			}
		}

		internal static object Key(object v) { return v is BaseObject b ? b.PrimaryKey : v; }

		internal static bool Same(object a, object b)
		{
			if (a == null || b == null) return a == null && b == null;
			if (a.Equals(b)) return true;
			if (a is Guid || b is Guid) return string.Equals(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase);
			if (a is Enum || b is Enum || IsNumber(a) && IsNumber(b)) return Compare(a, b) == 0;
			return false;
		}

		static bool IsNumber(object o) { return o is int || o is long || o is short || o is byte || o is decimal || o is double || o is float || o is Enum; }

		internal static int Compare(object a, object b)
		{
			if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
			if (IsNumber(a) && IsNumber(b)) return System.Convert.ToDecimal(a).CompareTo(System.Convert.ToDecimal(b));
			if (IsNumber(a) && b is string s1 && decimal.TryParse(s1, out var d1)) return System.Convert.ToDecimal(a).CompareTo(d1);
			if (a is string s2 && IsNumber(b) && decimal.TryParse(s2, out var d2)) return d2.CompareTo(System.Convert.ToDecimal(b));
			if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
			return string.CompareOrdinal(a.ToString(), b.ToString());
		}
	}

	public class Criteria : Condition, IEnumerable<Condition>
	{
		readonly List<Condition> items = new List<Condition>();
		readonly ConditionType type;
		public Criteria() : this(ConditionType.And) { }
		public Criteria(ConditionType type) { this.type = type; }
		public void Add(Condition c) { if (c != null) items.Add(c); }
		public int Count { get { return items.Count; } }
		internal override bool Matches(BaseObject bo, Scope scope)
		{
			if (items.Count == 0) return true;
			return type == ConditionType.And ? items.All(c => c.Matches(bo, scope)) : items.Any(c => c.Matches(bo, scope));
		}
		public IEnumerator<Condition> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>True where an object of another entity meets the condition (its paths reach back by OwnerQueryLevel).</summary>
	public class CriterionExists : Condition
	{
		public string EntityName { get; set; }
		public Condition Condition { get; set; }
		public bool Not { get; set; }
		internal override bool Matches(BaseObject bo, Scope scope)
		{
			var inner = new Scope(bo, scope);
			bool any = Query.Objects(EntityName).Any(o => Condition == null || Condition.Matches(o, inner));
			return any != Not;
		}
	}

	public class QueryResult : List<BaseObject>
	{
		/// <summary>Sorts the objects by the lexems, each ascending or, where its flag says, descending.</summary>
		public void Sort(LexemList order, bool[] descending)
		{
			var sorted = Query.Sort(this, order.Select((l, i) => (l, descending != null && i < descending.Length && descending[i])).ToList()).ToList();
			Clear();
			AddRange(sorted);
		}
	}

	public class Query : Lexem
	{
		public string EntityName { get; set; }
		public Condition Condition { get; set; }
		public PathsCollection ReturnAttributes { get; set; } = new PathsCollection();
		public int Top { get; set; }
		public System.Data.IsolationLevel IsolationLevel { get; set; }
		public bool TempTableMode { get; set; }
		internal readonly List<(ILexem lexem, bool desc)> orderBy = new List<(ILexem, bool)>();

		public Query(string entity) { EntityName = entity; }
		public Query(string entity, ILexem condition) { EntityName = entity; Condition = (Condition)condition; }

		public void AddLexemToOrderBy(ILexem lexem) { orderBy.Add((lexem, false)); }
		public void AddLexemToOrderBy(ILexem lexem, bool descending) { orderBy.Add((lexem, descending)); }

		internal static IEnumerable<BaseObject> Objects(string entity)
		{
			var apartment = new Apartment();
			foreach (var (e, key) in Store.KeysWithDerived(entity))
			{
				var bo = apartment.GetInstance(e, key);
				if (bo != null) yield return bo;
			}
		}

		internal static IEnumerable<BaseObject> Sort(IEnumerable<BaseObject> objects, List<(ILexem lexem, bool desc)> order)
		{
			if (order.Count == 0) return objects;
			var list = objects.ToList();
			list.Sort((a, b) =>
			{
				foreach (var (l, desc) in order)
				{
					int c = Criterion.Compare(Criterion.Key(Evaluate(l, a)), Criterion.Key(Evaluate(l, b)));
					if (c != 0) return desc ? -c : c;
				}
				return 0;
			});
			return list;
		}

		public QueryResult Run()
		{
			var found = Sort(Objects(EntityName).Where(o => Condition == null || Condition.Matches(o, null)), orderBy);
			if (Top > 0) found = found.Take(Top);
			var result = new QueryResult();
			result.AddRange(found);
			return result;
		}
	}

	/// <summary>Rows of values (one column a lexem of Value) of the objects that meet the condition.</summary>
	public class QueryValue : Lexem
	{
		public string EntityName { get; set; }
		public ILexem Value { get; set; }
		public Condition Condition { get; set; }
		public int Top { get; set; }
		public LexemList OrderBy { get; set; }
		public ArrayList OrderByDescending { get; set; }
		readonly List<(ILexem lexem, bool desc)> orderBy = new List<(ILexem, bool)>();

		public void AddLexemToOrderBy(ILexem lexem) { orderBy.Add((lexem, false)); }

		List<BaseObject> Matching(Scope scope)
		{
			var order = new List<(ILexem lexem, bool desc)>(orderBy);
			if (OrderBy != null) order.AddRange(OrderBy.Select(l => (l, false)));
			// OrderByDescending flags the sort lexems by position: true sorts that one descending.
			if (OrderByDescending != null)
				for (int i = 0; i < order.Count && i < OrderByDescending.Count; i++)
					order[i] = (order[i].lexem, OrderByDescending[i] is bool d && d);
			var found = Query.Sort(Query.Objects(EntityName).Where(o => Condition == null || Condition.Matches(o, scope)), order);
			if (Top > 0) found = found.Take(Top);
			return found.ToList();
		}

		internal object Scalar(Scope scope)
		{
			var rows = Matching(scope);
			if (Value is Count) return rows.Count;
			if (Value is GEst.Common.Specifications.Maximum m) return m.Of(rows);
			return rows.Count == 0 ? null : Criterion.Key(Evaluate(Value, rows[0], scope));
		}

		public QueryValueResult Run()
		{
			var result = new QueryValueResult();
			var rows = Matching(null);
			if (Value is Count) { result.Add(new object[] { rows.Count }); return result; }
			if (Value is GEst.Common.Specifications.Maximum m) { result.Add(new object[] { m.Of(rows) }); return result; }
			var columns = Value is LexemList l ? l.ToList() : new List<ILexem> { Value };
			foreach (var bo in rows)
				result.Add(columns.Select(c => Criterion.Key(Evaluate(c, bo))).ToArray());
			return result;
		}
	}
}

namespace GEst.Common
{
	public class QueryValueResult : List<object[]>
	{
		public object this[int row, int column] { get { return this[row][column]; } }
	}
}

namespace GEst.Common.Specifications
{
	/// <summary>The greatest value of a path over the rows of a value query.</summary>
	public class Maximum : Lexem
	{
		readonly ILexem lexem;
		public Maximum(ILexem lexem) { this.lexem = lexem; }
		internal object Of(IEnumerable<BaseObject> rows)
		{
			object max = null;
			foreach (var bo in rows)
			{
				var v = Criterion.Key(Evaluate(lexem, bo));
				if (v != null && (max == null || Criterion.Compare(v, max) > 0)) max = v;
			}
			return max;
		}
	}
}

namespace VCLib.Extensions.BaseObject
{
	/// <summary>True where a child of the object (through Path) of the entity meets the condition.</summary>
	public class CriterionChildExists : Condition
	{
		public ILexem Path { get; set; }
		public string EntityName { get; set; }
		public Condition Condition { get; set; }
		internal override bool Matches(GEst.Common.BaseObject bo, Scope scope)
		{
			var inner = new Scope(bo, scope);
			return Values(GEst.Expression.Path.Of(Path), bo, scope).OfType<GEst.Common.BaseObject>()
				.Any(c => (EntityName == null || ObjectDescription.WithDerived(EntityName).Contains(c.DataName)) && (Condition == null || Condition.Matches(c, inner)));
		}
	}
}
