/*
 * Fills in map coordinates for a site area or an address. It builds a text address from KLADR
 * region, rajon and city records, sends it to an HTTP geocoder whose base URL comes from the
 * GeocoderUrl app setting, and reads the XML reply. Prepare dispatches on the object's description
 * name: site areas get a bounding box, and addresses get a point plus, where the record lacks
 * them, matched city, street and house values. With the OnlyFormAddress parameter an address is
 * only formatted and no request is made. Results go back as named ProcessOutput entries, and both
 * geocoding paths also queue a GenerateMessageBoxOnClient process carrying either a success text
 * or the error met.
 */
using System.Xml.Linq;
using GEst.Common;
using VCLib.Common;
using GEst.Expression;
using System.Web;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
	internal class GeoCodingProcessHandler : BaseHandler
	{
		public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "GeoCodingProcessHandler");

		/// <summary>
		/// Extends the inherited key list with the single process name GeoCoding.
		/// </summary>
		public override List<ProcessKey> GetProcessKeys()
		{
			List<GEst.Common.ProcessKey> ret = base.GetProcessKeys();
			ret.Add(new ProcessKey("GeoCoding", null));
			return ret;
		}

		/// <summary>
		/// Chooses the work by the object's description name rather than its runtime type, then
		/// casts; any other description aborts the process with an error text.
		/// </summary>
		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			BaseObject bo = (BaseObject)process.Object;
			SITE_AREA SA; ADDRESS AD;
			switch (bo.Description.Name)
			{
				case "DORVEZO.SITE_AREA":
					SA = (SITE_AREA)bo;
					Operation(processOutput, SA);
					break;
				case "DORVEZO.ADDRESS":
					AD = (ADDRESS)bo;
					// Only the parameter's presence counts: any non-null value switches to
					// formatting the address into shrt and lng, with no geocoder call and no
					// message box.
					bool onlyFormAddress = (process.GetParameter("OnlyFormAddress") != null);
					if (onlyFormAddress)
					{
						FormAddressString(processOutput, AD, false);
					}
					else
					{
						Operation(processOutput, AD);
					}
					break;
				default:
					process.Abort("Неверный вызов обработчика процесса.");
					break;
			}
		}

		/// <summary>
		/// Geocodes a site area into a bounding box. It builds a 'region, rajon' or 'region,
		/// [rajon, ]type city' string, requests it, and writes the lowerCorner and upperCorner of
		/// the first Envelope as string arrays under lower and upper.
		/// </summary>
		void Operation(ProcessOutput po, SITE_AREA sa)
		{
			string error = null;
			string message = "Координаты успешно получены.";

			ClientMessageBoxInfo cmbi = new ClientMessageBoxInfo();
			cmbi.Caption = "Получение координат";
			Process msgProcess = new VCLib.Common.Process("GenerateMessageBoxOnClient", cmbi);

			// Each path names a related record read below: the region's KLADR region, the area's
			// rajon and city, and the city's own rajon; they are set as FetchAttributes before
			// Fetch.
			PathsCollection paths = new PathsCollection();
			paths.Add(new GEst.Expression.Path(SITE_AREA.sipSiteRegion, SITE_REGION.sipRegionKLADR, new StepAll()));
			paths.Add(new GEst.Expression.Path(SITE_AREA.sipRajonKLADR, new StepAll()));
			paths.Add(new GEst.Expression.Path(SITE_AREA.sipCityKLADR, new StepAll()));
			paths.Add(new GEst.Expression.Path(SITE_AREA.sipCityKLADR, CITY.sipRajon, new StepAll()));
			sa.FetchAttributes = paths;
			sa.Fetch();

			// Validation stops at the first failing rule: a region is required, and then the XOR
			// requires exactly one of RajonKLADR and CityKLADR, so both set or both empty is
			// rejected.
			if (sa.SiteRegion == null)
			{
				error = "Сначала установите регион.";
			}
			else if (!(((sa.RajonKLADR == null) ^ (sa.CityKLADR == null))))
			{
				error = "Сначала установите строго или район, или город из КЛАДРа.";
			}
			else
			{
				// Region part: the type code picks the wording, e.g. type обл with name Тверская
				// gives 'Тверская область', and a comma separator follows whenever a KLADR region
				// exists.
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				if (sa.SiteRegion.RegionKLADR != null)
				{
					switch (sa.SiteRegion.RegionKLADR.RegionType.Value)
					{
						case "Респ":
							sb.AppendFormat("Республика {0}", sa.SiteRegion.RegionKLADR.Name.Value);
							break;
						case "обл":
							sb.AppendFormat("{0} область", sa.SiteRegion.RegionKLADR.Name.Value);
							break;
						case "Аобл":
							sb.AppendFormat("{0} автономная область", sa.SiteRegion.RegionKLADR.Name.Value);
							break;
						case "край":
							sb.AppendFormat("{0} край", sa.SiteRegion.RegionKLADR.Name.Value);
							break;
						case "округ":
							sb.AppendFormat("{0} округ", sa.SiteRegion.RegionKLADR.Name.Value);
							break;
						case "Чувашия":
							sb.AppendFormat("{0}", sa.SiteRegion.RegionKLADR.Name.Value);
							break;
					}
					sb.Append(", ");
				}
				// A rajon is used instead of a city here; the XOR check above ensures only one of
				// them is set.
				if (sa.RajonKLADR != null)
				{
					sb.AppendFormat("{0} район", sa.RajonKLADR.Name.Value);
				}
				else
				{
					if (sa.CityKLADR.Rajon != null)
					{
						sb.AppendFormat("{0} район, ", sa.CityKLADR.Rajon.Name.Value);
					}
					// The format indices put the type first, e.g. type г and name Тверь give 'г
					// Тверь'.
					sb.AppendFormat("{1} {0}", sa.CityKLADR.Name.Value, sa.CityKLADR.CityType.Value);
				}

				// The geocoder's address (http://geocode-maps.yandex.ru/1.x/) comes from the GeocoderUrl setting.
				string requestString = String.Format("{0}?geocode={1}", System.Configuration.ConfigurationManager.AppSettings["GeocoderUrl"],
					HttpUtility.UrlEncode(sb.ToString().Trim()));

				try
				{
					// XDocument.Load fetches the URL directly; matching on LocalName ignores the
					// reply's XML namespaces, and every Envelope anywhere in the document is
					// collected.
					List<XElement> resultElements = XDocument.Load(requestString).Descendants().Where(i => i.Name.LocalName == "Envelope").ToList();

					if (resultElements.Count == 0)
					{
						error = string.Format("Не удалось определить координаты по строке '{0}'.", sb.ToString());
					}
					else
					{
						// The first Envelope is the one used; the enumerator is kept so a second
						// MoveNext below can tell whether more matches were returned.
						List<XElement>.Enumerator elementsEnumerator = resultElements.GetEnumerator();
						elementsEnumerator.MoveNext();

						XElement element = elementsEnumerator.Current;

						string[] lower = null;
						string[] upper = null;

						// Every descendant is scanned without stopping, so if several corners
						// appear inside the Envelope the last one of each kind is kept; a missing
						// corner leaves null in the output.
						foreach (XElement xElement in element.Descendants())
						{
							if (xElement.Name.LocalName == "lowerCorner")
							{
								// Splitting on single spaces keeps the coordinate pair as strings,
								// e.g. '30.1 56.8' becomes ['30.1', '56.8']; nothing is parsed to
								// numbers.
								lower = xElement.Value.Split(' ');
							}
							if (xElement.Name.LocalName == "upperCorner")
							{
								upper = xElement.Value.Split(' ');
							}
						}
						po["lower"] = lower;
						po["upper"] = upper;

						// More than one Envelope keeps the result but replaces the success text
						// with a note that the first was taken.
						if (elementsEnumerator.MoveNext())
						{
							message = "Найдено несколько координат, соответствующих адресу. Взяты первые.";
						}
					}
				}
				catch (Exception e)
				{
					// Network, XML and other exceptions become the error text, so the request
					// failure is reported through the message box instead of propagating.
					error = string.Format("Произошла ошибка: {0}.", e.Message);
				}
			}

			// A recorded error decides the box; without one, the success or multiple-match message
			// is shown with the information icon.
			if (error != null)
			{
				cmbi.Text = error;
				cmbi.Icon = GEst.Common.UI.MessageBoxIcon.Error;
			}
			else
			{
				cmbi.Text = message;
				cmbi.Icon = GEst.Common.UI.MessageBoxIcon.Information;
			}
			// The message box process is added to the output with itself as key, on success and
			// failure alike.
			po[msgProcess] = msgProcess;
		}

		/// <summary>
		/// Geocodes an address to a point stored under ltd and lng. Where the record lacks them, it
		/// also proposes a city id, street id, house number and the result kind as output entries.
		/// </summary>
		void Operation(ProcessOutput po, ADDRESS ad)
		{
			string error = null;
			string message = "Координаты успешно получены.";

			ClientMessageBoxInfo cmbi = new ClientMessageBoxInfo();
			cmbi.Caption = "Получение координат";
			Process msgProcess = new VCLib.Common.Process("GenerateMessageBoxOnClient", cmbi);

			// Besides the address itself, the city, rajon, region and street records are fetched,
			// because their names are read below.
			PathsCollection paths = new PathsCollection();
			paths.Add(new GEst.Expression.Path(new StepAll()));
			paths.Add(new GEst.Expression.Path(ADDRESS.sipCity, new StepAll()));
			paths.Add(new GEst.Expression.Path(ADDRESS.sipRajon, new StepAll()));
			paths.Add(new GEst.Expression.Path(ADDRESS.sipRegion, new StepAll()));
			paths.Add(new GEst.Expression.Path(ADDRESS.sipStreet, new StepAll()));
			ad.FetchAttributes = paths;
			ad.Fetch(false);
			string addressString = ad.AddressString.Value;

			// A region and a non-empty AddressString are both required before any request is made.
			if (ad.Region == null)
			{
				error = "Сначала установите регион КЛАДР.";
			}
			else if (string.IsNullOrEmpty(addressString))
			{
				error = "Сначала установите полный адрес.";
			}
			else
			{
				// Tokens split on spaces and commas are used only to test whether the region,
				// rajon and city names already appear; Contains compares whole tokens, so a name
				// containing a space never matches and is always prefixed.
				string[] parts = addressString.Split(new[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries);
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// Missing parts are prefixed in region, rajon, city order; e.g. AddressString 'ул
				// Ленина 5' with region Тверская (обл) and city г Тверь gives 'Тверская область,
				// г.Тверь, ул Ленина 5'.
				if (!parts.Contains(ad.Region.Name.Value))
				{
					switch (ad.Region.RegionType.Value)
					{
						case "Респ":
							sb.AppendFormat("Республика {0}", ad.Region.Name.Value);
							break;
						case "обл":
							sb.AppendFormat("{0} область", ad.Region.Name.Value);
							break;
						case "Аобл":
							sb.AppendFormat("{0} автономная область", ad.Region.Name.Value);
							break;
						case "край":
							sb.AppendFormat("{0} край", ad.Region.Name.Value);
							break;
						case "округ":
							sb.AppendFormat("{0} округ", ad.Region.Name.Value);
							break;
						case "Чувашия":
							sb.AppendFormat("{0}", ad.Region.Name.Value);
							break;
					}
					sb.Append(", ");
				}
				if (ad.Rajon != null && !parts.Contains(ad.Rajon.Name.Value))
				{
					sb.AppendFormat("{0} район,", ad.Rajon.Name.Value);
				}
				if (ad.City != null && !parts.Contains(ad.City.Name.Value))
				{
					sb.AppendFormat("{1}.{0},", ad.City.Name.Value, ad.City.CityType.Value);
				}
				// When no part was missing, sb stays empty and the address string is sent
				// unchanged.
				if (sb.Length > 0)
				{
					addressString = string.Format("{0} {1}", sb.ToString(), addressString);
				}

				// results=1 limits the reply to one match, and in any case only the first element
				// of each kind is used below.
				string requestString = String.Format("{0}?results=1&geocode={1}", System.Configuration.ConfigurationManager.AppSettings["GeocoderUrl"],
					HttpUtility.UrlEncode(addressString));

				try
				{
					XDocument xmlDoc = XDocument.Load(requestString);
					// Each list collects one kind of value by local name across the whole reply;
					// only the first entry of each list is read.
					var kinds = xmlDoc.Descendants().Where(i => i.Name.LocalName == "kind").Select(i => new { kind = i.Value }).ToList();
					var poss = xmlDoc.Descendants().Where(i => i.Name.LocalName == "pos").Select(i => new { position = i.Value }).ToList();
					var cities = xmlDoc.Descendants().Where(i => i.Name.LocalName == "LocalityName").Select(i => new { city = i.Value }).ToList();
					var streets = xmlDoc.Descendants().Where(i => i.Name.LocalName == "ThoroughfareName").Select(i => new { street = i.Value }).ToList();
					var houses = xmlDoc.Descendants().Where(i => i.Name.LocalName == "PremiseNumber").Select(i => new { house = i.Value }).ToList();

					// Without a pos element there are no coordinates, so the other values are
					// skipped and an error is reported.
					if (poss.Count == 0)
					{
						error = string.Format("Не удалось определить координаты по строке '{0}'.", addressString);
					}
					else
					{
						if (kinds.Count > 0)
						{
							var kindsEnumerator = kinds.GetEnumerator();
							kindsEnumerator.MoveNext();
							po["kind"] = kindsEnumerator.Current.kind;
						}

						// The city lookup runs only when the address has no city. The reply's
						// first locality name, stripped of settlement words, must match exactly
						// one CITY with ActualStatus 0 in the address's region (and in its rajon,
						// if set); otherwise no cityid is output.
						if (ad.City == null && cities.Count > 0)
						{
							var citiesEnumerator = cities.GetEnumerator();
							citiesEnumerator.MoveNext();
							string cityFound = citiesEnumerator.Current.city;
							// Each Replace removes the word wherever it occurs and Trim drops the
							// leftover spaces, e.g. 'село Ивановка' becomes 'Ивановка'.
							cityFound = cityFound.Replace("город", "").Trim();
							cityFound = cityFound.Replace("село", "").Trim();
							cityFound = cityFound.Replace("деревня", "").Trim();
							cityFound = cityFound.Replace("поселок", "").Trim();

							Criteria criteria = new Criteria();
							criteria.Add(new Criterion(new GEst.Expression.Path(CITY.sipRegion), new BaseObjectOperand(ad.Region)));
							criteria.Add(new Criterion(new GEst.Expression.Path(CITY.siaActualStatus), new ConstOperand(0)));
							if (ad.Rajon != null)
							{
								criteria.Add(new Criterion(new GEst.Expression.Path(CITY.sipRajon), new BaseObjectOperand(ad.Rajon)));
								criteria.Add(new Criterion(new GEst.Expression.Path(CITY.sipRajon, RAJON.siaActualStatus), new ConstOperand(0)));
							}
							criteria.Add(new Criterion(new GEst.Expression.Path(CITY.siaName), new ConstOperand(cityFound)));
							var r = new GEst.Expression.Query("DORVEZO.CITY", criteria).Run();
							// Zero or several matches leave cityid unset.
							if (r.Count == 1)
							{
								po["cityid"] = ((CITY)r[0]).CityID.Value;
							}
						}
						// The street lookup needs a known city and an empty street. The first
						// thoroughfare name, minus street-type words, must match exactly one
						// STREET of that city with ActualStatus 0 for streetid to be output.
						if (ad.City != null && ad.Street == null && streets.Count > 0)
						{
							var streetsEnumerator = streets.GetEnumerator();
							streetsEnumerator.MoveNext();
							string streetFound = streetsEnumerator.Current.street;
							streetFound = streetFound.Replace("улица", "").Trim();
							streetFound = streetFound.Replace("проспект", "").Trim();
							streetFound = streetFound.Replace("проезд", "").Trim();
							streetFound = streetFound.Replace("переулок", "").Trim();

							Criteria criteria = new Criteria();
							criteria.Add(new Criterion(new GEst.Expression.Path(STREET.sipCity), new BaseObjectOperand(ad.City)));
							criteria.Add(new Criterion(new GEst.Expression.Path(STREET.siaActualStatus), new ConstOperand(0)));
							criteria.Add(new Criterion(new GEst.Expression.Path(STREET.siaName), new ConstOperand(streetFound)));

							var r = new GEst.Expression.Query("DORVEZO.STREET", criteria).Run();
							if (r.Count == 1)
							{
								po["streetid"] = ((STREET)r[0]).StreetID.Value;
							}
						}

						// A house number is proposed only when both house and block are empty,
						// taking the first PremiseNumber as text.
						if (string.IsNullOrEmpty(ad.House.Value) && string.IsNullOrEmpty(ad.Block.Value) && houses.Count > 0)
						{
							var housesEnumerator = houses.GetEnumerator();
							housesEnumerator.MoveNext();
							po["house"] = housesEnumerator.Current.house;
						}

						if (poss.Count > 0)
						{
							var possEnumerator = poss.GetEnumerator();
							possEnumerator.MoveNext();
							// The first pos holds two space-separated values: the first token is
							// written as lng and the second as ltd, e.g. '35.9 56.85' gives lng
							// 35.9 and ltd 56.85.
							string[] split = possEnumerator.Current.position.Split(' ');
							po["ltd"] = split[1];
							po["lng"] = split[0];
						}
						else
						{
							error = string.Format("Не найдены координаты по строке '{0}'.", addressString);
						}
					}
				}
				catch (Exception e)
				{
					// Any exception in the request or in the CITY and STREET queries becomes the
					// error text.
					error = string.Format("Произошла ошибка: {0}.", e.Message);
				}
			}

			if (error != null)
			{
				cmbi.Text = error;
				cmbi.Icon = GEst.Common.UI.MessageBoxIcon.Error;
			}
			else
			{
				cmbi.Text = message;
				cmbi.Icon = GEst.Common.UI.MessageBoxIcon.Information;
			}
			// As in the site-area path, the message box process is added in every case, keyed by
			// itself.
			po[msgProcess] = msgProcess;
		}


		/// <summary>
		/// Builds two comma-joined strings from the related records: a short one from rajon, city,
		/// district, street, house and block, and a long one that puts the region, and a ZIP code
		/// if present, in front. With needReturnAddress it returns the long one; otherwise it
		/// writes shrt and lng to the output and returns null.
		/// </summary>
		string FormAddressString(ProcessOutput po, ADDRESS ad, bool needReturnAddress)
		{
			System.Text.StringBuilder shortSb = new System.Text.StringBuilder();
			System.Text.StringBuilder longSb = new System.Text.StringBuilder();

			//	1
			//	region
			string regName = ad.GetAttributeAsString(new GEst.Expression.Path(ADDRESS.sipRegion, REGION.siaName));
			// Region name and type are read through attribute paths, and the type code is compared
			// case-insensitively; AO is accepted alongside Аобл, and an unknown type leaves the
			// bare name.
			string regType = ad.GetAttributeAsString(new GEst.Expression.Path(ADDRESS.sipRegion, REGION.siaRegionType));
			string reg;
			if (string.Compare(regType, "AO", true) == 0 || string.Compare(regType, "Аобл", true) == 0)
			{
				reg = String.Format("{0} автономная область", regName);
			}
			else if (string.Compare(regType, "край", true) == 0)
			{
				reg = String.Format("{0} край", regName);
			}
			else if (string.Compare(regType, "обл", true) == 0)
			{
				reg = String.Format("{0} область", regName);
			}
			else if (string.Compare(regType, "округ", true) == 0)
			{
				reg = String.Format("{0} округ", regName);
			}
			else if (string.Compare(regType, "Респ", true) == 0)
			{
				reg = String.Format("Республика {0}", regName);
			}
			else
			{
				reg = regName;
			}
			// Every part is written with a leading ', ', so the long string always starts with
			// one, and that first separator is cut off below.
			longSb.AppendFormat(", {0}", reg);


			//	2
			//	rajon
			if (ad.Rajon != null)
			{
				shortSb.AppendFormat(", {0} район", ad.Rajon.Name.Value);
			}

			//	3
			//	city
			if (ad.City != null)
			{
				string name = ad.City.Name.Value;
				string type = ad.City.CityType.Value;
				string cityStr;
				// City types of up to three characters are joined to the name by a dot, e.g. г and
				// Тверь give 'г.Тверь'; longer types get a space.
				if (type.Length <= 3)
				{
					cityStr = string.Format("{0}.{1}", type, name);
				}
				else
				{
					cityStr = string.Format("{0} {1}", type, name);
				}
				shortSb.AppendFormat(", {0}", cityStr);
			}

			// 4
			// district
			if (ad.District != null)
			{
				string name = ad.District.Name.Value;
				string str;
				// District types use a different threshold: a single character takes a dot,
				// anything longer takes a space, and a null type leaves only the name.
				if (ad.District.DistrictType.Value != null)
				{
					string type = ad.District.DistrictType.Value;
					if (ad.District.DistrictType.Value.Length > 1)
					{
						str = string.Format("{0} {1}", type, name);
					}
					else
					{
						str = string.Format("{0}.{1}", type, name);
					}
				}
				else
				{
					str = name;
				}
				shortSb.AppendFormat(", {0}", str);
			}

			// 5
			// street
			if (ad.Street != null)
			{
				string name = ad.Street.Name.Value;
				string type = ad.Street.StreetType.Value;
				string str;
				if (type.Length <= 3)
				{
					str = string.Format("{0}.{1}", type, name);
				}
				else
				{
					str = string.Format("{0} {1}", type, name);
				}
				shortSb.AppendFormat(", {0}", str);
			}

			// 6
			// house
			if (!string.IsNullOrEmpty(ad.House.Value))
			{
				shortSb.AppendFormat(", д.{0}", ad.House.Value);
			}

			// 7
			// block
			if (!string.IsNullOrEmpty(ad.Block.Value))
			{
				shortSb.AppendFormat(", корпус {0}", ad.Block.Value);
			}

			// The short parts are appended after the region, so the long string is the region
			// followed by the short string.
			longSb.Append(shortSb);
			string ShortAddress = shortSb.ToString();
			string LongAddress = longSb.ToString();
			// Remove(0, 2) drops the leading ', ', e.g. ', г.Тверь, д.5' becomes 'г.Тверь, д.5';
			// with no parts the short string stays empty.
			if (ShortAddress.StartsWith(","))
			{
				ShortAddress = ShortAddress.Remove(0, 2).Trim();
			}
			if (LongAddress.StartsWith(","))
			{
				LongAddress = LongAddress.Remove(0, 2).Trim();
			}
			// The ZIP code goes in front of the long address only, separated by a space.
			if (!ad.ZIPCode.IsNull && !string.IsNullOrEmpty(ad.ZIPCode.Value))
			{
				LongAddress = string.Format("{0} {1}", ad.ZIPCode.Value, LongAddress);
			}
			if (needReturnAddress)
			{
				return LongAddress;
			}
			else
			{
				// Here lng holds the formatted long address, not the longitude written by the
				// geocoding path; Prepare runs only one of the two paths per call.
				po["shrt"] = ShortAddress;
				po["lng"] = LongAddress;
			}
			return null;
		}
	}
}
