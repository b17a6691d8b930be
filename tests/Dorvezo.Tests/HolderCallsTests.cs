/*
 * Exercises the holders the portal and the mobile apps call, each reached through its
 * CurrentHolder on the started host. A test saves entities and then checks the holder's lookup;
 * where the holder serves from a cache, CI.Refresh is called first so that it reloads. The
 * session-file test makes fresh holders through a subclass that calls the protected OnStop and
 * OnStart the way the host does. It then puts the host's holder back and deletes the file. Helpers
 * build unsaved logins, saved regions and specialities, and a whole active site with its group,
 * area and region.
 */
using DORVEZO.Server;
using GEst.Processes.LowLevel;
using VCLib.SDProcessing;

namespace Dorvezo.Tests;

/// <summary>The public calls of the holders that the portal and the mobile apps use, on the started server.</summary>
public class HolderCallsTests
{
	public HolderCallsTests() { ServerStart.Host.ToString(); }

	[Fact]
	public void PortalSessionGivesItsUserUntilTheUserIsKicked()
	{
		var holder = PortalUsersHolder.CurrentHolder;
		var login = NewLogin();
		// Two sessions for one login let the test check that kicking the user ends both.
		Guid sid = holder.CreateSession(login);
		Guid second = holder.CreateSession(login);

		Assert.Same(login, holder.GetSessionUser(sid));
		// KickUser returns how many sessions it removed, two here.
		Assert.Equal(2, holder.KickUser(login.LoginInfoID.Value));
		Assert.Null(holder.GetSessionUser(sid));
		Assert.Null(holder.GetSessionUser(second));
	}

	[Fact]
	public void PortalSessionsAreKeptInTheirFileAcrossARestart()
	{
		var started = PortalUsersHolder.CurrentHolder;
		// The session file lies next to the assembly that defines the holder.
		string file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(PortalUsersHolder).Assembly.Location), "pu_sessions.cache");
		try
		{
			var login = NewLogin();
			var before = new RestartedPortalUsersHolder();
			Guid sid = before.CreateSession(login);
			// Stopping writes out the sessions held, and a fresh holder started afterwards must
			// find this session from that file.
			before.StopAsHost();

			var after = new RestartedPortalUsersHolder();
			after.StartAsHost();
			var user = after.GetSessionUser(sid);
			after.StopAsHost();

			// The user is compared by id and login, not by reference, because it was read back
			// from the file.
			Assert.Equal(login.LoginInfoID.Value, user.LoginInfoID.Value);
			Assert.Equal(login.Login.Value, user.Login.Value);
		}
		finally
		{
			// The holder the host started is put back whatever the restarted holders did to
			// CurrentHolder, and the file is deleted so no later run inherits its sessions.
			PortalUsersHolder.CurrentHolder = started;
			System.IO.File.Delete(file);
		}
	}

	[Fact]
	public void IdlePortalSessionIsRemovedByTheCleaner()
	{
		var holder = PortalUsersHolder.CurrentHolder;
		Guid idle = holder.CreateSession(NewLogin());
		Guid active = holder.CreateSession(NewLogin());
		// This makes the session one minute older than the session timeout allows, while the other
		// session stays fresh.
		holder[idle].LastAction = DateTime.Now.AddMinutes(-PortalUsersHolder.sessionTimeMinutes - 1);

		// The wait allows three cleaner periods, checked every 100 ms; the assert fails if no
		// cleaning pass removed the session by then.
		var until = DateTime.Now.AddSeconds(3 * PortalUsersHolder.cleanInactiveUsersPeriodSeconds);
		while (holder[idle] != null && DateTime.Now < until) Thread.Sleep(100);

		Assert.Null(holder[idle]);
		Assert.NotNull(holder.GetSessionUser(active));
	}

	[Fact]
	public void EsiaStateGivesBackTheDataFirstAddedUnderIt()
	{
		string state = Guid.NewGuid().ToString();
		var first = DataObject.GetNewInstance("esia");
		EsiaHolder.CurrentHolder.Add(state, first);
		// A second Add under the same state must not replace the data stored first.
		EsiaHolder.CurrentHolder.Add(state, DataObject.GetNewInstance("esia"));

		Assert.True(EsiaHolder.CurrentHolder.TryGetValue(state, out var found));
		Assert.Same(first, found);
		Assert.False(EsiaHolder.CurrentHolder.TryGetValue(Guid.NewGuid().ToString(), out _));
	}

	[Fact]
	public void CacheUpdateListNamesTheCacheOfAChangedEntity()
	{
		var holder = VersionHolder.CurrentHolder;
		// Version "0" lists every cache and gives back the current version for the next call.
		Assert.True(holder.GetCacheUpdateList("0", out string version, out var all));
		Assert.Contains("lpu_list", all);
		Thread.Sleep(20);
		holder.GetCacheUpdateList(version, out _, out var unchanged);
		// Since nothing changed after that version, the LPU cache must not be listed.
		Assert.DoesNotContain("lpu_list", unchanged);

		var lpu = new REMOTE_LPU();
		lpu.LpuCode.Value = Guid.NewGuid().ToString("N");
		// A REMOTE_LPU inserted straight through the kernel must still mark the LPU cache as
		// changed.
		KernelInsertProcess.Create(lpu).Run();

		// Asking from the same older version now lists the LPU cache.
		Assert.True(holder.GetCacheUpdateList(version, out _, out var changed));
		Assert.Contains("lpu_list", changed);
	}

	[Fact]
	public void GlobalSitesListASavedActiveSite()
	{
		var site = NewSite();
		var counter = new SITE_COUNTER { SiteGroup = site.SiteGroup };
		counter.JavaScriptCode.Value = "count()";
		counter.Scheme.Value = 1;
		counter.Position.Value = 0;
		counter.Save();

		var listed = SiteHolder.CurrentHolder.GetGlobalSites().GetList("sites");

		// Other saved sites may be listed too, so the entry is picked out by this site's unique
		// domain.
		var entry = Assert.Single(listed, s => s.GetString("DomainName") == site.DomainName.Value);
		Assert.Equal(site.SiteID.Value, entry.GetGuid("SiteID"));
		Assert.Equal(site.SiteGroup.SiteArea.SiteRegion.SiteRegionID.Value, entry.GetGuid("SiteRegionID"));
		Assert.Equal(site.SiteGroup.Title.Value, entry.GetString("Title"));
		// MarkCripto and the counter's script come from the site group, not from the site record.
		Assert.Equal("mark", entry.GetString("MarkCripto"));
		Assert.Equal("count()", Assert.Single(entry.GetList("counters")).GetString("jscode"));
	}

	[Fact]
	public void RegionsAndCitiesGiveTheAreaWithItsSiteDomain()
	{
		var site = NewSite();
		var area = site.SiteGroup.SiteArea;

		var result = SiteAreaHolder.CurrentHolder.GetRegionsAndCities(site.DomainName.Value, true);

		Assert.Equal(site.SiteID.Value.ToString(), result.GetString("site_id"));
		var region = Assert.Single(result.GetList("RegionsList"), r => r.GetString("region_code") == area.SiteRegion.Code.Value);
		var city = Assert.Single(region.GetList("CitiesList"));
		Assert.Equal(area.SiteAreaID.Value.ToString(), city.GetString("Guid"));
		Assert.Equal(site.SiteGroup.DomainName.Value, city.GetString("domain_name"));
	}

	[Fact]
	public void GlobalFilesGiveTheStoredFilesTheCallerLacks()
	{
		var file = new SITE_CONTENT_FILE();
		file.Name.Value = Guid.NewGuid().ToString("N") + ".png";
		file.Content.Value = new byte[] { 1, 2, 3 };
		file.Save();
		var request = DataObject.GetNewInstance("request");

		var files = SiteContentFileHolder.CurrentHolder.GetGlobalFiles(request).GetList("files");
		Assert.Equal(file.Name.Value, Assert.Single(files, f => f.GetGuid("fileid") == file.FileID.Value).GetString("filenm"));

		request.SetList("files").Add("file").SetString("name", file.Name.Value);
		files = SiteContentFileHolder.CurrentHolder.GetGlobalFiles(request).GetList("files");
		Assert.DoesNotContain(files, f => f.GetGuid("fileid") == file.FileID.Value);
	}

	[Fact]
	public void RegionalAdministratorHasTheHigherPrivilegesInItsRegion()
	{
		var login = NewLogin();
		login.Save();
		var region = NewRegion();
		var acl = new ACL { LoginInfo = login, SiteRegion = region };
		// The ACL holds privilege 101, and asking with threshold 150 must return this region; the
		// holder's cache is refreshed after the save so it sees the ACL.
		acl.Privilege.Value = 101;
		acl.Save();
		PrivilegesHolder.CurrentHolder.CI.Refresh();

		Assert.Equal(new[] { region.SiteRegionID.Value }, PrivilegesHolder.CurrentHolder.GetRegionsWithPrivilege(login, 150));
	}

	[Fact]
	public void DiscussionsOfARegionComeWithTheirMessageCount()
	{
		var region = NewRegion();
		var discussion = new DISCUSSION { SiteRegion = region };
		discussion.Theme.Value = "Тема " + region.Code.Value;
		discussion.Save();
		// One message is saved before the refresh and one is inserted after it, and the count of 2
		// shows the later insert is counted without another refresh.
		new DISCUSSION_MESSAGE { Discussion = discussion }.Save();
		DiscussionsHolder.CurrentHolder.CI.Refresh();
		KernelInsertProcess.Create(new DISCUSSION_MESSAGE { Discussion = discussion }).Run();

		var listed = DiscussionsHolder.CurrentHolder.GetDiscussionsDataObject(region.SiteRegionID.Value).GetList("discussions");

		var entry = Assert.Single(listed);
		Assert.Equal(discussion.DiscussionID.Value, entry.GetGuid("dis_id"));
		Assert.Equal(discussion.Theme.Value, entry.GetString("theme"));
		Assert.Equal(2, entry.GetInt("mes_count"));
	}

	[Fact]
	public void SchoolIsFoundByItsFullNameOnceSaved()
	{
		var school = new SCHOOL();
		// The UID is upper-cased; the lookup below goes by full name only.
		school.UID.Value = Guid.NewGuid().ToString("N").ToUpper();
		school.FullName.Value = "Школа " + school.UID.Value;
		school.Save();

		Assert.Equal(school.SchoolID.Value, SchoolHolder.CurrentHolder.GetSchoolByFullName(school.FullName.Value).SchoolID.Value);
	}

	[Fact]
	public void PersonnelSavedAfterTheStartIsFoundByItsSnils()
	{
		var personnel = new PERSONNEL();
		personnel.LastName.Value = "Смирнов";
		personnel.Save();

		// No SNILS is set, so whatever Snils holds after Save is the key the holder must find it
		// by.
		Assert.Equal(personnel.PersonnelID.Value, PersonnelHolder.CurrentHolder.GetSnils(personnel.Snils.Value).PersonnelID.Value);
	}

	[Fact]
	public void PersonnelWorkplaceIsFoundBySnilsAndSpecialityAfterARefresh()
	{
		var speciality = NewSpeciality();
		var lpu = new REMOTE_LPU();
		lpu.LpuCode.Value = Guid.NewGuid().ToString("N");
		lpu.WithoutBranches.Value = true;
		lpu.Save();
		var personnel = new PERSONNEL();
		personnel.LastName.Value = "Смирнов";
		personnel.Save();
		var workplace = new PERSONNEL_LPU { Personnel = personnel, Speciality = speciality, RemoteLpu = lpu };
		workplace.Save();
		PersonnelHolder.CurrentHolder.CI.Refresh();

		// The key is the speciality code, "_" and the upper-cased name, for example "27_ТЕРАПЕВТ "
		// followed by the upper-cased hex suffix.
		var found = PersonnelHolder.CurrentHolder.GetStateSpeciality(personnel.Snils.Value, speciality.Code.Value + "_" + speciality.Name.Value.ToUpper());

		Assert.Equal(workplace.PersonnelLpuID.Value, found.PersonnelLpuID.Value);
	}

	[Fact]
	public void SavedSpecialityIsFoundByItsName()
	{
		var speciality = NewSpeciality();

		// The name is looked up in upper case.
		Assert.Equal(speciality.SpecialityID.Value, SpecialityHolder.CurrentHolder.GetSpecialityByName(speciality.Name.Value.ToUpper()).SpecialityID.Value);
	}

	[Fact]
	public void KeyValueIsReadOnceSaved()
	{
		var pair = new KEY_VALUE();
		pair.KeyValueID.Value = Guid.NewGuid().ToString("N");
		pair.Value.Value = "true";
		pair.Save();

		Assert.Equal("true", KeyValueHolder.CurrentHolder.GetValue(pair.KeyValueID.Value, false).Value.Value);
	}

	[Fact]
	public void MobileRequestGivesItsLatestDeviceRecord()
	{
		Guid request = Guid.NewGuid();
		var first = MobileAuthenticationInfoRequest.CreateMobileAuthenticationInfo(request);
		first.Save();
		var second = MobileAuthenticationInfoRequest.CreateMobileAuthenticationInfo(request);
		second.Save();

		// With Guid.Empty the newest record for the request is returned. Passing the first
		// record's id gives null, since it is not the newest.
		Assert.Equal(second.MobileAuthenticationInfoID.Value, MobileAuthenticationInfoRequest.GetMobileAuthenticationInfosByRequestId(request, Guid.Empty).MobileAuthenticationInfoID.Value);
		Assert.Null(MobileAuthenticationInfoRequest.GetMobileAuthenticationInfosByRequestId(request, first.MobileAuthenticationInfoID.Value));
	}

	/// <summary>A portal-users holder stopped and started the way the host stops and starts its components.</summary>
	class RestartedPortalUsersHolder : PortalUsersHolder
	{
		/// <summary>
		/// These expose the protected stop and start so the test can drive the holder the way the
		/// host does.
		/// </summary>
		public void StopAsHost() { OnStop(); }
		public void StartAsHost() { OnStart(new Dictionary<string, object>()); }
	}

	static LOGIN_INFO NewLogin()
	{
		var login = new LOGIN_INFO();
		login.Login.Value = "user" + Guid.NewGuid().ToString("N");
		return login;
	}

	static SITE_REGION NewRegion()
	{
		var region = new SITE_REGION();
		region.Code.Value = Guid.NewGuid().ToString("N");
		region.Name.Value = "Регион " + region.Code.Value;
		region.OrderNum.Value = 1;
		region.AccessSiteRegion.Value = 4;
		region.Save();
		return region;
	}

	/// <summary>An active site, its group, area and region, saved as the portal's administration saves them.</summary>
	static SITE NewSite()
	{
		var region = NewRegion();
		var city = new CITY();
		city.Name.Value = "Город " + region.Code.Value;
		city.Save();
		var area = new SITE_AREA { SiteRegion = region, CityKLADR = city };
		area.Code.Value = region.Code.Value;
		area.Name.Value = "Город " + region.Code.Value;
		area.Save();
		var group = new SITE_GROUP { SiteArea = area };
		group.IsActive.Value = true;
		group.DomainName.Value = region.Code.Value + ".example";
		group.Title.Value = "Портал " + region.Code.Value;
		group.SitePrefix.Value = "p";
		group.ChoiceTypeEsia.Value = 1;
		group.MarkCripto.Value = "mark";
		group.ClientId.Value = "client";
		group.SMSWorkType.Value = 0;
		// The popup banner is stored before the group that refers to it.
		group.SitePopupBanner.Save();
		group.Save();
		var site = new SITE { SiteGroup = group };
		site.DomainName.Value = group.DomainName.Value;
		site.Save();
		return site;
	}

	static SPECIALITY NewSpeciality()
	{
		var speciality = new SPECIALITY();
		// The code is the same for every speciality built here; the Guid in the name keeps the
		// name lookups unique.
		speciality.Code.Value = "27";
		speciality.Name.Value = "Терапевт " + Guid.NewGuid().ToString("N");
		speciality.Save();
		return speciality;
	}
}
