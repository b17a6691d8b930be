using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using GEst.Json;
using GEst.Metadata;
using GEst.Exceptions;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Объект - Голосование
	/// </summary>
	[Serializable()]
	public partial class VOTES : DORVEZODataObject
	{
		/// <summary>
		/// One vote record. It stores the voted object by its GUID rather than as a typed
		/// reference.
		/// </summary>
		new public const string ObjectDescription = "Голосования";
		new public const string _Entity = "DORVEZO.VOTES";
		
		#region Атрибуты
		
		/// <summary>
		/// Ссылка на объект
		/// </summary>
		public const string aVoteObject = "VoteObject";
		
		/// <summary>
		/// Первичный ключ голосования
		/// </summary>
		public const string aVotesID = "VotesID";
		
		/// <summary>
		/// Результат
		/// </summary>
		public const string aResult = "Result";
		
		/// <summary>
		/// Ключ (?)
		/// </summary>
		public const string aVoteKey = "VoteKey";
		
		/// <summary>
		/// Дата создания записи
		/// </summary>
		public const string aCreationDT = "CreationDT";
		#endregion
		
		#region StepString для атрибутов

		/// <summary>
		/// Записи SQL для атрибутов
		/// </summary>
		public static readonly StepString siaVoteObject = new StepString(aVoteObject);
		/// <summary>
		/// VotesID and VoteObject are separate GUIDs. The first identifies the record, the second
		/// identifies the object voted on.
		/// </summary>
		public static readonly StepString siaVotesID = new StepString(aVotesID);
		/// <summary>
		/// Result is an integer. Nothing here limits its range.
		/// </summary>
		public static readonly StepString siaResult = new StepString(aResult);
		/// <summary>
		/// VoteKey is a GUID whose meaning is not defined in this class.
		/// </summary>
		public static readonly StepString siaVoteKey = new StepString(aVoteKey);
		public static readonly StepString siaCreationDT = new StepString(aCreationDT);
		#endregion
		
		#region Свойства для атрибутов
		
		/// <summary>
		/// Ссылка на объект
		/// </summary>
		public GuidField VoteObject { get { return (GuidField)Fields[aVoteObject]; } }

		/// <summary>
		/// Первичный ключ голосования
		/// </summary>
		public GuidField VotesID { get { return (GuidField)Fields[aVotesID]; } }

		/// <summary>
		/// Результат
		/// </summary>
		public IntField Result { get { return (IntField)Fields[aResult]; } }

		/// <summary>
		/// Ключ (?)
		/// </summary>
		public GuidField VoteKey { get { return (GuidField)Fields[aVoteKey]; } }

		/// <summary>
		/// Дата создания записи
		/// </summary>
		public DateTimeField CreationDT { get { return (DateTimeField)Fields[aCreationDT]; } }

		#endregion

		#region Указатели

		/// <summary>
		/// Указатель на логин клинта
		/// </summary>
		public const string pLoginInfo = "LoginInfo";

		
		#endregion
		
		#region StepString для указателей

		/// <summary>
		/// Записи SQL для указателей
		/// </summary>
		public static readonly StepString sipLoginInfo = new StepString(pLoginInfo);
		#endregion
		
		#region Свойства для указателей

		/// <summary>
		/// Логин клинта
		/// </summary>
		public LOGIN_INFO LoginInfo { 
			// LoginInfo may be left unset. The setter accepts null.
			get { return (LOGIN_INFO)Fields[pLoginInfo].Value; }
			set { Fields[pLoginInfo].Value = value; }
		}
		
		#endregion

		#region Методы

		/// Имя сущности в исходном коде
		public VOTES() : base(_Entity) { }
		/// <summary>
		/// Subclasses reuse the vote fields under their own data name.
		/// </summary>
		protected VOTES(String DataName) : base(DataName) { }
		protected VOTES(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected VOTES(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Keeps records loaded by key typed as VOTES.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new VOTES(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new VOTES(DataName);
		}
		
		/// <summary>
		/// Задать значения по умолчанию для полей.
		/// </summary>
		protected override void Initialize()
		{
			//Этот код можно скопировать в организацию и переопределить своими значениями по умолчанию. 
			//Метод вызывается в конструкторе объекта.
			base.Initialize();
			// Only CreationDT gets a default, in UTC. Result, the keys and the login stay unset
			// until the caller fills them.
			CreationDT.Value = System.DateTime.UtcNow;
		}
		#endregion
	}
}
