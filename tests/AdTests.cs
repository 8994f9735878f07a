using System;
using System.IO;
using AdData;
using UnityEngine;
using Xunit;

public class AdTests
{
	const string server = "http://127.0.0.1:18765/";

	/// <summary>
	/// The static constructor runs before the first test, so the local code server is up and the
	/// loader's base address points at it before any download starts.
	/// </summary>
	static AdTests()
	{
		AdCodeServer.Start(server);
		Environment.SetEnvironmentVariable("GAMES_EXAMPLE_URL", server);
	}

	/// <summary>
	/// Clears every stored preference first, so a version saved by an earlier test never leaks into
	/// this one.
	/// </summary>
	static AdMasterData Download(int stored_version = 0)
	{
		// Stored preferences live only in memory here. Unity writes them to disk and keeps them
		// across runs.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("adcode_version", stored_version);
		// The one-second wait gives the loader's coroutine time to finish the downloads before the
		// report is read.
		Play.Scene("ads", "wait 1");
		return Play.Get<AdReport>("AdLoader").master;
	}

	// The server's own file, read as the download would.
	static T Table<T>(string name) where T : ScriptableObject, new()
	{
		var data = ScriptableObject.CreateInstance<T>();
		JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "json", name + ".json")), data);
		return data;
	}

	[Fact]
	public void AdCodes_EachNetworkIsDownloadedAndAFailedOneIsLogged()
	{
		var master = Download();
		Assert.Equal("ca-app-pub-3940256099942544/6300978111", master.admobdata.TopBanners[0].UnitID);
		Assert.Equal("/9176203/7654321", master.imobileadxdata.Inste.UnitID);
		Assert.Contains(Engine.log, l => l.StartsWith("warning: https://games.example/halloweenparty/json/nend.json"));
		Assert.Contains(Engine.log, l => l.StartsWith("warning: https://games.example/halloweenparty/json/maio.json"));
		Assert.True(master.imobiledata.IsAvailability);
		// The version the loader saves after a download. The next test expects a stored 1 to skip
		// the download.
		Assert.Equal(1, PlayerPrefs.GetInt("adcode_version"));
	}

	[Fact]
	public void AdCodes_AreNotDownloadedAgainForTheSameVersion()
	{
		var master = Download(1);
		// With version 1 already stored, nothing is fetched, so the banner lists stay as the
		// serializer's empty defaults.
		Assert.Equal(0, master.admobdata.TopBanners.Count);
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("warning"));
	}

	[Fact]
	public void AdUnits_ReportTheirRules()
	{
		Download();
		Assert.Contains("admob banner rect: id=ca-app-pub-3940256099942544/6300978112 position=Center size=300x250 available=True", Engine.log);
		Assert.Contains("imobile banner bottom_main: id= position=BOTTOM type=BANNER available=False test=False", Engine.log);
		Assert.Contains("test device 0: 33BE2250B43518CCDA7DE426D04EE231 test=True", Engine.log);
		Assert.Contains("banner tag upbottom: up_bottom", Engine.log);
	}

	[Fact]
	public void GoogleAds_AnIdMustMatchOneOfThreePatterns()
	{
		var admob = Table<GoogleAdsData>("admob");
		var fluct = Table<GoogleAdsData>("fluct");
		Assert.Equal("/62532913/s_fluct.test_320x50_banner_1234", fluct.TopBanners[0].UnitID);
		Assert.Equal("/6499/7654321", admob.UpBottomBanners[0].UnitID);
		Assert.False(admob.BottomBanners[0].IsAvailability);
		Assert.False(fluct.BottomBanners[0].IsAvailability);
		Assert.Equal(GoogleMobileAds.Api.AdPosition.Top, admob.UpBottomBanners[0].Point);
		Assert.Equal(GoogleMobileAds.Api.AdSize.Banner, admob.TopBanners[0].Size);
	}

	[Fact]
	public void Imobile_IdsAreDigitsOnlyAndTheNetworkNeedsBoth()
	{
		var imobile = Table<ImobileData>("imobile");
		Assert.Equal("342407", imobile.TopBanners[0].SpotID);
		Assert.False(imobile.BottomBanners[0].IsAvailability);
		Assert.False(imobile.Text.IsAvailability);
		Assert.Equal(IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM, imobile.BottomBanners[0].Point);
		Assert.True(imobile.FullScreen.IsTestMode);
		// A fresh instance has no spot IDs, so the network reports itself unavailable.
		Assert.False(ScriptableObject.CreateInstance<ImobileData>().IsAvailability);
	}

	[Fact]
	public void TestDevice_NeedsTheSwitchOnAndAnId()
	{
		var devices = Download().googletestdevicedata;
		Assert.Equal(new[] { true, false, false }, new[] { devices[0].IsTestMode, devices[1].IsTestMode, devices[2].IsTestMode });
		Assert.False(GoogleAdsTestDeviceData.TestDeviceData.None.IsTestMode);
	}
}
