/*
 * Checks entity rules without the network: the defaults a new object gets, SNILS checking on Save,
 * the computed FIO attribute, and a query over a reference path. The constructor registers the
 * schema, and xUnit builds a new instance for each test, so this runs before every test. Objects
 * go in either through Save or straight through KernelInsertProcess.
 */
namespace Dorvezo.Tests;

public class EntityRulesTests
{
	public EntityRulesTests() { Schema.Register(); }

	[Fact]
	public void NewComplaintGetsItsInitializeDefaults()
	{
		var complaint = new COMPLAINT();

		Assert.True(complaint.IsNew);
		Assert.Equal(COMPLAINT._Status._0, complaint.Status.Value);
		Assert.Equal(COMPLAINT._WhoCreated._0, complaint.WhoCreated.Value);
		// The processing deadline of a new complaint is today's date plus 25 days, with no time of
		// day.
		Assert.Equal(DateTime.Now.Date.AddDays(25), complaint.ProcessUpToDT.Value);
		Assert.Null(complaint.CreateUsers);

		// A speciality group is numbered after the largest stored number, from 100 when none is stored.
		var group = new SPECIALITY_GROUP();
		Assert.Equal(100, group.OrderNum.Value);
		group.Save();
		// With the group above stored at 100, the next one gets 200, a step of 100; the asserts
		// expect no group stored before this test.
		Assert.Equal(200, new SPECIALITY_GROUP().OrderNum.Value);
	}

	[Fact]
	public void PersonnelWithBadSnilsIsRefusedAndGoodOneIsStored()
	{
		var bad = new PERSONNEL();
		bad.LastName.Value = "Сидоров";
		// These nine digits come without check digits, so Save must throw and leave nothing in
		// storage.
		bad.SnilsTmp.Value = "123-456-789";
		var refused = Assert.Throws<ValidationException>(() => bad.Save());
		Assert.Contains("СНИЛС", refused.Message);
		Assert.Null(BaseObject.GetInstance(PERSONNEL._Entity, bad.PersonnelID.Value));

		var good = new PERSONNEL();
		good.LastName.Value = "Петров";
		// The last two digits equal the weighted sum of the first nine:
		// 1×9+1×8+2×7+2×6+3×5+3×4+4×3+4×2+5×1 = 95.
		good.SnilsTmp.Value = "112-233-445 95";
		good.Save();
		var stored = (PERSONNEL)BaseObject.GetInstance(PERSONNEL._Entity, good.PersonnelID.Value);
		Assert.Equal("Петров", stored.LastName.Value);
	}

	[Fact]
	public void PersonnelFioIsCalculatedFromTheNameParts()
	{
		var person = new PERSONNEL();
		person.LastName.Value = "Иванов";
		person.FirstName.Value = "Иван";
		person.FatherName.Value = "Иванович";
		Assert.Equal("Иванов Иван Иванович", person.GetAttributeAsString(PERSONNEL.siaFIO));

		person.FatherName.Value = null;
		// With no middle name the FIO is just the two parts, with no trailing space.
		Assert.Equal("Иванов Иван", person.GetAttributeAsString(PERSONNEL.siaFIO));
	}

	[Fact]
	public void QueryOverAReferencePathFindsOnlyTheMatchingObjects()
	{
		string code = Guid.NewGuid().ToString("N");
		var lpu = new REMOTE_LPU();
		lpu.LpuCode.Value = code;
		var other = new REMOTE_LPU();
		other.LpuCode.Value = code + "x";
		var inLpu = new COMPLAINT { RemoteLpu = lpu };
		var elsewhere = new COMPLAINT { RemoteLpu = other };
		foreach (BaseObject bo in new BaseObject[] { lpu, other, inLpu, elsewhere })
			GEst.Processes.LowLevel.KernelInsertProcess.Create(bo).Run();

		// The path goes from the complaint through RemoteLpu to its LpuCode. The other LPU's code
		// adds an "x", so only an exact match finds a single complaint.
		var found = new Query(COMPLAINT._Entity,
			new Criteria { new Criterion(new Path(COMPLAINT.sipRemoteLpu, REMOTE_LPU.siaLpuCode), new ConstOperand(code)) }).Run();

		var complaint = Assert.Single(found);
		Assert.Equal(inLpu.ComplaintID.Value, ((COMPLAINT)complaint).ComplaintID.Value);
	}
}
