/*
 * Tests run the import jobs on files they write into fresh temporary folders: .xls workbooks built
 * byte by byte by Xls, and an XML links file. RunImport sets the job's one path parameter and
 * returns the job's bool output, and the stored rows are then queried back. The site-data job is
 * run against SitePages on the configured SiteDataUrl while Console output is captured.
 */
using System.Configuration;
using System.IO;
using System.Text;
using VCLib.Common;
using DORVEZO.Processes;
using DORVEZO.Server;
using SiteData;
using Path = System.IO.Path;

namespace Dorvezo.Tests;

public class ImportJobsTests
{
	[Fact]
	public void ImportSchoolsProcessStoresTheSchoolsOfTheSecondSheet()
	{
		ServerStart.Host.ToString();
		string uid = Guid.NewGuid().ToString("N");
		string file = Path.Combine(TempFolder(), "schoolboy.xls");
		// The first sheet holds only a summary cell; the schools sit on the second sheet, below a
		// header row.
		File.WriteAllBytes(file, Xls(new[] { Row("Сводка") },
			new[] { Row("Полное наименование", "UID", "ИНН", "Наименование", "ОКПО", "КПП", "Адрес"),
				Row("МБОУ «Школа " + uid + "»", uid, "1655000000", "Школа", "12345678", "165501001", "Казань, ул. Баумана, 1") }));

		Assert.True(RunImport(ImportSchoolsProcess.Name, ImportSchoolsProcess.ParamFilePath, file));

		var school = (SCHOOL)Assert.Single(new Query(SCHOOL._Entity, new Criteria { new Criterion(SCHOOL.siaUID, new ConstOperand(uid)) }).Run());
		Assert.Equal("МБОУ «Школа " + uid + "»", school.FullName.Value);
		Assert.Equal("165501001", school.KPP.Value);
	}

	[Fact]
	public void ImportPersonsProcessStoresThePupilsLinkedToTheirSchool()
	{
		var school = NewSchool();
		string folder = TempFolder();
		// The school's full name is in the second row, the third row is empty, and the pupil row
		// follows the "Фамилия" header. The fifth cell, "40000", is read as the birth date.
		File.WriteAllBytes(Path.Combine(folder, "class3.xls"), Xls(new[] { Row("Школа"), Row(school.FullName.Value, "", ""), Row(), Row("Фамилия"),
			Row("Иванов", "Пётр", "Ильич", "М", "40000", "9205", "123456", "", "3", "Б") }));

		Assert.True(RunImport(ImportPersonsProcess.Name, ImportPersonsProcess.ParamFolder, folder));

		var link = (PERSON_SCHOOL)Assert.Single(new Query(PERSON_SCHOOL._Entity,
			new Criteria { new Criterion(new GEst.Expression.Path(PERSON_SCHOOL.sipSchool, SCHOOL.siaUID), new ConstOperand(school.UID.Value)) }).Run());
		Assert.Equal("Иванов", link.Person.LastName.Value);
		// The asserts expect 40000 to be read as 6 July 2009, and 40001 below as the next day.
		Assert.Equal(new DateTime(2009, 7, 6), link.Person.Birthday.Value);
		Assert.Equal(3, link.ClassNumber.Value);

		// The same cells stored as numbers.
		var other = NewSchool();
		folder = TempFolder();
		File.WriteAllBytes(Path.Combine(folder, "class4.xls"), Xls(new[] { Row("Школа"), Row(other.FullName.Value, "", ""), Row(), Row("Фамилия"),
			Row("Смирнов", "Олег", "", "М", 40001.0, 9205.0, 654321.0, "", 4.0, "А") }));
		Assert.True(RunImport(ImportPersonsProcess.Name, ImportPersonsProcess.ParamFolder, folder));
		var second = (PERSON_SCHOOL)Assert.Single(new Query(PERSON_SCHOOL._Entity, new Criteria { new Criterion(PERSON_SCHOOL.sipSchool, new BaseObjectOperand(other)) }).Run());
		Assert.Equal(new DateTime(2009, 7, 7), second.Person.Birthday.Value);
		Assert.Equal(4, second.ClassNumber.Value);
	}

	[Fact]
	public void ImportLpuSchoolProcessStoresTheClinicSchoolLinks()
	{
		var school = NewSchool();
		var district = new POLITICAL_DISTRICT();
		district.Name.Value = "Вахитовский";
		// A random code from 1,000,000 up keeps this district apart from others already stored.
		district.Code.Value = Random.Shared.Next(1000000, int.MaxValue);
		district.Save();
		string lpuCode = Guid.NewGuid().ToString("N");
		string file = Path.Combine(TempFolder(), "lpu_school.xml");
		// The LPU name is a fresh Guid, so only this link matches the query below.
		File.WriteAllText(file, $"<lpu_school><lpu Name=\"{lpuCode}\"><school uid=\"{school.UID.Value}\" r=\"{district.Code.Value}\"/></lpu></lpu_school>");

		Assert.True(RunImport(ImportLpuSchoolProcess.Name, ImportLpuSchoolProcess.ParamFilePath, file));

		var link = (LPU_SCHOOL)Assert.Single(new Query(LPU_SCHOOL._Entity, new Criteria { new Criterion(LPU_SCHOOL.siaLpuCode, new ConstOperand(lpuCode)) }).Run());
		Assert.Equal(school.UID.Value, link.School.UID.Value);
	}

	[Fact]
	public void ImportPersonsCheckProcessWritesTheProblemsOfTheFilesToCheckLog()
	{
		ServerStart.Host.ToString();
		string folder = TempFolder();
		string name = "Школа " + Guid.NewGuid();
		// The school name is new, so the check must report it as missing from the directory.
		File.WriteAllBytes(Path.Combine(folder, "class5.xls"), Xls(new[] { Row("Школа"), Row(name, "", "") }));
		var process = new Process(ImportPersonsCheckProcess.Name);
		process.SetParameterValue(ImportPersonsCheckProcess.ParamFolder, folder);
		// The folder is new, so this links file does not exist, and its absence must be logged
		// too.
		process.SetParameterValue(ImportLpuSchoolProcess.ParamFilePath, Path.Combine(folder, "lpu_school.xml"));

		// The job returns true even when it found problems; they go to check.log in the checked
		// folder.
		Assert.True((bool)process.Run()[process]);

		string log = File.ReadAllText(Path.Combine(folder, "check.log"));
		Assert.Contains($"Указанная школа \"{name}\" отсутствует в справочнике школ.", log);
		Assert.Contains("lpu_school.xml\" не существует!", log);
	}

	[Fact]
	public void ImportSiteDataFromWWWProcessReadsTheHeadDoctorsFromTheSitePages()
	{
		ServerStart.Host.ToString();
		var console = new StringWriter();
		var was = Console.Out;
		using (new SitePages(ConfigurationManager.AppSettings["SiteDataUrl"]))
		{
			// Output is redirected only around the run and restored in finally, so a failing run
			// cannot leave the console captured.
			Console.SetOut(console);
			try { Assert.True(ImportSiteDataFromWWWProcess.Run()); }
			finally { Console.SetOut(was); }
		}

		Assert.Contains("Сафин Ильдар Маратович", console.ToString());
		Assert.Contains("Гарипова Лилия Рустемовна", console.ToString());
		// The head doctors are checked in the job's console output; the name that must not appear
		// shows that some entries on the pages are left out.
		Assert.DoesNotContain("Петрова", console.ToString());
	}

	static bool RunImport(string name, string parameter, string path)
	{
		var process = new Process(name);
		process.SetParameterValue(parameter, path);
		// The job's output under its own process key is a bool telling whether the import went
		// through.
		return (bool)process.Run()[process];
	}

	static SCHOOL NewSchool()
	{
		ServerStart.Host.ToString();
		var school = new SCHOOL();
		school.UID.Value = Guid.NewGuid().ToString("N");
		school.FullName.Value = "Школа " + school.UID.Value;
		school.Save();
		return school;
	}

	static string TempFolder()
	{
		return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dorvezo-import-" + Guid.NewGuid().ToString("N"))).FullName;
	}

	/// <summary>
	/// An empty call gives an empty row, which writes no cells and leaves a gap in the row numbers.
	/// </summary>
	static object[] Row(params object[] cells) { return cells; }

	/// <summary>An .xls workbook (a BIFF8 stream, which ExcelDataReader's binary reader reads) of text and number cells, one sheet per array.</summary>
	static byte[] Xls(params object[][][] sheets)
	{
		var stream = new MemoryStream();
		var w = new BinaryWriter(stream);
		// Every record is a 2-byte id and a 2-byte length, then the data.
		void Record(int id, byte[] data) { w.Write((ushort)id); w.Write((ushort)data.Length); w.Write(data); }

		Record(0x0809, Bytes((ushort)0x600, (ushort)0x05, 0u, 0u, 0u)); // BOF of the workbook
		var offsets = new List<long>();
		foreach (var sheet in sheets)
		{
			// The data starts 4 bytes after the header, and its first uint is a placeholder for
			// the sheet's position, which is patched below.
			offsets.Add(stream.Position + 4);
			// The sheets are named "Лист1", "Лист2" and so on, in order.
			string name = "Лист" + (offsets.Count);
			Record(0x0085, Bytes(0u, (byte)0, (byte)0, (byte)name.Length, (byte)1, name)); // BOUNDSHEET, its offset set below
		}
		Record(0x000A, new byte[0]);
		for (int i = 0; i < sheets.Length; i++)
		{
			long at = stream.Position;
			stream.Position = offsets[i];
			// The real start of the sheet's records overwrites the placeholder, and writing then
			// resumes at the end of the stream.
			w.Write((uint)at);
			stream.Position = at;
			Record(0x0809, Bytes((ushort)0x600, (ushort)0x10, 0u, 0u, 0u)); // BOF of the sheet
			for (int r = 0; r < sheets[i].Length; r++)
				for (int c = 0; c < sheets[i][r].Length; c++)
					if (sheets[i][r][c] is double number) Record(0x0203, Bytes((ushort)r, (ushort)c, (ushort)0, number)); // NUMBER
					else Record(0x0204, Bytes((ushort)r, (ushort)c, (ushort)0, (ushort)((string)sheets[i][r][c]).Length, (byte)1, sheets[i][r][c])); // LABEL
			Record(0x000A, new byte[0]);
		}
		return stream.ToArray();
	}

	/// <summary>
	/// Each part is written little-endian at its own width, and strings are written as UTF-16 with
	/// no length prefix. Any other part is unboxed as a byte, so an int part throws
	/// InvalidCastException.
	/// </summary>
	static byte[] Bytes(params object[] parts)
	{
		var bytes = new MemoryStream();
		var w = new BinaryWriter(bytes);
		foreach (var part in parts)
			if (part is string s) w.Write(Encoding.Unicode.GetBytes(s));
			else if (part is uint u) w.Write(u);
			else if (part is ushort h) w.Write(h);
			else if (part is double d) w.Write(d);
			else w.Write((byte)part);
		return bytes.ToArray();
	}
}
