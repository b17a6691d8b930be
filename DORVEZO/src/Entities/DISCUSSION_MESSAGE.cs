// Missing from the first commit: registered in SchemaEntities and used by DiscussionsHolder (DORVEZO.Server) and DISCUSSION.DiscussionMessages (StaticObjects.cs); written like its generated neighbours.
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Сообщение обсуждения
	/// </summary>
	[Serializable()]
	public class DISCUSSION_MESSAGE : DORVEZODataObject
	{
		#region Public constants
		/// <summary>
		/// Идентификатор записи
		/// </summary>
		public const string aDiscussionMessageID = "DiscussionMessageID";
		/// <summary>
		/// Обсуждение, к которому относится сообщение
		/// </summary>
		public const string pDiscussion = "Discussion";
		/// <summary>
		/// object-description
		/// </summary>
		public const string ObjectDescription = "Сообщение обсуждения";
		/// <summary>
		/// Сущность
		/// </summary>
		public const string _Entity = "DORVEZO.DISCUSSION_MESSAGE";
		#endregion

		#region Lexems
		public static readonly StepString siaDiscussionMessageID = new StepString(aDiscussionMessageID);
		/// <summary>
		/// The parent reference behind DISCUSSION.DiscussionMessages; DiscussionsHolder counts the
		/// messages of a discussion through it.
		/// </summary>
		public static readonly StepString sipDiscussion = new StepString(pDiscussion);
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MESSAGE"/> class
		/// </summary>
		public DISCUSSION_MESSAGE() : base(_Entity)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MESSAGE"/> class
		/// </summary>
		/// <param name="DataName"></param>
		protected DISCUSSION_MESSAGE(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MESSAGE"/> class
		/// </summary>
		/// <param name="od">IObjectDescription in od</param>
		/// <param name="apartment">Apartment in apartment</param>
		/// <param name="pkValue">object in pkValue</param>
		protected DISCUSSION_MESSAGE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MESSAGE"/> class
		/// </summary>
		/// <param name="info">SerializationInfo in info</param>
		/// <param name="context">StreamingContext in context</param>
		protected DISCUSSION_MESSAGE(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion

		#region KernelGetObject
		/// <summary>
		/// Внутренний метод для наследования
		/// </summary>
		/// <param name="od">IObjectDescription in od</param>
		/// <param name="apartment">Apartment in apartment</param>
		/// <param name="pkValue">object in pkValue</param>
		/// <returns>Объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new DISCUSSION_MESSAGE(od, apartment, pkValue);
		}

		/// <summary>
		/// Внутренний метод наследования
		/// </summary>
		/// <returns>Объект</returns>
		protected override BaseObject KernelGetObject()
		{
			return new DISCUSSION_MESSAGE(DataName);
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Идентификатор записи
		/// </summary>
		public GuidField DiscussionMessageID
		{
			get
			{
				return (GuidField)Fields[aDiscussionMessageID];
			}
		}

		/// <summary>
		/// Обсуждение
		/// </summary>
		public DISCUSSION Discussion
		{
			get
			{
				return (DISCUSSION)Fields[pDiscussion].Value;
			}
			set
			{
				Fields[pDiscussion].Value = value;
			}
		}
		#endregion
	}
}
