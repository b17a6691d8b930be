/*
 * A link record with its own GUID key and two references, one to a REMOTE_BRANCH_MEDICAL_SERVICE
 * and one to an ANKETA, so each record pairs one service with one ANKETA. Both references are read
 * and written through Fields[name].Value with a cast on read. Nothing in this class stops two
 * records from holding the same pair, or a record from leaving either reference empty.
 */
using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using DORVEZO.Entities;

namespace DORVEZO.Entities
{
	[Serializable] 
	public class MEDICAL_SERVICE_ANKETA: DORVEZODataObject
	{
		public const string aMedicalServiceAnketaID = "MedicalServiceAnketaID";

		/// <summary>
		/// These keys select the two reference fields, and the same text is used for the
		/// StepStrings further down.
		/// </summary>
		public const string pRemoteBranchMedicalService = "RemoteBranchMedicalService";
		public const string pAnketa = "Anketa";

		public const string ObjectDescription = "Таблица связи мед. услуг с анкетой";
		public const string _Entity = "DORVEZO.MEDICAL_SERVICE_ANKETA";

		public MEDICAL_SERVICE_ANKETA() : base("DORVEZO.MEDICAL_SERVICE_ANKETA")
		{
		}

		protected MEDICAL_SERVICE_ANKETA(string DataName) : base(DataName)
		{
		}

		protected MEDICAL_SERVICE_ANKETA(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected MEDICAL_SERVICE_ANKETA(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Returns a new MEDICAL_SERVICE_ANKETA through the protected constructor, so inherited
		/// code creating a record by description and key gets this type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new MEDICAL_SERVICE_ANKETA(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
            return new MEDICAL_SERVICE_ANKETA(DataName); 		}

		public GuidField MedicalServiceAnketaID 
		{ 
			get 
			{ 
				return (GuidField)Fields[aMedicalServiceAnketaID]; 
			} 
		}

		public static readonly StepString siaMedicalServiceAnketaID = new StepString("MedicalServiceAnketaID");

		/// <summary>
		/// The setter stores the object as given. The getter's cast returns null for an empty
		/// reference and throws InvalidCastException for an object of another type.
		/// </summary>
		public REMOTE_BRANCH_MEDICAL_SERVICE RemoteBranchMedicalService 
		{ 
			get 
			{ 
				return (REMOTE_BRANCH_MEDICAL_SERVICE)Fields[pRemoteBranchMedicalService].Value; 
			} 
			set
			{
				Fields[pRemoteBranchMedicalService].Value = value; 
			}
		}

		public static readonly StepString sipRemoteBranchMedicalService = new StepString("RemoteBranchMedicalService");

		/// <summary>
		/// Same pattern as RemoteBranchMedicalService. Setting null empties the link.
		/// </summary>
		public ANKETA Anketa 
		{ 
			get 
			{ 
				return (ANKETA)Fields[pAnketa].Value; 
			} 
			set
			{
				Fields[pAnketa].Value = value; 
			}
		}

		public static readonly StepString sipAnketa = new StepString("Anketa");
	}
}
