/*
 * Tests run the EMDR integration processes against an EMDR Registry that listens on the configured
 * EmdrUrl and serves the given EmdrDocument objects. Each process runs inside the using block, so
 * the registry is up for the whole call and disposed right after. The processes' outputs are read
 * back as SearchRegistryMessage, EmdrMetaData, Error or a Base64 string. Every document gets a
 * random id and number, and each test uses a patient SNILS of its own, so documents cannot match
 * across tests.
 */
using System.Configuration;
using DORVEZO.Entities.Messaging;
using DORVEZO.Entities.Processes;
using EmdrRegistry;

namespace Dorvezo.Tests;

public class EmdrTests
{
	[Fact]
	public void SearchRegistryItemProcessAnswersThePatientsDocuments()
	{
		string snils = Snils();
		var first = Document(snils);
		var second = Document(snils);
		// Only the second document has a StoreTillDate, so the check below shows that this field
		// is carried into the matches.
		second.StoreTillDate = new DateTime(2040, 1, 31);

		// The SNILS is sent in grouped form: digits "12345678901" become "123-456-789 01", while
		// the registry holds the bare digits; the search has to match them anyway.
		var message = new SearchRegistryMessage { PatientSnils = snils.Substring(0, 3) + "-" + snils.Substring(3, 3) + "-" + snils.Substring(6, 3) + " " + snils.Substring(9) };
		var process = EMDRIntegrationProcess.CreateSearchRegistryItemProcess(message);
		object output;
		// The third document belongs to another SNILS and must not appear among the matches.
		using (new Registry(ConfigurationManager.AppSettings["EmdrUrl"], new[] { first, second, Document(Snils()) }))
			output = process.Run()[process];

		var matches = ((SearchRegistryMessage)output).Matches;
		Assert.Equal(new[] { first.EmdrId, second.EmdrId }, matches.SearchMatchesList.Select(m => m.EmdrID));
		Assert.Equal(first.RegistrationDate, matches.SearchMatchesList[0].RegistrationDate);
		Assert.Equal(second.StoreTillDate, matches.SearchMatchesList[1].StoreTillDate);
		Assert.False(matches.MetchesPage.HasNext);
	}

	[Fact]
	public void SearchRegistryItemProcessAnswersTheRestOnTheSecondPage()
	{
		string snils = Snils();
		var documents = new[] { Document(snils), Document(snils), Document(snils) };

		// With two items per page, three documents give two on page one and the third alone on
		// page two, which is also the last page, so HasNext is false.
		var message = new SearchRegistryMessage { PatientSnils = snils, Page = 2 };
		var process = EMDRIntegrationProcess.CreateSearchRegistryItemProcess(message);
		object output;
		using (new Registry(ConfigurationManager.AppSettings["EmdrUrl"], documents) { ItemsPerPage = 2 })
			output = process.Run()[process];

		var matches = ((SearchRegistryMessage)output).Matches;
		Assert.Equal(documents[2].EmdrId, Assert.Single(matches.SearchMatchesList).EmdrID);
		Assert.False(matches.MetchesPage.HasNext);
	}

	[Fact]
	public void GetMetaDataProcessAnswersTheDocumentsMetadata()
	{
		var document = Document(Snils());

		var process = EMDRIntegrationProcess.GetGetMetaDataProcess(document.EmdrId);
		object output;
		using (new Registry(ConfigurationManager.AppSettings["EmdrUrl"], new[] { document }))
			output = process.Run()[process];

		var metadata = (EmdrMetaData)output;
		Assert.Equal(document.PatientSnils, metadata.patientSnilsField);
		Assert.Equal(document.DocumentNumber, metadata.documentNumberField);
		Assert.Equal(document.Organization, metadata.organizationField);
		Assert.Equal(document.CreationDate, metadata.creationDateField);
		// The version 3 set in Document must come back in the metadata.
		Assert.Equal(3, metadata.documentVersionField);
	}

	[Fact]
	public void DemandContentProcessAnswersTheRegistrysRefusalOfAnUnknownDocument()
	{
		var emdrId = Guid.NewGuid().ToString();

		var process = EMDRIntegrationProcess.DemandContentProcess(emdrId);
		object output;
		using (new Registry(ConfigurationManager.AppSettings["EmdrUrl"], new[] { Document(Snils()) }))
			output = process.Run()[process];

		var error = (Error)output;
		// The registry's refusal is answered as an Error object, not as an exception: code "500",
		// with the NOT_FOUND reason and the requested id in its message.
		Assert.Equal("500", error.Code);
		Assert.Contains("NOT_FOUND", error.Message);
		Assert.Contains(emdrId, error.Message);
	}

	[Fact]
	public void DemandContentProcessAnswersTheDocumentTheRegistrySendsToTheServedCallback()
	{
		var document = Document(Snils());

		var process = EMDRIntegrationProcess.DemandContentProcess(document.EmdrId);
		object output;
		using (new Registry(ConfigurationManager.AppSettings["EmdrUrl"], new[] { document }))
			output = process.Run()[process];

		// The content that reaches the served callback is answered as the Base64 text of the
		// document's bytes.
		Assert.Equal(Convert.ToBase64String(document.Content), output);
	}

	static EmdrDocument Document(string snils)
	{
		// Every test builds a document through here, so this read starts the host for all of them.
		ServerStart.Host.ToString();
		return new EmdrDocument
		{
			EmdrId = Guid.NewGuid().ToString(),
			DocumentVersion = 3,
			Kind = "1.2.643.5.1.13.13.11.1522.1",
			Organization = "1.2.643.5.1.13.13.12.2.16.1084",
			DocumentNumber = "N-" + Guid.NewGuid().ToString("N").Substring(0, 8),
			CreationDate = new DateTime(2024, 3, 5, 10, 30, 0),
			RegistrationDate = new DateTime(2024, 3, 6, 9, 15, 0),
			PatientSnils = snils,
			ContentType = "application/pdf",
			Content = Guid.NewGuid().ToByteArray(),
		};
	}

	/// <summary>
	/// Each of the first 11 bytes of a new Guid gives one digit as its value mod 10; byte 171, for
	/// example, gives '1'.
	/// </summary>
	static string Snils() { return string.Concat(Guid.NewGuid().ToByteArray().Take(11).Select(b => (char)('0' + b % 10))); }
}
