/*
 * Describes a user access record that links USERS to a site region, remote servers or a remote
 * LPU. Properties read and write named Fields entries, and InternalValidate adds one rule on top
 * of the base checks: a new record needs at least one scope link.
 */
using System;
using GEst;
using GEst.Expression;
using GEst.Expression.Tokens;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Common.Filters;
using GEst.Connector;
using GEst.Descriptions;
using GEst.Description;



namespace DORVEZO.Entities
{
	[Serializable]
	public class ACL_DORVEZO: DORVEZODataObject
	{
		public const string aAclDorvezoID 			= "AclDorvezoID";
		public const string pSiteRegion 	= "SiteRegion";
		public const string pRemoteServers 	= "RemoteServers";
		public const string pRemoteLpu 	= "RemoteLpu";
		public const string pUsers 	= "Users";
		public const string ObjectDescription = "Права доступа пользователей DORVEZO";
		public const string _Entity = "DORVEZO.ACL_DORVEZO";
		public ACL_DORVEZO() : base("DORVEZO.ACL_DORVEZO")
		{
		}

		protected ACL_DORVEZO(string DataName) : base(DataName)
		{
		}
    
		protected ACL_DORVEZO(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		protected ACL_DORVEZO(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

	
		/// <summary>
		/// Overrides of the base factory hooks; each returns a new ACL_DORVEZO so built objects
		/// keep this class's validation.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) 
		{
			return new ACL_DORVEZO(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new ACL_DORVEZO(DataName);
		}

		
		#region Attributes
		/// <summary>
		/// The as cast yields null instead of throwing if the field is not a GuidField.
		/// </summary>
		public GuidField AclDorvezoID
		{
			get 
			{
				return this.Fields[aAclDorvezoID] as GuidField;
			}
		}
		#endregion
		#region Children		
		#endregion
		#region Associations
		/// <summary>
		/// Getters cast the stored value directly: null when unset, InvalidCastException for a
		/// value of another type.
		/// </summary>
		public SITE_REGION SiteRegion
		{
			get { return (SITE_REGION) this.Fields[pSiteRegion].Value; }
			set { this.Fields[pSiteRegion].Value = value; }
		}	
		
		public REMOTE_SERVERS RemoteServers
		{
			get { return (REMOTE_SERVERS) this.Fields[pRemoteServers].Value; }
			set { this.Fields[pRemoteServers].Value = value; }
		}	
		
		public REMOTE_LPU RemoteLpu
		{
			get { return (REMOTE_LPU) this.Fields[pRemoteLpu].Value; }
			set { this.Fields[pRemoteLpu].Value = value; }
		}	
		
		public USERS Users
		{
			get { return (USERS) this.Fields[pUsers].Value; }
			set { this.Fields[pUsers].Value = value; }
		}			
		#endregion

		/// <summary>
		/// Builds on the base error collection, so base messages are kept. A new record with none
		/// of SiteRegion, RemoteLpu or RemoteServers set gets a required-field error on SiteRegion
		/// and on RemoteLpu. RemoteServers counts as a valid third choice but is never flagged
		/// itself. Records that are not new skip the check, and Users plays no part. Example: a new
		/// record with only RemoteServers set passes; with only Users set it fails with two errors.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection erc = base.InternalValidate(context);
			if (this.IsNew && SiteRegion == null && RemoteLpu == null && RemoteServers == null)
			{
				erc[this, sipSiteRegion] = "Обязательное поле";
				erc[this, sipRemoteLpu] = "Обязательное поле";
			}
			return erc;
		}

		/// <summary>
		/// Same names as the string constants, as StepString values.
		/// </summary>
		public static readonly StepString siaAclDorvezoID = new StepString("AclDorvezoID");
		public static readonly StepString sipSiteRegion = new StepString("SiteRegion");
		public static readonly StepString sipRemoteServers = new StepString("RemoteServers");
		public static readonly StepString sipRemoteLpu = new StepString("RemoteLpu");
		public static readonly StepString sipUsers = new StepString("Users");

	}
}
