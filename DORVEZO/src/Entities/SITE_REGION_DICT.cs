using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Metadata;
using VCLib.Entities;
using VCLib.Common;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Константы сообщений
	/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Стили именования", Justification = "<Ожидание>")]
	[System.Runtime.Serialization.DataContract(Namespace = "DORVEZO"), IsLeftData]
	[System.Serializable]
	public class SITE_REGION_DICT : DORVEZODataObject
	{

		#region Содержимое

		/// <summary>
		/// имя поля в объекте - SiteRegionDictId.
		/// </summary>
		public const string aSiteRegionDictId = "SiteRegionDictId";
		public static readonly StepString siaSiteRegionDictId = new("SiteRegionDictId");

		/// <summary>
		/// имя поля в объекте - RecordingStartTime.
		/// </summary>
		public const string aRecordingStartTime = "RecordingStartTime";
		/// <summary>
		/// The recording start and end times are stored as two separate DateTimeFields. Nothing in
		/// this class checks their order.
		/// </summary>
		public static readonly StepString siaRecordingStartTime = new("RecordingStartTime");

		/// <summary>
		/// имя поля в объекте - RecordingEndTime.
		/// </summary>
		public const string aRecordingEndTime = "RecordingEndTime";
		public static readonly StepString siaRecordingEndTime = new("RecordingEndTime");

		/// <summary>
		/// Содержимое словаря
		///
		/// имя поля в объекте - Content.
		/// </summary>
		public const string aContent = "Content";
		public static readonly StepString siaContent = new("Content");



		/// <summary>
		/// Valid values are 0, 1 and 2, taken from _TypesNotification.
		/// </summary>
		public const string chTypesNotification = "TypesNotification";
		public static readonly StepString sichTypesNotification = new("TypesNotification");


		/// <summary>
		///	Регион
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>SiteRegion</b></remarks>
		public const string pSiteRegion = "SiteRegion";
		/// <summary>
		/// Back reference; SITE_REGION.SiteRegionDicts is linked through this field.
		/// </summary>
		public static readonly StepString sipSiteRegion = new("SiteRegion");


		/// <summary>
		///	Группа сайтов
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>SiteGroup</b></remarks>
		public const string pSiteGroup = "SiteGroup";
		/// <summary>
		/// A message constant can also refer to a site group as well as a region.
		/// </summary>
		public static readonly StepString sipSiteGroup = new("SiteGroup");


		/// <summary>
		///	Константы сообщений
		/// </summary>
		public const string ObjectDescription = "Константы сообщений";

		#endregion

		#region Конструкторы

		/// <summary>
		/// Used by both GetInstance overloads, so it has to match the registered name.
		/// </summary>
		public const string _Entity = "DORVEZO.SITE_REGION_DICT";

		/// <summary>
		/// Константы сообщений
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public SITE_REGION_DICT() : base("DORVEZO.SITE_REGION_DICT")
		{ }

		/// <summary>
		/// Константы сообщений
		/// </summary>
		/// <param name="DataName">Имя объектного данного.</param>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_REGION_DICT(string DataName) : base(DataName)
		{ }

		/// <summary>
		/// Константы сообщений
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_REGION_DICT(IObjectDescription od,
			Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{ }

		/// <summary>
		/// Константы сообщений
		/// </summary>
		/// <param name="context">A StreamingContext object containing the remote calling context.</param>
		/// <param name="info">A SerializationInfo object containing the serialized object data.</param>
		[System.Security.Permissions.SecurityPermission(
			System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		protected SITE_REGION_DICT(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Константы сообщений
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject(IObjectDescription od,
			Apartment apartment, object pkValue)
		{
			// Must return SITE_REGION_DICT, because GetInstance casts the result to that type.
			return new SITE_REGION_DICT(od, apartment, pkValue);
		}

		/// <summary>
		/// Константы сообщений
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject()
		{
			return new SITE_REGION_DICT(DataName);
		}

		#endregion

		#region Свойства доступа к данным

		public GEst.Common.Fields.GuidField SiteRegionDictId
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (GuidField)Fields[aSiteRegionDictId]; }
		}

		public GEst.Common.Fields.DateTimeField RecordingStartTime
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (DateTimeField)Fields[aRecordingStartTime]; }
		}

		public GEst.Common.Fields.DateTimeField RecordingEndTime
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (DateTimeField)Fields[aRecordingEndTime]; }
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
		/// Перечисление для поля <b>TypesNotification</b>.
		/// </summary>
		public static class _TypesNotification
		{
			public const int _0 = 0;

			public const int _1 = 1;

			public const int _2 = 2;

		}


		public GEst.Common.Fields.ChoiceField TypesNotification
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (ChoiceField)Fields[chTypesNotification]; }
		}


		/// <summary>
		///	Регион
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>SiteRegion</b></remarks>
		public SITE_REGION SiteRegion
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (SITE_REGION)Fields[pSiteRegion].Value; }

			[System.Diagnostics.DebuggerNonUserCode()]
			set { Fields[pSiteRegion].Value = value; }
		}


		/// <summary>
		///	Группа сайтов
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>SiteGroup</b></remarks>
		public SITE_GROUP SiteGroup
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (SITE_GROUP)Fields[pSiteGroup].Value; }

			[System.Diagnostics.DebuggerNonUserCode()]
			set { Fields[pSiteGroup].Value = value; }
		}
		#endregion

		#region Методы доступа
		/// <summary>
		/// Возвращает экземпляр объекта <b>SITE_REGION_DICT</b>.
		/// <p><b>Примечание:</b>При создании экземпляра происходит инициализация дочерних коллекций,
		/// зависящих от данного объекта, в том числе вызывается метод <c>Initialize()</c>.</p>
		/// </summary>
		/// <param name="isNew">Ключ создания нового объекта.</param>
		/// <param name="apartment">Апартаменты, для которых создается новый объект.
		/// Не задается при работе со строкой.</param>
		[System.Diagnostics.DebuggerNonUserCode()]
		public static SITE_REGION_DICT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the global BaseObject factory is used; with one the object is
			// created in that apartment.
			if (apartment == null)
				return (SITE_REGION_DICT)BaseObject.GetInstance(_Entity, isNew);
			return (SITE_REGION_DICT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает экземпляр объекта <b>SITE_REGION_DICT</b>.
		/// <p><b>Примечание:</b>При создании экземпляра происходит инициализация дочерних коллекций,
		/// зависящих от данного объекта, в том числе вызывается метод <c>Initialize()</c>.</p>
		/// </summary>
		/// <param name="primaryKey">Объект, по значению первичного ключа которого получается объект БД.</param>
		/// <param name="apartment">Апартаменты, для которых создается новый объект.
		/// Не задается при работе со строкой.</param>
		[System.Diagnostics.DebuggerNonUserCode()]
		public static SITE_REGION_DICT GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads an existing object by primary key, in the given apartment when one is passed
			// and otherwise globally.
			if (apartment == null)
				return (SITE_REGION_DICT)BaseObject.GetInstance(_Entity, primaryKey);
			return (SITE_REGION_DICT)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
	}
}
