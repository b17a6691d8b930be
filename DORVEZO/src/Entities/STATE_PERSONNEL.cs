using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Metadata;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Связка участка с учасковым врачом
	/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Стили именования", Justification = "<Ожидание>")]
	[System.Runtime.Serialization.DataContract(Namespace = "DORVEZO"), IsLeftData]
	[System.Serializable]
	public class STATE_PERSONNEL : DORVEZODataObject
	{

		#region Содержимое

		/// <summary>
		/// имя поля в объекте - StatePersonnelID.
		/// </summary>
		public const string aStatePersonnelID = "StatePersonnelID";
		/// <summary>
		/// Key of the link record that ties a district to its doctor and its nurse.
		/// </summary>
		public static readonly StepString siaStatePersonnelID = new("StatePersonnelID");


		/// <summary>
		///	Участок
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>RemoteBranchState</b></remarks>
		public const string pRemoteBranchState = "RemoteBranchState";
		/// <summary>
		/// Reference to the district (REMOTE_BRANCH_STATE) this link belongs to.
		/// </summary>
		public static readonly StepString sipRemoteBranchState = new("RemoteBranchState");


		/// <summary>
		///	Персонал ЛПУ
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>PersonnelDoctor</b></remarks>
		public const string pPersonnelDoctor = "PersonnelDoctor";
		/// <summary>
		/// The doctor is a PERSONNEL_LPU record, while PersonnelSister points to PERSONNEL. The two
		/// references use different types.
		/// </summary>
		public static readonly StepString sipPersonnelDoctor = new("PersonnelDoctor");


		/// <summary>
		///	Персонал
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>PersonnelSister</b></remarks>
		public const string pPersonnelSister = "PersonnelSister";
		public static readonly StepString sipPersonnelSister = new("PersonnelSister");


		/// <summary>
		///	Связка участка с учасковым врачом
		/// </summary>
		public const string ObjectDescription = "Связка участка с учасковым врачом";

		#endregion

		#region Конструкторы

		/// <summary>
		/// Has to stay equal to the registered description name.
		/// </summary>
		public const string _Entity = "DORVEZO.STATE_PERSONNEL";

		/// <summary>
		/// Связка участка с учасковым врачом
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public STATE_PERSONNEL() : base("DORVEZO.STATE_PERSONNEL")
		{ }

		/// <summary>
		/// Связка участка с учасковым врачом
		/// </summary>
		/// <param name="DataName">Имя объектного данного.</param>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected STATE_PERSONNEL(string DataName) : base(DataName)
		{ }

		/// <summary>
		/// Связка участка с учасковым врачом
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected STATE_PERSONNEL(IObjectDescription od,
			Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{ }

		/// <summary>
		/// Связка участка с учасковым врачом
		/// </summary>
		/// <param name="context">A StreamingContext object containing the remote calling context.</param>
		/// <param name="info">A SerializationInfo object containing the serialized object data.</param>
		[System.Security.Permissions.SecurityPermission(
			System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		protected STATE_PERSONNEL(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Связка участка с учасковым врачом
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject(IObjectDescription od,
			Apartment apartment, object pkValue)
		{
			// Must return STATE_PERSONNEL so that the typed accessors work.
			return new STATE_PERSONNEL(od, apartment, pkValue);
		}

		/// <summary>
		/// Связка участка с учасковым врачом
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override BaseObject KernelGetObject()
		{
			return new STATE_PERSONNEL(DataName);
		}

		#endregion

		#region Свойства доступа к данным

		public GEst.Common.Fields.GuidField StatePersonnelID
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (GuidField)Fields[aStatePersonnelID]; }
		}


		/// <summary>
		///	Участок
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>RemoteBranchState</b></remarks>
		public REMOTE_BRANCH_STATE RemoteBranchState
		{
			// Returns null when no district is linked.
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (REMOTE_BRANCH_STATE)Fields[pRemoteBranchState].Value; }

			[System.Diagnostics.DebuggerNonUserCode()]
			set { Fields[pRemoteBranchState].Value = value; }
		}


		/// <summary>
		///	Персонал ЛПУ
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>PersonnelDoctor</b></remarks>
		public PERSONNEL_LPU PersonnelDoctor
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (PERSONNEL_LPU)Fields[pPersonnelDoctor].Value; }

			[System.Diagnostics.DebuggerNonUserCode()]
			set { Fields[pPersonnelDoctor].Value = value; }
		}


		/// <summary>
		///	Персонал
		/// </summary>
		///
		/// <remarks>Имя в объекте - <b>PersonnelSister</b></remarks>
		public PERSONNEL PersonnelSister
		{
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return (PERSONNEL)Fields[pPersonnelSister].Value; }

			[System.Diagnostics.DebuggerNonUserCode()]
			set { Fields[pPersonnelSister].Value = value; }
		}
		#endregion
	}
}
