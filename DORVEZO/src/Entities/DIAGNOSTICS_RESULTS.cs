/*
 * Typed wrapper over one stored record of the DORVEZO.DIAGNOSTICS_RESULTS entity, with GUID,
 * string and date fields and one choice field. Each property looks its field up in this.Fields by
 * a string-constant key and casts it to the expected field type. The same keys are also wrapped in
 * static StepString values. Instances come from the public constructor, from the protected
 * constructors reached through the KernelGetObject overrides, or from .NET serialization through
 * the SerializationInfo constructor.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;


namespace DORVEZO.Entities
{
	/// <summary>
	/// Результаты исследования
	/// </summary>
	[Serializable]
	public  class DIAGNOSTICS_RESULTS : DORVEZODataObject
	{
		/// <summary>
		/// Declared new, so it hides any inherited member named _Type. Code that names
		/// DIAGNOSTICS_RESULTS._Type gets these constants.
		/// </summary>
		public new static class _Type
		{
			/// <summary>
			/// Being const ints, these values are copied into callers at compile time, so changing
			/// 1 or 2 means recompiling whatever uses them.
			/// </summary>
			public const int _1=1;
			public const int _2=2;
		}

		/// <summary>
		/// Keys into this.Fields. Each must equal the field name in the entity's description,
		/// because the properties below look fields up by these exact strings. Being const, they
		/// are also inlined into callers.
		/// </summary>
		public new const string aDiagnosticsResultsID="DiagnosticsResultsID";
		public new const string aPatientId="PatientId";
		public new const string aRemoteServersID="RemoteServersID";
		public const string aResearchId="ResearchId";
		public new const string aRemoteLpuCode="RemoteLpuCode";
		public const string aName="Name";
		public const string aDate="Date";
		public const string aProtectionCode="ProtectionCode";
		public const string aBranchCode="BranchCode";
		public const string aRequestID="RequestID";
		/// <summary>
		/// Key of the field read by Type. It carries a ch prefix rather than a, but the stored key
		/// is still the plain string Type.
		/// </summary>
		public new const string chType="Type";
        /// <summary>
        /// ObjectDescription and _Entity are const and new, so a caller gets these values only when
        /// it names this class. Through DORVEZODataObject it gets the base values. _Entity repeats
        /// the literal that the public constructor passes to the base.
        /// </summary>
        public new const string ObjectDescription = "Результаты исследования";
		public new const string _Entity = "DORVEZO.DIAGNOSTICS_RESULTS";

		

		/// <summary>
		/// Конструктор
		/// </summary>
		public DIAGNOSTICS_RESULTS():base("DORVEZO.DIAGNOSTICS_RESULTS"){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName">Имя объекта</param>
		protected DIAGNOSTICS_RESULTS(string DataName):base(DataName){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Описатель отчуждения</param>
		/// <param name="pkValue">Значение идентификатора</param>
		protected DIAGNOSTICS_RESULTS(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):base(od,apartment,pkValue){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="info">Информация</param>
		/// <param name="context">Контекст</param>
		protected DIAGNOSTICS_RESULTS(SerializationInfo info, StreamingContext context):base(info, context){}


		//--Создание объекта--
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,object pkValue)
		{
			// Returns a DIAGNOSTICS_RESULTS rather than a base object, so instances created from a
			// description, apartment and key value still expose this class's typed properties.
			return new DIAGNOSTICS_RESULTS(od,apartment,pkValue);
		}
		//--Создание объекта--
		protected override BaseObject KernelGetObject()
		{
			// Passes this object's DataName instead of the entity literal, so the new instance
			// carries the same data name even when this one was built through the protected
			// DataName constructor.
			return new DIAGNOSTICS_RESULTS(base.DataName);
		}

		public new GuidField DiagnosticsResultsID
		{
			get
			{
				// Each getter returns the field object itself, so callers read or set its Value.
				// The cast throws InvalidCastException if the description stores the key as
				// another field type.
				return (GuidField)this.Fields[aDiagnosticsResultsID];
			}
		}

		public new GuidField PatientId
		{
			get
			{
				return (GuidField)this.Fields[aPatientId];
			}
		}

		public new GuidField RemoteServersID
		{
			get
			{
				return (GuidField)this.Fields[aRemoteServersID];
			}
		}

		public GuidField ResearchId
		{
			get
			{
				return (GuidField)this.Fields[aResearchId];
			}
		}

		public new StringField RemoteLpuCode
		{
			get
			{
				return (StringField)this.Fields[aRemoteLpuCode];
			}
		}

		public StringField Name
		{
			get
			{
				return (StringField)this.Fields[aName];
			}
		}

		public DateTimeField Date
		{
			get
			{
				return (DateTimeField)this.Fields[aDate];
			}
		}

		public StringField ProtectionCode
		{
			get
			{
				return (StringField)this.Fields[aProtectionCode];
			}
		}

		public StringField BranchCode
		{
			get
			{
				return (StringField)this.Fields[aBranchCode];
			}
		}

		public GuidField RequestID
		{
			get
			{
				return (GuidField)this.Fields[aRequestID];
			}
		}

		public new ChoiceField Type
		{
			get
			{
				// Cast to ChoiceField, so the description must define Type as a choice field or
				// this getter throws.
				return (ChoiceField)this.Fields[chType];
			}
		}


		/// <summary>
		/// Static readonly, so each is built once when the type initializes. Each wraps the same
		/// string as its a or ch constant, so renaming a key changes both.
		/// </summary>
		public static readonly StepString siaDiagnosticsResultsID=new StepString(aDiagnosticsResultsID);
		public static readonly StepString siaPatientId=new StepString(aPatientId);
		public static readonly StepString siaRemoteServersID=new StepString(aRemoteServersID);
		public static readonly StepString siaResearchId=new StepString(aResearchId);
		public static readonly StepString siaRemoteLpuCode=new StepString(aRemoteLpuCode);
		public static readonly StepString siaName=new StepString(aName);
		public static readonly StepString siaDate=new StepString(aDate);
		public static readonly StepString siaProtectionCode=new StepString(aProtectionCode);
		public static readonly StepString siaBranchCode=new StepString(aBranchCode);
		public static readonly StepString siaRequestID=new StepString(aRequestID);
		public static readonly StepString sichType=new StepString(chType);

	}
}
