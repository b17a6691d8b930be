using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Metadata;
using VCLib.Entities;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Группа сайтов
	/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Стили именования", Justification = "<Ожидание>")]
	[System.Runtime.Serialization.DataContract(Namespace = "DORVEZO"), IsLeftData]
	[System.Serializable]
	public class SITE_GROUP : DORVEZODataObject
	{

		#region Содержимое

		/// <summary>
		/// Идентификатор группы
		///
		/// имя поля в объекте - SiteGroupID.
		/// </summary>
		public const string aSiteGroupID = "SiteGroupID";
		/// <summary>
		/// Each field has a const name for attribute and collection lookups and a StepString form
		/// for building paths; both must match the attribute name in the entity description, or the
		/// field lookup and required-attribute paths fail.
		/// </summary>
		public static readonly StepString siaSiteGroupID = new("SiteGroupID");

		/// <summary>
		/// имя поля в объекте - MarkCripto.
		/// </summary>
		public const string aMarkCripto = "MarkCripto";
		public static readonly StepString siaMarkCripto = new("MarkCripto");

		/// <summary>
		/// имя поля в объекте - ClientId.
		/// </summary>
		public const string aClientId = "ClientId";
		public static readonly StepString siaClientId = new("ClientId");

		/// <summary>
		/// Название
		///
		/// имя поля в объекте - Title.
		/// </summary>
		public const string aTitle = "Title";
		public static readonly StepString siaTitle = new("Title");

		/// <summary>
		/// Имя домена
		///
		/// имя поля в объекте - DomainName.
		/// </summary>
		public const string aDomainName = "DomainName";
		public static readonly StepString siaDomainName = new("DomainName");

		/// <summary>
		/// Префикс
		///
		/// имя поля в объекте - SitePrefix.
		/// </summary>
		public const string aSitePrefix = "SitePrefix";
		public static readonly StepString siaSitePrefix = new("SitePrefix");

		/// <summary>
		/// Активный
		///
		/// имя поля в объекте - IsActive.
		/// </summary>
		public const string aIsActive = "IsActive";
		public static readonly StepString siaIsActive = new("IsActive");

		/// <summary>
		/// JS КОД ДЛЯ ГЛ-ГО ПОИСКА
		///
		/// имя поля в объекте - GoogleCustomSearchJSCode.
		/// </summary>
		public const string aGoogleCustomSearchJSCode = "GoogleCustomSearchJSCode";
		public static readonly StepString siaGoogleCustomSearchJSCode = new("GoogleCustomSearchJSCode");

		/// <summary>
		/// Read through the Thumbprint accessor; the constant and the path have to stay equal to
		/// the attribute name in the description.
		/// </summary>
		public const string aThumbprint = "Thumbprint";
		public static readonly StepString siaThumbprint = new("Thumbprint");



		/// <summary>
		/// The "ch" prefix marks a choice field. Its stored values are the integers in the matching
		/// nested _SMSWorkType class.
		/// </summary>
		public const string chSMSWorkType = "SMSWorkType";
		public static readonly StepString sichSMSWorkType = new("SMSWorkType");


		/// <summary>
		/// Choice field whose value decides validation: any value above zero makes MarkCripto and
		/// ClientId mandatory in InternalValidate.
		/// </summary>
		public const string chChoiceTypeEsia = "ChoiceTypeEsia";
		public static readonly StepString sichChoiceTypeEsia = new("ChoiceTypeEsia");


		///	<summary>Вид доступа к порталу</summary>
		///
		/// <remarks>Имя в объекте - <b>SiteArea</b></remarks>
		public const string pSiteArea = "SiteArea";
		/// <summary>
		/// The "p" prefix marks a reference to another entity. It is read and written through the
		/// field's Value, not through a typed field.
		/// </summary>
		public static readonly StepString sipSiteArea = new("SiteArea");

		/// <summary>
		/// Reference to the popup banner. Initialize creates a new banner and assigns it here, so a
		/// new group always starts with one.
		/// </summary>
		public const string lSitePopupBanner = "SitePopupBanner";
		public static readonly StepString silSitePopupBanner = new("SitePopupBanner");


		/// <summary>
		///	Группа сайтов
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>SITE</b><br />
		/// Связана по полю: SiteGroupID.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteGroup;</item>
		/// </list>
		///
		/// имя в объекте - <b>Sites</b>.
		/// </summary>
		public const string cSites = "Sites";
		/// <summary>
		/// The "c" prefix marks a child collection. The name has to match the collection declared
		/// for SITE in the entity description.
		/// </summary>
		public static readonly StepString sicSites = new("Sites");


		/// <summary>
		///	Группа сайтов
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>SITE_GROUP_DICT</b><br />
		/// Связана по полю: SiteGroup.
		/// Порядок сортировки - Sort.
		///
		/// имя в объекте - <b>SiteGroupDicts</b>.
		/// </summary>
		public const string cSiteGroupDicts = "SiteGroupDicts";
		public static readonly StepString sicSiteGroupDicts = new("SiteGroupDicts");


		/// <summary>
		///	Группа сайтов
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>ADS_BLOCK</b><br />
		/// Связана по полю: SiteGroup.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteGroup;</item>
		/// </list>
		///
		/// имя в объекте - <b>AdsBlocks</b>.
		/// </summary>
		public const string cAdsBlocks = "AdsBlocks";
		public static readonly StepString sicAdsBlocks = new("AdsBlocks");


		/// <summary>
		///	Группа сайтов
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>SITE_COUNTER</b><br />
		/// Связана по полю: SiteGroup.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteGroup;</item>
		/// </list>
		///
		/// имя в объекте - <b>SiteCounters</b>.
		/// </summary>
		public const string cSiteCounters = "SiteCounters";
		public static readonly StepString sicSiteCounters = new("SiteCounters");


		/// <summary>
		///	Группа сайтов
		/// </summary>
		public const string ObjectDescription = "Группа сайтов";

		#endregion

		#region Конструкторы

		/// <summary>
		/// Entity name passed to the base constructor and to BaseObject.GetInstance; it has to stay
		/// equal to the registered description name.
		/// </summary>
		public const string _Entity = "DORVEZO.SITE_GROUP";

		/// <summary>
		/// Группа сайтов
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public SITE_GROUP() : base("DORVEZO.SITE_GROUP")
		{ }

		/// <summary>
		/// Группа сайтов
		/// </summary>
		/// <param name="DataName">Имя объектного данного.</param>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_GROUP(string DataName) : base(DataName)
		{ }

		/// <summary>
		/// Группа сайтов
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_GROUP(IObjectDescription od,
			Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{ }

		/// <summary>
		/// Группа сайтов
		/// </summary>
		/// <param name="context">A StreamingContext object containing the remote calling context.</param>
		/// <param name="info">A SerializationInfo object containing the serialized object data.</param>
		[System.Security.Permissions.SecurityPermission(
			System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_GROUP(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Группа сайтов
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject(IObjectDescription od,
			Apartment apartment, object pkValue)
		{
			// Factory the framework calls to build a loaded or new instance. It must return this
			// exact type, or casts in the typed accessors fail.
			return new SITE_GROUP(od, apartment, pkValue);
		}

		/// <summary>
		/// Группа сайтов
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject()
		{
			// Parameterless factory overload; it keeps the DataName of the current instance.
			return new SITE_GROUP(DataName);
		}

		#endregion

		#region Свойства доступа к данным

		/// <summary>
		/// Идентификатор группы
		///
		/// </summary>
		public GEst.Common.Fields.GuidField SiteGroupID
		{
			// A cast on a field of another type throws InvalidCastException, so the field kind in
			// the description has to stay GuidField.
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (GuidField)Fields[aSiteGroupID]; }
		}

		public GEst.Common.Fields.StringField MarkCripto
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aMarkCripto]; }
		}

		public GEst.Common.Fields.StringField ClientId
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aClientId]; }
		}

		/// <summary>
		/// Название
		///
		/// </summary>
		public GEst.Common.Fields.StringField Title
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aTitle]; }
		}

		/// <summary>
		/// Имя домена
		///
		/// </summary>
		public GEst.Common.Fields.StringField DomainName
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aDomainName]; }
		}

		/// <summary>
		/// Префикс
		/// Максимальная длина 15 символов.
		/// </summary>
		public GEst.Common.Fields.StringField SitePrefix
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aSitePrefix]; }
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
		/// JS КОД ДЛЯ ГЛ-ГО ПОИСКА
		///
		/// </summary>
		public GEst.Common.Fields.StringField GoogleCustomSearchJSCode
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aGoogleCustomSearchJSCode]; }
		}

		/// <summary>
		/// Отпечаток ключа ЭП
		///
		/// </summary>
		public GEst.Common.Fields.StringField Thumbprint
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aThumbprint]; }
		}

		/// <summary>
		/// Перечисление для поля <b>SMSWorkType</b>.
		/// </summary>
		public static class _SMSWorkType
		{
			public const int _0 = 0;

			public const int _1 = 1;

			public const int _2 = 2;

		}


		/// <summary>
		/// Valid values are 0, 1 and 2, taken from _SMSWorkType.
		/// </summary>
		public GEst.Common.Fields.ChoiceField SMSWorkType
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChoiceField)Fields[chSMSWorkType]; }
		}


		/// <summary>
		/// Перечисление для поля <b>ChoiceTypeEsia</b>.
		/// </summary>
		public static class _ChoiceTypeEsia
		{
			public const int _0 = 0;

			public const int _1 = 1;

			public const int _2 = 2;

			public const int _3 = 3;

		}


		/// <summary>
		/// Values 0 to 3 come from _ChoiceTypeEsia. Zero is the only value that skips the
		/// MarkCripto and ClientId checks.
		/// </summary>
		public GEst.Common.Fields.ChoiceField ChoiceTypeEsia
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChoiceField)Fields[chChoiceTypeEsia]; }
		}


		/// <summary>
		///	Вид доступа к порталу
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>SiteArea</b></remarks>
		public SITE_AREA SiteArea
		{
			// Returns null when no area is linked; the cast does not check for that.
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (SITE_AREA)Fields[pSiteArea].Value; }

			[System.Diagnostics.DebuggerNonUserCode()]
			set { Fields[pSiteArea].Value = value; }
		}


		public SITE_POPUP_BANNER SitePopupBanner
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (SITE_POPUP_BANNER)Fields[lSitePopupBanner].Value; }
			[System.Diagnostics.DebuggerNonUserCode()]
			set { Fields[lSitePopupBanner].Value = value; }
		}

		/// <summary>
		///	Группа сайтов
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>SITE</b><br />
		/// Связана по полю: SiteGroupID.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteGroup;</item>
		/// </list>
		///
		/// имя в объекте - <b>Sites</b>.
		/// </summary>
		public ChildList Sites
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChildList)Fields[cSites]; }
		}

		/// <summary>
		///	Группа сайтов
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>SITE_GROUP_DICT</b><br />
		/// Связана по полю: SiteGroup.
		/// Порядок сортировки - Sort.
		///
		/// имя в объекте - <b>SiteGroupDicts</b>.
		/// </summary>
		public ChildList SiteGroupDicts
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChildList)Fields[cSiteGroupDicts]; }
		}

		/// <summary>
		///	Группа сайтов
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>ADS_BLOCK</b><br />
		/// Связана по полю: SiteGroup.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteGroup;</item>
		/// </list>
		///
		/// имя в объекте - <b>AdsBlocks</b>.
		/// </summary>
		public ChildList AdsBlocks
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChildList)Fields[cAdsBlocks]; }
		}

		/// <summary>
		///	Группа сайтов
		///
		/// <para />
		///
		/// Коллекция имеет тип <b>SITE_COUNTER</b><br />
		/// Связана по полю: SiteGroup.
		///
		/// <para /><list type="bullet">
		/// <item><b>Связанное по свойству поле</b> - SiteGroup;</item>
		/// </list>
		///
		/// имя в объекте - <b>SiteCounters</b>.
		/// </summary>
		public ChildList SiteCounters
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChildList)Fields[cSiteCounters]; }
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
			// The base call has to run first so that Fields exists before the defaults are set.
			base.Initialize();
			// New groups start inactive and must be switched on explicitly.
			IsActive.Value = false;
			// Creates a new, unsaved banner instance (isNew = true) for every new group, so
			// SitePopupBanner is not null right after creation.
			SitePopupBanner = (SITE_POPUP_BANNER)BaseObject.GetInstance(SITE_POPUP_BANNER._Entity, true);
		}

		/// <summary>
		/// Adds the state-services login fields to the required list only for a ValidationContext.
		/// Other contexts get the base list unchanged.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
		{
			// The base list is extended in place and returned, so the base rules stay in force.
			var requiredAttributes = base.GetRequiredAttributes(context);
			if (context is ValidationContext)
			{
				requiredAttributes.Add(sichChoiceTypeEsia);
				if (ChoiceTypeEsia.Value > 0)
				{
					requiredAttributes.Add(siaMarkCripto);
					requiredAttributes.Add(siaClientId);
				}
			}
			return requiredAttributes;
		}

		/// <summary>
		/// Группа сайтов
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			// The base errors come first; the checks below add entries to the same collection.
			var errors = base.InternalValidate(context);
			// Only a choice above zero switches on the login settings. At 0 both fields may stay
			// empty.
			if(ChoiceTypeEsia.Value > 0)
            {
				// Only null is rejected; an empty string passes this check.
				if(MarkCripto.Value == null)
                {
					// Indexed by the object and the field path, so the message is attached to
					// MarkCripto. The message text names the key thumbprint.
					errors[this, siaMarkCripto] = "Необходимо заполнить поле Отпечаток ключа.";
				}
				// Same null-only rule for ClientId: an empty string still passes.
				if (ClientId.Value == null)
				{
					errors[this, siaClientId] = "Необходимо заполнить поле ClientId.";
				}
				
			}
			return errors;
		}
		#endregion
	}
}
