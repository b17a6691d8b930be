/*
 * A flat record of eighteen fields: a GUID key, fourteen strings and three dates. It has no parent
 * references, no child lists and no Initialize override. Each accessor reads its typed field from
 * the inherited Fields collection by a name constant. Each constant has a StepString built from
 * the same text. The protected constructors and KernelGetObject overrides return LPU_MAIN
 * instances for inherited code.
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
	public class LPU_MAIN: DORVEZODataObject
	{
		/// <summary>
		/// Each constant is the key its accessor passes to Fields, so renaming a field means
		/// changing the constant, the matching StepString text and the description together.
		/// </summary>
		public const string aLpuMainID = "LpuMainID";
		public const string aNameSubjectRussia = "NameSubjectRussia";
		/// <summary>
		/// Years is kept as a StringField, so nothing in this class restricts it to a number or a
		/// range of years.
		/// </summary>
		public const string aYears = "Years";
		public const string aCode = "Code";
		public const string aName = "Name";
		public const string aShortName = "ShortName";
		public const string aOKOPF = "OKOPF";
		/// <summary>
		/// PostIndex, Phone and Fax are StringFields, so values with leading zeros or separators
		/// keep their text form here.
		/// </summary>
		public const string aPostIndex = "PostIndex";
		public const string aAddressString = "AddressString";
		public const string aFIODirector = "FIODirector";
		public const string aPhone = "Phone";
		public const string aFax = "Fax";
		public const string aEmail = "Email";
		public const string aLicenseNumber = "LicenseNumber";
		/// <summary>
		/// LicenseStartDT and LicenseEndDT are independent DateTimeFields, and this class does not
		/// check that the start date precedes the end date.
		/// </summary>
		public const string aLicenseStartDT = "LicenseStartDT";
		public const string aLicenseEndDT = "LicenseEndDT";
		/// <summary>
		/// MedHelpTypes is one StringField, so more than one type has to fit into its single text
		/// value.
		/// </summary>
		public const string aMedHelpTypes = "MedHelpTypes";
		public const string aMOIncludeDT = "MOIncludeDT";

		public const string ObjectDescription = "ЛПУ ФОМС";
		public const string _Entity = "DORVEZO.LPU_MAIN";

		/// <summary>
		/// The literal matches _Entity, which is the name the base receives for a new, not yet
		/// loaded record.
		/// </summary>
		public LPU_MAIN() : base("DORVEZO.LPU_MAIN")
		{
		}

		protected LPU_MAIN(string DataName) : base(DataName)
		{
		}

		protected LPU_MAIN(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected LPU_MAIN(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Returns a new LPU_MAIN through the protected constructor, so inherited code creating
		/// objects from a description and key gets this type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new LPU_MAIN(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
            return new LPU_MAIN(DataName); 		}

		public GuidField LpuMainID 
		{ 
			get 
			{ 
				return (GuidField)Fields[aLpuMainID]; 
			} 
		}

		public static readonly StepString siaLpuMainID = new StepString("LpuMainID");

		public StringField NameSubjectRussia 
		{ 
			get 
			{ 
				return (StringField)Fields[aNameSubjectRussia]; 
			} 
		}

		public static readonly StepString siaNameSubjectRussia = new StepString("NameSubjectRussia");

		public StringField Years 
		{ 
			get 
			{ 
				return (StringField)Fields[aYears]; 
			} 
		}

		public static readonly StepString siaYears = new StepString("Years");

		public StringField Code 
		{ 
			get 
			{ 
				return (StringField)Fields[aCode]; 
			} 
		}

		public static readonly StepString siaCode = new StepString("Code");

		public StringField Name 
		{ 
			get 
			{ 
				return (StringField)Fields[aName]; 
			} 
		}

		public static readonly StepString siaName = new StepString("Name");

		public StringField ShortName 
		{ 
			get 
			{ 
				return (StringField)Fields[aShortName]; 
			} 
		}

		public static readonly StepString siaShortName = new StepString("ShortName");

		public StringField OKOPF 
		{ 
			get 
			{ 
				return (StringField)Fields[aOKOPF]; 
			} 
		}

		public static readonly StepString siaOKOPF = new StepString("OKOPF");

		public StringField PostIndex 
		{ 
			get 
			{ 
				return (StringField)Fields[aPostIndex]; 
			} 
		}

		public static readonly StepString siaPostIndex = new StepString("PostIndex");

		public StringField AddressString 
		{ 
			get 
			{ 
				return (StringField)Fields[aAddressString]; 
			} 
		}

		public static readonly StepString siaAddressString = new StepString("AddressString");

		public StringField FIODirector 
		{ 
			get 
			{ 
				return (StringField)Fields[aFIODirector]; 
			} 
		}

		public static readonly StepString siaFIODirector = new StepString("FIODirector");

		public StringField Phone 
		{ 
			get 
			{ 
				return (StringField)Fields[aPhone]; 
			} 
		}

		public static readonly StepString siaPhone = new StepString("Phone");

		public StringField Fax 
		{ 
			get 
			{ 
				return (StringField)Fields[aFax]; 
			} 
		}

		public static readonly StepString siaFax = new StepString("Fax");

		public StringField Email 
		{ 
			get 
			{ 
				return (StringField)Fields[aEmail]; 
			} 
		}

		public static readonly StepString siaEmail = new StepString("Email");

		public StringField LicenseNumber 
		{ 
			get 
			{ 
				return (StringField)Fields[aLicenseNumber]; 
			} 
		}

		public static readonly StepString siaLicenseNumber = new StepString("LicenseNumber");

		/// <summary>
		/// Read as a DateTimeField. A field registered under this name with another type throws
		/// InvalidCastException here.
		/// </summary>
		public DateTimeField LicenseStartDT 
		{ 
			get 
			{ 
				return (DateTimeField)Fields[aLicenseStartDT]; 
			} 
		}

		public static readonly StepString siaLicenseStartDT = new StepString("LicenseStartDT");

		public DateTimeField LicenseEndDT 
		{ 
			get 
			{ 
				return (DateTimeField)Fields[aLicenseEndDT]; 
			} 
		}

		public static readonly StepString siaLicenseEndDT = new StepString("LicenseEndDT");

		public StringField MedHelpTypes 
		{ 
			get 
			{ 
				return (StringField)Fields[aMedHelpTypes]; 
			} 
		}

		public static readonly StepString siaMedHelpTypes = new StepString("MedHelpTypes");

		/// <summary>
		/// MOIncludeDT, like the license dates, is not filled by this class when a record is
		/// created.
		/// </summary>
		public DateTimeField MOIncludeDT 
		{ 
			get 
			{ 
				return (DateTimeField)Fields[aMOIncludeDT]; 
			} 
		}

		public static readonly StepString siaMOIncludeDT = new StepString("MOIncludeDT");
	}
}
