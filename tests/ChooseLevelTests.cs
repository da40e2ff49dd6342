/*
 * Drives the level-choice scene through the Play helpers and checks page turning, page grades,
 * unlocking and the lock tooltip. Dots reads each page dot's spriteId. Host ties index 0 to
 * DarkDot and 1 to LightDot, so the single 1 in the array marks the current page.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ChooseLevelTests
{
	static int[] Dots()
	{
		return Get<ChooseLevelControl>("ChooseLevel").dots.Select(d => d.spriteId).ToArray();
	}

	/// <summary>
	/// Presses at from and releases at to, so to below from is a leftward drag.
	/// </summary>
	static void Swipe(float from, float to)
	{
		Mouse(true, from);
		Mouse(false, to);
	}

	/// <summary>
	/// Sets every key from Level{from} to Level{to}, both ends included, to the same grade.
	/// </summary>
	static void Grades(int from, int to, int grade)
	{
		for (int i = from; i <= to; i++)
			PlayerPrefs.SetInt("Level" + i, grade);
	}

	[Fact]
	public void SwipesTurnThePagesAndShowTheirGrades()
	{
		Load("ChooseLevel");
		// Level11 is on the second page, since pages count their keys from one, as GameDataTests
		// shows, so after the turn the grade reads 3/30.
		PlayerPrefs.SetInt("Level11", 3);
		Swipe(400, 300);
		Assert.Equal(new[] { 0, 1, 0, 0, 0 }, Dots());
		Assert.Equal("3/30", Get<tk2dTextMesh>("Grade").text);
		Frames(30);
		// Host builds every page at x 4, and after turning to the second page the test expects the
		// first at -4 and the second at 0.
		Assert.Equal(-4, GameObject.Find("Page0").transform.position.x);
		Assert.Equal(0, GameObject.Find("Page1").transform.position.x);
		Get<tk2dUIItem>("PrePage").Click();
		Frames(30);
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, Dots());
		Assert.Equal("0/30", Get<tk2dTextMesh>("Grade").text);
		Swipe(300, 400);
		// A rightward drag on the first page turns nothing, and the test expects the first page to
		// rest at 0.5.
		Assert.Equal(0.5f, GameObject.Find("Page0").transform.position.x);
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, Dots());
		Touch(TouchPhase.Began, 400);
		Touch(TouchPhase.Ended, 300);
		Assert.Equal(new[] { 0, 1, 0, 0, 0 }, Dots());
		Get<tk2dUIItem>("Back").Click();
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void APageUnlocksWhenThePageBeforeHasTwentyFiveGrades()
	{
		Load("ChooseLevel");
		// Levels 1 to 8 at 3 each make 24, one short of the 25 in the test's name, so Lock1 keeps
		// its scale and the Lock pref stays 1.
		Grades(1, 8, 3);
		Swipe(400, 300);
		Assert.Equal(1, Scale("Lock1").x);
		Assert.Equal(1, PlayerPrefs.GetInt("Lock", 1));
		// One more grade brings the first page to 25, so the next visit to the second page is
		// expected to hide Lock1 and store Lock 2.
		PlayerPrefs.SetInt("Level9", 1);
		Get<tk2dUIItem>("PrePage").Click();
		Swipe(400, 300);
		Assert.Equal(0, Scale("Lock1").x);
		Assert.Equal(2, PlayerPrefs.GetInt("Lock", 1));

		GameData.chooseLevelPage = 12;
		PlayerPrefs.SetInt("Level21", 3);
		Open("ChooseLevel");
		Assert.Equal(new[] { 0, 0, 1, 0, 0 }, Dots());
		Assert.Equal(0, Scale("Lock2").x);
		Assert.Equal(3, PlayerPrefs.GetInt("Lock", 1));
		Assert.Equal("0/30", Get<tk2dTextMesh>("Grade").text);
	}

	[Fact]
	public void ATapOnALockedPageShowsTheTooltipOnceUntilCleared()
	{
		Load("ChooseLevel");
		Swipe(100, 100);
		// A tap on the first page is expected to make no tooltip copy.
		Assert.Null(GameObject.Find("PageLockTooltip(Clone)"));
		GameData.chooseLevelPage = 1;
		Open("ChooseLevel");
		Touch(TouchPhase.Began, 100);
		Touch(TouchPhase.Stationary, 100);
		Assert.Equal(0, Scale("LevelLockTooltip").x);
		GameObject tooltip = GameObject.Find("PageLockTooltip(Clone)");
		Assert.NotNull(tooltip);
		Object.Destroy(tooltip);
		Swipe(100, 100);
		// Once its copy is destroyed, a further tap is expected to make none, until ClearTooltip
		// is called below.
		Assert.Null(GameObject.Find("PageLockTooltip(Clone)"));
		Touch(TouchPhase.Began, 400);
		Touch(TouchPhase.Ended, 300);
		Assert.Equal(new[] { 0, 1, 0, 0, 0 }, Dots());
		ChooseLevelControl choose = Get<ChooseLevelControl>("ChooseLevel");
		choose.ClearTooltip();
		Touch(TouchPhase.Began, 400);
		Touch(TouchPhase.Ended, 300);
		Assert.Equal(new[] { 0, 0, 1, 0, 0 }, Dots());
		// Nine levels at 3 make 27, so the first page counts as unlocked when JumpPrePage runs.
		Grades(1, 9, 3);
		choose.JumpPrePage();
		Assert.Equal(new[] { 0, 1, 0, 0, 0 }, Dots());
	}
}
