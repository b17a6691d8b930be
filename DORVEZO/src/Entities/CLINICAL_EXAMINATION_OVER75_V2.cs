using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Data;
using GEst.Expression;
using GEst.Common.Fields;
using System.Linq.Expressions;

namespace DORVEZO.Entities
{
	//─────────────────────────────────────────────────────────────────────────────
	///<summary>
	/// Анкетирование по диспасеризации старше 75 лет
	///</summary>
	[Serializable]
	public class CLINICAL_EXAMINATION_OVER75_V2 : CLINICAL_EXAMINATION_BASE
	{

		#region Names

			/// <summary>
			/// Each value is the key used with Fields[...] in the matching property below. Changing
			/// a value breaks lookup of that answer, so the key must stay identical to the field
			/// name registered for this entity.
			/// </summary>
			public const string aQDISP_FROM75_Q1_1="QDISP_FROM75_Q1_1";
			public const string aQDISP_FROM75_Q1_1_1="QDISP_FROM75_Q1_1_1";
			public const string aQDISP_FROM75_Q1_2="QDISP_FROM75_Q1_2";
			public const string aQDISP_FROM75_Q1_2_1="QDISP_FROM75_Q1_2_1";
			public const string aQDISP_FROM75_Q1_3="QDISP_FROM75_Q1_3";
			public const string aQDISP_FROM75_Q1_3_1="QDISP_FROM75_Q1_3_1";
			public const string aQDISP_FROM75_Q1_4="QDISP_FROM75_Q1_4";
			public const string aQDISP_FROM75_Q1_4_1="QDISP_FROM75_Q1_4_1";
			public const string aQDISP_FROM75_Q1_5="QDISP_FROM75_Q1_5";
			public const string aQDISP_FROM75_Q1_6="QDISP_FROM75_Q1_6";
			public const string aQDISP_FROM75_Q1_7="QDISP_FROM75_Q1_7";
			public const string aQDISP_FROM75_Q2="QDISP_FROM75_Q2";
			public const string aQDISP_FROM75_Q3="QDISP_FROM75_Q3";
			public const string aQDISP_FROM75_Q4="QDISP_FROM75_Q4";
			public const string aQDISP_FROM75_Q5="QDISP_FROM75_Q5";
			public const string aQDISP_FROM75_Q6="QDISP_FROM75_Q6";
			public const string aQDISP_FROM75_Q7="QDISP_FROM75_Q7";
			public const string aQDISP_FROM75_Q8="QDISP_FROM75_Q8";
			public const string aQDISP_FROM75_Q9="QDISP_FROM75_Q9";
			public const string aQDISP_FROM75_Q10="QDISP_FROM75_Q10";
			public const string aQDISP_FROM75_Q11="QDISP_FROM75_Q11";
			public const string aQDISP_FROM75_Q12="QDISP_FROM75_Q12";
			public const string aQDISP_FROM75_Q13="QDISP_FROM75_Q13";
			public const string aQDISP_FROM75_Q14="QDISP_FROM75_Q14";
			public const string aQDISP_FROM75_Q15="QDISP_FROM75_Q15";
			public const string aQDISP_FROM75_Q16="QDISP_FROM75_Q16";
			public const string aQDISP_FROM75_Q17="QDISP_FROM75_Q17";
			public const string aQDISP_FROM75_Q18="QDISP_FROM75_Q18";
			public const string aQDISP_FROM75_Q19="QDISP_FROM75_Q19";
			public const string aQDISP_FROM75_Q20="QDISP_FROM75_Q20";
			public const string aQDISP_FROM75_Q21="QDISP_FROM75_Q21";
			public const string aQDISP_FROM75_Q22="QDISP_FROM75_Q22";
			public const string aQDISP_FROM75_Q23="QDISP_FROM75_Q23";
			/// <summary>
			/// This is the only name with the "ch" prefix, and it is the only field read as a
			/// ChoiceField. The prefix does not always track the field type, though: Q1_3_1 keeps
			/// the "a" prefix but is read as a StringField.
			/// </summary>
			public const string chQDISP_FROM75_Q24="QDISP_FROM75_Q24";

		#endregion // Names

		//-------------------------------------------------------------------------
		public const string ObjectDescription="Анкетирование по диспасеризации старше 75 лет";
		/// <summary>
		/// This must stay identical to the literal passed to base() in the public constructor. Code
		/// that looks the entity up through _Entity and code that creates it through new() must
		/// agree on the name.
		/// </summary>
		public const string _Entity="DORVEZO.CLINICAL_EXAMINATION_OVER75_V2";
		/// <summary>
		/// The public constructor binds the instance to this entity's own data name. Subclasses use
		/// the protected DataName constructor instead, so they can supply their own name.
		/// </summary>
		public CLINICAL_EXAMINATION_OVER75_V2():base("DORVEZO.CLINICAL_EXAMINATION_OVER75_V2")
		{
		}
		//-------------------------------------------------------------------------
		protected CLINICAL_EXAMINATION_OVER75_V2(string DataName): base(DataName)
		{
		}
		//-------------------------------------------------------------------------
		protected CLINICAL_EXAMINATION_OVER75_V2(IObjectDescription od,Apartment apartment,object pkValue):base(od,apartment,pkValue)
		{
		}
		//-------------------------------------------------------------------------
		protected CLINICAL_EXAMINATION_OVER75_V2(SerializationInfo info, StreamingContext context) :base(info, context)
		{
		}
		//-------------------------------------------------------------------------
		protected override BaseObject KernelGetObject(IObjectDescription od,Apartment apartment,object pkValue)
		{
			// This factory override makes the framework build instances of this class, not of
			// CLINICAL_EXAMINATION_BASE, when it loads an object by description and key. Without
			// it, the typed properties below would be missing from loaded objects.
			return new CLINICAL_EXAMINATION_OVER75_V2(od,apartment,pkValue);
		}

		//-------------------------------------------------------------------------
		protected override BaseObject KernelGetObject()
		{
			// This passes on this.DataName rather than the fixed entity name. A subclass created
			// through the protected DataName constructor therefore keeps its own name in the
			// copies it spawns.
			return new CLINICAL_EXAMINATION_OVER75_V2(this.DataName);
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Наличие в семейном анамнезе сердечно-сосудистых заболеваний до 55 лет (мужчины)/до 65 (женщины) у родителей (братьев, сестёр)
		/// </summary>
		public BoolField QDISP_FROM75_Q1_1 { get { return (BoolField)Fields[aQDISP_FROM75_Q1_1]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Родственник которого коснулась болезнь
		/// </summary>
		public BoolField QDISP_FROM75_Q1_1_1 { get { return (BoolField)Fields[aQDISP_FROM75_Q1_1_1]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Наличие в семейном анамнезе сахарного диабета у родителей (братьев и сестёр)
		/// </summary>
		public BoolField QDISP_FROM75_Q1_2 { get { return (BoolField)Fields[aQDISP_FROM75_Q1_2]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Родственник которого кснулась болезнь
		/// </summary>
		public BoolField QDISP_FROM75_Q1_2_1 { get { return (BoolField)Fields[aQDISP_FROM75_Q1_2_1]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Наличие в семейном анамнезе онкологических заболеваний у близких родственников
		/// </summary>
		public BoolField QDISP_FROM75_Q1_3 { get { return (BoolField)Fields[aQDISP_FROM75_Q1_3]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Каких онкологических заболеваний
		/// </summary>
		public StringField QDISP_FROM75_Q1_3_1 { get { return (StringField)Fields[aQDISP_FROM75_Q1_3_1]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Наличие в семейном анамнезе появления/усугубления повышенного артериального давления у близких родственников
		/// </summary>
		public BoolField QDISP_FROM75_Q1_4 { get { return (BoolField)Fields[aQDISP_FROM75_Q1_4]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Родственник которого коснулась болезнь
		/// </summary>
		public BoolField QDISP_FROM75_Q1_4_1 { get { return (BoolField)Fields[aQDISP_FROM75_Q1_4_1]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Курите ли Вы ежедневно или курили в течении последнего месяца?
		/// </summary>
		public BoolField QDISP_FROM75_Q1_5 { get { return (BoolField)Fields[aQDISP_FROM75_Q1_5]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Часто ли Вы выпиваете алкогольные напитки?
		/// </summary>
		public BoolField QDISP_FROM75_Q1_6 { get { return (BoolField)Fields[aQDISP_FROM75_Q1_6]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Случаются ли с Вами такие ситуации, что после перенесённого нервного потрясения или в момент гнева у Вас возникает одышка, боли в левой половине грудной клетки, ощущение сердцебиения, внезапно накатывает приступ слабости, или одолевает сон?
		/// </summary>
		public BoolField QDISP_FROM75_Q1_7 { get { return (BoolField)Fields[aQDISP_FROM75_Q1_7]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		///  За последний месяц, в течение нескольких минут возникало онемение конечностей (рук и/или ног), с одной стороны туловища, исчезновения зрения на время одного глаза, речевое нарушение: неспособность произносить слова, неловкость выговора слов или непонимание речи.
		/// </summary>
		public BoolField QDISP_FROM75_Q2 { get { return (BoolField)Fields[aQDISP_FROM75_Q2]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Было ли у Вас когда-нибудь кровохаркание за последний месяц или появлялась кровь в стуле в последние две недели
		/// </summary>
		public BoolField QDISP_FROM75_Q3 { get { return (BoolField)Fields[aQDISP_FROM75_Q3]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// В течение месяца, беспокоили ли Вас боли за грудиной монотонного сжимающего характера или при ходьбе в быстром темпе, при подъёме по лестнице, поднятии тяжести, однократно возникавшие после еды боли в области живота.
		/// </summary>
		public BoolField QDISP_FROM75_Q4 { get { return (BoolField)Fields[aQDISP_FROM75_Q4]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Были ли у Вас в течение последних трёх лет драматические события: потеря близкого, развод, увольнение с работы и пр
		/// </summary>
		public BoolField QDISP_FROM75_Q5 { get { return (BoolField)Fields[aQDISP_FROM75_Q5]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Отмечается ли у Вас постоянное чувство тревоги, подавленность настроения?
		/// </summary>
		public BoolField QDISP_FROM75_Q6 { get { return (BoolField)Fields[aQDISP_FROM75_Q6]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Испытываете ли Вы постоянно чувство усталости, кажется ли Вам, что Вы не с тем связали свою жизнь, испытываете чувство, что всё плохо.
		/// </summary>
		public BoolField QDISP_FROM75_Q7 { get { return (BoolField)Fields[aQDISP_FROM75_Q7]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// За прошлый год Вы нигде не лечились по поводу ваших заболеваний сердечно-сосудистой системы. Сохраняются ли у вас жалобы: неприятные ощущения, боли или дискомфорт за грудиной и иной локализации, которые могут быть связаны с повышением артериального давления и/или другими заболеваниями, и по поводу которых Вы оттягиваете своё обращение к врачу
		/// </summary>
		public BoolField QDISP_FROM75_Q8 { get { return (BoolField)Fields[aQDISP_FROM75_Q8]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Страдаете ли вы постоянным головокружением или кратковременной потерей сознания или отмечались ли у Вас судорожные припадки
		/// </summary>
		public BoolField QDISP_FROM75_Q9 { get { return (BoolField)Fields[aQDISP_FROM75_Q9]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Отмечаете ли вы снижение памяти, потерю ориентации, нарушение письма и чтения, считаете ли, что вам трудно логически мыслить, принимать решения, смущает ли вас, когда вас прекрасно знающие люди спрашивают, какой у вас адрес, номер телефона, сколько сейчас времени, какое сегодня число/день недели, какой месяц?
		/// </summary>
		public BoolField QDISP_FROM75_Q10 { get { return (BoolField)Fields[aQDISP_FROM75_Q10]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Отмечаете ли вы повышенную утомляемость, потерю интереса к жизни (что-либо можно начать, продолжить, закончить только с трудом, из-под палки, не чувствуете удовольствия от любого  занятия (еда, секс, хобби и т.п.)
		/// </summary>
		public BoolField QDISP_FROM75_Q11 { get { return (BoolField)Fields[aQDISP_FROM75_Q11]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Бывало ли у вас снижение аппетита в течение последних двух недель или прибавка массы тела?
		/// </summary>
		public BoolField QDISP_FROM75_Q12 { get { return (BoolField)Fields[aQDISP_FROM75_Q12]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Чувствуете ли Вы боли в суставах, онемение или снижение чувствительности в кончиках пальцев рук или ног?
		/// </summary>
		public BoolField QDISP_FROM75_Q13 { get { return (BoolField)Fields[aQDISP_FROM75_Q13]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Есть ли среди прочего за последние два года выпадение волос, нарушение функции кишечника и/или мочевого пузыря, когда Вы чувствовали недомогание с повышением температуры?
		/// </summary>
		public BoolField QDISP_FROM75_Q14 { get { return (BoolField)Fields[aQDISP_FROM75_Q14]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Есть ли за последние два года пальпирующие, тупые и постоянные боли в животе, в молочной железе, в любой другой области* (ВНИМАНИЕ! Если боль в ноге связана с грыжами межпозвоночных дисков, не беспокоит вас в покое и сохраняется при ходьбе, работе или иной двигательной активности, то ответ НЕТ), особенно при отсутствии видимой причины (падение, удар травма), сочетающаяся с потерей массы тела (потеря аппетита).
		/// </summary>
		public BoolField QDISP_FROM75_Q15 { get { return (BoolField)Fields[aQDISP_FROM75_Q15]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Беспокоят ли Вас боли (в спине, в шее, в ногах, в области крестца), не уменьшающиеся независимо от физических нагрузок (в покое) и сопровождающиеся потерей массы тела? Испытывают ли Вы усиливающиеся боли в области шеи, отдающие в руку?
		/// </summary>
		public BoolField QDISP_FROM75_Q16 { get { return (BoolField)Fields[aQDISP_FROM75_Q16]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Были ли у Вас за последний год переломы костей, падения без видимых причин, возможно связанных с наличием у Вас онкологических метастатических заболеваний?
		/// </summary>
		public BoolField QDISP_FROM75_Q17 { get { return (BoolField)Fields[aQDISP_FROM75_Q17]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Считаете ли Вы, что для уточнения первопричины указанных жалоб, однозначной её трактовки (связана (не связана) ли ваша симптоматика с органической патологией определённых органов или систем) требуется дополнительное обследование
		/// </summary>
		public BoolField QDISP_FROM75_Q18 { get { return (BoolField)Fields[aQDISP_FROM75_Q18]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Отмечаете ли вы снижение памяти, настроения, потерю ориентации в окружающей обстановке?
		/// </summary>
		public BoolField QDISP_FROM75_Q19 { get { return (BoolField)Fields[aQDISP_FROM75_Q19]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Отмечали ли вы уменьшение физической активности - ежедневной зарядки, домашних работ, передвижения? Отмечали ли вы потери ожидаемого прибавления к весу? Отмечали ли вы появление боли в ногах во время ходьбы? Отмечали ли вы чувство скованности мышц / выраженную мышечную слабость?
		/// </summary>
		public BoolField QDISP_FROM75_Q20 { get { return (BoolField)Fields[aQDISP_FROM75_Q20]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// (ВНИМАНИЕ!Если жалоба согласно вашей оценке однозначно не связана с вашими органическими заболеваниями, к ней нет необходимости привлекать внимание специалистов, то ответ - НЕТ)
		/// </summary>
		public BoolField QDISP_FROM75_Q21 { get { return (BoolField)Fields[aQDISP_FROM75_Q21]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Получали ли Вы ранее лечение по поводу данной жалобы, если жалоба связана с определёнными нозологическими формами или органами и системами так, как это видится вам?
		/// </summary>
		public BoolField QDISP_FROM75_Q22 { get { return (BoolField)Fields[aQDISP_FROM75_Q22]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		///  Есть ли у Вас какие-либо экстренные жалобы, которые беспокоят Вас сейчас?
		/// </summary>
		public BoolField QDISP_FROM75_Q23 { get { return (BoolField)Fields[aQDISP_FROM75_Q23]; } }
		//-------------------------------------------------------------------------
		/// <summary>
		/// Какие?
		/// </summary>
		public ChoiceField QDISP_FROM75_Q24 { get { return (ChoiceField)Fields[chQDISP_FROM75_Q24]; } }
		//-------------------------------------------------------------------------
		public static readonly StepString siaQDISP_FROM75_Q1_1=new StepString(aQDISP_FROM75_Q1_1);
		/// <summary>
		/// Each StepString wraps the matching name constant. It is built once, in static
		/// initialisation, and then shared. Add a new question here as well as in the Names region
		/// and the properties, or it will have no StepString.
		/// </summary>
		public static readonly StepString siaQDISP_FROM75_Q1_1_1=new StepString(aQDISP_FROM75_Q1_1_1);
		public static readonly StepString siaQDISP_FROM75_Q1_2=new StepString(aQDISP_FROM75_Q1_2);
		public static readonly StepString siaQDISP_FROM75_Q1_2_1=new StepString(aQDISP_FROM75_Q1_2_1);
		public static readonly StepString siaQDISP_FROM75_Q1_3=new StepString(aQDISP_FROM75_Q1_3);
		public static readonly StepString siaQDISP_FROM75_Q1_3_1=new StepString(aQDISP_FROM75_Q1_3_1);
		public static readonly StepString siaQDISP_FROM75_Q1_4=new StepString(aQDISP_FROM75_Q1_4);
		public static readonly StepString siaQDISP_FROM75_Q1_4_1=new StepString(aQDISP_FROM75_Q1_4_1);
		public static readonly StepString siaQDISP_FROM75_Q1_5=new StepString(aQDISP_FROM75_Q1_5);
		public static readonly StepString siaQDISP_FROM75_Q1_6=new StepString(aQDISP_FROM75_Q1_6);
		public static readonly StepString siaQDISP_FROM75_Q1_7=new StepString(aQDISP_FROM75_Q1_7);
		public static readonly StepString siaQDISP_FROM75_Q2=new StepString(aQDISP_FROM75_Q2);
		public static readonly StepString siaQDISP_FROM75_Q3=new StepString(aQDISP_FROM75_Q3);
		public static readonly StepString siaQDISP_FROM75_Q4=new StepString(aQDISP_FROM75_Q4);
		public static readonly StepString siaQDISP_FROM75_Q5=new StepString(aQDISP_FROM75_Q5);
		public static readonly StepString siaQDISP_FROM75_Q6=new StepString(aQDISP_FROM75_Q6);
		public static readonly StepString siaQDISP_FROM75_Q7=new StepString(aQDISP_FROM75_Q7);
		public static readonly StepString siaQDISP_FROM75_Q8=new StepString(aQDISP_FROM75_Q8);
		public static readonly StepString siaQDISP_FROM75_Q9=new StepString(aQDISP_FROM75_Q9);
		public static readonly StepString siaQDISP_FROM75_Q10=new StepString(aQDISP_FROM75_Q10);
		public static readonly StepString siaQDISP_FROM75_Q11=new StepString(aQDISP_FROM75_Q11);
		public static readonly StepString siaQDISP_FROM75_Q12=new StepString(aQDISP_FROM75_Q12);
		public static readonly StepString siaQDISP_FROM75_Q13=new StepString(aQDISP_FROM75_Q13);
		public static readonly StepString siaQDISP_FROM75_Q14=new StepString(aQDISP_FROM75_Q14);
		public static readonly StepString siaQDISP_FROM75_Q15=new StepString(aQDISP_FROM75_Q15);
		public static readonly StepString siaQDISP_FROM75_Q16=new StepString(aQDISP_FROM75_Q16);
		public static readonly StepString siaQDISP_FROM75_Q17=new StepString(aQDISP_FROM75_Q17);
		public static readonly StepString siaQDISP_FROM75_Q18=new StepString(aQDISP_FROM75_Q18);
		public static readonly StepString siaQDISP_FROM75_Q19=new StepString(aQDISP_FROM75_Q19);
		public static readonly StepString siaQDISP_FROM75_Q20=new StepString(aQDISP_FROM75_Q20);
		public static readonly StepString siaQDISP_FROM75_Q21=new StepString(aQDISP_FROM75_Q21);
		public static readonly StepString siaQDISP_FROM75_Q22=new StepString(aQDISP_FROM75_Q22);
		public static readonly StepString siaQDISP_FROM75_Q23=new StepString(aQDISP_FROM75_Q23);
		/// <summary>
		/// The "sich" prefix follows the "ch" prefix of the choice-field name it wraps. Keep it
		/// paired with chQDISP_FROM75_Q24 if that constant is renamed.
		/// </summary>
		public static readonly StepString sichQDISP_FROM75_Q24=new StepString(chQDISP_FROM75_Q24);

		#region constant _QDISP_FROM75_Q24

		/// <summary>
		/// These are the stored codes for the two options of QDISP_FROM75_Q24. Compare ChoiceField
		/// values against these constants rather than bare numbers, so that a change in coding only
		/// has to be made here.
		/// </summary>
		public static class _QDISP_FROM75_Q24
		{
			/// <summary>
			/// The first option code. Both codes must stay distinct, and they must match the values
			/// the choice field actually stores.
			/// </summary>
			public const int _0=0;
			/// <summary>
			/// The second and last option code. A third option needs a new constant here as well as
			/// a new entry in the field's own option list.
			/// </summary>
			public const int _1=1;
		}

		#endregion //constants _QDISP_FROM75_Q24


	}
	//─────────────────────────────────────────────────────────────────────────────
}
