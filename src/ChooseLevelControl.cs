/*
 * Runs a paged level-select screen. Pages slide sideways with iTween, a row of dots marks the
 * current page, and a text mesh shows that page's grade total out of 30. Start scales the corner
 * region to the screen, hides the lock overlays counted in the PlayerPrefs "Lock" value, and opens
 * the page named by GameData.chooseLevelPage. Update turns touch or mouse swipes longer than
 * interval into ShowPrePage or ShowNextPage. A tap outside the bottom-right corner spawns the
 * page-lock tooltip once, until ClearTooltip re-arms it.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour {
	public tk2dSprite[] dots;
	public GameObject[] pages;

	/// <summary>
	/// Index into pages, dots and pageLock. Every page change goes through ShowPrePage,
	/// ShowNextPage or JumpPage, so the dot sprites stay in step with it.
	/// </summary>
	private int currentPage = 0;
	
	private float moveTime = 0.5f;
	
	private Vector3 begin;
	/// <summary>
	/// Minimum horizontal travel, in screen pixels, for a swipe to change page.
	/// </summary>
	private int interval = 50;
	
	/// <summary>
	/// World x offset a page is moved to when it leaves: +pageInterval going back and -pageInterval
	/// going forward, while the shown page sits at 0.
	/// </summary>
	private float pageInterval = 4f;
	
	public tk2dUIItem b_Goback;
	
	public tk2dTextMesh gradeTextMesh;
	
	public GameObject[] pageLock;
	
	public tk2dUIItem prePage;
	
	/// <summary>
	/// cornerX and cornerY are given for an 800x480 layout and rescaled in Start. For example, a
	/// 1600-wide screen gives cornerX = 1600 * 625 / 800 = 1250.
	/// </summary>
	private float cornerX =  625f;
	private float cornerY = 50;

	public GameObject loadingPlayerPrefs;
	public GameObject pageLockTooltipPrefs;
	
	/// <summary>
	/// Lets the page-lock tooltip be spawned only once; ClearTooltip sets it back to true.
	/// </summary>
	private bool isShowTooltip = true;
	
	private void OnClickOk()
	{
		Destroy(this.gameObject);
	}
	
	void OnEnable()
	{
		b_Goback.OnClick += StartSurface;
		prePage.OnClick += ShowPrePage;
	}
	void OnDisable()
	{
		b_Goback.OnClick -= StartSurface;
		prePage.OnClick -= ShowPrePage;
	}
	

	void StartSurface()
	{
		GameData.CloseBannerAd();
		Application.LoadLevel("StartSurface");
	}
	
	void Start () {
		cornerX = Screen.width *(cornerX / 800);
		cornerY = Screen.height * (cornerY / 480);
		GameData.ShowBannerAd();
		GameData.FreshLanguage();
		// "Lock" holds how many pages are unlocked and defaults to 1. That many of the first
		// pageLock overlays are hidden by scaling them to zero.
		int unlockedPages = PlayerPrefs.GetInt("Lock", 1);
		for(int i = 0; i < unlockedPages; i ++)
		{
			pageLock[i].transform.localScale = new Vector3(0,0,0);
		}

		// A chooseLevelPage above 10 means a page to unlock and open: 12 opens page 2, unlocks its
		// overlay and stores Lock = 3. Values 1 to 10 just open that page, and 0 opens the first
		// page.
		if(GameData.chooseLevelPage!= 0)
		{
			if(GameData.chooseLevelPage > 10)
			{
				JumpPage(GameData.chooseLevelPage-10);
				pageLock[GameData.chooseLevelPage - 10].GetComponent<PageLockWidgetControl>().UnLockPage();
				PlayerPrefs.SetInt ("Lock", GameData.chooseLevelPage - 10 + 1);
				// Overrides the count that JumpPage has just written, so a newly unlocked page
				// shows 0/30.
				gradeTextMesh.text = "0/30";
				gradeTextMesh.Commit();
			}
			else
			{
				JumpPage(GameData.chooseLevelPage);
			}
		}
		else
		{
			JumpPage(0);
		}
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;

		Camera.main.audio.mute = GameData.isOnBgm == false;
		Camera.main.audio.volume = GameData.bgmValue;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0)
		{
			// Once the tooltip has been spawned, the return skips the rest of Update, swipes and
			// mouse input included, until ClearTooltip runs.
			if(isShowTooltip == false)
			{
				return;
			}
			if(Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
				// Unity screen coordinates start at the bottom-left, so this skips only the
				// bottom-right corner (x >= cornerX and y <= cornerY).
				if(begin.x < cornerX || begin.y > cornerY)
				{
					// CountPageGrades(-1) returns 50, so the tooltip never appears on the first
					// page. It does appear when the previous page has no grades, because that call
					// returns -1.
					if(GameData.CountPageGrades(currentPage-1) < 25)
					{
						if(isShowTooltip == true)
						{
							GameObject.Find("LevelLockTooltip").GetComponent<LevelLockTooltip>().Hide();
							Instantiate(pageLockTooltipPrefs);
							isShowTooltip = false;
						}
					}
				}
			}
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				begin = Input.GetTouch(0).position;
			}
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				// A rightward swipe goes back a page. On the first page, the page is instead
				// bounced with MoveFrom from 0.5 to the right.
				if(Input.GetTouch(0).position.x-begin.x > interval)
				{
					if(currentPage > 0)
					{
						ShowPrePage();
					}
					else
					{
						iTween.MoveFrom(pages[currentPage],new Vector3(0.5f,0,0),moveTime);
					}
					// Steps begin.x toward the finger in interval-sized steps: a touch from 100 to
					// 230 leaves begin at 200, a 30-pixel gap.
					while(Input.GetTouch(0).position.x-begin.x > interval)
					{
						begin.x += interval;
					}
				}
				if(Input.GetTouch(0).position.x-begin.x < -interval)
				{
					// Index 4 is treated as the last page here; beyond it, a leftward swipe only
					// bounces the page.
					if(currentPage < 4 )
					{
						ShowNextPage();
					}
					else
					{
						iTween.MoveFrom(pages[currentPage],new Vector3(-0.5f,0,0),moveTime);
					}
					while(Input.GetTouch(0).position.x - begin.x < -interval)
					{
						begin.x -= interval;
					}
				}
			
			}
		}
		// Mouse input repeats the swipe logic without the stationary check. A click counts as a
		// press and release within 10 pixels of each other.
		if (Input.GetMouseButtonDown (0)) {
			begin = Input.mousePosition;
			Debug.Log("Position" + begin.x.ToString() + " -- " + begin.y.ToString());
		}
		
		if(Input.GetMouseButtonUp(0)){
			if(Input.mousePosition.x - begin.x > interval)//back
			{
				if(currentPage > 0)
				{
					ShowPrePage();
				}
				else
				{
					iTween.MoveFrom(pages[currentPage],new Vector3(0.5f,0,0),moveTime);
				}
			}
			if(Input.mousePosition.x - begin.x < -interval)
			{
				if(currentPage < 4 )
				{
					ShowNextPage();
				}
				else
				{
					iTween.MoveFrom(pages[currentPage],new Vector3(-0.5f,0,0),moveTime);
				}
			}
			
			if(Vector3.Distance(begin,Input.mousePosition) < 10)
			{
				if(begin.x < cornerX || begin.y > cornerY)
				{
					if(GameData.CountPageGrades(currentPage-1) < 25)
					{
						if(isShowTooltip == true)
						{
							GameObject.Find("LevelLockTooltip").GetComponent<LevelLockTooltip>().Hide();
							Debug.Log("New Install");
							Instantiate(pageLockTooltipPrefs);
							isShowTooltip = false;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// A -1 from CountPageGrades, meaning no grades are stored for the page, is shown as 0/30.
	/// </summary>
	void FreshTextMesh()
	{
		int count = GameData.CountPageGrades(currentPage);
		if(count < 0)
		gradeTextMesh.text = "0/30";
		else
		gradeTextMesh.text = count.ToString() + "/30";
		gradeTextMesh.Commit();
	}
	
	/// <summary>
	/// Does nothing on page 0. Otherwise it sends the current page to +pageInterval, darkens its
	/// dot, then lights the previous page's dot and centres that page.
	/// </summary>
	public void ShowPrePage()
	{
		if(currentPage < 1)
		{
			return;
		}
		iTween.MoveTo(pages[currentPage],new Vector3(pageInterval,0,0),moveTime);
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
		currentPage --;
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
		iTween.MoveTo(pages[currentPage],new Vector3(0,0,0),moveTime);
		FreshTextMesh();
	}
	
	/// <summary>
	/// Opens the first of five pages whose total is under 25, where an empty page counts as -1. If
	/// every page reaches 25, it opens page 0.
	/// </summary>
	public void JumpPrePage()
	{
		int find = 0;
		int index = 0;
		for(find = 0; find < 5; find ++)
		{
			if(GameData.CountPageGrades(find) >= 25)
				continue;
			index = find;
			break;
		}
		JumpPage(index);
	}
	public void ClearTooltip()
	{
		isShowTooltip = true;
	}
	
	/// <summary>
	/// Always sends the old page to +pageInterval, whichever way the jump goes. Passing the current
	/// index just re-centres that page.
	/// </summary>
	public void JumpPage(int index)
	{
		iTween.MoveTo(pages[currentPage],new Vector3(pageInterval,0,0),moveTime);
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
		currentPage = index;
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
		iTween.MoveTo(pages[currentPage],new Vector3(0,0,0),moveTime);
		FreshTextMesh();
	}
	
	/// <summary>
	/// Stops at the last element of pages. Otherwise it mirrors ShowPrePage, sending the old page
	/// to -pageInterval.
	/// </summary>
	public void ShowNextPage()
	{
		
		if(currentPage == pages.Length - 1)
		{
			return;
		}
		iTween.MoveTo(pages[currentPage],new Vector3(-pageInterval,0,0),moveTime);	
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
		currentPage ++;
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
		iTween.MoveTo(pages[currentPage],new Vector3(0,0,0),moveTime);	
		FreshTextMesh();
		Debug.Log("Next Level" + (currentPage * 10));
	
		// Unlocks only when the stored Lock equals the page just reached. For example, reaching
		// page 2 while page 1 totals 27 and Lock is 2 unlocks page 2 and stores Lock = 3.
		if(GameData.CountPageGrades(currentPage-1) >= 25)
		{
				Debug.Log("Unlock " + currentPage.ToString());
			if(PlayerPrefs.GetInt("Lock", 1) == currentPage)
			{
				pageLock[currentPage].GetComponent<PageLockWidgetControl>().UnLockPage();
				PlayerPrefs.SetInt ("Lock", currentPage + 1);
			}
			
		}
		Debug.Log("End");

		// Any open level-lock tooltip is hidden on every forward step.
		GameObject.Find("LevelLockTooltip").GetComponent<LevelLockTooltip>().Hide();

	}
	
	void ScalePages(float scale,float time = 0.2f)
	{
		for(int i = 0; i < pages.Length; i++)
		{
			iTween.ScaleTo(pages[i],new Vector3(scale,scale,scale),0.2f);
		}
	}
	
	void MovePages(float delta, float time)
	{
		for(int i = 0; i < pages.Length; i++)
		{
			iTween.MoveAdd(pages[i],new Vector3(delta,0,0),time);
		}
	}
	
	
	/// <summary>
	/// Picks the page whose world x is nearest 0. On a tie the lower index wins, because the
	/// comparison is strict.
	/// </summary>
	int GetCurrentPage()
	{
		float minDistance = Mathf.Abs(pages[0].transform.position.x);
		int index = 0;
		for(int i = 1; i < pages.Length; i++)
		{
			if(minDistance > Mathf.Abs(pages[i].transform.position.x))
			{
				index = i;
				minDistance = Mathf.Abs(pages[i].transform.position.x);
			}
		}
		return index;
	}
	
	void OnGUI()
	{
	}
}
