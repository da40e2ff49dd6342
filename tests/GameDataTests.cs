/*
 * Checks GameData's static helpers: page grade sums from PlayerPrefs, the ad calls on quitting, a
 * delayed scene load and the language flag. The assembly attribute turns off parallel tests,
 * because the stub engine keeps its objects, PlayerPrefs, Input and Time in static fields that
 * every test class shares.
 */
using System.Globalization;
using UnityEngine;
using Xunit;
using static Play;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameDataTests
{
	[Fact]
	public void CountPageGradesSumsThePageKeysCountedFromOne()
	{
		PlayerPrefs.DeleteAll();
		Assert.Equal(-1, GameData.CountPageGrades(1));
		Assert.Equal(50, GameData.CountPageGrades(-1));
		// Page 1 covers Level11 to Level20, so it sums 2 + 1 = 3. Level10 is the last key of page
		// 0, which gives 4, and Level21 falls on page 2.
		PlayerPrefs.SetInt("Level10", 4);
		PlayerPrefs.SetInt("Level11", 2);
		PlayerPrefs.SetInt("Level20", 1);
		PlayerPrefs.SetInt("Level21", 3);
		Assert.Equal(3, GameData.CountPageGrades(1));
		Assert.Equal(4, GameData.CountPageGrades(0));
		PlayerPrefs.SetInt("Level31", 0);
		Assert.Equal(0, GameData.CountPageGrades(3));
	}

	[Fact]
	public void OnQuitClosesTheBannerShowsTheExitAdThenTearsDownAndQuits()
	{
		Load("Level");
		AdunionIns.Instance.calls.Clear();
		GameData.OnQuit();
		Assert.Equal(new[] { "CloseBannerAdCs", "ShowFullScreenAdCs gameexit", "DestroyAdsCs" }, AdunionIns.Instance.calls);
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void WaitAndLoadLevelLoadsOnlyAfterItsWait()
	{
		Load("Level");
		Get<GameData>("GameData").StartCoroutine(GameData.WaitAndLoadLevel(1));
		Frames(45);
		Assert.Equal("Level", Application.loadedLevelName);
		Frames(10);
		Assert.Equal("LoadLevelScene", Application.loadedLevelName);
	}

	[Fact]
	public void FreshLanguageFollowsTheSystemLanguage()
	{
		CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
		GameData.FreshLanguage();
		Assert.False(GameData.isEnglishVersion);
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		GameData.FreshLanguage();
		Assert.True(GameData.isEnglishVersion);
	}
}
