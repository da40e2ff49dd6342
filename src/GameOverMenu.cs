/*
 * Shows the game-over panel once per scene load. Update polls GameData for isGameOver or for the
 * timer reaching 0. Show then scales the panel in, stops the timer through isStop, and shows a
 * full-screen ad after 0.7 s. The buttons restart the scene, return to the start screen, or open
 * the more-games and rate ads.
 */
using UnityEngine;
using System.Collections;

public class GameOverMenu : MonoBehaviour {

	public tk2dUIItem resetButton;
	
	public tk2dUIItem backButton;
	
	public tk2dUIItem moreButton;
	
	public tk2dUIItem radioButton;
	
	public tk2dSprite textSprit;
	
	public AudioSource gameOverSound;
	
	public bool isOn = false;
	
	void OnEnable()
	{
		backButton.OnClick += LoadStartSurface;
		moreButton.OnClick += GameData.OnMoreGame;
		radioButton.OnClick += GameData.OnRate;
	}
	void OnDisable()
	{
		backButton.OnClick -= LoadStartSurface;
		moreButton.OnClick -= GameData.OnMoreGame;
		radioButton.OnClick -= GameData.OnRate;
	}
	

	/// <summary>
	/// Resetting chooseLevelPage makes the level-select screen open on its first page.
	/// </summary>
	void LoadChooseLevel()
	{
		GameData.CloseBannerAd();
		GameData.chooseLevelPage = 0;
		Application.LoadLevel("ChooseLevel");
	}
	void LoadStartSurface()
	{
		GameData.CloseBannerAd();
		Application.LoadLevel("StartSurface");
	}
	
	// Use this for initialization
	void Start () {
		// Kept at zero x and y scale until Show runs.
		transform.localScale = new Vector3(0,0,1);
		resetButton.OnClick += OnReset;
	}
	
	/// <summary>
	/// Clears the end and pause flags before reloading the current scene, because those statics
	/// survive the load.
	/// </summary>
	void OnReset()
	{
		GameData.Reset();
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	// Update is called once per frame
	void Update () {
	
		// isOn stops Show from running again on later frames. The 0.5 s iTween is used for its
		// oncomplete call to PlayGameOverSound.
		if(GameData.isGameOver == true && isOn == false)
		{
			Show();
			isOn = true;
			if(GameData.isOnBgm)
			iTween.MoveTo(gameObject,iTween.Hash("name","playGameOverSound","time",0.5f,"oncomplete","PlayGameOverSound"));
		}
		
		// Running out of time also sets isGameOver, which GameMain reads to stop the music.
		if(GameData.gameTime <= 0 && isOn == false)
		{
			Show();
			isOn = true;
			
			GameData.isGameOver = true;
			

			if(GameData.isOnBgm)
			iTween.MoveTo(gameObject,iTween.Hash("name","playGameOverSound","time",0.5f,"oncomplete","PlayGameOverSound"));
		}
	}
	
	public void PlayGameOverSound()
	{
		gameOverSound.volume = GameData.bgmValue;
		gameOverSound.loop = false;
		gameOverSound.Play();
	}
	
	public void Show()
	{
		
		transform.localScale = new Vector3(0,0,1);
		GameData.isStop = true;
		iTween.ScaleTo(gameObject,iTween.Hash("name", "gameovermenu", "time", 0.5f,"x",1,"y",1, "EaseType",
			"easeOutBack"));	
			
		StartCoroutine(WaitAndShowAd(0.7f));
	}
	
	public IEnumerator WaitAndShowAd(float delay)
	{
		yield return new WaitForSeconds(delay);
		GameData.OnFullScreenGiftAd();
	}
	
	public void Hide()
	{
		iTween.StopByName("gameovermenu");
		transform.localScale = new Vector3(0,0,1);
		GameData.isStop = false;
	}
}
