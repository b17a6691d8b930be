// Missing from the first commit: registered in SchemaEntities, used by DiscussionsHolder and the child lists of DISCUSSION and DISCUSSION_MEMBER; written like its generated neighbours.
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
	/// Участник обсуждения (связь участника с обсуждением)
	/// </summary>
	[Serializable()]
	public class DISCUSSION_MEMBER_LINK : DORVEZODataObject
	{
		#region Public constants
		/// <summary>
		/// Идентификатор записи
		/// </summary>
		public const string aDiscussionMemberLinkID = "DiscussionMemberLinkID";
		/// <summary>
		/// Обсуждение
		/// </summary>
		public const string pDiscussion = "Discussion";
		/// <summary>
		/// Участник
		/// </summary>
		public const string pDiscussionMember = "DiscussionMember";
		/// <summary>
		/// object-description
		/// </summary>
		public const string ObjectDescription = "Участник обсуждения";
		/// <summary>
		/// Сущность
		/// </summary>
		public const string _Entity = "DORVEZO.DISCUSSION_MEMBER_LINK";
		#endregion

		#region Lexems
		public static readonly StepString siaDiscussionMemberLinkID = new StepString(aDiscussionMemberLinkID);
		/// <summary>
		/// The parent reference behind DISCUSSION.DiscussionMemberLinks; DiscussionsHolder counts the
		/// members of a discussion through it.
		/// </summary>
		public static readonly StepString sipDiscussion = new StepString(pDiscussion);
		/// <summary>
		/// The parent reference behind DISCUSSION_MEMBER.DiscussionMemberLinks.
		/// </summary>
		public static readonly StepString sipDiscussionMember = new StepString(pDiscussionMember);
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MEMBER_LINK"/> class
		/// </summary>
		public DISCUSSION_MEMBER_LINK() : base(_Entity)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MEMBER_LINK"/> class
		/// </summary>
		/// <param name="DataName"></param>
		protected DISCUSSION_MEMBER_LINK(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MEMBER_LINK"/> class
		/// </summary>
		/// <param name="od">IObjectDescription in od</param>
		/// <param name="apartment">Apartment in apartment</param>
		/// <param name="pkValue">object in pkValue</param>
		protected DISCUSSION_MEMBER_LINK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MEMBER_LINK"/> class
		/// </summary>
		/// <param name="info">SerializationInfo in info</param>
		/// <param name="context">StreamingContext in context</param>
		protected DISCUSSION_MEMBER_LINK(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new DISCUSSION_MEMBER_LINK(od, apartment, pkValue);
		}

		/// <summary>
		/// Внутренний метод наследования
		/// </summary>
		/// <returns>Объект</returns>
		protected override BaseObject KernelGetObject()
		{
			return new DISCUSSION_MEMBER_LINK(DataName);
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Идентификатор записи
		/// </summary>
		public GuidField DiscussionMemberLinkID
		{
			get
			{
				return (GuidField)Fields[aDiscussionMemberLinkID];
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

		/// <summary>
		/// Участник
		/// </summary>
		public DISCUSSION_MEMBER DiscussionMember
		{
			get
			{
				return (DISCUSSION_MEMBER)Fields[pDiscussionMember].Value;
			}
			set
			{
				Fields[pDiscussionMember].Value = value;
			}
		}
		#endregion
	}
}
