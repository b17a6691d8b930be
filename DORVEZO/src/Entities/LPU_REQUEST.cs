/*
 * Represents a request record with string request and result payloads, a creation time, a patient
 * GUID and text for deleted card-file data. It also has two integer choice fields, Status and
 * SelectedDeliveryMethod, and links to a REMOTE_BRANCH, a REMOTE_SERVER_REQUEST, a CARD_FILE and a
 * SITE. A RemoteServerRequestFiles child list completes the record. Initialize lets the base
 * initialize first and then sets Status to _Status._0, so a newly initialized request starts with
 * Status 0.
 */
using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
	[Serializable]
	public class LPU_REQUEST: DORVEZODataObject
	{
		public const string aLpuRequestID = "LpuRequestID";
		/// <summary>
		/// Both payloads are plain strings, and this class places no format on their contents.
		/// </summary>
		public const string aResultDataObject = "ResultDataObject";
		public const string aRequestDataObject = "RequestDataObject";
		/// <summary>
		/// CreationDT is not filled by this class's Initialize, unlike LAW_CONTENT, which stamps
		/// its CreationDate there.
		/// </summary>
		public const string aCreationDT = "CreationDT";
		public const string aPatientID = "PatientID";
		/// <summary>
		/// This text is stored next to the CardFile reference, and the class keeps no link between
		/// the two.
		/// </summary>
		public const string aCardFileDeletedData = "CardFileDeletedData";

		public const string chStatus = "Status";

		#region Значения поля Status
		/// <summary>
		/// Named constants for the integers stored in Status, 0 through 3. The names carry only the
		/// number.
		/// </summary>
		public static class _Status
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}
		#endregion // Значения поля Status

		public const string chSelectedDeliveryMethod = "SelectedDeliveryMethod";

		#region Значения поля SelectedDeliveryMethod
		/// <summary>
		/// Named constants for SelectedDeliveryMethod: 2, 4 and 8. None is defined for 0, and
		/// Initialize leaves this field unset.
		/// </summary>
		public static class _SelectedDeliveryMethod
		{
			public const int _2 = 2;
			public const int _4 = 4;
			public const int _8 = 8;
		}
		#endregion // Значения поля SelectedDeliveryMethod

		public const string pRemoteBranch = "RemoteBranch";
		public const string pRemoteServerRequest = "RemoteServerRequest";
		public const string pCardFile = "CardFile";
		public const string pSite = "Site";

		public const string cRemoteServerRequestFiles = "RemoteServerRequestFiles";

		public const string ObjectDescription = "Заявка в ЛПУ";
		public const string _Entity = "DORVEZO.LPU_REQUEST";

		public LPU_REQUEST() : base("DORVEZO.LPU_REQUEST")
		{
		}

		protected LPU_REQUEST(string DataName) : base(DataName)
		{
		}

		protected LPU_REQUEST(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected LPU_REQUEST(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new LPU_REQUEST(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
            return new LPU_REQUEST(DataName); 		}

		public GuidField LpuRequestID 
		{ 
			get 
			{ 
				return (GuidField)Fields[aLpuRequestID]; 
			} 
		}

		public static readonly StepString siaLpuRequestID = new StepString("LpuRequestID");

		public StringField ResultDataObject 
		{ 
			get 
			{ 
				return (StringField)Fields[aResultDataObject]; 
			} 
		}

		public static readonly StepString siaResultDataObject = new StepString("ResultDataObject");

		public StringField RequestDataObject 
		{ 
			get 
			{ 
				return (StringField)Fields[aRequestDataObject]; 
			} 
		}

		public static readonly StepString siaRequestDataObject = new StepString("RequestDataObject");

		public DateTimeField CreationDT 
		{ 
			get 
			{ 
				return (DateTimeField)Fields[aCreationDT]; 
			} 
		}

		public static readonly StepString siaCreationDT = new StepString("CreationDT");

		public GuidField PatientID 
		{ 
			get 
			{ 
				return (GuidField)Fields[aPatientID]; 
			} 
		}

		public static readonly StepString siaPatientID = new StepString("PatientID");

		public StringField CardFileDeletedData 
		{ 
			get 
			{ 
				return (StringField)Fields[aCardFileDeletedData]; 
			} 
		}

		public static readonly StepString siaCardFileDeletedData = new StepString("CardFileDeletedData");

		/// <summary>
		/// Returned as the ChoiceField itself. Compare its Value with the _Status constants rather
		/// than with bare numbers.
		/// </summary>
		public ChoiceField Status 
		{ 
			get 
			{ 
				return (ChoiceField)Fields[chStatus]; 
			} 
		}

		public static readonly StepString sichStatus = new StepString("Status");

		public ChoiceField SelectedDeliveryMethod 
		{ 
			get 
			{ 
				return (ChoiceField)Fields[chSelectedDeliveryMethod]; 
			} 
		}

		public static readonly StepString sichSelectedDeliveryMethod = new StepString("SelectedDeliveryMethod");

		/// <summary>
		/// Each reference property casts Fields[name].Value on read. Null comes back as null, and
		/// an object of the wrong type throws InvalidCastException.
		/// </summary>
		public REMOTE_BRANCH RemoteBranch 
		{ 
			get 
			{ 
				return (REMOTE_BRANCH)Fields[pRemoteBranch].Value; 
			} 
			set
			{
				Fields[pRemoteBranch].Value = value; 
			}
		}

		public static readonly StepString sipRemoteBranch = new StepString("RemoteBranch");

		public REMOTE_SERVER_REQUEST RemoteServerRequest 
		{ 
			get 
			{ 
				return (REMOTE_SERVER_REQUEST)Fields[pRemoteServerRequest].Value; 
			} 
			set
			{
				Fields[pRemoteServerRequest].Value = value; 
			}
		}

		public static readonly StepString sipRemoteServerRequest = new StepString("RemoteServerRequest");

		/// <summary>
		/// CARD_FILE is held as a reference, separate from the PatientID GUID above.
		/// </summary>
		public CARD_FILE CardFile 
		{ 
			get 
			{ 
				return (CARD_FILE)Fields[pCardFile].Value; 
			} 
			set
			{
				Fields[pCardFile].Value = value; 
			}
		}

		public static readonly StepString sipCardFile = new StepString("CardFile");

		public SITE Site 
		{ 
			get 
			{ 
				return (SITE)Fields[pSite].Value; 
			} 
			set
			{
				Fields[pSite].Value = value; 
			}
		}

		public static readonly StepString sipSite = new StepString("Site");

		/// <summary>
		/// Returned as the ChildList stored in Fields under RemoteServerRequestFiles.
		/// </summary>
		public ChildList RemoteServerRequestFiles 
		{ 
			get 
			{ 
				return (ChildList)Fields[cRemoteServerRequestFiles]; 
			} 
		}

		public static readonly StepString sicRemoteServerRequestFiles = new StepString("RemoteServerRequestFiles");

		/// <summary>
		/// The base runs first so that Status is assigned last. Any initial Status the base sets is
		/// replaced with 0, and moving the assignment above the base call would reverse that.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			
			Status.Value = _Status._0;
		}
	}
}
