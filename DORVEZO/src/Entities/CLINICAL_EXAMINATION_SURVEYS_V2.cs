using System;
using System.Runtime.Serialization;

using PriteTra.Common;
using PriteTra.Common.Fields;
using PriteTra.Enums;
using PriteTra.Description;
using PriteTra.Expression;
namespace DORVEZO.Entities
{
    /// <summary>
    /// Generated data-access class for the questionnaire entity; every field is reached by the name
    /// constants below, so they must match the stored schema names exactly.
    /// </summary>
    [Serializable]
	public class CLINICAL_EXAMINATION_SURVEYS_V2 : CLINICAL_EXAMINATION_BASE
	{
		/// <summary>
		/// The public constructor binds the instance to the _Entity data name; derived classes that
		/// need another name use the protected string constructor.
		/// </summary>
		public CLINICAL_EXAMINATION_SURVEYS_V2() : 
			base(_Entity)
		{
		}

		protected CLINICAL_EXAMINATION_SURVEYS_V2(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Used by KernelGetObject to build an instance for an existing key; it only forwards the
		/// arguments to the base class.
		/// </summary>
		protected CLINICAL_EXAMINATION_SURVEYS_V2(IObjectDescription od, Apartment apartment, Object pkValue) : 
			base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Required by [Serializable] types that are restored through ISerializable; removing it
		/// breaks deserialization of this subclass.
		/// </summary>
		protected CLINICAL_EXAMINATION_SURVEYS_V2(SerializationInfo info, StreamingContext context) :  
			base(info, context)
		{
		}
		/// <summary>
		/// Factory override: the base class creates objects through this, so it must return this
		/// exact type or loaded records lose the typed accessors below.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new CLINICAL_EXAMINATION_SURVEYS_V2(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// Keeps the current DataName rather than _Entity, so an instance created under a
			// derived name produces copies under that same name.
			return new CLINICAL_EXAMINATION_SURVEYS_V2(DataName);
		}
		
		public const string ObjectDescription = @"Анкета диспасеризации";
		/// <summary>
		/// Entity key passed to the base class; renaming it detaches this class from its stored
		/// data.
		/// </summary>
		public const string _Entity = @"DORVEZO.CLINICAL_EXAMINATION_SURVEYS_V2";
		

		// Полные названия колонок
		
		public static class _QDISP_TO75_Q21
		{
			/// <summary>
			/// Allowed stored values for the QDISP_TO75_Q21 choice field: only 0 and 1 are
			/// declared.
			/// </summary>
			public const int _0 = 0;
			public const int _1 = 1;
		}
		public static class _QDISP_TO75_Q25
		{
			/// <summary>
			/// Allowed stored values for QDISP_TO75_Q25, 0 through 4; code that compares choice
			/// values should use these constants, not bare numbers.
			/// </summary>
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}
		public static class _QDISP_TO75_Q26
		{
			/// <summary>
			/// Allowed stored values for QDISP_TO75_Q26, 0 through 4.
			/// </summary>
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}
		public static class _QDISP_TO75_Q27
		{
			/// <summary>
			/// Allowed stored values for QDISP_TO75_Q27, 0 through 4.
			/// </summary>
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}
		public static class _QDISP_TO75_Q7
		{
			/// <summary>
			/// Allowed stored values for QDISP_TO75_Q7, 0 through 2.
			/// </summary>
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}

		#region Имена полей для доступа к ним

		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_1
		/// </summary>
		public const string aQDISP_TO75_Q1_1 = "QDISP_TO75_Q1_1";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_1_1
		/// </summary>
		public const string aQDISP_TO75_Q1_1_1 = "QDISP_TO75_Q1_1_1";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_2
		/// </summary>
		public const string aQDISP_TO75_Q1_2 = "QDISP_TO75_Q1_2";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_3
		/// </summary>
		public const string aQDISP_TO75_Q1_3 = "QDISP_TO75_Q1_3";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_4
		/// </summary>
		public const string aQDISP_TO75_Q1_4 = "QDISP_TO75_Q1_4";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_5
		/// </summary>
		public const string aQDISP_TO75_Q1_5 = "QDISP_TO75_Q1_5";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_6
		/// </summary>
		public const string aQDISP_TO75_Q1_6 = "QDISP_TO75_Q1_6";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_6_1
		/// </summary>
		public const string aQDISP_TO75_Q1_6_1 = "QDISP_TO75_Q1_6_1";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_7
		/// </summary>
		public const string aQDISP_TO75_Q1_7 = "QDISP_TO75_Q1_7";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_8
		/// </summary>
		public const string aQDISP_TO75_Q1_8 = "QDISP_TO75_Q1_8";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_9
		/// </summary>
		public const string aQDISP_TO75_Q1_9 = "QDISP_TO75_Q1_9";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_9_1
		/// </summary>
		public const string aQDISP_TO75_Q1_9_1 = "QDISP_TO75_Q1_9_1";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_10
		/// </summary>
		public const string aQDISP_TO75_Q1_10 = "QDISP_TO75_Q1_10";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q1_10_1
		/// </summary>
		public const string aQDISP_TO75_Q1_10_1 = "QDISP_TO75_Q1_10_1";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q2
		/// </summary>
		public const string aQDISP_TO75_Q2 = "QDISP_TO75_Q2";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q3
		/// </summary>
		public const string aQDISP_TO75_Q3 = "QDISP_TO75_Q3";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q4
		/// </summary>
		public const string aQDISP_TO75_Q4 = "QDISP_TO75_Q4";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q5
		/// </summary>
		public const string aQDISP_TO75_Q5 = "QDISP_TO75_Q5";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q6
		/// </summary>
		public const string aQDISP_TO75_Q6 = "QDISP_TO75_Q6";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q8
		/// </summary>
		public const string aQDISP_TO75_Q8 = "QDISP_TO75_Q8";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q9
		/// </summary>
		public const string aQDISP_TO75_Q9 = "QDISP_TO75_Q9";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q10
		/// </summary>
		public const string aQDISP_TO75_Q10 = "QDISP_TO75_Q10";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q11
		/// </summary>
		public const string aQDISP_TO75_Q11 = "QDISP_TO75_Q11";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q12
		/// </summary>
		public const string aQDISP_TO75_Q12 = "QDISP_TO75_Q12";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q13
		/// </summary>
		public const string aQDISP_TO75_Q13 = "QDISP_TO75_Q13";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q14
		/// </summary>
		public const string aQDISP_TO75_Q14 = "QDISP_TO75_Q14";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q15
		/// </summary>
		public const string aQDISP_TO75_Q15 = "QDISP_TO75_Q15";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q16
		/// </summary>
		public const string aQDISP_TO75_Q16 = "QDISP_TO75_Q16";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q17
		/// </summary>
		public const string aQDISP_TO75_Q17 = "QDISP_TO75_Q17";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q18
		/// </summary>
		public const string aQDISP_TO75_Q18 = "QDISP_TO75_Q18";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q19
		/// </summary>
		public const string aQDISP_TO75_Q19 = "QDISP_TO75_Q19";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q20
		/// </summary>
		public const string aQDISP_TO75_Q20 = "QDISP_TO75_Q20";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q22
		/// </summary>
		public const string aQDISP_TO75_Q22 = "QDISP_TO75_Q22";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q23
		/// </summary>
		public const string aQDISP_TO75_Q23 = "QDISP_TO75_Q23";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q24
		/// </summary>
		public const string aQDISP_TO75_Q24 = "QDISP_TO75_Q24";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q7
		/// </summary>
		public const string chQDISP_TO75_Q7 = "QDISP_TO75_Q7";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q21
		/// </summary>
		public const string chQDISP_TO75_Q21 = "QDISP_TO75_Q21";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q25
		/// </summary>
		public const string chQDISP_TO75_Q25 = "QDISP_TO75_Q25";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q26
		/// </summary>
		public const string chQDISP_TO75_Q26 = "QDISP_TO75_Q26";
		/// <summary>
		/// Имя поля для быстрого доступа к полю QDISP_TO75_Q27
		/// </summary>
		public const string chQDISP_TO75_Q27 = "QDISP_TO75_Q27";
		#endregion
		
		#region Доступ к полям

		/// <summary>
		/// Поле QDISP_TO75_Q1_1 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_1
		{
			// Each getter casts the stored field object; if the schema declares a different field
			// type for this name, the cast throws InvalidCastException on first access.
			get {return (BoolField) Fields[aQDISP_TO75_Q1_1]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_1_1 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_1_1
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_1_1]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_2 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_2
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_2]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_3 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_3
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_3]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_4 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_4
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_4]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_5 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_5
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_5]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_6 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_6
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_6]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_6_1 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_6_1
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_6_1]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_7 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_7
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_7]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_8 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_8
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_8]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_9 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_9
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_9]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_9_1 - 
		/// </summary>
		public StringField QDISP_TO75_Q1_9_1
		{
			// Q1_9_1 is a StringField, unlike the boolean fields around it, so it cannot be read
			// as BoolField.
			get {return (StringField) Fields[aQDISP_TO75_Q1_9_1]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_10 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_10
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_10]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q1_10_1 - 
		/// </summary>
		public BoolField QDISP_TO75_Q1_10_1
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q1_10_1]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q2 - 
		/// </summary>
		public BoolField QDISP_TO75_Q2
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q2]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q3 - 
		/// </summary>
		public BoolField QDISP_TO75_Q3
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q3]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q4 - 
		/// </summary>
		public BoolField QDISP_TO75_Q4
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q4]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q5 - 
		/// </summary>
		public BoolField QDISP_TO75_Q5
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q5]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q6 - 
		/// </summary>
		public BoolField QDISP_TO75_Q6
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q6]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q8 - 
		/// </summary>
		public BoolField QDISP_TO75_Q8
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q8]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q9 - 
		/// </summary>
		public BoolField QDISP_TO75_Q9
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q9]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q10 - 
		/// </summary>
		public BoolField QDISP_TO75_Q10
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q10]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q11 - 
		/// </summary>
		public BoolField QDISP_TO75_Q11
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q11]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q12 - 
		/// </summary>
		public BoolField QDISP_TO75_Q12
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q12]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q13 - 
		/// </summary>
		public BoolField QDISP_TO75_Q13
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q13]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q14 - 
		/// </summary>
		public BoolField QDISP_TO75_Q14
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q14]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q15 - 
		/// </summary>
		public BoolField QDISP_TO75_Q15
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q15]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q16 - 
		/// </summary>
		public BoolField QDISP_TO75_Q16
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q16]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q17 - 
		/// </summary>
		public BoolField QDISP_TO75_Q17
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q17]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q18 - 
		/// </summary>
		public BoolField QDISP_TO75_Q18
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q18]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q19 - 
		/// </summary>
		public BoolField QDISP_TO75_Q19
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q19]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q20 - 
		/// </summary>
		public StringField QDISP_TO75_Q20
		{
			// Q20 is the only other StringField in this group; all other plain question fields are
			// BoolField.
			get {return (StringField) Fields[aQDISP_TO75_Q20]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q22 - 
		/// </summary>
		public BoolField QDISP_TO75_Q22
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q22]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q23 - 
		/// </summary>
		public BoolField QDISP_TO75_Q23
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q23]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q24 - 
		/// </summary>
		public BoolField QDISP_TO75_Q24
		{
			get {return (BoolField) Fields[aQDISP_TO75_Q24]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q7 - 
		/// </summary>
		public ChoiceField QDISP_TO75_Q7
		{
			// Q7, Q21, Q25, Q26 and Q27 are choice fields, so their names use the ch prefix and
			// are not in the a-prefixed list; their values come from the nested classes above.
			get {return (ChoiceField) Fields[chQDISP_TO75_Q7]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q21 - 
		/// </summary>
		public ChoiceField QDISP_TO75_Q21
		{
			get {return (ChoiceField) Fields[chQDISP_TO75_Q21]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q25 - 
		/// </summary>
		public ChoiceField QDISP_TO75_Q25
		{
			get {return (ChoiceField) Fields[chQDISP_TO75_Q25]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q26 - 
		/// </summary>
		public ChoiceField QDISP_TO75_Q26
		{
			get {return (ChoiceField) Fields[chQDISP_TO75_Q26]; }
		}
		/// <summary>
		/// Поле QDISP_TO75_Q27 - 
		/// </summary>
		public ChoiceField QDISP_TO75_Q27
		{
			get {return (ChoiceField) Fields[chQDISP_TO75_Q27]; }
		}
		#endregion

		#region Статические данные для поиска

		/// <summary>
		/// Search keys built from the same name constants, so a search always targets the same
		/// column as the matching accessor; each key is created once when the class is first used.
		/// </summary>
		public static readonly StepString siaQDISP_TO75_Q1_1 = new StepString(aQDISP_TO75_Q1_1);
		public static readonly StepString siaQDISP_TO75_Q1_1_1 = new StepString(aQDISP_TO75_Q1_1_1);
		public static readonly StepString siaQDISP_TO75_Q1_2 = new StepString(aQDISP_TO75_Q1_2);
		public static readonly StepString siaQDISP_TO75_Q1_3 = new StepString(aQDISP_TO75_Q1_3);
		public static readonly StepString siaQDISP_TO75_Q1_4 = new StepString(aQDISP_TO75_Q1_4);
		public static readonly StepString siaQDISP_TO75_Q1_5 = new StepString(aQDISP_TO75_Q1_5);
		public static readonly StepString siaQDISP_TO75_Q1_6 = new StepString(aQDISP_TO75_Q1_6);
		public static readonly StepString siaQDISP_TO75_Q1_6_1 = new StepString(aQDISP_TO75_Q1_6_1);
		public static readonly StepString siaQDISP_TO75_Q1_7 = new StepString(aQDISP_TO75_Q1_7);
		public static readonly StepString siaQDISP_TO75_Q1_8 = new StepString(aQDISP_TO75_Q1_8);
		public static readonly StepString siaQDISP_TO75_Q1_9 = new StepString(aQDISP_TO75_Q1_9);
		public static readonly StepString siaQDISP_TO75_Q1_9_1 = new StepString(aQDISP_TO75_Q1_9_1);
		public static readonly StepString siaQDISP_TO75_Q1_10 = new StepString(aQDISP_TO75_Q1_10);
		public static readonly StepString siaQDISP_TO75_Q1_10_1 = new StepString(aQDISP_TO75_Q1_10_1);
		public static readonly StepString siaQDISP_TO75_Q2 = new StepString(aQDISP_TO75_Q2);
		public static readonly StepString siaQDISP_TO75_Q3 = new StepString(aQDISP_TO75_Q3);
		public static readonly StepString siaQDISP_TO75_Q4 = new StepString(aQDISP_TO75_Q4);
		public static readonly StepString siaQDISP_TO75_Q5 = new StepString(aQDISP_TO75_Q5);
		public static readonly StepString siaQDISP_TO75_Q6 = new StepString(aQDISP_TO75_Q6);
		public static readonly StepString siaQDISP_TO75_Q8 = new StepString(aQDISP_TO75_Q8);
		public static readonly StepString siaQDISP_TO75_Q9 = new StepString(aQDISP_TO75_Q9);
		public static readonly StepString siaQDISP_TO75_Q10 = new StepString(aQDISP_TO75_Q10);
		public static readonly StepString siaQDISP_TO75_Q11 = new StepString(aQDISP_TO75_Q11);
		public static readonly StepString siaQDISP_TO75_Q12 = new StepString(aQDISP_TO75_Q12);
		public static readonly StepString siaQDISP_TO75_Q13 = new StepString(aQDISP_TO75_Q13);
		public static readonly StepString siaQDISP_TO75_Q14 = new StepString(aQDISP_TO75_Q14);
		public static readonly StepString siaQDISP_TO75_Q15 = new StepString(aQDISP_TO75_Q15);
		public static readonly StepString siaQDISP_TO75_Q16 = new StepString(aQDISP_TO75_Q16);
		public static readonly StepString siaQDISP_TO75_Q17 = new StepString(aQDISP_TO75_Q17);
		public static readonly StepString siaQDISP_TO75_Q18 = new StepString(aQDISP_TO75_Q18);
		public static readonly StepString siaQDISP_TO75_Q19 = new StepString(aQDISP_TO75_Q19);
		public static readonly StepString siaQDISP_TO75_Q20 = new StepString(aQDISP_TO75_Q20);
		public static readonly StepString siaQDISP_TO75_Q22 = new StepString(aQDISP_TO75_Q22);
		public static readonly StepString siaQDISP_TO75_Q23 = new StepString(aQDISP_TO75_Q23);
		public static readonly StepString siaQDISP_TO75_Q24 = new StepString(aQDISP_TO75_Q24);
		/// <summary>
		/// Choice-field search keys use the sich prefix to match the ch name constants.
		/// </summary>
		public static readonly StepString sichQDISP_TO75_Q7 = new StepString(chQDISP_TO75_Q7);
		public static readonly StepString sichQDISP_TO75_Q21 = new StepString(chQDISP_TO75_Q21);
		public static readonly StepString sichQDISP_TO75_Q25 = new StepString(chQDISP_TO75_Q25);
		public static readonly StepString sichQDISP_TO75_Q26 = new StepString(chQDISP_TO75_Q26);
		public static readonly StepString sichQDISP_TO75_Q27 = new StepString(chQDISP_TO75_Q27);
		#endregion

	}
}
