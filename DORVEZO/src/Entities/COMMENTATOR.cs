/*
 * Models a comment record whose text, creation time, depth, count, visibility and moderation flags
 * live in the inherited Fields collection, reached through typed properties keyed by the name
 * constants. It links to a login, a review, an ANKETA, remote records, a HELPFUL record and
 * another COMMENTATOR, so one comment can reference another, and it exposes a Commentators child
 * list. Initialize stamps defaults on creation. LocalCreationDT has no stored property;
 * CalculateAttribute supplies it by converting CreationDT to the host's local time.
 */
using System;
using GEst.Common;
using GEst.Exceptions;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;
using VCLib.Common;

namespace DORVEZO.Entities
{
	[Serializable]
	public class COMMENTATOR: DORVEZODataObject
	{
		#region Attributes name
		public const string aCommentatorID = "CommentatorID";
		public const string aText = "Text";
		public const string aCreationDT = "CreationDT";
		public const string aDepth = "Depth";
		public const string aCountComment = "CountComment";
		public const string aVisible = "Visible";
		public const string aIsModerated = "IsModerated";
		#endregion // Attributes name

		#region Links name
		public const string pLoginInfo = "LoginInfo";
		public const string pReview = "Review";
		public const string pCommentator = "Commentator";
		public const string pAnketa = "Anketa";
		public const string pRemoteLpu = "RemoteLpu";
		public const string pRemoteBranch = "RemoteBranch";
		public const string lHelpful = "Helpful";
		#endregion // Links name

		#region Collections name
		public const string cCommentators = "Commentators";
		#endregion // Collections name
		/// <summary>
		/// LocalCreationDT is declared outside the attribute region and has no property, so its
		/// value comes only from the CalculateAttribute override below.
		/// </summary>
		public const string aLocalCreationDT = "LocalCreationDT";
		public const string ObjectDescription = "Комментарий";
		public const string _Entity = "DORVEZO.COMMENTATOR";

		#region Constructors
		public COMMENTATOR() : base("DORVEZO.COMMENTATOR") {}

		protected COMMENTATOR(string DataName):base(DataName){}

		protected COMMENTATOR(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) {}
		
		#endregion // Constructors

		#region Serialization

		protected COMMENTATOR(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		#endregion

		#region Kernel methods

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new COMMENTATOR(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new COMMENTATOR(base.DataName);
		}
	
		#endregion // Kernel methods

		/// <summary>
		/// Each typed getter looks its field up by the matching constant and casts it. If the
		/// description gives that name another field type, the cast throws InvalidCastException.
		/// </summary>
		public GuidField CommentatorID
		{
			get
			{
				return (GuidField)Fields[aCommentatorID];
			}
		}

		public StringField Text
		{
			get
			{
				return (StringField)Fields[aText];
			}
		}

		public DateTimeField CreationDT
		{
			get
			{
				return (DateTimeField)Fields[aCreationDT];
			}
		}

		public IntField Depth
		{
			get
			{
				return (IntField)Fields[aDepth];
			}
		}

		public IntField CountComment
		{
			get
			{
				return (IntField)Fields[aCountComment];
			}
		}

		public BoolField Visible
		{
			get
			{
				return (BoolField)Fields[aVisible];
			}
		}

		public BoolField IsModerated
		{
			get
			{
				return (BoolField)Fields[aIsModerated];
			}
		}

		public LOGIN_INFO LoginInfo
		{
			get
			{
				return ((LOGIN_INFO)(Fields[pLoginInfo].Value));
			}
			set
			{
				Fields[pLoginInfo].Value = value;
			}
		}

		public REVIEW Review
		{
			get
			{
				return ((REVIEW)(Fields[pReview].Value));
			}
			set
			{
				Fields[pReview].Value = value;
			}
		}

		/// <summary>
		/// This link is self-referencing: its value is another COMMENTATOR. Nothing in this class
		/// fills Depth or CountComment or checks them against this link.
		/// </summary>
		public COMMENTATOR Commentator
		{
			get
			{
				return ((COMMENTATOR)(Fields[pCommentator].Value));
			}
			set
			{
				Fields[pCommentator].Value = value;
			}
		}

		public ANKETA Anketa
		{
			get
			{
				return ((ANKETA)(Fields[pAnketa].Value));
			}
			set
			{
				Fields[pAnketa].Value = value;
			}
		}

		public REMOTE_LPU RemoteLpu
		{
			get
			{
				return ((REMOTE_LPU)(Fields[pRemoteLpu].Value));
			}
			set
			{
				Fields[pRemoteLpu].Value = value;
			}
		}

		public REMOTE_BRANCH RemoteBranch
		{
			get
			{
				return ((REMOTE_BRANCH)(Fields[pRemoteBranch].Value));
			}
			set
			{
				Fields[pRemoteBranch].Value = value;
			}
		}

		public HELPFUL Helpful
		{
			get
			{
				return ((HELPFUL)(Fields[lHelpful].Value));
			}
			set
			{
				Fields[lHelpful].Value = value;
			}
		}

		/// <summary>
		/// Unlike the link properties, this returns the field object itself, cast to ChildList,
		/// rather than its Value.
		/// </summary>
		public ChildList Commentators
		{
			get
			{
				return (ChildList)Fields[cCommentators];
			}
		}

		#region На создании
		/// <summary>
		/// New comments start visible and unmoderated, with CreationDT set to the current UTC time.
		/// These values are assigned before base.Initialize, so that call already sees them.
		/// </summary>
		protected override void Initialize()
		{
			Visible.Value = true;
			IsModerated.Value = false;
			CreationDT.Value = DateTime.UtcNow;

			base.Initialize();
		}
		#endregion // На создании
		#region Вычисляемые атрибуты

		/// <summary>
		/// Intercepts only the LocalCreationDT field and returns early so the base is not asked for
		/// it; every other field falls through to the base. Example: a CreationDT of 09:00 UTC on a
		/// host whose zone is UTC+3 gives 12:00.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			if (of.Description.Name == aLocalCreationDT)
			{
				of.Value = TimeZone.CurrentTimeZone.ToLocalTime(this.CreationDT.Value);
				return;
			}
			base.CalculateAttribute(of, step);
		}

		#endregion // Вычисляемые атрибуты


		#region StepField
		/// <summary>
		/// Prebuilt StepString wrappers, one per name constant including LocalCreationDT. The
		/// CalculateAttribute override receives such a StepString as its step argument.
		/// </summary>
		public static readonly StepString siaCommentatorID = new StepString(aCommentatorID);
		public static readonly StepString siaText = new StepString(aText);
		public static readonly StepString siaCreationDT = new StepString(aCreationDT);
		public static readonly StepString siaDepth = new StepString(aDepth);
		public static readonly StepString siaCountComment = new StepString(aCountComment);
		public static readonly StepString siaVisible = new StepString(aVisible);
		public static readonly StepString siaIsModerated = new StepString(aIsModerated);
		public static readonly StepString sipLoginInfo = new StepString(pLoginInfo);
		public static readonly StepString sipReview = new StepString(pReview);
		public static readonly StepString sipCommentator = new StepString(pCommentator);
		public static readonly StepString sipAnketa = new StepString(pAnketa);
		public static readonly StepString sipRemoteLpu = new StepString(pRemoteLpu);
		public static readonly StepString sipRemoteBranch = new StepString(pRemoteBranch);
		public static readonly StepString silHelpful = new StepString(lHelpful);
		public static readonly StepString sicCommentators = new StepString(cCommentators);
		public static readonly StepString siaLocalCreationDT = new StepString(aLocalCreationDT);
		#endregion // StepField

	}
}
