using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Metadata;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Всплывающий баннер
	/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Стили именования", Justification = "<Ожидание>")]
	[System.Runtime.Serialization.DataContract(Namespace = "DORVEZO"), IsLeftData]
	[System.Serializable]
	public class SITE_POPUP_BANNER : DORVEZODataObject
	{

		#region Содержимое

		/// <summary>
		/// имя поля в объекте - SitePopupBannerID.
		/// </summary>
		public const string aSitePopupBannerID = "SitePopupBannerID";
		/// <summary>
		/// Key of the banner; SITE_GROUP.SitePopupBanner refers to it.
		/// </summary>
		public static readonly StepString siaSitePopupBannerID = new("SitePopupBannerID");

		/// <summary>
		/// Заголовок
		///
		/// имя поля в объекте - Title.
		/// </summary>
		public const string aTitle = "Title";
		public static readonly StepString siaTitle = new("Title");

		/// <summary>
		/// Текст
		///
		/// имя поля в объекте - BannerText.
		/// </summary>
		public const string aBannerText = "BannerText";
		public static readonly StepString siaBannerText = new("BannerText");

		/// <summary>
		/// Текст кнопки
		///
		/// имя поля в объекте - ButtonText.
		/// </summary>
		public const string aButtonText = "ButtonText";
		public static readonly StepString siaButtonText = new("ButtonText");

		/// <summary>
		/// Активный
		///
		/// имя поля в объекте - IsActive.
		/// </summary>
		public const string aIsActive = "IsActive";
		public static readonly StepString siaIsActive = new("IsActive");

		/// <summary>
		/// Путь отображения
		///
		/// имя поля в объекте - UrlPath.
		/// </summary>
		public const string aUrlPath = "UrlPath";
		/// <summary>
		/// Path the banner is shown on. New banners default to "/".
		/// </summary>
		public static readonly StepString siaUrlPath = new("UrlPath");


		/// <summary>
		///	Всплывающий баннер
		///
		/// <para />- На объект ссылается <b>SITE_GROUP.SitePopupBanner</b>
		///
		/// <para />
		///
		/// Связанное по свойству поле (<b>SITE_GROUP.SitePopupBanner</b>).
		///
		///
		/// имя в объекте - <b>SiteGroup</b>.
		/// </summary>
		public const string pSiteGroup = "SiteGroup";
		/// <summary>
		/// Back reference bound to SITE_GROUP.SitePopupBanner, so the two sides describe the same
		/// link.
		/// </summary>
		public static readonly StepString sipSiteGroup = new("SiteGroup");


		/// <summary>
		///	Всплывающий баннер
		/// </summary>
		public const string ObjectDescription = "Всплывающий баннер";

		#endregion

		#region Конструкторы

		/// <summary>
		/// Has to stay equal to the registered name; SITE_GROUP.Initialize creates banners by this
		/// constant.
		/// </summary>
		public const string _Entity = "DORVEZO.SITE_POPUP_BANNER";

		/// <summary>
		/// Всплывающий баннер
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public SITE_POPUP_BANNER() : base("DORVEZO.SITE_POPUP_BANNER")
		{ }

		/// <summary>
		/// Всплывающий баннер
		/// </summary>
		/// <param name="DataName">Имя объектного данного.</param>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_POPUP_BANNER(string DataName) : base(DataName)
		{ }

		/// <summary>
		/// Всплывающий баннер
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_POPUP_BANNER(IObjectDescription od,
			Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{ }

		/// <summary>
		/// Всплывающий баннер
		/// </summary>
		/// <param name="context">A StreamingContext object containing the remote calling context.</param>
		/// <param name="info">A SerializationInfo object containing the serialized object data.</param>
		[System.Security.Permissions.SecurityPermission(
			System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_POPUP_BANNER(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Всплывающий баннер
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject(IObjectDescription od,
			Apartment apartment, object pkValue)
		{
			// Must return SITE_POPUP_BANNER, because SITE_GROUP casts the result of GetInstance to
			// that type.
			return new SITE_POPUP_BANNER(od, apartment, pkValue);
		}

		/// <summary>
		/// Всплывающий баннер
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject()
		{
			return new SITE_POPUP_BANNER(DataName);
		}

		#endregion

		#region Свойства доступа к данным

		public GEst.Common.Fields.GuidField SitePopupBannerID
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (GuidField)Fields[aSitePopupBannerID]; }
		}

		/// <summary>
		/// Заголовок
		///
		/// </summary>
		public GEst.Common.Fields.StringField Title
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aTitle]; }
		}

		/// <summary>
		/// Текст
		///
		/// </summary>
		public GEst.Common.Fields.StringField BannerText
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aBannerText]; }
		}

		/// <summary>
		/// Текст кнопки
		///
		/// </summary>
		public GEst.Common.Fields.StringField ButtonText
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aButtonText]; }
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
		/// Путь отображения
		///
		/// </summary>
		public GEst.Common.Fields.StringField UrlPath
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aUrlPath]; }
		}


		/// <summary>
		///	Всплывающий баннер
		///
		/// <para />- На объект ссылается <b>SITE_GROUP.SitePopupBanner</b>
		///
		/// <para />
		///
		/// Связанное по свойству поле (<b>SITE_GROUP.SitePopupBanner</b>).
		///
		///
		/// имя в объекте - <b>SiteGroup</b>.
		/// </summary>
		public SITE_GROUP SiteGroup
		{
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
			// The base call runs first so that the fields exist before the defaults are set.
			base.Initialize();
			// A new banner is inactive. This includes the one every new site group creates.
			IsActive.Value = false;
			// The default is the root path "/".
			UrlPath.Value = "/";
		}
		#endregion
	}
}
