/*
 * Extends CONTACTS with a single member, a RemoteLpu reference to a REMOTE_LPU. Every other field
 * of a contact record comes from the inherited type.
 */
using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Report;

using DORVEZO.Entities;


namespace DORVEZO.Entities
{
	[Serializable] 
	public class LPU_CONTACTS: CONTACTS
	{
		public const string pRemoteLpu = "RemoteLpu";

		public const string ObjectDescription = "Контакты ЛПУ";
		public const string _Entity = "DORVEZO.LPU_CONTACTS";

		/// <summary>
		/// The entity-name literal equals _Entity and must change with it.
		/// </summary>
		public LPU_CONTACTS() : base("DORVEZO.LPU_CONTACTS")
		{
		}

		protected LPU_CONTACTS(string DataName) : base(DataName)
		{
		}

		protected LPU_CONTACTS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected LPU_CONTACTS(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new LPU_CONTACTS(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
            return new LPU_CONTACTS(DataName); 		}

		/// <summary>
		/// The getter casts the stored Value. A null Value returns null, and a non-REMOTE_LPU
		/// object throws InvalidCastException.
		/// </summary>
		public REMOTE_LPU RemoteLpu 
		{ 
			get 
			{ 
				return (REMOTE_LPU)Fields[pRemoteLpu].Value; 
			} 
			set
			{
				Fields[pRemoteLpu].Value = value; 
			}
		}

		public static readonly StepString sipRemoteLpu = new StepString("RemoteLpu");
	}
}
