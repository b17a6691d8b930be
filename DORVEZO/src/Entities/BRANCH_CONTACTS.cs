/*
 * Specializes CONTACTS for a remote branch by adding one association, RemoteBranch, stored in
 * Fields under pRemoteBranch; every other attribute comes from CONTACTS.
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
	public class BRANCH_CONTACTS: CONTACTS
	{
		public const string pRemoteBranch 	= "RemoteBranch";
		public const string ObjectDescription = "Контакт филиала ЛПУ";
		public const string _Entity = "DORVEZO.BRANCH_CONTACTS";
		public BRANCH_CONTACTS() : base("DORVEZO.BRANCH_CONTACTS")
		{
		}

		protected BRANCH_CONTACTS(string DataName) : base(DataName)
		{
		}
    
		protected BRANCH_CONTACTS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		protected BRANCH_CONTACTS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

	
		/// <summary>
		/// Factory overrides return a new BRANCH_CONTACTS so objects built through them keep the
		/// RemoteBranch property.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) 
		{
			return new BRANCH_CONTACTS(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new BRANCH_CONTACTS(DataName);
		}

		
		#region Attributes
		#endregion
		#region Children		
		#endregion
		#region Associations
		/// <summary>
		/// Casts the stored value directly: null when no branch is linked, InvalidCastException if
		/// it holds another type.
		/// </summary>
		public REMOTE_BRANCH RemoteBranch
		{
			get { return (REMOTE_BRANCH) this.Fields[pRemoteBranch].Value; }
			set { this.Fields[pRemoteBranch].Value = value; }
		}			
		#endregion

		/// <summary>
		/// Same name as pRemoteBranch, as a StepString.
		/// </summary>
		public static readonly StepString sipRemoteBranch = new StepString("RemoteBranch");

	}
}
