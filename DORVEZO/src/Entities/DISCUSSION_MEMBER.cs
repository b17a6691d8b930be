// Missing from the first commit: registered in SchemaEntities and used by DeleteNotifyHandler (DORVEZO.Server); written like its generated neighbours.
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
	/// Участник обсуждений
	/// </summary>
	[Serializable()]
	public class DISCUSSION_MEMBER : DORVEZODataObject
	{
		#region Public constants
		/// <summary>
		/// Идентификатор записи
		/// </summary>
		public const string aDiscussionMemberID = "DiscussionMemberID";
		/// <summary>
		/// Участие в обсуждениях
		/// </summary>
		public const string cDiscussionMemberLinks = "DiscussionMemberLinks";
		/// <summary>
		/// object-description
		/// </summary>
		public const string ObjectDescription = "Участник обсуждений";
		/// <summary>
		/// Сущность
		/// </summary>
		public const string _Entity = "DORVEZO.DISCUSSION_MEMBER";
		#endregion

		#region Lexems
		public static readonly StepString siaDiscussionMemberID = new StepString(aDiscussionMemberID);
		/// <summary>
		/// DeleteNotifyHandler fetches this list and empties it before the member is deleted.
		/// </summary>
		public static readonly StepString sicDiscussionMemberLinks = new StepString(cDiscussionMemberLinks);
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MEMBER"/> class
		/// </summary>
		public DISCUSSION_MEMBER() : base(_Entity)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MEMBER"/> class
		/// </summary>
		/// <param name="DataName"></param>
		protected DISCUSSION_MEMBER(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MEMBER"/> class
		/// </summary>
		/// <param name="od">IObjectDescription in od</param>
		/// <param name="apartment">Apartment in apartment</param>
		/// <param name="pkValue">object in pkValue</param>
		protected DISCUSSION_MEMBER(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DISCUSSION_MEMBER"/> class
		/// </summary>
		/// <param name="info">SerializationInfo in info</param>
		/// <param name="context">StreamingContext in context</param>
		protected DISCUSSION_MEMBER(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new DISCUSSION_MEMBER(od, apartment, pkValue);
		}

		/// <summary>
		/// Внутренний метод наследования
		/// </summary>
		/// <returns>Объект</returns>
		protected override BaseObject KernelGetObject()
		{
			return new DISCUSSION_MEMBER(DataName);
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Идентификатор записи
		/// </summary>
		public GuidField DiscussionMemberID
		{
			get
			{
				return (GuidField)Fields[aDiscussionMemberID];
			}
		}

		/// <summary>
		/// Участие в обсуждениях (записи DISCUSSION_MEMBER_LINK)
		/// </summary>
		public ChildList DiscussionMemberLinks
		{
			get
			{
				return (ChildList)Fields[cDiscussionMemberLinks];
			}
		}
		#endregion
	}
}
