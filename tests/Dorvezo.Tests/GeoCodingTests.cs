/*
 * Tests run the GeoCoding process on a saved SITE_AREA or ADDRESS. A GazetteerGeocoder listens on
 * the configured GeocoderUrl for the length of the run. Region starts the host and stores the
 * region the other objects hang from, and the outputs are read by key from the ProcessOutput.
 */
using System.Configuration;
using VCLib.Common;
using Geocoder;

namespace Dorvezo.Tests;

public class GeoCodingTests
{
	[Fact]
	public void GeoCodingOfASiteAreaAnswersTheCornersOfItsCity()
	{
		var region = Region();
		var siteRegion = new SITE_REGION();
		siteRegion.Code.Value = Guid.NewGuid().ToString("N");
		siteRegion.RegionKLADR = region;
		siteRegion.Save();
		var area = new SITE_AREA();
		area.Name.Value = "Казань " + Guid.NewGuid();
		area.SiteRegion = siteRegion;
		area.CityKLADR = City(region);
		area.Save();

		var output = GeoCoding(area);

		// The corners come back as two-element string arrays, in the order these asserts expect
		// for what the geocoder answers for the city.
		Assert.Equal(new[] { "48.820045", "55.604469" }, (string[])output["lower"]);
		Assert.Equal(new[] { "49.375287", "55.935353" }, (string[])output["upper"]);
	}

	[Fact]
	public void GeoCodingOfAnAddressAnswersItsPointStreetAndHouse()
	{
		var region = Region();
		var city = City(region);
		var street = new STREET();
		street.Name.Value = "Баумана";
		street.City = city;
		street.Save();
		var address = new ADDRESS();
		address.Region = region;
		address.City = city;
		address.AddressString.Value = "ул. Баумана, д. 19";
		address.Save();

		var output = GeoCoding(address);

		// The point, its kind and house come from the geocoder. The street id is found among the
		// streets stored for the city, which is why Баумана is saved first.
		Assert.Equal("55.789727", output["ltd"]);
		Assert.Equal("49.115219", output["lng"]);
		Assert.Equal("house", output["kind"]);
		Assert.Equal(street.StreetID.Value, output["streetid"]);
		Assert.Equal("19", output["house"]);
	}

	/// <summary>Runs GeoCoding on the object against the geocoder stand-in, as the client's button does.</summary>
	static ProcessOutput GeoCoding(BaseObject obj)
	{
		// Returning inside the using block lets Run finish before the geocoder is disposed.
		using (new GazetteerGeocoder(ConfigurationManager.AppSettings["GeocoderUrl"]))
			return new Process("GeoCoding", obj).Run();
	}

	static REGION Region()
	{
		// Every geocoding test begins with Region, so this read starts the host for both.
		ServerStart.Host.ToString();
		var region = new REGION();
		region.Name.Value = "Татарстан";
		region.RegionType.Value = "Респ";
		region.Save();
		return region;
	}

	static CITY City(REGION region)
	{
		var city = new CITY();
		city.Name.Value = "Казань";
		city.CityType.Value = "г";
		city.Region = region;
		city.Save();
		return city;
	}
}
