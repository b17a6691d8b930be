/*
 * Holds a rating attached to a PERSONNEL_LPU record rather than to a PERSONNEL. It uses the same
 * five decimal score names as ESTIMATE_PERSONNEL, with a PersonnelLpu link in place of
 * ParentObject. Every accessor fetches its field from the inherited Fields collection by name. The
 * KernelGetObject overrides return this same type, so copies made through them keep the
 * PersonnelLpu link field.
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
	public class ESTIMATE_PERSONNE_LPU: ESTIMATE
	{
		/// <summary>
		/// These names must match the fields the ESTIMATE description defines. A mismatch surfaces
		/// only when the accessor runs, as a failed lookup or a failed cast to DecimalField.
		/// </summary>
		public const string aCarefulExamination = "CarefulExamination";
		public const string aEffectivenessOfTreatment = "EffectivenessOfTreatment";
		public const string aAttitudeToPatient = "AttitudeToPatient";
		public const string aInformingThePatient = "InformingThePatient";
		public const string aAdviseDoctor = "AdviseDoctor";

		public const string pPersonnelLpu = "PersonnelLpu";

		public const string ObjectDescription = "Оценка организации персонала";
		/// <summary>
		/// _Entity and the constructor literal below use exactly the class's own spelling, and any
		/// lookup by entity name has to use that same text.
		/// </summary>
		public const string _Entity = "DORVEZO.ESTIMATE_PERSONNE_LPU";

		public ESTIMATE_PERSONNE_LPU() : base("DORVEZO.ESTIMATE_PERSONNE_LPU")
		{
		}

		protected ESTIMATE_PERSONNE_LPU(string DataName) : base(DataName)
		{
		}

		protected ESTIMATE_PERSONNE_LPU(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected ESTIMATE_PERSONNE_LPU(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Both overrides rely on the protected constructors, because outside code cannot call
		/// those constructors directly.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ESTIMATE_PERSONNE_LPU(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
            return new ESTIMATE_PERSONNE_LPU(DataName); 		}

		public DecimalField CarefulExamination 
		{ 
			get 
			{ 
				return (DecimalField)Fields[aCarefulExamination]; 
			} 
		}

		public DecimalField EffectivenessOfTreatment 
		{ 
			get 
			{ 
				return (DecimalField)Fields[aEffectivenessOfTreatment]; 
			} 
		}

		public DecimalField AttitudeToPatient 
		{ 
			get 
			{ 
				return (DecimalField)Fields[aAttitudeToPatient]; 
			} 
		}

		public DecimalField InformingThePatient 
		{ 
			get 
			{ 
				return (DecimalField)Fields[aInformingThePatient]; 
			} 
		}

		public DecimalField AdviseDoctor 
		{ 
			get 
			{ 
				return (DecimalField)Fields[aAdviseDoctor]; 
			} 
		}

		/// <summary>
		/// Built from the same strings as the a-constants, so the two sets stay paired name for
		/// name.
		/// </summary>
		public static readonly StepString siaCarefulExamination = new StepString("CarefulExamination");
		public static readonly StepString siaEffectivenessOfTreatment = new StepString("EffectivenessOfTreatment");
		public static readonly StepString siaAttitudeToPatient = new StepString("AttitudeToPatient");
		public static readonly StepString siaInformingThePatient = new StepString("InformingThePatient");
		public static readonly StepString siaAdviseDoctor = new StepString("AdviseDoctor");

		/// <summary>
		/// The getter casts Fields[PersonnelLpu].Value. A null reference comes back as null, while
		/// a value of another type throws InvalidCastException.
		/// </summary>
		public PERSONNEL_LPU PersonnelLpu 
		{ 
			get 
			{ 
				return (PERSONNEL_LPU)Fields[pPersonnelLpu].Value; 
			} 
			set
			{
				Fields[pPersonnelLpu].Value = value; 
			}
		}

		public static readonly StepString sipPersonnelLpu = new StepString("PersonnelLpu");
	}
}
