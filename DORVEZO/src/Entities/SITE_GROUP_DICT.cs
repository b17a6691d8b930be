using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Metadata;
using VCLib.Common;
using VCLib.Entities;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Cловарь констант сайта
	/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Стили именования", Justification = "<Ожидание>")]
	[System.Runtime.Serialization.DataContract(Namespace = "DORVEZO"), IsLeftData]
	[System.Serializable]
	public class SITE_GROUP_DICT : DORVEZODataObject
	{

		#region Содержимое

		/// <summary>
		/// имя поля в объекте - SiteGroupDictID.
		/// </summary>
		public const string aSiteGroupDictID = "SiteGroupDictID";
		/// <summary>
		/// Key of the dictionary entry. Entries are listed from SITE_GROUP.SiteGroupDicts, which is
		/// sorted by Sort.
		/// </summary>
		public static readonly StepString siaSiteGroupDictID = new("SiteGroupDictID");

		/// <summary>
		/// Содержимое словаря
		///
		/// имя поля в объекте - Content.
		/// </summary>
		public const string aContent = "Content";
		public static readonly StepString siaContent = new("Content");

		/// <summary>
		/// Ключ словаря
		///
		/// имя поля в объекте - NameKey.
		/// </summary>
		public const string aNameKey = "NameKey";
		public static readonly StepString siaNameKey = new("NameKey");

		/// <summary>
		/// Активный
		///
		/// имя поля в объекте - IsActive.
		/// </summary>
		public const string aIsActive = "IsActive";
		public static readonly StepString siaIsActive = new("IsActive");


		/// <summary>
		///	Справочник сайта
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>WebSiteDictionary</b></remarks>
		public const string pWebSiteDictionary = "WebSiteDictionary";
		/// <summary>
		/// Reference to an ENUMS record that selects the site dictionary; the value is cast to
		/// ENUMS on read.
		/// </summary>
		public static readonly StepString sipWebSiteDictionary = new("WebSiteDictionary");


		/// <summary>
		///	Группа сайтов
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>SiteGroup</b></remarks>
		public const string pSiteGroup = "SiteGroup";
		/// <summary>
		/// Back reference to the owning group. SITE_GROUP.SiteGroupDicts is linked through this
		/// field.
		/// </summary>
		public static readonly StepString sipSiteGroup = new("SiteGroup");


		/// <summary>
		///	Cловарь констант сайта
		/// </summary>
		public const string ObjectDescription = "Cловарь констант сайта";

		#endregion

		#region Конструкторы

		/// <summary>
		/// Has to stay equal to the registered description name, or instance creation cannot find
		/// the entity.
		/// </summary>
		public const string _Entity = "DORVEZO.SITE_GROUP_DICT";

		/// <summary>
		/// Cловарь констант сайта
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public SITE_GROUP_DICT() : base("DORVEZO.SITE_GROUP_DICT")
		{ }

		/// <summary>
		/// Cловарь констант сайта
		/// </summary>
		/// <param name="DataName">Имя объектного данного.</param>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_GROUP_DICT(string DataName) : base(DataName)
		{ }

		/// <summary>
		/// Cловарь констант сайта
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_GROUP_DICT(IObjectDescription od,
			Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{ }

		/// <summary>
		/// Cловарь констант сайта
		/// </summary>
		/// <param name="context">A StreamingContext object containing the remote calling context.</param>
		/// <param name="info">A SerializationInfo object containing the serialized object data.</param>
		[System.Security.Permissions.SecurityPermission(
			System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_GROUP_DICT(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Cловарь констант сайта
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject(IObjectDescription od,
			Apartment apartment, object pkValue)
		{
			// Must return SITE_GROUP_DICT, or the typed accessors and casts fail.
			return new SITE_GROUP_DICT(od, apartment, pkValue);
		}

		/// <summary>
		/// Cловарь констант сайта
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject()
		{
			return new SITE_GROUP_DICT(DataName);
		}

		#endregion

		#region Свойства доступа к данным

		public GEst.Common.Fields.GuidField SiteGroupDictID
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (GuidField)Fields[aSiteGroupDictID]; }
		}

		/// <summary>
		/// Содержимое словаря
		///
		/// </summary>
		public GEst.Common.Fields.StringField Content
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aContent]; }
		}

		/// <summary>
		/// Ключ словаря
		///
		/// </summary>
		public GEst.Common.Fields.StringField NameKey
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aNameKey]; }
		}

		/// <summary>
		/// Активный
		///
		/// </summary>
		public GEst.Common.Fields.BoolField IsActive
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (BoolField)Fields[aIsActive]; }
		}


		/// <summary>
		///	Справочник сайта
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>WebSiteDictionary</b></remarks>
		public ENUMS WebSiteDictionary
		{
			// A null value stays null after the cast; a value of another type throws.
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ENUMS)Fields[pWebSiteDictionary].Value; }

			[System.Diagnostics.DebuggerNonUserCode()]
			set { Fields[pWebSiteDictionary].Value = value; }
		}


		/// <summary>
		///	Группа сайтов
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>SiteGroup</b></remarks>
		public SITE_GROUP SiteGroup
		{
			// The setter writes straight into the field Value; the child list of the group is
			// linked through this field.
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (SITE_GROUP)Fields[pSiteGroup].Value; }

			[System.Diagnostics.DebuggerNonUserCode()]
			set { Fields[pSiteGroup].Value = value; }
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
			// The base call runs first so that the fields exist before the default is set.
			base.Initialize();
			// Dictionary entries are active by default, unlike site groups and banners, which
			// start inactive.
			IsActive.Value = true;
		}
		#endregion
	}
}
