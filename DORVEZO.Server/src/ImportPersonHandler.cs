/*
 * Imports reference and person data for four processes from spreadsheets and XML. Prepare routes
 * each process by name to a method that reads files, validates rows, builds entity objects and
 * queues save or insert subprocesses on the running process. ImportSchools reads the school list
 * from the second sheet of one .xls file, ImportPersons walks a folder of per-school .xls files
 * and hands each to ProcessFile, and ImportLpuSchool turns clinic-to-school pairs from XML into
 * LPU_SCHOOL links. ImportPersonsCheck runs ProcessFile and ImportLpuSchool with a StreamWriter,
 * which makes both write problems to check.log instead of aborting and return before creating any
 * entity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

using ExcelDataReader;

using RaldaVia.Common;
using RaldaVia.Expressions;

using DORVEZO.Entities;

using GEst.Common;
using GEst.Expression;


namespace DORVEZO.Server
{
    /// <summary>
    /// Обработчик процесса ImportPersonsProcess
    /// </summary>
    class ImportPersonHandler : BaseHandler
    {
        /// <summary>
        /// Component key under which this handler is identified, scoped to DORVEZO.
        /// </summary>
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "ImportPersonHandler");

        // ExcelDataReader reads the legacy code pages of .xls files, which .NET serves only through this provider.
        static ImportPersonHandler()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Входы процессов
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            // Starts from the base handler's keys so inherited processes stay registered; the four
            // names added here must match the case labels in Prepare, or a registered process
            // would fall to the default branch and throw.
            List<ProcessKey> schema = base.GetProcessKeys();
            schema.Add(new ProcessKey("ImportSchoolsProcess"));
            schema.Add(new ProcessKey("ImportPersonsProcess"));
            schema.Add(new ProcessKey("ImportLpuSchoolProcess"));
            schema.Add(new ProcessKey("ImportPersonsCheckProcess"));

            return schema;
        }

        /// <summary>
        /// Запустить процесс с именем key, добавить в указанный
        /// отложенный набор выполнения процессов и результатов их
        /// выполнения
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Dispatch is by exact, case-sensitive process name; a name without a case throws
            // NotImplementedException carrying that name.
            switch (process.Name)
            {
                case "ImportSchoolsProcess":
                    ImportSchools(process, processOutput);
                    break;

                case "ImportPersonsProcess":
                    ImportPersons(process, processOutput);
                    break;

                case "ImportLpuSchoolProcess":
                    // A null log selects import mode, where problems go to process.Abort;
                    // ImportPersonsCheck passes a writer instead to get check mode.
                    ImportLpuSchool(process, processOutput, null);
                    break;

                case "ImportPersonsCheckProcess":
                    ImportPersonsCheck(process, processOutput);
                    break;

                default:
                    throw new NotImplementedException(process.Name);
            }
        }

        private void ImportSchools(Process process, ProcessOutput processOutput)
        {
            // The parameter is optional: when it is missing, not a string (the as-cast then gives
            // null) or empty, a fixed default path is used.
            var filePath = process.GetParameterValue("ParamFilePath") as string;
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = @"C:\Import\schools\Школы\киров\schoolboy_19.xls";
            }
            if (!File.Exists(filePath))
            {
                process.Abort($"Указанный файл \"{filePath}\" не существует!");
            }

            // Shared by every school read from this file: the first school creates it and later
            // ones are created inside it, so all queued saves act on one apartment.
            Apartment apartment = null;

            // Trimmed full names already seen in this file; a second row with the same name
            // aborts. The comparison is exact and case-sensitive, and Contains scans the whole
            // list for each row.
            var full_name_Part = new List<string>();

            using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                using (var reader = ExcelReaderFactory.CreateBinaryReader(stream))
                {
                    // The first sheet is passed over entirely: one Read positions on it, then
                    // NextResult moves to the second sheet, which must exist.
                    reader.Read(); //Пропускаем 1 лист
                    if (!reader.NextResult())
                    {
                        throw new Exception($"В файле \"{filePath}\" отсутствует лист, со списком школ.");
                    }

                    // The first row of the second sheet is a header; a sheet with no rows at all
                    // is an error.
                    if (!reader.Read()) //Пропускаем 1 строку
                    {
                        throw new Exception($"Во втором листе нет данных. Файл: {filePath}");
                    }
                    // Columns A to G (indexes 0 to 6) are read below, so a sheet with fewer than
                    // seven columns is rejected before any row is processed.
                    if (reader.FieldCount < 7) throw new Exception($"Во втором листе заполнено меньше 7 колонок. Файл: {filePath}");

                    while (reader.Read())
                    {
                        #region В первых двух столбцах и в пятом столбце данные обязательны
                        // Rows whose column A is null or blank are skipped without a message, so
                        // empty rows between or after the data do not stop the import.
                        string full_name = reader.GetString(0);
                        if (full_name != null && (full_name = full_name.Trim()).Length > 0) //!!! Не делится на пустой код
                        {
                            if (full_name_Part.Contains(full_name))
                            {
                                process.Abort($"Обнаружен дубликат полного наименования школы \"{full_name}\". Файл: {filePath}");
                            }
                            full_name_Part.Add(full_name);
                            
                            //Обязательно заполнен UID
                            string UID = reader.GetString(1);
                            // The UID in column B is required; a null value or one made only of
                            // spaces counts as missing.
                            if (UID == null || (UID = UID.Trim()).Length == 0)
                            {
                                process.Abort($"Не указан UID для школы \"{full_name}\". Файл: {filePath}");
                            }
                            //Необязательно поле ИНН
                            string inn = reader.GetValue(2)?.ToString();

                            //Обязательно заполнено поле Name
                            string name = reader.GetString(3);
                            // The short name in column D is required under the same rule as the
                            // UID.
                            if (name == null || (name = name.Trim()).Length == 0)
                            {
                                process.Abort($"Не указано [Сокращенное наименование контрагента] для школы \"{full_name}\". Файл: {filePath}");
                            }
                            //Необязательно поле OKPO
                            string okpo = reader.GetValue(4)?.ToString();
                            // OKPO in column E is optional; reading it through GetValue and
                            // ToString accepts numeric cells as well as text. Only a non-blank
                            // value is checked, and more than 8 characters after trimming aborts
                            // the import.
                            if (okpo != null && (okpo = okpo.Trim()).Length > 0)
                            {
                                //Длина не превышает 8
                                if (okpo.Length > 8)
                                {
                                    process.Abort($"Длина поля [Код ОКПО] превышает 8 для школы \"{full_name}\". Файл: {filePath}");
                                }
                            }
                            //Необязательно поле kpp
                            string kpp = reader.GetValue(5)?.ToString();
                            // KPP follows the same rule with a 9-character limit; an empty cell
                            // passes through as null, a blank one as an empty string.
                            if (kpp != null && (kpp = kpp.Trim()).Length > 0)
                            {
                                //Длина kpp не превышает 9
                                if (kpp.Length > 9)
                                {
                                    process.Abort($"Длина поля [Код КПП] превышает 9 для школы \"{full_name}\". Файл: {filePath}");
                                }
                            }

                            //Необязательно поле address
                            string address = reader.GetString(6);
                            // Unlike OKPO and KPP, an overlong address is cut to its first 512
                            // characters instead of being rejected.
                            if (address != null && (address = address.Trim()).Length > 0)
                            {
                                //Длина не превышает 512
                                if (address.Length > 512)
                                {
                                    address = address.Substring(0, 512);
                                }
                            }
                            #endregion

                            SCHOOL school = null;
                            if (apartment == null)
                            {
                                school = (SCHOOL)BaseObject.GetInstance(SCHOOL._Entity, true);
                                apartment = school.Apartment;
                            }
                            else
                            {
                                school = (SCHOOL)apartment.GetInstance(SCHOOL._Entity, true);
                            }
                            school.FullName.Value = full_name;
                            school.UID.Value = UID;
                            school.INN.Value = inn;
                            school.Name.Value = name;
                            school.OKPO.Value = okpo;
                            school.KPP.Value = kpp;
                            school.AddressString.Value = address;

                            // Each school is queued as its own SaveProcess on the running process,
                            // after all its fields are set.
                            process.Add(GEst.Processes.SaveProcess.Create(school));
                        }
                    }
                }
            }
            // Marks this process as completed in the output once every row of the sheet has been
            // handled.
            processOutput[process] = true;
        }

        private void ImportPersons(Process process, ProcessOutput processOutput)
        {
            // Same optional-parameter rule as in ImportSchools, here naming a folder instead of a
            // file.
            var filePath = process.GetParameterValue("ParamFolder") as string;
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = @"C:\Import\schools\";
            }
            if (!Directory.Exists(filePath))
            {
                process.Abort($"Указанная папка \"{filePath}\" не существует!");
            }
            // Every matching file in the folder and all its subfolders is handled, in the order
            // GetFiles returns them.
            var fileset = Directory.GetFiles(filePath, "*.xls", SearchOption.AllDirectories);
            if (fileset.Length == 0)
            {
                process.Abort($"В указанной папке \"{filePath}\" не найдены файлы *.xls");
            }

            foreach (var file in fileset)
            {
                // Each file runs in import mode (null log), where its problems go to
                // process.Abort.
                ProcessFile(file, process, processOutput, null);
            }

            processOutput[process] = true;
        }

        /// <summary>
        /// Reads one per-school workbook from its first sheet: row 2 column A names the school,
        /// rows 3 and 4 are passed over, and from row 5 each row with a last and a first name
        /// becomes a PERSON plus a PERSON_SCHOOL link to that school. With checklog null it imports
        /// and reports problems through process.Abort; with a writer it only checks the school name
        /// and row 5, logs what is wrong and returns without creating anything.
        /// </summary>
        private void ProcessFile(string fileName, Process process, ProcessOutput processOutput, StreamWriter checklog)
        {
            using (var stream = File.Open(fileName, FileMode.Open, FileAccess.Read))
            {
                using (var reader = ExcelReaderFactory.CreateBinaryReader(stream))
                {
                    //school -> full_name
                    //Пропускаем 1 строку
                    if (!reader.Read() || !reader.Read())
                    {
                        // The first Read covers the header row and the second lands on row 2; a
                        // file with fewer than two rows stops here in both modes.
                        string Message = $"В файле \"{fileName}\" не указано данные о наименовании школы (столбец А, строка 2).";
                        if(checklog == null)
                        { 
                            process.Abort(Message);
                            return;
                        }
                        else
                        {
                            checklog.WriteLine(Message);
                            return;
                        }
                    }
                    object test = reader.GetValue(2);
                    string full_name = reader.GetString(0) ?? string.Empty;
                    // In check mode a blank school name is logged and the checks still go on with
                    // the remaining steps for this file.
                    if ((full_name = full_name.Trim()).Length == 0)
                    {
                        string Message = $"В файле \"{fileName}\" не указано наименование школы (столбец А, строка 2).";
                        if (checklog == null)
                        {
                            process.Abort(Message);
                        }
                        else
                        {
                            checklog.WriteLine(Message);
                        }
                    }
                    // The school is looked up by the trimmed full name from A2 in the shared
                    // school holder; every person of this file is linked to this one school.
                    var school = SchoolHolder.CurrentHolder.GetSchoolByFullName(full_name);
                    if (school == null)
                    {
                        string Message = $"Указанная школа \"{full_name}\" отсутствует в справочнике школ. Файл \"{fileName}\".";
                        if (checklog == null)
                        {
                            process.Abort(Message);
                        }
                        else
                        {
                            checklog.WriteLine(Message);
                        }
                    }

                    reader.Read(); //Пропускаем 1 строку
                    reader.Read(); //Пропускаем 1 строку

                    // In check mode only the first data row (row 5) is examined: it must have both
                    // last and first name, and the method then returns without reading further
                    // rows or creating objects.
                    if (checklog != null)
                    {
                        if(reader.Read())
                        {
                            var LastVal = reader.GetString(0);
                            var FirstVal = reader.GetString(1);
                            if(LastVal == null || LastVal.Trim().Length == 0 
                                || FirstVal == null || FirstVal.Trim().Length == 0)
                            {
                                checklog.WriteLine($"Отсутсвует Фамилия и Имя в ячейке A5 и B5. Школа \"{full_name}\", файл \"{fileName}\".");
                            }
                        }
                        else
                        {
                            checklog.WriteLine($"Отсутсвует данные о Фамилия и Имя в ячейке A5 и B5. Школа \"{full_name}\", файл \"{fileName}\".");
                        }
                        return;

                    }


                    // One apartment holds all persons and links created from this file.
                    var appartment = new Apartment();
                    while (reader.Read())
                    {
                        //Фамилия
                        //Имя
                        var lastName = reader.GetString(0) ?? string.Empty;
                        var firstName = reader.GetString(1) ?? string.Empty;
                        // A row is imported only when both last and first name are non-blank;
                        // other rows are skipped without a message. Names longer than 128
                        // characters are cut to 128.
                        if ((lastName = lastName.Trim()).Length > 0)
                        {
                            if ((firstName = firstName.Trim()).Length > 0)
                            {
                                if (lastName.Length > 128)
                                {
                                    lastName = lastName.Substring(0, 128);
                                }
                                if (firstName.Length > 128)
                                {
                                    firstName = firstName.Substring(0, 128);
                                }
                            
                            //(если значения полей в строке Excel отсутствуют, считать, что значения во всей строке отсутствует):
                            //Отчество
                            //Пол
                            //Дата рождения 
                            //Серия документа
                            //Номер документа
                            //Дата выдачи документа
                            //класс (Kласc),
                            //Класс (Буква)
                                var middleName = reader.GetString(2) ?? string.Empty;
                                // The middle name is optional: a blank cell stays an empty string
                                // and a value over 128 characters is cut to 128.
                                if ((middleName = middleName.Trim()).Length > 128)
                                {
                                    middleName = middleName.Substring(0, 128);
                                }
                                var sex = reader.GetString(3) ?? string.Empty;
                                // Only the first character of the trimmed value is used when the
                                // sex is set below.
                                sex = sex.Trim();

                                DateTime? birthday = null;
                                // A numeric cell is taken as an OLE Automation date serial, e.g.
                                // 36526 gives 1 Jan 2000; FromOADate throws for serials outside
                                // its range, and the catch leaves the date null. Any other
                                // non-blank text, such as a date cell in its ToString form, goes
                                // through DateTime.TryParse with the current culture, and
                                // unparsable text also leaves it null.
                                var dateStr = reader.GetValue(4)?.ToString();
                                if(dateStr != null)
                                {
                                    if ((dateStr = dateStr.Trim()).Length > 0)
                                    {
                                        if (double.TryParse(dateStr, out double doubleDate))
                                        {
                                            try
                                            {
                                                birthday = DateTime.FromOADate(doubleDate);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        else
                                        {
                                            if (DateTime.TryParse(dateStr, out DateTime tempdate))
                                            {
                                                birthday = tempdate;
                                            }
                                        }
                                    }
                                }

                                // Series and number are kept as text, untrimmed, and cut at 32
                                // characters; a numeric cell arrives in its ToString form.
                                var docSeries = reader.GetValue(5)?.ToString() ?? string.Empty; //!!! Может иметь длину больше 6
                                if (docSeries.Length > 32)
                                {
                                    docSeries = docSeries.Substring(0, 32);
                                }
                                var docNumber = reader.GetValue(6)?.ToString() ?? string.Empty; //!!! Может иметь длину больше 6
                                if (docNumber.Length > 32)
                                {
                                    docNumber = docNumber.Substring(0, 32);
                                }

                                DateTime? docIssueDate = null;
                                // The issue date in column H uses the same numeric-or-text parsing
                                // as the birthday.
                                dateStr = reader.GetValue(7)?.ToString();
                                if (dateStr != null)
                                {
                                    if ((dateStr = dateStr.Trim()).Length > 0)
                                    {
                                        if (double.TryParse(dateStr, out double doubleDate))
                                        {
                                            try
                                            {
                                                docIssueDate = DateTime.FromOADate(doubleDate);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        else
                                        {
                                            if (DateTime.TryParse(dateStr, out DateTime tempdate))
                                            {
                                                docIssueDate = tempdate;
                                            }
                                        }
                                    }
                                }

                                // Class number and letter are read raw here and normalised after
                                // the link is created.
                                var classNumberStr = reader.GetValue(8)?.ToString() ?? string.Empty;
                                var classLetter = reader.GetString(9) ?? string.Empty;

                                // Created inside this file's apartment, so all persons of the file
                                // travel together.
                                PERSON person = (PERSON)appartment.GetInstance(PERSON._Entity, true);

                                person.LastName.Value = SaveNotifyHandler.ImproveName(lastName);
                                person.FirstName.Value = SaveNotifyHandler.ImproveName(firstName);
                                person.MiddleName.Value = SaveNotifyHandler.ImproveName(middleName);

                                // Only the first character of the sex cell decides: four character
                                // codes map to Male and two to Female; anything else, including an
                                // empty cell, leaves Sex unset.
                                char sexLetter = sex.Length > 0 ? sex[0] : '\0';
                                if (sexLetter == '\u041C' || sexLetter == 'M' || sexLetter == 'm' || sexLetter == '\u043C')
                                {
                                    person.Sex.Value = (int)Sex.Male;
                                }
                                else if (sexLetter == '\u0416' || sexLetter == '\u0436')
                                {
                                    person.Sex.Value = (int)Sex.Female;
                                }

                                if (birthday.HasValue)
                                {
                                    // Dates in year 1753 or earlier are not stored, so a parsed
                                    // year of 1700 is dropped while an OA serial of 0 (30 Dec
                                    // 1899) is kept.
                                    if (birthday.Value.Year > 1753)
                                    {
                                        person.Birthday.Value = birthday.Value;
                                    }
                                }
                                person.DocSeries.Value = docSeries;
                                person.DocNumber.Value = docNumber;
                                if (docIssueDate.HasValue)
                                {
                                    if (docIssueDate.Value.Year > 1753)
                                    {
                                        person.DocIssueDate.Value = docIssueDate.Value;
                                    }
                                }

                                // The link is created in the person's apartment, which is this
                                // file's apartment.
                                PERSON_SCHOOL link = (PERSON_SCHOOL)person.Apartment.GetInstance(PERSON_SCHOOL._Entity, true);
                                // Every link starts on today's local date as given by
                                // LocalConfiguration, with the time part removed.
                                link.BeginDate.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local).Date;
                                link.School = school;
                                link.Person = person;


                                classNumberStr = classNumberStr.Trim();
                                // For example "5" gives 5, while "5A" fails TryParse and leaves
                                // ClassNumber unset.
                                if (classNumberStr.Length > 0 && int.TryParse(classNumberStr, out int classNumber))
                                {
                                    link.ClassNumber.Value = classNumber;
                                }
                                classLetter = classLetter.Trim();
                                // The letter is trimmed and cut to 2 characters, e.g. " ABC "
                                // gives "AB"; an empty cell stores an empty string.
                                link.ClassLetter.Value = classLetter.Length > 2 ? classLetter.Substring(0, 2) : classLetter;


                                // Persons and links are queued as KernelInsertProcess, each person
                                // ahead of the link that refers to it.
                                process.Add(GEst.Processes.LowLevel.KernelInsertProcess.Create(person));
                                process.Add(GEst.Processes.LowLevel.KernelInsertProcess.Create(link));

                                

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads clinic-to-school assignments from an XML file of &lt;lpu Name&gt; elements
        /// containing &lt;school uid r&gt; elements and, in import mode, saves one LPU_SCHOOL link
        /// per clinic and school pair. With checklog set it validates the file, logs problems and
        /// returns before looking up any school.
        /// </summary>
        private void ImportLpuSchool(Process process, ProcessOutput processOutput, StreamWriter checklog)
        {
            var filePath = process.GetParameterValue("ParamFilePath") as string;
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = @"C:\Import\schools\lpu_school.xml";
            }
            if (!File.Exists(filePath))
            {
                if (checklog != null)
                {
                    checklog.WriteLine($"Указанный файл \"{filePath}\" не существует!");
                    return;
                }
                process.Abort($"Указанный файл \"{filePath}\" не существует!");
            }

            // Loads every POLITICAL_DISTRICT with only its code attribute; an empty table stops
            // the work before the XML is read.
            var districts = (new Query("DORVEZO.POLITICAL_DISTRICT") { ReturnAttributes = new PathsCollection(POLITICAL_DISTRICT.siaCode) })
                .Run();

            if (districts.Count == 0)
            {
                if(checklog != null)
                { 
                    checklog.WriteLine("В БД отсутствуют районы (POLITICAL_DISTRICT).");
                    return;
                }
                process.Abort("В БД отсутствуют районы (POLITICAL_DISTRICT).");
            }

            // Districts keyed by their code as text; SortedList.Add throws ArgumentException if
            // two districts share a code.
            var districtsByCode = new SortedList<string, POLITICAL_DISTRICT>(districts.Count);
            foreach (POLITICAL_DISTRICT district in districts)
            {
                districtsByCode.Add(district.Code.Value.ToString(), district);
            }

            // Clinic name to (school UID to value of the school's "r" attribute). A clinic name
            // repeated across several <lpu> elements collects all its schools in one inner
            // dictionary.
            var lpu_schools = new Dictionary<string, Dictionary<string, string>>();
            using (var xmlreader = new XmlTextReader(filePath))
            {
                // With no resolver, external entities and DTDs referenced by the file are not
                // fetched.
                xmlreader.XmlResolver = null;
                // The clinic group that <school> elements currently belong to; null outside any
                // <lpu>.
                Dictionary<string, string> lpu = null;
                while (xmlreader.Read())
                {
                    XmlNodeType nodeType = xmlreader.NodeType;
                    if (nodeType == XmlNodeType.Element)
                    {
                        var name = xmlreader.Name;
                        switch (name)
                        {
                            case "lpu":
                                string lpuName = xmlreader.GetAttribute("Name");
                                // A missing or blank Name leaves the previous group current,
                                // because the reset to null comes only after this check passes.
                                if (lpuName == null || (lpuName = lpuName.Trim()).Length == 0)
                                {
                                    var Message = $"Узел <lpu> не содержит атрибута \"Name\" или атрибут пустой. Файл: {filePath}";
                                    if(checklog == null)
                                    {
                                        process.Abort(Message);
                                    }
                                    else
                                    {
                                        checklog.WriteLine(Message);
                                    }
                                    break;
                                }
                                lpu = null;
                                // An earlier <lpu> with the same trimmed name supplies its
                                // existing group instead of a new one.
                                if (!lpu_schools.TryGetValue(lpuName, out lpu))
                                {
                                    lpu = new Dictionary<string, string>();
                                    lpu_schools.Add(lpuName, lpu);
                                }
                                break;

                            case "school":
                                // A <school> outside any <lpu> is an error and is not recorded.
                                if (lpu == null)
                                {
                                    var Message = $"Узел <school> указан без предшествующего узла <lpu>. Файл: {filePath}";
                                    if(checklog == null)
                                    {
                                        process.Abort(Message);
                                    }
                                    else
                                    {
                                        checklog.WriteLine(Message);
                                    }
                                    break;
                                }
                                string UID = xmlreader.GetAttribute("uid");
                                string district = xmlreader.GetAttribute("r");
                                // Duplicate UIDs are detected only within one clinic and compared
                                // exactly, so the same UID under two clinics yields two links. A
                                // <school> without uid gives null here, and ContainsKey then
                                // throws ArgumentNullException.
                                if(!lpu.ContainsKey(UID))
                                {
                                    lpu.Add(UID, district);
                                }
                                else
                                {
                                    var Message = $"Повторная запись школы с UID:{UID}. Файл: {filePath}";
                                    if(checklog == null)
                                    { 
                                        process.Abort(Message);
                                    }
                                    else
                                    {
                                        checklog.WriteLine(Message);
                                    }
                                }
                                break;
                        }
                    }
                    else if (nodeType == XmlNodeType.EndElement)
                    {
                        // A closing </lpu> ends the group; a self-closing <lpu/> reports no
                        // EndElement with XmlTextReader, so it stays current until the next <lpu>.
                        if (xmlreader.Name == "lpu")
                        {
                            lpu = null;
                        }
                    }
                }
            }
            // Check mode stops after parsing: no school is looked up and nothing is created.
            if (checklog != null) return;

            // Each clinic–school pair becomes an LPU_SCHOOL link of the school with that UID.
            var apartment = new Apartment();
            foreach (var lpuSchools in lpu_schools)
            {
                foreach (var schoolDistrict in lpuSchools.Value)
                {
                    // The UID is lower-cased before the lookup, so a file value of ABC is looked
                    // up as abc.
                    var school = SchoolHolder.CurrentHolder.GetValue(schoolDistrict.Key.ToLower(), true);
                    if (school == null)
                    {
                        process.Abort($"Школа с UID:{schoolDistrict.Key} отсутствует в справочнике школ. Файл: {filePath}");
                    }
                    // The school is taken through GetTheSame for the apartment that holds the
                    // links before it is assigned to one.
                    school = school.GetTheSame<SCHOOL>(apartment);
                    var link = (LPU_SCHOOL)apartment.GetInstance(LPU_SCHOOL._Entity, true);
                    link.BeginDate.Value = LocalConfiguration.GetDateTime(DateTimeKind.Local).Date;
                    // The clinic's Name attribute becomes the link's LpuCode.
                    link.LpuCode.Value = lpuSchools.Key;
                    link.School = school;
                    // Links are queued with SaveProcess, one per pair, unlike persons which use
                    // KernelInsertProcess.
                    process.Add(GEst.Processes.SaveProcess.Create(link));
                }
            }
            processOutput[process] = true;
        }

        /// <summary>
        /// Dry run over the same inputs as ImportPersons and ImportLpuSchool: problems are written
        /// to check.log in the scanned folder instead of aborting, and no entity is created.
        /// </summary>
        private void ImportPersonsCheck(Process process, ProcessOutput processOutput)
        {
            var filePath = process.GetParameterValue("ParamFolder") as string;
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = @"C:\Import\schools\";
            }
            if (!Directory.Exists(filePath))
            {
                process.Abort($"Указанная папка \"{filePath}\" не существует!");
            }
            var fileset = Directory.GetFiles(filePath, "*.xls", SearchOption.AllDirectories);
            if (fileset.Length == 0)
            {
                process.Abort($"В указанной папке \"{filePath}\" не найдены файлы *.xls");
            }

            // File.CreateText replaces any earlier check.log in the folder; the using block closes
            // the log even if a check throws.
            using (StreamWriter checklog = File.CreateText(System.IO.Path.Combine(filePath, "check.log")))
            {
                // Start and end lines are stamped with local time in day.month.year
                // hour:minute:second form.
                checklog.WriteLine($"Начало проверки. {DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss")}");
                foreach (var file in fileset)
                {
                    ProcessFile(file, process, processOutput, checklog);
                }
                // The XML check reads the ParamFilePath parameter, not the folder, so it falls
                // back to its own default file.
                ImportLpuSchool(process, processOutput, checklog);
                checklog.WriteLine($"Конец проверки. {DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss")}");
            }

            // Marks the check process completed after both checks have run.
            processOutput[process] = true;
        }
    }
}
