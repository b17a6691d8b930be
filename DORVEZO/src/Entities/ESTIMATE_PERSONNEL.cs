/*
 * Holds one rating of a PERSONNEL record: five decimal scores and a ParentObject link to the rated
 * PERSONNEL. Each accessor looks up its field in the inherited Fields collection by a name
 * constant. The constant, the StepString text and the field name the ESTIMATE description
 * registers must therefore stay identical. The protected constructors and the KernelGetObject
 * overrides let inherited code create more instances of this exact type.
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

namespace DORVEZO.Entities
{
	[Serializable] 
	public class ESTIMATE_PERSONNEL: ESTIMATE
	{
		/// <summary>
		/// Keys into Fields for the five scores. Each getter casts the looked-up field to
		/// DecimalField, so a field registered under one of these names with another type throws
		/// InvalidCastException when read.
		/// </summary>
		public const string aCarefulExamination = "CarefulExamination";
		public const string aEffectivenessOfTreatment = "EffectivenessOfTreatment";
		public const string aAttitudeToPatient = "AttitudeToPatient";
		public const string aInformingThePatient = "InformingThePatient";
		public const string aAdviseDoctor = "AdviseDoctor";

		public const string pParentObject = "ParentObject";

		public const string ObjectDescription = "Оценка врача";
		public const string _Entity = "DORVEZO.ESTIMATE_PERSONNEL";

		/// <summary>
		/// The literal passed to the base is the same text as _Entity, so renaming one means
		/// renaming the other.
		/// </summary>
		public ESTIMATE_PERSONNEL() : base("DORVEZO.ESTIMATE_PERSONNEL")
		{
		}

		protected ESTIMATE_PERSONNEL(string DataName) : base(DataName)
		{
		}

		protected ESTIMATE_PERSONNEL(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected ESTIMATE_PERSONNEL(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Builds the new object through the matching protected constructor, so inherited code
		/// calling KernelGetObject gets an ESTIMATE_PERSONNEL rather than a base object.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ESTIMATE_PERSONNEL(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
            return new ESTIMATE_PERSONNEL(DataName); 		}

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
		/// Each StepString is built from the same text as the field-name constant of the same
		/// suffix.
		/// </summary>
		public static readonly StepString siaCarefulExamination = new StepString("CarefulExamination");
		public static readonly StepString siaEffectivenessOfTreatment = new StepString("EffectivenessOfTreatment");
		public static readonly StepString siaAttitudeToPatient = new StepString("AttitudeToPatient");
		public static readonly StepString siaInformingThePatient = new StepString("InformingThePatient");
		public static readonly StepString siaAdviseDoctor = new StepString("AdviseDoctor");

		/// <summary>
		/// Casts the Value of the ParentObject field. A null Value gives null, and an object of any
		/// other type throws InvalidCastException.
		/// </summary>
		public PERSONNEL ParentObject 
		{ 
			get 
			{ 
				return (PERSONNEL)Fields[pParentObject].Value; 
			} 
			set
			{
				Fields[pParentObject].Value = value; 
			}
		}

		public static readonly StepString sipParentObject = new StepString("ParentObject");
	}
}
