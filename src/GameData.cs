/*
 * Holds static state shared across scenes: sound and music settings, the timer, and the stop, win
 * and game-over flags that GameMain, GameOverMenu and the level-select screen read and write. It
 * also holds the medal thresholds each level copies in. CountPageGrades reads per-level grades
 * from PlayerPrefs in pages of ten. The remaining statics wrap the AdunionIns singleton for banner
 * and full-screen ads.
 */
using UnityEngine;
using System.Collections;
public class GameData : MonoBehaviour {
	public static bool isOnSound = true;
	public static bool isOnBgm = true;
	public static float soundValue = 1;
	public static float bgmValue = 1;
	public static bool isPC = true;
	public static bool isAndroid = false;
	public static bool isStop = false;
	public static float gameTime = 30;
	public static bool isGameOver = false;
	public static bool isWin = false;
	public static int winGold = 20;
	public static int winGilver = 10;
	public static int winCopper = 5;
	public static int currentLevel = 1;
	public static int chooseLevelPage = 0;
	public static int[] grades = new int[50];
	public static bool isEnglishVersion = false;
	public static GameObject loadingPlayerPrefs;
	public static bool firstLoad = true;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Clears only the end and pause flags; GameMain.Start resets gameTime separately.
	/// </summary>
	public static void Reset()
	{
		GameData.isGameOver = false;
		GameData.isStop = false;
		GameData.isWin = false;
	}
	
	public static void SetSound(bool isOn)
	{
		isOnSound = isOn;
		tk2dUIAudioManager.Instance.SetSound(isOn);
	}
	
	/// <summary>
	/// A static coroutine, so it runs only when some MonoBehaviour passes it to StartCoroutine.
	/// </summary>
	public static IEnumerator WaitAndLoadLevel(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel("LoadLevelScene");
	}
	
	public IEnumerator Wait(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
	}
	
	/// <summary>
	/// Page p sums the keys Level(10p+1) through Level(10p+10), skipping missing ones: page 1 with
	/// Level11 = 3 and Level12 = 2 gives 5. A page with no stored grades gives -1, and any negative
	/// index gives 50, which callers treat as passing their 25 threshold.
	/// </summary>
	public static int CountPageGrades(int pageIndex)
	{
		int total = 0;
		bool noGradeFound = true;
		if(pageIndex < 0)
			return 50;
		for(int i =pageIndex * 10; i < pageIndex * 10 + 10; i ++)
		{
			int grade = PlayerPrefs.GetInt("Level" + (i+1).ToString(), -1);
			if(grade > -1){
				total += grade;
				noGradeFound = false;
			}
		}
		return noGradeFound == true ? -1:total;
	}
	
	/// <summary>
	/// Only an English system language sets isEnglishVersion; every other language clears it.
	/// </summary>
	public static void FreshLanguage()
	{
		if(Application.systemLanguage == SystemLanguage.English)
		{
			isEnglishVersion = true;
			Debug.Log("English System Language");
		}
		else
		{
			isEnglishVersion = false;
			Debug.Log("Chinese System Language");
		}
	}
	
	public static void OnInitAd()
	{
		AdunionIns.Instance.InitAdunionInsCs();
	}
	
	public static void OnInitGame()
	{
		AdunionIns.Instance.ShowFullScreenAdCs("gamestart");
	}
	
	public static void OnMoreGame()
	{
		AdunionIns.Instance.ShowFullScreenAdCs("gamedefault");
	}
	
	public static void OnRate()
	{
		AdunionIns.Instance.ShowFullScreenAdCs("gamedetail");
	}
	
	public static void OnFullScreenGiftAd()
	{
		AdunionIns.Instance.ShowFullScreenAdCs("gamegift");
	}
	
	public static void OnQuit()
	{
		CloseBannerAd();
		AdunionIns.Instance.ShowFullScreenAdCs("gameexit");
		AdunionIns.Instance.DestroyAdsCs();
		Application.Quit();
	}
	
	public static void ShowBannerAd(int pos = 2)
	{
		AdunionIns.Instance.ShowBannerAdCs(pos);
	}
	
	public static void CloseBannerAd()
	{
		AdunionIns.Instance.CloseBannerAdCs();
	}
}
