/*
 * Builds a fixed lookup table that maps age keys to ordered lists of preventive examination
 * services, then hands it to the CachedDataHolder base through SetInnerHashtable. The constructor
 * only records the new instance in the static CurrentHolder field, and all service content is
 * created later, inside OnLoad. OnLoad first passes the incoming dictionary to base.OnLoad. It
 * then fills a local Dictionary in which some age groups share one list instance, and gives both
 * the incoming dictionary and the filled table to SetInnerHashtable. Every list starts with the
 * same questionnaire, anthropometry and blood pressure items and ends with the therapist visit, so
 * the lists differ only in the items between.
 */
using System.Collections.Generic;
using VCLib.Common;
using DORVEZO.Server.Data;
using GEst.Common;
using LCNS.Entities.Extensions;
using DORVEZO.Server.Data.Xml.Common.Extensions;
using DORVEZO.Server.ModelClasses;

namespace DORVEZO.Server {
    /// <summary>
    /// Cache of preventive-checkup services keyed by an int age. Each value is an ordered list of
    /// services, each with its preparation text and an optional sex restriction. All content is
    /// fixed in OnLoad, and some keys share a single list instance.
    /// </summary>
    public class MedicalExaminationServicesHolder : CachedDataHolder<int, List<MedicalServicesModel>> {
        /// <summary>
        /// The two strings form this component's identity. Anything that looks the holder up by key
        /// depends on them exactly as written, and renaming the class leaves the key unchanged.
        /// </summary>
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "MedicalExaminationServicesHolder");
        /// <summary>
        /// Every constructor call overwrites this field, so it refers to the most recently
        /// constructed instance. It is null until the first instance is built.
        /// </summary>
        public static MedicalExaminationServicesHolder CurrentHolder;

        /// <summary>
        /// C# always runs the base class constructor before this body, so code inside that base
        /// constructor still sees the previous CurrentHolder value, or null for the first instance.
        /// The constructor builds no lists and adds no keys, so an instance has no age entries from
        /// this class until OnLoad has run on it. Reading services through CurrentHolder therefore
        /// depends on OnLoad having been called for that same instance, not just on the instance
        /// having been constructed.
        /// </summary>
        public MedicalExaminationServicesHolder() {
            // Each new instance replaces the previous one here. Nothing in this class clears or
            // restores the field.
            CurrentHolder = this;
        }

        /// <summary>
        /// Builds the age-to-services table entirely from the literals in this method. The incoming
        /// data supplies no service content here; it is only passed to the base OnLoad and then to
        /// SetInnerHashtable.
        /// </summary>
        protected override void OnLoad(Dictionary<string, object> data) {
            // The base OnLoad runs first, receiving the same data dictionary that
            // SetInnerHashtable receives at the end.
            base.OnLoad(data);
            // Dictionary.Add throws ArgumentException when a key is already present, so each age
            // key may be added only once in this method. A repeated key stops the load with that
            // exception before SetInnerHashtable is reached. Only the ages added below get an
            // entry: a key such as 22 or 100 finds no list in this dictionary.
            var innerData = new Dictionary<int, List<MedicalServicesModel>>();

            // List for ages 21 to 33: questionnaire, anthropometry, blood pressure, cholesterol,
            // glucose, relative cardiovascular risk, fluorography, blood count, urine analysis,
            // the smear exam for "женский", and the therapist visit. It has no ECG, no mammography
            // and no ultrasound. List order is the order written, since a List keeps insertion
            // order.
            var preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // Names and preparation texts are verbatim literals and keep their leading and
                    // trailing spaces. Any code that compares or displays them sees those spaces.
                    // The spacing of a given service differs between some of the lists below, so
                    // comparing Name text exactly across age keys does not always match. An empty
                    // PreparationService marks a service with no preparation instructions. Items
                    // that set SexRestriction use "женский" or "мужской". Items that don't set it
                    // leave the property at its default.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня общего холестерина в крови ",
                    PreparationService = @"Кровь для лабораторного исследования рекомендуется сдавать утром, натощак (не менее 8 часов и не более 14 часов голода, питье – вода, в обычном режиме), накануне избегать пищевых перегрузок, приёма алкоголя; не курить минимально в течение 1 часа до исследования. "
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня глюкозы в крови экспресс-методом  ",
                     PreparationService = @"Кровь для лабораторного исследования рекомендуется сдавать утром, натощак (не менее 8 часов и не более 14 часов голода, питье – вода, в обычном режиме), накануне избегать пищевых перегрузок, приёма алкоголя; не курить минимально в течение 1 часа до исследования. "
                },
                new MedicalServicesModel () {

                    Name = @" Определение относительного суммарного сердечно-сосудистого риска  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови ",
                    PreparationService = @"Кровь для лабораторного исследования рекомендуется сдавать утром, натощак (не менее 8 часов и не более 14 часов голода, питье – вода, в обычном режиме), накануне избегать пищевых перегрузок, приёма алкоголя; не курить минимально в течение 1 часа до исследования. "
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @"Перед сбором мочи обязательно следует провести тщательный туалет половых органов."
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // The same list instance is stored under keys 21, 24, 27, 30 and 33. A change made to
            // the list through any one of these keys shows up under all five. To give one of these
            // age groups different services, build a separate list for it rather than editing this
            // shared one.
            innerData.Add(21, preventiveExaminationServices);
            // 24 is 21 plus 3, and the keys of this group step by three up to 33. The order of
            // these Add calls has no effect on lookups, because the table answers by key, so
            // swapping these lines gives the same result. To move a key into another group, remove
            // its line here: adding 24 again anywhere below would raise the duplicate-key
            // exception and stop the load.
            innerData.Add(24, preventiveExaminationServices);
            // Storing one list under several keys does not copy its items either. The eleven
            // MedicalServicesModel objects are also single objects, so setting PreparationService
            // on the item read through key 27 changes what keys 21, 24, 30 and 33 return for that
            // same item.
            innerData.Add(27, preventiveExaminationServices);
            // Removing or inserting an item in the list obtained for 30 changes the Count seen
            // through all five keys. The list holds 11 items, and after one removal through key 30
            // a read through key 21 also finds 10. Only the dictionary entries are separate, so
            // storing a new list under key 30 in innerData would leave the other four keys
            // untouched.
            innerData.Add(30, preventiveExaminationServices);
            // 33 is the last key that receives this 11-item list. The next key, 36, gets a 12-item
            // list built from scratch below, so ages 33 and 36 answer with different list
            // instances. The ECG is the only service present for 36 but absent for 33.
            innerData.Add(33, preventiveExaminationServices);

            // Reassigning the local variable only points it at a new list. The five keys already
            // added keep the earlier instance. Each later block is therefore a complete list
            // written out in full, not a copy of the previous one with edits.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // Same services as the 21–33 list, with one addition: the resting ECG,
                    // restricted to "мужской" and placed after the relative risk item.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня общего холестерина в крови ",
                    PreparationService = @"Кровь для лабораторного исследования рекомендуется сдавать утром, натощак (не менее 8 часов и не более 14 часов голода, питье – вода, в обычном режиме), накануне избегать пищевых перегрузок, приёма алкоголя; не курить минимально в течение 1 часа до исследования. "
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня глюкозы в крови экспресс-методом  ",
                     PreparationService = @"Кровь для лабораторного исследования рекомендуется сдавать утром, натощак (не менее 8 часов и не более 14 часов голода, питье – вода, в обычном режиме), накануне избегать пищевых перегрузок, приёма алкоголя; не курить минимально в течение 1 часа до исследования. "
                },
                new MedicalServicesModel () {

                    Name = @" Определение относительного суммарного сердечно-сосудистого риска  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @"  Электрокардиография (в покое)  ",
                    PreparationService = @"",
                    SexRestriction = @"мужской",
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови ",
                    PreparationService = @"Кровь для лабораторного исследования рекомендуется сдавать утром, натощак (не менее 8 часов и не более 14 часов голода, питье – вода, в обычном режиме), накануне избегать пищевых перегрузок, приёма алкоголя; не курить минимально в течение 1 часа до исследования. "
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @"Перед сбором мочи обязательно следует провести тщательный туалет половых органов."
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // Key 36 is the only one using this list.
            innerData.Add(36, preventiveExaminationServices);

            // List for 39. It drops cholesterol and glucose and keeps the relative risk item. It
            // adds the extended blood count, the biochemical blood analysis, the
            // pancreas/kidney/prostate ultrasound, intraocular pressure, and mammography for
            // "женский". The ECG stays restricted to "мужской".
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The 39 list has 14 items. Its ECG Name starts with one space, while the 36
                    // list's ECG Name starts with two, so an exact string comparison of the two
                    // ECG items returns false even though the text is the same after trimming.
                    // Code that groups services across age keys by Name would need to trim before
                    // it could treat them as one. None of this list's blood tests carries the
                    // fasting text: both the extended blood count and the biochemical analysis
                    // have an empty PreparationService.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Определение относительного суммарного сердечно-сосудистого риска  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография (в покое)  ",
                    PreparationService = @"",
                    SexRestriction = @"мужской",
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови развернутый ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Анализ крови биохимический общетерапевтический ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @"Перед сбором мочи обязательно следует провести тщательный туалет половых органов."
                },
                new MedicalServicesModel () {

                    Name = @" УЗИ поджелудочной железы, почек, простаты. ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления. ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Маммография обеих молочных желез.",
                    PreparationService = @"",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // Key 39 is the first key whose list includes intraocular pressure, the pancreas
            // ultrasound, mammography and the biochemical analysis. Ages 21 to 36 have none of
            // these four items. After 39, intraocular pressure appears in every list through key
            // 99, while the other three are present for some keys and absent for others.
            innerData.Add(39, preventiveExaminationServices);

            // List for 42. Cholesterol and glucose return, and the risk item becomes the absolute
            // cardiovascular risk used in all later lists that have one. It uses the regular blood
            // count, with no biochemical analysis and no ultrasound. Intraocular pressure and
            // mammography stay.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The 42 list has 14 items. Its cholesterol, glucose and regular blood count
                    // items carry the full fasting text again, which no item in the 39 list has.
                    // Item positions shift as a result. Counting from zero, the ECG sits at index
                    // 6 here (questionnaire 0, anthropometry 1, blood pressure 2, cholesterol 3,
                    // glucose 4, risk 5) but at index 4 in the 39 list. Code that picks an item by
                    // position therefore gets a different service depending on the key.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня общего холестерина в крови ",
                    PreparationService = @"Кровь для лабораторного исследования рекомендуется сдавать утром, натощак (не менее 8 часов и не более 14 часов голода, питье – вода, в обычном режиме), накануне избегать пищевых перегрузок, приёма алкоголя; не курить минимально в течение 1 часа до исследования. "
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня глюкозы в крови экспресс-методом  ",
                     PreparationService = @"Кровь для лабораторного исследования рекомендуется сдавать утром, натощак (не менее 8 часов и не более 14 часов голода, питье – вода, в обычном режиме), накануне избегать пищевых перегрузок, приёма алкоголя; не курить минимально в течение 1 часа до исследования. "
                },
                new MedicalServicesModel () {

                    Name = @" Определение абсолютного суммарного сердечнососудистого риска у граждан, не имеющих заболеваний, связанных с атеросклерозом ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография (в покое)  ",
                    PreparationService = @"",
                    SexRestriction = @"мужской",
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови ",
                    PreparationService = @"Кровь для лабораторного исследования рекомендуется сдавать утром, натощак (не менее 8 часов и не более 14 часов голода, питье – вода, в обычном режиме), накануне избегать пищевых перегрузок, приёма алкоголя; не курить минимально в течение 1 часа до исследования. "
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @"Перед сбором мочи обязательно следует провести тщательный туалет половых органов."
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления. ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Маммография обеих молочных желез.",
                    PreparationService = @"",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // Between 39 and 42 the list changes in four places, yet the count stays at 14. The
            // extended blood count, the biochemical analysis and the ultrasound leave.
            // Cholesterol, glucose and the regular blood count enter. The risk item is exchanged
            // one for one, relative wording for absolute. Three items out and three in leave the
            // total unchanged.
            innerData.Add(42, preventiveExaminationServices);

            // List for 45. It has both the regular and the extended blood count, plus the
            // biochemical analysis and the ultrasound. It has the absolute risk item and no
            // cholesterol or glucose.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The 45 list has 15 items and is the only list in this method that holds both
                    // the regular and the extended blood count. Only the regular count carries the
                    // fasting text; the extended count right after it has an empty
                    // PreparationService, so only one item of the pair has preparation text. Its
                    // biochemical Name ends with two spaces, while the 39 list's ends with one, so
                    // those two items do not match by exact Name.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Определение абсолютного суммарного сердечнососудистого риска у граждан, не имеющих заболеваний, связанных с атеросклерозом ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография (в покое)  ",
                    PreparationService = @"",
                    SexRestriction = @"мужской",
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови ",
                    PreparationService = @"Кровь для лабораторного исследования рекомендуется сдавать утром, натощак (не менее 8 часов и не более 14 часов голода, питье – вода, в обычном режиме), накануне избегать пищевых перегрузок, приёма алкоголя; не курить минимально в течение 1 часа до исследования. "
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови развернутый ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Анализ крови биохимический общетерапевтический  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @"Перед сбором мочи обязательно следует провести тщательный туалет половых органов."
                },
                new MedicalServicesModel () {

                    Name = @" УЗИ поджелудочной железы, почек, простаты. ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления. ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Маммография обеих молочных желез.",
                    PreparationService = @"",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // Key 45 maps to 15 items. Start from the 42 list's 14, remove cholesterol and glucose
            // to get 12, then add the extended blood count, the biochemical analysis and the
            // ultrasound to reach 15. The 51 and 54 lists also have 15 items, so the item count
            // alone does not tell which list a key received.
            innerData.Add(45, preventiveExaminationServices);

            // List for 48: the 42 list without cholesterol and glucose.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The 48 list has 12 items, the same count as the 36 list. The ECG is at index
                    // 4 here, against index 6 in the 42 list, because the two fasting blood tests
                    // before it are gone; the items after the risk item keep their order. The
                    // regular blood count and the urine analysis still carry their preparation
                    // texts, and the ECG is still restricted to "мужской".
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Определение абсолютного суммарного сердечнососудистого риска у граждан, не имеющих заболеваний, связанных с атеросклерозом ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография (в покое)  ",
                    PreparationService = @"",
                    SexRestriction = @"мужской",
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови ",
                    PreparationService = @"Кровь для лабораторного исследования рекомендуется сдавать утром, натощак (не менее 8 часов и не более 14 часов голода, питье – вода, в обычном режиме), накануне избегать пищевых перегрузок, приёма алкоголя; не курить минимально в течение 1 часа до исследования. "
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @"Перед сбором мочи обязательно следует провести тщательный туалет половых органов."
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления. ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Маммография обеих молочных желез.",
                    PreparationService = @"",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // Keys 39 to 54 alternate in kind. Keys 42 and 48 use lists without the extended blood
            // tests and the ultrasound, keys 39 and 45 use lists that have them, and 51 and 54
            // both use the kind that has them.
            innerData.Add(48, preventiveExaminationServices);

            // List for 51: the 45 list without the regular blood count, and with the fecal occult
            // blood test placed before the ultrasound.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The 51 list has 15 items: the 45 list's 15, minus the regular blood count,
                    // plus the fecal test. The fecal Name has two spaces between "кровь" and
                    // "иммунохимическим". From 57 on, the fecal Names begin with exactly this
                    // string and continue with a bracketed addition. A prefix match with this Name
                    // therefore finds the later fecal items as well, while an exact match does
                    // not.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Определение абсолютного суммарного сердечнососудистого риска у граждан, не имеющих заболеваний, связанных с атеросклерозом ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография (в покое)  ",
                    PreparationService = @"",
                    SexRestriction = @"мужской",
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови развернутый ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Анализ крови биохимический общетерапевтический  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @"Перед сбором мочи обязательно следует провести тщательный туалет половых органов."
                },
                new MedicalServicesModel () {

                    Name = @" Исследование кала на скрытую кровь  иммунохимическим методом ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" УЗИ поджелудочной железы, почек, простаты. ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления. ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Маммография обеих молочных желез.",
                    PreparationService = @"",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // 51 is the first key whose list has the fecal test, and every later list has it too,
            // through key 99. Its smear exam comes after mammography, the same order used in every
            // list from 39 to 51.
            innerData.Add(51, preventiveExaminationServices);

            // List for 54: the same services as the 51 list, except that the smear exam comes
            // before mammography instead of after it.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                    new MedicalServicesModel () {

                        // The 54 list has 15 items, and its deeper indentation has no effect on
                        // the result. Counting from zero, the smear exam is at index 12 and
                        // mammography at 13, while the 51 list has mammography at 12 and the smear
                        // exam at 13; the therapist visit is last at index 14 in both. The urine
                        // analysis still has its hygiene text, and the ECG is still restricted to
                        // "мужской", as in 51.
                        Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                        PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                    },
                    new MedicalServicesModel () {
                        Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                        PreparationService = @""
                    },
                    new MedicalServicesModel () {
                        Name = @" Измерение артериального давления ",
                        PreparationService = @""
                    },

                    new MedicalServicesModel () {

                        Name = @" Определение абсолютного суммарного сердечнососудистого риска у граждан, не имеющих заболеваний, связанных с атеросклерозом ",
                        PreparationService = @""
                    },
                    new MedicalServicesModel () {

                        Name = @" Электрокардиография (в покое)  ",
                        PreparationService = @"",
                        SexRestriction = @"мужской",
                    },
                    new MedicalServicesModel () {

                        Name = @" Флюорография легких ",
                        PreparationService = @""
                    },
                    new MedicalServicesModel () {

                        Name = @" Клинический анализ крови развернутый ",
                        PreparationService = @""
                    },
                    new MedicalServicesModel () {

                        Name = @" Анализ крови биохимический общетерапевтический  ",
                        PreparationService = @""
                    },
                    new MedicalServicesModel () {

                        Name = @" Общий анализ мочи ",
                        PreparationService = @"Перед сбором мочи обязательно следует провести тщательный туалет половых органов."
                    },
                    new MedicalServicesModel () {

                        Name = @" Исследование кала на скрытую кровь  иммунохимическим методом ",
                        PreparationService = @""
                    },
                    new MedicalServicesModel () {

                        Name = @" УЗИ поджелудочной железы, почек, простаты. ",
                        PreparationService = @""
                    },
                    new MedicalServicesModel () {

                        Name = @" Измерение внутриглазного давления. ",
                        PreparationService = @""
                    },

                    new MedicalServicesModel () {

                        Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                        PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                        SexRestriction = @"женский"
                    },
                    new MedicalServicesModel () {

                        Name = @" Маммография обеих молочных желез.",
                        PreparationService = @"",
                        SexRestriction = @"женский"
                    },
                    new MedicalServicesModel () {

                        Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                        PreparationService = @""
                    }
                };

            // From 54 on, every list that has both female-only items places the smear exam before
            // mammography. Keys 51 and 54 hold the same services. A comparison that walks both
            // lists item by item in order still reports a difference at index 12, although neither
            // list gains or loses a service.
            innerData.Add(54, preventiveExaminationServices);

            // List for 57. The ECG here has no "(в покое)" in its name and no SexRestriction, so
            // from this list on it is not limited to "мужской". The fecal test name also mentions
            // the benzidine or guaiac alternatives. From this list on, every item except the
            // questionnaire and the smear exam has an empty PreparationService, including the
            // urine analysis.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The 57 list has 15 items, and none of them is restricted to "мужской".
                    // Several Names change spacing or punctuation from the 54 list although the
                    // service reads the same. Intraocular pressure loses its final period and ends
                    // with two spaces. The pancreas ultrasound ends with two spaces instead of
                    // one. The biochemical Name ends with one space instead of two. Matching 54
                    // and 57 items by exact Name therefore pairs only some of them.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Определение абсолютного суммарного сердечнососудистого риска у граждан, не имеющих заболеваний, связанных с атеросклерозом ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови развернутый ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Анализ крови биохимический общетерапевтический ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Исследование кала на скрытую кровь  иммунохимическим методом (допускается проведение бензидиновой или гваяковой пробы)   ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" УЗИ поджелудочной железы, почек, простаты.  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },

                new MedicalServicesModel () {

                    Name = @" Маммография обеих молочных желез.",
                    PreparationService = @"",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // The ECG at 57 has no SexRestriction, so whatever rule readers apply to that property
            // treats it like items that never set it, such as the questionnaire. For keys 36 to 54
            // the ECG carries "мужской", and keys 21 to 33 have no ECG item at all.
            innerData.Add(57, preventiveExaminationServices);

            // List for 60: cholesterol, glucose and the regular blood count in place of the
            // extended blood count, biochemical analysis and ultrasound used by 57. The absolute
            // risk item, the fecal test, intraocular pressure and both female-only items are kept.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The 60 list has 15 items: the 57 list's 15, minus the extended blood count,
                    // biochemical analysis and ultrasound (12), plus cholesterol, glucose and the
                    // regular blood count (15). In every list from 21 to 48 that has these three
                    // blood tests, they carry the fasting text, but here each has an empty
                    // PreparationService. Their Names also differ in spacing: cholesterol ends
                    // with two spaces, and glucose has two spaces before "экспресс-методом".
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня общего холестерина в крови  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня глюкозы в крови  экспресс-методом  ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Определение абсолютного суммарного сердечнососудистого риска у граждан, не имеющих заболеваний, связанных с атеросклерозом ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Исследование кала на скрытую кровь  иммунохимическим методом (допускается проведение бензидиновой или гваяковой пробы)   ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },

                new MedicalServicesModel () {

                    Name = @" Маммография обеих молочных желез.",
                    PreparationService = @"",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // From here on, keys alternate between two kinds of list. Keys 60 and 66 use the
            // cholesterol, glucose and regular blood count kind, while 57, 63 and 69 use the
            // extended blood count kind. The same split continues past 72, with 78 on the regular
            // side and 81 on the extended side.
            innerData.Add(60, preventiveExaminationServices);

            // List for 63: the same services in the same order as the 57 list, held in a separate
            // instance.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The 63 list is built from new MedicalServicesModel objects, so neither the
                    // list nor its items are shared with key 57. Changing a Name or
                    // PreparationService through key 57 leaves key 63 unchanged. Keeping 57 and 63
                    // identical means making every edit in both blocks.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },

                new MedicalServicesModel () {

                    Name = @" Определение абсолютного суммарного сердечнососудистого риска у граждан, не имеющих заболеваний, связанных с атеросклерозом ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови развернутый ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Анализ крови биохимический общетерапевтический ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Исследование кала на скрытую кровь  иммунохимическим методом (допускается проведение бензидиновой или гваяковой пробы)   ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" УЗИ поджелудочной железы, почек, простаты.  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },

                new MedicalServicesModel () {

                    Name = @" Маммография обеих молочных желез.",
                    PreparationService = @"",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // Keys 57 and 63 hold equal content in separate objects. Comparing the two lists with
            // == or ReferenceEquals returns false, while an item-by-item comparison of Name,
            // PreparationService and SexRestriction finds no difference.
            innerData.Add(63, preventiveExaminationServices);

            // List for 66: the 60 list without the cardiovascular risk item. From this age on, no
            // list has a risk item.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The 66 list has 14 items, one fewer than the 60 list. The ECG moves from
                    // index 6 to index 5 (questionnaire, anthropometry, blood pressure,
                    // cholesterol, glucose, then ECG). The female-only items keep the
                    // smear-then-mammography order.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня общего холестерина в крови  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня глюкозы в крови  экспресс-методом  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Исследование кала на скрытую кровь  иммунохимическим методом (допускается проведение бензидиновой или гваяковой пробы)   ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },

                new MedicalServicesModel () {

                    Name = @" Маммография обеих молочных желез.",
                    PreparationService = @"",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // 66 is the last key whose list holds cholesterol and glucose together with the
            // female-only items. The later lists that bring cholesterol and glucose back, under
            // keys 78, 84, 90 and 96, have no female-only items.
            innerData.Add(66, preventiveExaminationServices);

            // List for 69: the 63 list without the risk item and without the ultrasound. This is
            // the last list with the smear exam and mammography; the lists for 72 and above have
            // no item restricted to "женский".
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The 69 list has 13 items: the 63 list's 15 minus the risk item and the
                    // ultrasound. With no risk item, the ECG sits at index 3, right after blood
                    // pressure. It has the same position in the 72 list and in the odd-key list.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови развернутый ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Анализ крови биохимический общетерапевтический ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Исследование кала на скрытую кровь  иммунохимическим методом (допускается проведение бензидиновой или гваяковой пробы)   ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Осмотр фельдшером (акушеркой), включая взятие мазка (соскоба) с шейки матки (наружного маточного зева) и цервикального канала на цитологическое исследование  ",
                    PreparationService = @"Забор мазков с шейки матки не проводится во время менструации, при проведении лечения инфекционно-воспалительных заболеваний органов малого таза. Для снижения вероятности получения ложных результатов анализа мазка необходимо исключить половые контакты в течение 2-х суток перед забором мазков, отменить любые вагинальные препараты, спермициды, тампоны и спринцевания.",
                    SexRestriction = @"женский"
                },

                new MedicalServicesModel () {

                    Name = @" Маммография обеих молочных желез.",
                    PreparationService = @"",
                    SexRestriction = @"женский"
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // Of the 13 items for key 69, two set SexRestriction to "женский" and eleven leave it
            // unset; no item sets "мужской". This is the last key at which any item sets
            // SexRestriction.
            innerData.Add(69, preventiveExaminationServices);

            // List for 72. It has the extended blood count, biochemical analysis, fecal test and
            // the pancreas/kidney/prostate ultrasound, followed by the abdominal aorta ultrasound,
            // which appears in no other list. It has no female-only items and no risk item.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The 72 list has 13 items, the same count as the 69 list. It drops the two
                    // female-only items and adds the pancreas ultrasound and the aorta ultrasound.
                    // Its pancreas ultrasound Name ends with one space after the period, like the
                    // 39 to 54 lists, while the 57, 63 and odd-key lists end it with two. Exact
                    // Name matching therefore groups the 72 item with the earlier lists rather
                    // than its neighbours.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови развернутый ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Анализ крови биохимический общетерапевтический ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Исследование кала на скрытую кровь  иммунохимическим методом (допускается проведение бензидиновой или гваяковой пробы)   ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" УЗИ поджелудочной железы, почек, простаты. ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" УЗИ брюшной аорты однократно у мужчин в возрасте 69 или 75 лет, которые когда-либо курили в жизни. ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // 72 is the only key mapped to this list, so the aorta ultrasound can be reached
            // through no other key. Removing or rekeying this Add would take that service out of
            // the table entirely.
            innerData.Add(72, preventiveExaminationServices);

            // List for the even ages 78 to 96. It has cholesterol, glucose, the regular blood
            // count and the fecal test. It has no ultrasound, no biochemical analysis and no
            // female-only items.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // This list has 12 items. Its cholesterol, glucose and regular blood count
                    // have empty PreparationService values, as in the 60 and 66 lists, and use the
                    // same double-spaced Names. Those three items therefore match the 60 and 66
                    // items by exact Name, but not the 21 to 48 versions.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня общего холестерина в крови  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Определение уровня глюкозы в крови  экспресс-методом  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Исследование кала на скрытую кровь  иммунохимическим методом (допускается проведение бензидиновой или гваяковой пробы)   ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // One instance is shared by four keys spaced six years apart: 78, 84 (78 + 6), 90 and
            // 96. Editing the list through one of these keys changes it for all four, the same as
            // with the 21–33 list.
            innerData.Add(78, preventiveExaminationServices);
            // 84 is 78 plus 6. The step of six inside this group leaves the keys in between, 81,
            // 87, 93 and 99, for the next list. Adding one of those four here would make the later
            // Add for the same key throw, and the load would end before SetInnerHashtable.
            innerData.Add(84, preventiveExaminationServices);
            // As with the 21–33 list, the twelve item objects are shared as well. A
            // PreparationService set on the glucose item read through key 90 is what keys 78, 84
            // and 96 return for that item.
            innerData.Add(90, preventiveExaminationServices);
            // 96 is the last even key. Keys 96 and 99 end up with lists of the same length, 12
            // items each, but with different services. This list has cholesterol, glucose and the
            // regular blood count, while the odd-key list has the extended blood count, the
            // biochemical analysis and the ultrasound in their place.
            innerData.Add(96, preventiveExaminationServices);

            // List for the odd ages 81 to 99. It has the extended blood count, biochemical
            // analysis, fecal test and the pancreas/kidney/prostate ultrasound. It has no aorta
            // ultrasound, no cholesterol or glucose, and no female-only items.
            preventiveExaminationServices = new List<MedicalServicesModel> () {

                new MedicalServicesModel () {

                    // The odd-key list has 12 items. It matches the 72 list except that it has no
                    // aorta ultrasound and its pancreas ultrasound Name ends with two spaces
                    // instead of one. Its items are separate objects from the 72 list's, so an
                    // edit made through key 72 does not reach keys 81 to 99.
                    Name = @" Опрос (анкетирование), направленный на выявление хронических неинфекционных заболеваний, факторов риска их развития, потребления наркотических средств и психотропных веществ без назначения врача ",
                    PreparationService = @"Заполните онлайн анкету на сайте, распечатайте её и отдайте Вашему врачу-терапевту. "
                },
                new MedicalServicesModel () {
                    Name = @" Антропометрия (измерение роста стоя, массы тела, окружности талии), расчет индекса массы тела ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {
                    Name = @" Измерение артериального давления ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Электрокардиография ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Флюорография легких ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Клинический анализ крови развернутый ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Анализ крови биохимический общетерапевтический ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Общий анализ мочи ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Исследование кала на скрытую кровь  иммунохимическим методом (допускается проведение бензидиновой или гваяковой пробы)   ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" УЗИ поджелудочной железы, почек, простаты.  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Измерение внутриглазного давления  ",
                    PreparationService = @""
                },
                new MedicalServicesModel () {

                    Name = @" Прием (осмотр) врача-терапевта (I этап) ",
                    PreparationService = @""
                }
            };

            // The odd keys 81, 87, 93 and 99 share this instance, while the even keys 78, 84, 90
            // and 96 share the previous one. Past 78, successive ages three years apart therefore
            // alternate between the two lists: 78 gets the cholesterol/glucose list and 81 gets
            // the extended-blood-count list.
            innerData.Add(81, preventiveExaminationServices);
            // 87 is 81 plus 6, the same step as in the even group. This group also holds the
            // highest key in the table, 99; the lowest, 21, comes from the first group.
            innerData.Add(87, preventiveExaminationServices);
            // Apart from the first group, the eight keys from 78 on are the only ones that share a
            // list with another key. Keys 36 to 72 each have a list of their own.
            innerData.Add(93, preventiveExaminationServices);
            // After this line the table holds 26 keys pointing at 16 distinct list instances: 5
            // keys on the first list, 13 single-key lists, and 4 keys on each of the last two
            // lists (5 + 13 + 4 + 4 = 26).
            innerData.Add(99, preventiveExaminationServices);

            // The dictionary is passed on only after every key has been added. Until this call it
            // is a local that nothing else can reach, so no reader sees a partly filled table from
            // this method. A new age group must be added above this line.
            SetInnerHashtable(data, innerData);
        }
    }
}
