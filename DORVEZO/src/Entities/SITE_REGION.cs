using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Metadata;
using VCLib.Entities;
using GEst.Common.Collections;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Регион
	/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Стили именования", Justification = "<Ожидание>")]
	[System.Runtime.Serialization.DataContract(Namespace = "DORVEZO"), IsLeftData]
	[System.Serializable]
	public class SITE_REGION : DORVEZODataObject
	{

		#region Содержимое

		/// <summary>
		/// имя поля в объекте - SiteRegionID.
		/// </summary>
		public const string aSiteRegionID = "SiteRegionID";
		public static readonly StepString siaSiteRegionID = new("SiteRegionID");

		/// <summary>
		/// Название
		///
		/// имя поля в объекте - Name.
		/// </summary>
		public const string aName = "Name";
		public static readonly StepString siaName = new("Name");

		/// <summary>
		/// Код (GUID)
		///
		/// имя поля в объекте - Code.
		/// </summary>
		public const string aCode = "Code";
		/// <summary>
		/// The code is held as a string. The accessor notes a limit of 36 characters, which is the
		/// length of a GUID in text form.
		/// </summary>
		public static readonly StepString siaCode = new("Code");

		/// <summary>
		/// Порядковый номер
		///
		/// имя поля в объекте - OrderNum.
		/// </summary>
		public const string aOrderNum = "OrderNum";
		public static readonly StepString siaOrderNum = new("OrderNum");

		/// <summary>
		/// Цвет региона
		///
		/// имя поля в объекте - RegionColor.
		/// </summary>
		public const string aRegionColor = "RegionColor";
		public static readonly StepString siaRegionColor = new("RegionColor");

		/// <summary>
		/// Город
		///
		/// имя поля в объекте - IsCity.
		/// </summary>
		public const string aIsCity = "IsCity";
		public static readonly StepString siaIsCity = new("IsCity");

		/// <summary>
		/// Адрес сервера ТФОМС
		///
		/// имя поля в объекте - ServerTfoms.
		/// </summary>
		public const string aServerTfoms = "ServerTfoms";
		public static readonly StepString siaServerTfoms = new("ServerTfoms");



		/// <summary>
		/// Choice field whose stored values are 2, 4 and 8, taken from _AccessSiteRegion.
		/// </summary>
		public const string chAccessSiteRegion = "AccessSiteRegion";
		public static readonly StepString sichAccessSiteRegion = new("AccessSiteRegion");

		/// <summary>
		/// Choice field whose only named value is 1. Initialize sets 0, which has no named
		/// constant.
		/// </summary>
		public const string chPermission = "Permission";
		public static readonly StepString sichPermission = new("Permission");


		/// <summary>
		///	Регион
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>RegionKLADR</b></remarks>
		public const string pRegionKLADR = "RegionKLADR";
		/// <summary>
		/// Reference to a REGION record; the value is cast to REGION on read.
		/// </summary>
		public static readonly StepString sipRegionKLADR = new("RegionKLADR");


		/// <summary>
		///	Регион
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>SITE_AREA</b><br />
		/// Связана по полю: SiteRegion.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteRegion;</item>
		/// </list>
		///
		/// имя в объекте - <b>SiteAreas</b>.
		/// </summary>
		public const string cSiteAreas = "SiteAreas";
		/// <summary>
		/// Child collections of SITE_AREA, ACL and SITE_REGION_DICT records are all linked back
		/// through SiteRegion.
		/// </summary>
		public static readonly StepString sicSiteAreas = new("SiteAreas");


		/// <summary>
		///	Регион
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>ACL</b><br />
		/// Связана по полю: SiteRegion.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteRegion;</item>
		/// </list>
		///
		/// имя в объекте - <b>AclVcsns</b>.
		/// </summary>
		public const string cAclVcsns = "AclVcsns";
		public static readonly StepString sicAclVcsns = new("AclVcsns");


		/// <summary>
		///	Регион
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>SITE_REGION_DICT</b><br />
		/// Связана по полю: SiteRegion.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteRegion;</item>
		/// </list>
		///
		/// имя в объекте - <b>SiteRegionDicts</b>.
		/// </summary>
		public const string cSiteRegionDicts = "SiteRegionDicts";
		public static readonly StepString sicSiteRegionDicts = new("SiteRegionDicts");


		/// <summary>
		///	Регион
		/// </summary>
		public const string ObjectDescription = "Регион";

		#endregion

		#region Конструкторы

		/// <summary>
		/// Has to stay equal to the registered description name.
		/// </summary>
		public const string _Entity = "DORVEZO.SITE_REGION";

		/// <summary>
		/// Регион
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public SITE_REGION() : base("DORVEZO.SITE_REGION")
		{ }

		/// <summary>
		/// Регион
		/// </summary>
		/// <param name="DataName">Имя объектного данного.</param>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_REGION(string DataName) : base(DataName)
		{ }

		/// <summary>
		/// Регион
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_REGION(IObjectDescription od,
			Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{ }

		/// <summary>
		/// Регион
		/// </summary>
		/// <param name="context">A StreamingContext object containing the remote calling context.</param>
		/// <param name="info">A SerializationInfo object containing the serialized object data.</param>
		[System.Security.Permissions.SecurityPermission(
			System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_REGION(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Регион
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject(IObjectDescription od,
			Apartment apartment, object pkValue)
		{
			// Must return SITE_REGION so that the typed accessors work on loaded objects.
			return new SITE_REGION(od, apartment, pkValue);
		}

		/// <summary>
		/// Регион
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject()
		{
			return new SITE_REGION(DataName);
		}

		#endregion

		#region Свойства доступа к данным

		public GEst.Common.Fields.GuidField SiteRegionID
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (GuidField)Fields[aSiteRegionID]; }
		}

		/// <summary>
		/// Название
		///
		/// </summary>
		public GEst.Common.Fields.StringField Name
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aName]; }
		}

		/// <summary>
		/// Код (GUID)
		/// Максимальная длина 36 символов.
		/// </summary>
		public GEst.Common.Fields.StringField Code
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aCode]; }
		}

		/// <summary>
		/// Порядковый номер
		///
		/// </summary>
		public GEst.Common.Fields.IntField OrderNum
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (IntField)Fields[aOrderNum]; }
		}

		/// <summary>
		/// Цвет региона
		///
		/// </summary>
		public GEst.Common.Fields.StringField RegionColor
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aRegionColor]; }
		}

		/// <summary>
		/// Город
		///
		/// </summary>
		public GEst.Common.Fields.BoolField IsCity
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (BoolField)Fields[aIsCity]; }
		}

		/// <summary>
		/// Адрес сервера ТФОМС
		/// Максимальная длина 512 символов.
		/// </summary>
		public GEst.Common.Fields.StringField ServerTfoms
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aServerTfoms]; }
		}

		/// <summary>
		/// Перечисление для поля <b>AccessSiteRegion</b>.
		/// </summary>
		public static class _AccessSiteRegion
		{
			/// <summary>
			/// The values are powers of two: 2, 4 and 8.
			/// </summary>
			public const int _2 = 2;

			public const int _4 = 4;

			public const int _8 = 8;

		}


		public GEst.Common.Fields.ChoiceField AccessSiteRegion
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChoiceField)Fields[chAccessSiteRegion]; }
		}


		/// <summary>
		/// Перечисление для поля <b>Permission</b>.
		/// </summary>
		public static class _Permission
		{
			/// <summary>
			/// Only 1 is named here; a new region gets 0 from Initialize.
			/// </summary>
			public const int _1 = 1;

		}


		public GEst.Common.Fields.ChoiceField Permission
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChoiceField)Fields[chPermission]; }
		}


		/// <summary>
		///	Регион
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>RegionKLADR</b></remarks>
		public REGION RegionKLADR
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (REGION)Fields[pRegionKLADR].Value; }

			[System.Diagnostics.DebuggerNonUserCode()]
			set { Fields[pRegionKLADR].Value = value; }
		}

		/// <summary>
		///	Регион
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>SITE_AREA</b><br />
		/// Связана по полю: SiteRegion.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteRegion;</item>
		/// </list>
		///
		/// имя в объекте - <b>SiteAreas</b>.
		/// </summary>
		public ChildList SiteAreas
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChildList)Fields[cSiteAreas]; }
		}

		/// <summary>
		///	Регион
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>ACL</b><br />
		/// Связана по полю: SiteRegion.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteRegion;</item>
		/// </list>
		///
		/// имя в объекте - <b>AclVcsns</b>.
		/// </summary>
		public ChildList AclVcsns
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChildList)Fields[cAclVcsns]; }
		}

		/// <summary>
		///	Регион
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>SITE_REGION_DICT</b><br />
		/// Связана по полю: SiteRegion.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteRegion;</item>
		/// </list>
		///
		/// имя в объекте - <b>SiteRegionDicts</b>.
		/// </summary>
		public ChildList SiteRegionDicts
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChildList)Fields[cSiteRegionDicts]; }
		}
		#endregion

		#region Инициализация полей объекта

		/// <summary>
		/// Метод для переопределения. Применяется для инициализации в нужных
		/// случаях полей объекта.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Initialize()
		{
			// The base call runs first so that the fields exist before the defaults are set.
			base.Initialize();
			// New regions are not marked as cities.
			IsCity.Value = false;
			// Starts at 0, outside the named _Permission values.
			Permission.Value = 0;
		}

		/// <summary>
		/// Changes the command set offered for regions.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			// The base commands are built first, and the new and delete commands are then removed
			// from that list.
			base.DefineCommands(collection, bo, context, requestType);
			// Only a null context removes them. Any non-null context, including an empty string,
			// keeps the base commands.
			if(context == null)
            {
				// Without a context, regions cannot be created or deleted from the command list.
				collection.RemoveByName(NewObjectCommandName);
				collection.RemoveByName(DeleteObjectCommandName);
			}
		}
		#endregion
	}
}
