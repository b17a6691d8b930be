namespace DORVEZO.Entities
{
	using GEst.Expression;
	using GEst.Common.Fields;

	[System.Serializable()]
	public class CLINICAL_EXAMINATION_PROFILE : DORVEZO.Entities.CLINICAL_EXAMINATION_BASE
	{
		#region Constants Entity CLINICAL_EXAMINATION_PROFILE
		/// <summary>
		/// Each constant is the key used to index Fields in the matching property. Renaming a value
		/// without renaming the stored field breaks that property at runtime.
		/// </summary>
		public const string aQuestion1 = "Question1";
		public const string aQuestion2 = "Question2";
		public const string aQuestion3 = "Question3";
		public const string aQuestion4 = "Question4";
		public const string aQuestion5 = "Question5";
		public const string aQuestion6 = "Question6";
		public const string aQuestion7 = "Question7";
		public const string aQuestion9 = "Question9";
		public const string aQuestion13 = "Question13";
		public const string aQuestion15 = "Question15";
		public const string aQuestion16 = "Question16";
		public const string aQuestion17 = "Question17";
		public const string aQuestion18 = "Question18";
		public const string aQuestion19 = "Question19";
		public const string aQuestion20 = "Question20";
		public const string aQuestion21 = "Question21";
		public const string aQuestion22 = "Question22";
		public const string aQuestion23 = "Question23";
		public const string aQuestion24 = "Question24";
		public const string aQuestion25 = "Question25";
		public const string aQuestion27 = "Question27";
		public const string aQuestion28 = "Question28";
		public const string aQuestion29 = "Question29";
		public const string aQuestion30 = "Question30";
		public const string aQuestion32 = "Question32";
		public const string aQuestion33 = "Question33";
		public const string aQuestion34 = "Question34";
		public const string aQuestion35 = "Question35";
		public const string aQuestion36 = "Question36";
		public const string aQuestion37 = "Question37";
		public const string aQuestion38 = "Question38";
		public const string aQuestion39 = "Question39";
		public const string aQuestion40 = "Question40";
		/// <summary>
		/// Question1_5, Question26_1, Question26_2 and Question26_3 are separate fields with their
		/// own keys. The key is the exact string, so Question1_5 is unrelated to Question1 and
		/// Question5.
		/// </summary>
		public const string aQuestion1_5 = "Question1_5";
		public const string aQuestion26_1 = "Question26_1";
		public const string aQuestion26_2 = "Question26_2";
		public const string aQuestion26_3 = "Question26_3";
		public const string aQuestion42 = "Question42";
		public const string aQuestion43 = "Question43";
		public const string aQuestion44 = "Question44";
		/// <summary>
		/// Choice-backed answers use the "ch" prefix, while bool and int answers use "a". The
		/// string value is the same plain field name either way, and it must match the key in the
		/// Fields collection, or the property casts will fail at lookup.
		/// </summary>
		public const string chQuestion8 = "Question8";
		public const string chQuestion10 = "Question10";
		public const string chQuestion11 = "Question11";
		public const string chQuestion12 = "Question12";
		public const string chQuestion14 = "Question14";
		public const string chQuestion26 = "Question26";
		public const string chQuestion31 = "Question31";
		public const string chQuestion44_1 = "Question44_1";
		#endregion

		/// <summary>
		/// The public constructor binds to the _Entity name, so records created this way always
		/// carry the DORVEZO.CLINICAL_EXAMINATION_PROFILE data name.
		/// </summary>
		public CLINICAL_EXAMINATION_PROFILE() : base(_Entity) {}
		/// <summary>
		/// Lets a subclass or KernelGetObject() build an instance under a different data name than
		/// _Entity.
		/// </summary>
		protected CLINICAL_EXAMINATION_PROFILE(string DataName) : base(DataName) {}
		protected CLINICAL_EXAMINATION_PROFILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		/// <summary>
		/// The serialization constructor is needed because the class is marked Serializable and
		/// derives from a base that takes SerializationInfo. Without it, deserializing an instance
		/// of this type fails.
		/// </summary>
		protected CLINICAL_EXAMINATION_PROFILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Overridden so the framework creates this concrete type, not the base, when it loads a
		/// record by description, apartment and key. A subclass must override this again, or loaded
		/// rows come back as CLINICAL_EXAMINATION_PROFILE.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) 
		{
			return new DORVEZO.Entities.CLINICAL_EXAMINATION_PROFILE(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates an empty copy under the current DataName, not _Entity, so instances made through
		/// the protected name constructor keep their name.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new DORVEZO.Entities.CLINICAL_EXAMINATION_PROFILE(DataName);
		}

		#region Fields Entity CLINICAL_EXAMINATION_PROFILE

		/// <summary>
		/// Choice values for Question8 are distinct powers of two (1 through 2048), so several
		/// answers can be combined with bitwise OR into one integer and tested with AND. For
		/// example, picking _2 and _8 stores 10, and (10 &amp; _8) != 0 is true. Any new option has
		/// to take the next free power of two (4096), or it will overlap bits that are already in
		/// use.
		/// </summary>
		public static class _Question8
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _4 = 4;
			public const int _8 = 8;
			public const int _16 = 16;
			public const int _32 = 32;
			public const int _64 = 64;
			public const int _128 = 128;
			public const int _256 = 256;
			public const int _512 = 512;
			public const int _1024 = 1024;
			public const int _2048 = 2048;
		}

		/// <summary>
		/// Курите ли вы сигареты?
		/// </summary>
		public BoolField Question1	{ get { return (BoolField)(Fields[aQuestion1]); } }

		/// <summary>
		/// Курите ли вы трубку?
		/// </summary>
		public BoolField Question2	{ get { return (BoolField)(Fields[aQuestion2]); } }

		/// <summary>
		/// Курите ли вы папиросы?
		/// </summary>
		public BoolField Question3	{ get { return (BoolField)(Fields[aQuestion3]); } }

		/// <summary>
		/// Курите ли вы кальян?
		/// </summary>
		public BoolField Question4	{ get { return (BoolField)(Fields[aQuestion4]); } }

		/// <summary>
		/// Курите ли вы сигары?
		/// </summary>
		public BoolField Question5	{ get { return (BoolField)(Fields[aQuestion5]); } }

		/// <summary>
		/// Курите ли вы по много?
		/// </summary>
		public BoolField Question6	{ get { return (BoolField)(Fields[aQuestion6]); } }

		/// <summary>
		/// Бросали бы курить, если бы Вам поставили медицинский диагноз, связанный с курением?
		/// </summary>
		public BoolField Question7	{ get { return (BoolField)(Fields[aQuestion7]); } }

		/// <summary>
		/// Если да, то что именно?
		/// </summary>
		public ChoiceField Question8	{ get { return (ChoiceField)(Fields[chQuestion8]); } }

		/// <summary>
		/// Question10 takes one value from 0 to 2. These are plain ordinal codes, not bit flags, so
		/// the stored value is exactly one of them and must not be combined.
		/// </summary>
		public static class _Question10
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}

		/// <summary>
		/// Знаете ли Вы, что такое ИМТ?
		/// </summary>
		public BoolField Question9	{ get { return (BoolField)(Fields[aQuestion9]); } }

		/// <summary>
		/// Question13 is a yes/no field with no description. Its key and step string follow the
		/// same naming as the other "a" fields.
		/// </summary>
		public BoolField Question13	{ get { return (BoolField)(Fields[aQuestion13]); } }

		/// <summary>
		/// Знаете ли Вы что такое стандарты потребления алкоголя?
		/// </summary>
		public ChoiceField Question10	{ get { return (ChoiceField)(Fields[chQuestion10]); } }

		public static class _Question11
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}

		/// <summary>
		/// Знаете ли Вы суточную норму потребления овощей и фруктов?
		/// </summary>
		public ChoiceField Question11	{ get { return (ChoiceField)(Fields[chQuestion11]); } }

		public static class _Question12
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}

		/// <summary>
		/// Знаете ли Вы норматив пребывания на открытом воздухе не менее 2 часов в день?
		/// </summary>
		public ChoiceField Question12	{ get { return (ChoiceField)(Fields[chQuestion12]); } }

		public static class _Question14
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}

		/// <summary>
		/// Знаете ли Вы нормы потребления насыщенных жиров?
		/// </summary>
		public ChoiceField Question14	{ get { return (ChoiceField)(Fields[chQuestion14]); } }

		/// <summary>
		/// Есть ли в вашей семье люди, которым ставили диагноз «Сахарный диабет»?
		/// </summary>
		public BoolField Question15	{ get { return (BoolField)(Fields[aQuestion15]); } }

		/// <summary>
		/// Публикует ли Ваше предприятие в открытом доступе свои рекомендации касательно здорового питания для сотрудников?
		/// </summary>
		public BoolField Question16	{ get { return (BoolField)(Fields[aQuestion16]); } }

		/// <summary>
		/// Размещает ли работодатель на рабочем месте информацию о необходимости ежедневного потребления овощей и фруктов?
		/// </summary>
		public BoolField Question17	{ get { return (BoolField)(Fields[aQuestion17]); } }

		/// <summary>
		/// Предоставляет ли Ваш работодатель сотрудникам Вашего предприятия материалы (памятки, брошюры, научно-популярная литература, подборки материалов из СМИ и т.п.) по здоровому питанию, регулярной физической активности, отказу от вредных привычек?
		/// </summary>
		public BoolField Question18	{ get { return (BoolField)(Fields[aQuestion18]); } }

		/// <summary>
		/// Информирует ли Ваш работодатель персонал о бесплатном посещении центра медицинской профилактики?
		/// </summary>
		public BoolField Question19	{ get { return (BoolField)(Fields[aQuestion19]); } }

		/// <summary>
		/// Осуществляется ли на Вашем предприятии деятельность по пропаганде ЗОЖ (проводятся ли в Вашей организации акции, кампании и т.д.)?
		/// </summary>
		public BoolField Question20	{ get { return (BoolField)(Fields[aQuestion20]); } }

		/// <summary>
		/// Проводит ли предприятие мероприятия, направленные на укрепление здоровья работников (добавить описание мероприятий укрепления здоровья практикуемых на предприятии)?
		/// </summary>
		public BoolField Question21	{ get { return (BoolField)(Fields[aQuestion21]); } }

		/// <summary>
		/// Проводит ли предприятие обучение работников правилам сохранения и укрепления здоровья с отрывом от производства в рабочее время (соленая наука, здоровая спина и т.п.)? 
		/// </summary>
		public BoolField Question22	{ get { return (BoolField)(Fields[aQuestion22]); } }

		/// <summary>
		/// Есть ли в учреждении (на предприятии) стенд или уголок здоровья?
		/// </summary>
		public BoolField Question23	{ get { return (BoolField)(Fields[aQuestion23]); } }

		/// <summary>
		/// Информирует ли Ваш работодатель о необходимости прохождения профилактических медицинских осмотров и диспансеризации?
		/// </summary>
		public BoolField Question24	{ get { return (BoolField)(Fields[aQuestion24]); } }

		/// <summary>
		/// Проводит ли Ваш работодатель вакцинацию против гриппа (при наличии соответствующих прививок в наличии)?
		/// </summary>
		public BoolField Question25	{ get { return (BoolField)(Fields[aQuestion25]); } }

		public static class _Question26
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}

		/// <summary>
		/// Как долго Вы работаете в данной организации?
		/// </summary>
		public ChoiceField Question26	{ get { return (ChoiceField)(Fields[chQuestion26]); } }

		/// <summary>
		/// Сколько лет Вы работаете в данной должности?
		/// </summary>
		public IntField Question26_1	{ get { return (IntField)(Fields[aQuestion26_1]); } }

		/// <summary>
		/// Сколько раз меняли место работы?
		/// </summary>
		public IntField Question26_2	{ get { return (IntField)(Fields[aQuestion26_2]); } }

		/// <summary>
		/// Третий вариант
		/// </summary>
		public BoolField Question26_3	{ get { return (BoolField)(Fields[aQuestion26_3]); } }

		/// <summary>
		/// Questions 27 to 30 are stored as yes/no fields with no description. Only their keys and
		/// types are fixed here.
		/// </summary>
		public BoolField Question27	{ get { return (BoolField)(Fields[aQuestion27]); } }

		public BoolField Question28	{ get { return (BoolField)(Fields[aQuestion28]); } }

		public BoolField Question29	{ get { return (BoolField)(Fields[aQuestion29]); } }

		public BoolField Question30	{ get { return (BoolField)(Fields[aQuestion30]); } }

		/// <summary>
		/// Question31 has only two codes, 0 and 1, unlike the three-value knowledge questions.
		/// Checks against it should not expect a _2 value.
		/// </summary>
		public static class _Question31
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}

		/// <summary>
		/// Был ли в последние 3 года инфаркт или инсульт?
		/// </summary>
		public ChoiceField Question31	{ get { return (ChoiceField)(Fields[chQuestion31]); } }

		/// <summary>
		/// Бывает ли у вас при физической нагрузке чувство боли, тяжести и дискомфорта в груди?
		/// </summary>
		public BoolField Question32	{ get { return (BoolField)(Fields[aQuestion32]); } }

		/// <summary>
		/// Беспокоят ли вас сердцебиения и (или) перебои в работе сердца?
		/// </summary>
		public BoolField Question33	{ get { return (BoolField)(Fields[aQuestion33]); } }

		/// <summary>
		/// Бывают ли у вас головокружения и (или) потери сознания?
		/// </summary>
		public BoolField Question34	{ get { return (BoolField)(Fields[aQuestion34]); } }

		/// <summary>
		/// Беспокоит ли вас одышка при физической нагрузке?
		/// </summary>
		public BoolField Question35	{ get { return (BoolField)(Fields[aQuestion35]); } }

		/// <summary>
		/// Отмечаете ли вы у себя повышение артериального давления?
		/// </summary>
		public BoolField Question36	{ get { return (BoolField)(Fields[aQuestion36]); } }

		/// <summary>
		/// Похудели ли вы за последнее время?
		/// </summary>
		public BoolField Question37	{ get { return (BoolField)(Fields[aQuestion37]); } }

		/// <summary>
		/// Было ли у вас когда-либо повышение глюкозы (сахара) в крови?
		/// </summary>
		public BoolField Question38	{ get { return (BoolField)(Fields[aQuestion38]); } }

		/// <summary>
		/// Беспокоит ли вас постоянное чувство жажды?
		/// </summary>
		public BoolField Question39	{ get { return (BoolField)(Fields[aQuestion39]); } }

		/// <summary>
		/// Беспокоит ли вас диарея (нерегулярный стул)?
		/// </summary>
		public BoolField Question40	{ get { return (BoolField)(Fields[aQuestion40]); } }

		/// <summary>
		/// Первый вопрос
		/// </summary>
		public BoolField Question1_5	{ get { return (BoolField)(Fields[aQuestion1_5]); } }

		/// <summary>
		/// Второй вопрос при ложном.
		/// </summary>
		public BoolField Question42	{ get { return (BoolField)(Fields[aQuestion42]); } }

		/// <summary>
		/// Тестирование регрессии
		/// </summary>
		public BoolField Question43	{ get { return (BoolField)(Fields[aQuestion43]); } }

		/// <summary>
		/// Тестирование регрессии - 1
		/// </summary>
		public BoolField Question44	{ get { return (BoolField)(Fields[aQuestion44]); } }
		/// <summary>
		/// Question44_1 uses five ordinal codes from 0 to 4, one chosen value each. It does not use
		/// the power-of-two layout of _Question8.
		/// </summary>
		public static class _Question44_1
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}

		/// <summary>
		/// Тестирование регрессии - 2
		/// </summary>
		public ChoiceField Question44_1	{ get { return (ChoiceField)(Fields[chQuestion44_1]); } }
		#endregion

		#region StepStrings
		/// <summary>
		/// Курите ли вы сигареты?
		/// </summary>
		public static readonly StepString siaQuestion1 = new StepString("Question1");

		/// <summary>
		/// Курите ли вы трубку?
		/// </summary>
		public static readonly StepString siaQuestion2 = new StepString("Question2");

		/// <summary>
		/// Курите ли вы папиросы?
		/// </summary>
		public static readonly StepString siaQuestion3 = new StepString("Question3");

		/// <summary>
		/// Курите ли вы кальян?
		/// </summary>
		public static readonly StepString siaQuestion4 = new StepString("Question4");

		/// <summary>
		/// Курите ли вы сигары?
		/// </summary>
		public static readonly StepString siaQuestion5 = new StepString("Question5");

		/// <summary>
		/// Курите ли вы по много?
		/// </summary>
		public static readonly StepString siaQuestion6 = new StepString("Question6");

		/// <summary>
		/// Бросали бы курить, если бы Вам поставили медицинский диагноз, связанный с курением?
		/// </summary>
		public static readonly StepString siaQuestion7 = new StepString("Question7");

		/// <summary>
		/// Если да, то что именно?
		/// </summary>
		public static readonly StepString sichQuestion8 = new StepString("Question8");

		/// <summary>
		/// Знаете ли Вы, что такое ИМТ?
		/// </summary>
		public static readonly StepString siaQuestion9 = new StepString("Question9");

		/// <summary>
		/// The step string text must equal the field key constant (aQuestion13) so that query
		/// expressions resolve to the same column the property reads.
		/// </summary>
		public static readonly StepString siaQuestion13 = new StepString("Question13");

		/// <summary>
		/// Знаете ли Вы что такое стандарты потребления алкоголя?
		/// </summary>
		public static readonly StepString sichQuestion10 = new StepString("Question10");

		/// <summary>
		/// Знаете ли Вы суточную норму потребления овощей и фруктов?
		/// </summary>
		public static readonly StepString sichQuestion11 = new StepString("Question11");

		/// <summary>
		/// Знаете ли Вы норматив пребывания на открытом воздухе не менее 2 часов в день?
		/// </summary>
		public static readonly StepString sichQuestion12 = new StepString("Question12");

		/// <summary>
		/// Знаете ли Вы нормы потребления насыщенных жиров?
		/// </summary>
		public static readonly StepString sichQuestion14 = new StepString("Question14");

		/// <summary>
		/// Есть ли в вашей семье люди, которым ставили диагноз «Сахарный диабет»?
		/// </summary>
		public static readonly StepString siaQuestion15 = new StepString("Question15");

		/// <summary>
		/// Публикует ли Ваше предприятие в открытом доступе свои рекомендации касательно здорового питания для сотрудников?
		/// </summary>
		public static readonly StepString siaQuestion16 = new StepString("Question16");

		/// <summary>
		/// Размещает ли работодатель на рабочем месте информацию о необходимости ежедневного потребления овощей и фруктов?
		/// </summary>
		public static readonly StepString siaQuestion17 = new StepString("Question17");

		/// <summary>
		/// Предоставляет ли Ваш работодатель сотрудникам Вашего предприятия материалы (памятки, брошюры, научно-популярная литература, подборки материалов из СМИ и т.п.) по здоровому питанию, регулярной физической активности, отказу от вредных привычек?
		/// </summary>
		public static readonly StepString siaQuestion18 = new StepString("Question18");

		/// <summary>
		/// Информирует ли Ваш работодатель персонал о бесплатном посещении центра медицинской профилактики?
		/// </summary>
		public static readonly StepString siaQuestion19 = new StepString("Question19");

		/// <summary>
		/// Осуществляется ли на Вашем предприятии деятельность по пропаганде ЗОЖ (проводятся ли в Вашей организации акции, кампании и т.д.)?
		/// </summary>
		public static readonly StepString siaQuestion20 = new StepString("Question20");

		/// <summary>
		/// Проводит ли предприятие мероприятия, направленные на укрепление здоровья работников (добавить описание мероприятий укрепления здоровья практикуемых на предприятии)?
		/// </summary>
		public static readonly StepString siaQuestion21 = new StepString("Question21");

		/// <summary>
		/// Проводит ли предприятие обучение работников правилам сохранения и укрепления здоровья с отрывом от производства в рабочее время (соленая наука, здоровая спина и т.п.)? 
		/// </summary>
		public static readonly StepString siaQuestion22 = new StepString("Question22");

		/// <summary>
		/// Есть ли в учреждении (на предприятии) стенд или уголок здоровья?
		/// </summary>
		public static readonly StepString siaQuestion23 = new StepString("Question23");

		/// <summary>
		/// Информирует ли Ваш работодатель о необходимости прохождения профилактических медицинских осмотров и диспансеризации?
		/// </summary>
		public static readonly StepString siaQuestion24 = new StepString("Question24");

		/// <summary>
		/// Проводит ли Ваш работодатель вакцинацию против гриппа (при наличии соответствующих прививок в наличии)?
		/// </summary>
		public static readonly StepString siaQuestion25 = new StepString("Question25");

		/// <summary>
		/// Как долго Вы работаете в данной организации?
		/// </summary>
		public static readonly StepString sichQuestion26 = new StepString("Question26");

		/// <summary>
		/// Сколько лет Вы работаете в данной должности?
		/// </summary>
		public static readonly StepString siaQuestion26_1 = new StepString("Question26_1");

		/// <summary>
		/// Сколько раз меняли место работы?
		/// </summary>
		public static readonly StepString siaQuestion26_2 = new StepString("Question26_2");

		/// <summary>
		/// Третий вариант
		/// </summary>
		public static readonly StepString siaQuestion26_3 = new StepString("Question26_3");

		/// <summary>
		/// The step strings for Questions 27 to 30 have no description. Their text matches
		/// aQuestion27 to aQuestion30.
		/// </summary>
		public static readonly StepString siaQuestion27 = new StepString("Question27");

		public static readonly StepString siaQuestion28 = new StepString("Question28");

		public static readonly StepString siaQuestion29 = new StepString("Question29");

		public static readonly StepString siaQuestion30 = new StepString("Question30");

		/// <summary>
		/// Был ли в последние 3 года инфаркт или инсульт?
		/// </summary>
		public static readonly StepString sichQuestion31 = new StepString("Question31");

		/// <summary>
		/// Бывает ли у вас при физической нагрузке чувство боли, тяжести и дискомфорта в груди?
		/// </summary>
		public static readonly StepString siaQuestion32 = new StepString("Question32");

		/// <summary>
		/// Беспокоят ли вас сердцебиения и (или) перебои в работе сердца?
		/// </summary>
		public static readonly StepString siaQuestion33 = new StepString("Question33");

		/// <summary>
		/// Бывают ли у вас головокружения и (или) потери сознания?
		/// </summary>
		public static readonly StepString siaQuestion34 = new StepString("Question34");

		/// <summary>
		/// Беспокоит ли вас одышка при физической нагрузке?
		/// </summary>
		public static readonly StepString siaQuestion35 = new StepString("Question35");

		/// <summary>
		/// Отмечаете ли вы у себя повышение артериального давления?
		/// </summary>
		public static readonly StepString siaQuestion36 = new StepString("Question36");

		/// <summary>
		/// Похудели ли вы за последнее время?
		/// </summary>
		public static readonly StepString siaQuestion37 = new StepString("Question37");

		/// <summary>
		/// Было ли у вас когда-либо повышение глюкозы (сахара) в крови?
		/// </summary>
		public static readonly StepString siaQuestion38 = new StepString("Question38");

		/// <summary>
		/// Беспокоит ли вас постоянное чувство жажды?
		/// </summary>
		public static readonly StepString siaQuestion39 = new StepString("Question39");

		/// <summary>
		/// Беспокоит ли вас диарея (нерегулярный стул)?
		/// </summary>
		public static readonly StepString siaQuestion40 = new StepString("Question40");

		/// <summary>
		/// Первый вопрос
		/// </summary>
		public static readonly StepString siaQuestion1_5 = new StepString("Question1_5");

		/// <summary>
		/// Второй вопрос при ложном.
		/// </summary>
		public static readonly StepString siaQuestion42 = new StepString("Question42");

		/// <summary>
		/// Тестирование регрессии
		/// </summary>
		public static readonly StepString siaQuestion43 = new StepString("Question43");

		/// <summary>
		/// Тестирование регрессии - 1
		/// </summary>
		public static readonly StepString siaQuestion44 = new StepString("Question44");

		/// <summary>
		/// Тестирование регрессии - 2
		/// </summary>
		public static readonly StepString sichQuestion44_1 = new StepString("Question44_1");
		#endregion

		#region Constants
		/// <summary>
		/// The display name of the entity description is kept as Russian text, and _Entity is the
		/// full type key passed to the base constructor.
		/// </summary>
		public const string ObjectDescription = "Анкета диспасеризации";
		/// <summary>
		/// This must stay the same as the entity name the data layer registers. The public
		/// constructor passes it to the base class.
		/// </summary>
		public const string _Entity= "DORVEZO.CLINICAL_EXAMINATION_PROFILE";

		#endregion
	}
}
