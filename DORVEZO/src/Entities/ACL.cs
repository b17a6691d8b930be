/*
 * Describes an access-rights record that ties a privilege choice and a signature to one subject (a
 * remote LPU, site region, client or personnel entry) and to a LOGIN_INFO link. Typed properties
 * read and write named entries in the inherited Fields collection, keyed by the string constants
 * declared below. The computed Subject attribute is filled on request by CalculateAttribute, which
 * picks a display name from whichever subject link is set.
 */
using System;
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
	public class ACL: DORVEZODataObject
	{
		/// <summary>
		/// Each constant is the key of one Fields entry; the properties below look their field up
		/// by it, so a changed value breaks that property.
		/// </summary>
		public const string aAclID 			= "AclID";
		public const string aSignature 			= "Signature";
		public const string chPrivilege 	= "Privilege";
		public const string pLoginInfo 	= "LoginInfo";
		public const string pRemoteLpu 	= "RemoteLpu";
		public const string pSiteRegion 	= "SiteRegion";
		public const string pPersonnel 	= "Personnel";
		public const string pClient 	= "Client";
		public const string aSubject 			= "Subject";
		public const string ObjectDescription = "Права доступа";
		public const string _Entity = "DORVEZO.ACL";
		public ACL() : base("DORVEZO.ACL")
		{
		}

		protected ACL(string DataName) : base(DataName)
		{
		}
    
		protected ACL(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		protected ACL(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

	
		/// <summary>
		/// Overrides of the base factory hooks; each returns a new ACL so objects built through
		/// them keep this class's properties and CalculateAttribute.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) 
		{
			return new ACL(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new ACL(DataName);
		}

		
		#region Attributes
		/// <summary>
		/// The as cast returns null, rather than throwing, when the field under this key is not a
		/// GuidField.
		/// </summary>
		public GuidField AclID
		{
			get 
			{
				return this.Fields[aAclID] as GuidField;
			}
		}

		public StringField Signature
		{
			get 
			{
				return this.Fields[aSignature] as StringField;
			}
		}

		public ChoiceField Privilege
		{
			get 
			{
				return this.Fields[chPrivilege] as ChoiceField;
			}
		}
		#endregion
		#region Children		
		#endregion
		#region Associations
		/// <summary>
		/// Association getters cast Fields[...].Value directly: an unset link gives null, while a
		/// value of another type throws InvalidCastException.
		/// </summary>
		public LOGIN_INFO LoginInfo
		{
			get { return (LOGIN_INFO) this.Fields[pLoginInfo].Value; }
			set { this.Fields[pLoginInfo].Value = value; }
		}	
		
		public REMOTE_LPU RemoteLpu
		{
			get { return (REMOTE_LPU) this.Fields[pRemoteLpu].Value; }
			set { this.Fields[pRemoteLpu].Value = value; }
		}	
		
		public SITE_REGION SiteRegion
		{
			get { return (SITE_REGION) this.Fields[pSiteRegion].Value; }
			set { this.Fields[pSiteRegion].Value = value; }
		}	
		
		public PERSONNEL Personnel
		{
			get { return (PERSONNEL) this.Fields[pPersonnel].Value; }
			set { this.Fields[pPersonnel].Value = value; }
		}	
		
		public CLIENT Client
		{
			get { return (CLIENT) this.Fields[pClient].Value; }
			set { this.Fields[pClient].Value = value; }
		}			
		#endregion

		#region CalculateAttribute
		/// <summary>
		/// Only the Subject attribute is computed here; every other attribute name is passed to the
		/// base implementation.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			if (of.Description.Name == aSubject)
			{
				// Links are tried in fixed order RemoteLpu, SiteRegion, Client, Personnel, and the
				// first non-null one wins. With both SiteRegion and Client set, Subject is the
				// region's name. Personnel uses its short-name attribute, not a name attribute.
				// With no link at all, a privilege of _100 gives the super-rights text and
				// anything else gives an error text rather than an exception.
				if (RemoteLpu != null) 
					of.Value = RemoteLpu.GetAttributeAsString(REMOTE_LPU.siaName);
				else if (SiteRegion != null)
					of.Value = SiteRegion.GetAttributeAsString(SITE_REGION.siaName);
				else if (Client != null)
					of.Value = Client.GetAttributeAsString(CLIENT.siaName);
				else if (Personnel != null)
					of.Value = Personnel.GetAttributeAsString(PERSONNEL.siaFIOShort);
				else if (Privilege.Value == _Privilege._100)
					of.Value = "СУПЕР права";
				else of.Value = "Ошибка! Не задан субъект права.";				
			}
			else
				base.CalculateAttribute(of, step);
		}
		#endregion
		
		/// <summary>
		/// Only _100 is used in this file: CalculateAttribute falls back to it when no subject link
		/// is set.
		/// </summary>
		public static class _Privilege
		{
			public const int _100				/* СУПЕР права */		= 100;
			public const int _101				= 101;
			public const int _102				= 102;
			public const int _103				= 103;
			public const int _200				= 200;			
			public const int _104				= 104;			
		}

		/// <summary>
		/// Each holds the same name as the matching string constant, wrapped as a StepString.
		/// </summary>
		public static readonly StepString siaAclID = new StepString("AclID");
		public static readonly StepString siaSignature = new StepString("Signature");
		public static readonly StepString sichPrivilege = new StepString("Privilege");
		public static readonly StepString sipLoginInfo = new StepString("LoginInfo");
		public static readonly StepString sipRemoteLpu = new StepString("RemoteLpu");
		public static readonly StepString sipSiteRegion = new StepString("SiteRegion");
		public static readonly StepString sipPersonnel = new StepString("Personnel");
		public static readonly StepString sipClient = new StepString("Client");
		public static readonly StepString siaSubject = new StepString("Subject");

	}
}
