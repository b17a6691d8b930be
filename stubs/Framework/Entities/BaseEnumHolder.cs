// Stand-in for the framework's holder of enumerations (GEst.Entities.BaseEnumHolder): the ENUMS objects of the
// store, found by the enumeration's name and a value's code.
using GEst.Common;
using GEst.Expression;
using VCLib.Entities;

namespace GEst.Entities
{
	public class BaseEnumHolder
	{
		public static BaseEnumHolder CurrentHolder { get; } = new BaseEnumHolder();

		public class EnumValues
		{
			public List<ENUMS> TYPES_OF_ENUM { get; internal set; }
		}

		public EnumValues this[string enumName]
		{
			get
			{
				var found = new Query(ENUMS._Entity, new Criterion(ENUMS.siaEnumType, new ConstOperand(enumName))).Run();
				return new EnumValues { TYPES_OF_ENUM = found.Cast<ENUMS>().ToList() };
			}
		}

		public ENUMS this[string enumName, int code, Apartment apartment = null]
		{
			get
			{
				var value = this[enumName].TYPES_OF_ENUM.FirstOrDefault(e => e.Code.Value == code);
				return value == null ? null : (ENUMS)(apartment ?? new Apartment()).GetInstance(ENUMS._Entity, value.PrimaryKey);
			}
		}

		/// <summary>The kinds of change of the object history, by alias: the framework's own values, stored when first asked for.</summary>
		public static class ChangeType
		{
			static readonly string[] aliases = { "Inserted", "Updated", "Deleted", "Unlinked", "TrackingStarted" };

			static ENUMS Get(string alias)
			{
				lock (aliases)
				{
					var value = CurrentHolder["ChangeType"].TYPES_OF_ENUM.FirstOrDefault(e => e.Alias.Value == alias);
					if (value != null) return value;
					value = new ENUMS();
					value.EnumType.Value = "ChangeType";
					value.Code.Value = Array.IndexOf(aliases, alias) + 1;
					value.Name.Value = value.Alias.Value = alias;
					VCLib.Common.ProcessEngine.Write(value);
					return value;
				}
			}
			public static ENUMS Inserted { get { return Get("Inserted"); } }
			public static ENUMS Updated { get { return Get("Updated"); } }
			public static ENUMS Deleted { get { return Get("Deleted"); } }
			public static ENUMS Unlinked { get { return Get("Unlinked"); } }
			public static ENUMS TrackingStarted { get { return Get("TrackingStarted"); } }
		}
	}
}

namespace GEst.Common
{
	public static class EnumHolder
	{
		public static GEst.Entities.BaseEnumHolder CurrentHolder { get { return GEst.Entities.BaseEnumHolder.CurrentHolder; } }
	}
}
