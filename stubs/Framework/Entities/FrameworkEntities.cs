// Stand-in for the framework's own entities and small types that the schema's entities build on:
// ENUMS, ENTITIES, BASE_USERS, the object history record, attributes and contexts.
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace GEst
{
	public interface IRequiredAttributes
	{
		PathsCollection GetRequiredAttributes(RequiredAttributeContext context);
	}

	public static class RequiredAttributesExtensions
	{
		public static PathsCollection GetRequiredAttributes(this IRequiredAttributes owner)
		{
			return owner.GetRequiredAttributes(new RequiredAttributeContext());
		}
	}
}

namespace GEst.Metadata
{
	/// <summary>Marks an entity whose data sits on the left side of a link.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class IsLeftDataAttribute : Attribute { }
}

namespace GEst.Resources
{
	public class ResourceString { }
}

namespace VCLib.Entities
{
	/// <summary>A value of a framework enumeration (sex, post type group, change type...).</summary>
	[Serializable]
	public class ENUMS : RaldaVia.Common.RaldaViaDataObject
	{
		public const string _Entity = "VCLib.ENUMS";
		public const string aEnumID = "EnumID";
		public const string aCode = "Code";
		public const string aName = "Name";
		public const string aAlias = "Alias";
		public const string aEnumType = "EnumType";
		public static readonly StepString siaEnumType = new StepString(aEnumType);
		public static readonly StepString siaCode = new StepString(aCode);
		public static readonly StepString siaName = new StepString(aName);
		public static readonly StepString siaAlias = new StepString(aAlias);

		public ENUMS() : base(_Entity) { }
		protected ENUMS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ENUMS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected internal override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ENUMS(od, apartment, pkValue); }

		public GuidField EnumID { get { return (GuidField)Fields[aEnumID]; } }
		public IntField Code { get { return (IntField)Fields[aCode]; } }
		public StringField Name { get { return (StringField)Fields[aName]; } }
		public StringField Alias { get { return (StringField)Fields[aAlias]; } }
		/// <summary>The name of the enumeration the value belongs to.</summary>
		public StringField EnumType { get { return (StringField)Fields[aEnumType]; } }
	}

	/// <summary>The framework's list of entities.</summary>
	[Serializable]
	public class ENTITIES : RaldaVia.Common.RaldaViaDataObject
	{
		public const string _Entity = "VCLib.ENTITIES";
		public const string aEntityID = "EntityID";

		public ENTITIES() : base(_Entity) { }
		protected ENTITIES(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ENTITIES(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected internal override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ENTITIES(od, apartment, pkValue); }

		public GuidField EntityID { get { return (GuidField)Fields[aEntityID]; } }
	}

	/// <summary>A user of the application server.</summary>
	[Serializable]
	public class BASE_USERS : RaldaVia.Common.RaldaViaDataObject
	{
		public const string _Entity = "VCLib.USERS";
		public const string ObjectDescription = "Пользователи";
		public const string aUserID = "UserID";

		public BASE_USERS() : base(_Entity) { }
		protected BASE_USERS(string DataName) : base(DataName) { }
		protected BASE_USERS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected BASE_USERS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected internal override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new BASE_USERS(od, apartment, pkValue); }

		public GuidField UserID { get { return (GuidField)Fields[aUserID]; } }
	}
}

namespace GEst.Entities
{
	/// <summary>A record of the change history of an object.</summary>
	[Serializable]
	public class ObjectHistoryRecord : RaldaVia.Common.RaldaViaDataObject
	{
		public const string _Entity = "GEst.OBJECT_HISTORY_RECORD";
		public const string aRecordID = "RecordID";
		/// <summary>The set of changes and the kind of change (ENUMS ChangeType) the record belongs to.</summary>
		public const string pChangeset = "Changeset";
		public const string pChangeType = "ChangeType";
		/// <summary>The tracked attributes: those of a stored file (VCLib.FILE), where the setting HistoryEntities points at this record.</summary>
		public const string aFileID = "FileID";
		public const string aName = "Name";

		public ObjectHistoryRecord() : base(_Entity) { }
		protected ObjectHistoryRecord(string DataName) : base(DataName) { }
		protected ObjectHistoryRecord(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ObjectHistoryRecord(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected internal override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ObjectHistoryRecord(od, apartment, pkValue); }

		public GuidField RecordID { get { return (GuidField)Fields[aRecordID]; } }
	}
}

namespace LCNS.Entities
{
	/// <summary>Registers the framework's own entity types, which the schemas' entities refer to.</summary>
	public static class SchemaEntities
	{
		public static void RegisterObjectTypes(Starter starter)
		{
			starter.RegisterObjectType(VCLib.Entities.FILE._Entity, typeof(VCLib.Entities.FILE));
			starter.RegisterObjectType(VCLib.Entities.ENUMS._Entity, typeof(VCLib.Entities.ENUMS));
			starter.RegisterObjectType(VCLib.Entities.ENTITIES._Entity, typeof(VCLib.Entities.ENTITIES));
			starter.RegisterObjectType(VCLib.Entities.BASE_USERS._Entity, typeof(VCLib.Entities.BASE_USERS));
			starter.RegisterObjectType(GEst.Entities.ObjectHistoryRecord._Entity, typeof(GEst.Entities.ObjectHistoryRecord));
			starter.RegisterObjectType(VCLib.Entities.CHANGESET._Entity, typeof(VCLib.Entities.CHANGESET));
		}
	}
}
