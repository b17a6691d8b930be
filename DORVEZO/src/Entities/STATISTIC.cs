using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Metadata;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Статистика
	/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Стили именования", Justification = "<Ожидание>")]
	[System.Runtime.Serialization.DataContract(Namespace = "DORVEZO"), IsLeftData]
	[System.Serializable]
	public class STATISTIC : DORVEZODataObject
	{

		#region Содержимое

		/// <summary>
		/// имя поля в объекте - StatisticID.
		/// </summary>
		public const string aStatisticID = "StatisticID";
		/// <summary>
		/// One STATISTIC record holds one set of counters, stamped by DT.
		/// </summary>
		public static readonly StepString siaStatisticID = new("StatisticID");

		/// <summary>
		/// имя поля в объекте - DT.
		/// </summary>
		public const string aDT = "DT";
		public static readonly StepString siaDT = new("DT");

		/// <summary>
		/// имя поля в объекте - ActiveLogins.
		/// </summary>
		public const string aActiveLogins = "ActiveLogins";
		/// <summary>
		/// ActiveLogins and DeletedLogins are long counters, while CardFiles, Privyazki and
		/// Requests are held as strings.
		/// </summary>
		public static readonly StepString siaActiveLogins = new("ActiveLogins");

		/// <summary>
		/// имя поля в объекте - CardFiles.
		/// </summary>
		public const string aCardFiles = "CardFiles";
		public static readonly StepString siaCardFiles = new("CardFiles");

		/// <summary>
		/// имя поля в объекте - Privyazki.
		/// </summary>
		public const string aPrivyazki = "Privyazki";
		public static readonly StepString siaPrivyazki = new("Privyazki");

		/// <summary>
		/// имя поля в объекте - DeletedLogins.
		/// </summary>
		public const string aDeletedLogins = "DeletedLogins";
		public static readonly StepString siaDeletedLogins = new("DeletedLogins");

		/// <summary>
		/// имя поля в объекте - Requests.
		/// </summary>
		public const string aRequests = "Requests";
		public static readonly StepString siaRequests = new("Requests");


		/// <summary>
		///	Статистика
		/// </summary>
		public const string ObjectDescription = "Статистика";

		#endregion

		#region Конструкторы

		/// <summary>
		/// Has to stay equal to the registered description name.
		/// </summary>
		public const string _Entity = "DORVEZO.STATISTIC";

		/// <summary>
		/// Статистика
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public STATISTIC() : base("DORVEZO.STATISTIC")
		{ }

		/// <summary>
		/// Статистика
		/// </summary>
		/// <param name="DataName">Имя объектного данного.</param>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected STATISTIC(string DataName) : base(DataName)
		{ }

		/// <summary>
		/// Статистика
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected STATISTIC(IObjectDescription od,
			Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{ }

		/// <summary>
		/// Статистика
		/// </summary>
		/// <param name="context">A StreamingContext object containing the remote calling context.</param>
		/// <param name="info">A SerializationInfo object containing the serialized object data.</param>
		[System.Security.Permissions.SecurityPermission(
			System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		protected STATISTIC(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Статистика
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject(IObjectDescription od,
			Apartment apartment, object pkValue)
		{
			// Must return STATISTIC so that the typed accessors work.
			return new STATISTIC(od, apartment, pkValue);
		}

		/// <summary>
		/// Статистика
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject()
		{
			return new STATISTIC(DataName);
		}

		#endregion

		#region Свойства доступа к данным

		public GEst.Common.Fields.GuidField StatisticID
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (GuidField)Fields[aStatisticID]; }
		}

		public GEst.Common.Fields.DateTimeField DT
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (DateTimeField)Fields[aDT]; }
		}

		public GEst.Common.Fields.LongField ActiveLogins
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (LongField)Fields[aActiveLogins]; }
		}

		public GEst.Common.Fields.StringField CardFiles
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aCardFiles]; }
		}

		public GEst.Common.Fields.StringField Privyazki
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aPrivyazki]; }
		}

		public GEst.Common.Fields.LongField DeletedLogins
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (LongField)Fields[aDeletedLogins]; }
		}

		public GEst.Common.Fields.StringField Requests
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (StringField)Fields[aRequests]; }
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
			// Only DeletedLogins gets a default of 0L; the other counters keep the base defaults.
			DeletedLogins.Value = 0L;
		}
		#endregion
	}
}
