/*
 * Runs a missions menu screen that slides its panels on and off screen and shows the current and
 * next rank with badges, multiplier text, coins, gems and an XP bar filled by stars. It also lets
 * the player pay coins to skip one of three shown missions. Start caches each panel's on-screen
 * position and wires the click handlers. Show hides the panels offscreen, refreshes the mission
 * tabs and rank text, tweens the panels back and sets the bar from Mission's static rank data. A
 * skip goes from SkipMission's confirmation popup to SkipMissionAfterPopup, which spends the
 * coins, completes the mission and either starts an UpdateProgressBar animation or queues it
 * behind the one running.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;



public class MenuMissions : IMenu 
{
	#region Constants
	/// <summary>
	/// Full width of XPBarFill's x scale for a finished rank; the bar's x scale runs from 0 up to
	/// this value.
	/// </summary>
	private const int XP_BAR_MAX_FILL = 9;
	#endregion

	#region Private Variables
	/// <summary>
	/// Set when Achievements is pressed while signed out, so that Update can open achievements once
	/// sign-in completes; Hide clears it.
	/// </summary>
	private bool pressedSignIn = false;
	private float XOffscreenOffset;
	/// <summary>
	/// Set to Screen.height in Start; the panels are hidden by shifting them this far from their
	/// cached positions.
	/// </summary>
	private float YOffscreenOffset;
	#endregion

	#region Public Variables
	public tk2dUIItem Back;
	public tk2dUIItem Missions;
	public tk2dUIItem DailyTask;
	public tk2dUIItem Achievements;
	public tk2dUIItem Coins;
	public tk2dUIItem Gems;
	
	public GameObject BackObject;
	public GameObject MissionsObject;
	public GameObject DailyTaskObject;
	public GameObject PanelObject;
	public GameObject AchievementsObject;
	public tk2dSprite XPBarFill;
	public tk2dTextMesh CurrentLevel;
	public tk2dTextMesh NextLevel;
	public tk2dTextMesh CurrentLevelBack;
	public tk2dTextMesh NextLevelBack;
	public tk2dTextMesh CurrentMultiplier;
	public tk2dTextMesh NextMultiplier;
	public tk2dTextMesh CurrentMultiplierStar;
	public tk2dTextMesh NextMultiplierStar;
	public GameObject CurrentMultiplierStarObject;
	public GameObject NextMultiplierStarObject;
	public tk2dTextMesh ProgressToNext;

	/// <summary>
	/// True while an UpdateProgressBar chain owns the bar; SkipMissionAfterPopup queues new
	/// animations while it is set, and each chain dequeues the next one when it ends.
	/// </summary>
	private bool runningCoroutine;
	private Queue<IEnumerator> CoroutineQueue;
	
	// Coin Gem
	public tk2dTextMesh CoinAmount;
	public tk2dTextMesh GemAmount;
	public tk2dTextMesh NextRankCoinAmount;
	

	/// <summary>
	/// Indices 0, 1 and 2 are the tabs for missions A, B and C; Start and the handlers assume at
	/// least three entries.
	/// </summary>
	public MissionTabObject[] MissionTabs;

	#region NEW
	/// <summary>
	/// Captured in Start before anything moves the panels; these are the tween targets for
	/// AnimatedShow and the base for every offscreen position.
	/// </summary>
	private Vector3 initialBackPosition;
	private Vector3 initialDailyTaskPosition;
	private Vector3 initialMissionPosition;
	private Vector3 initialPanelPosition;
	private Vector3 initialAchievementsPosition;

	public GameObject LeftBadgeParent;
	public GameObject RightBadgeParent;

	/// <summary>
	/// Instances of the current-rank and next-rank badge prefabs, destroyed and recreated on each
	/// SetMultiplierText call.
	/// </summary>
	private GameObject leftBadge;
	private GameObject rightBadge;
	#endregion
	#endregion

	/// <summary>
	/// True for the 0.4 second slide in or out; back and daily-task navigation are ignored while it
	/// is set.
	/// </summary>
	private bool MissionsAnimating = false;
	

	void Start () 
	{
		CoroutineQueue = new Queue<IEnumerator>();
		YOffscreenOffset = Screen.height;

		initialBackPosition = BackObject.transform.localPosition;
		initialMissionPosition = MissionsObject.transform.localPosition;
		initialDailyTaskPosition = DailyTaskObject.transform.localPosition;
		initialPanelPosition = PanelObject.transform.localPosition;
		initialAchievementsPosition = AchievementsObject.transform.localPosition;

		MissionTabs[0].SkipMissionButton.OnClick += FinishMissionAOnClick;
		MissionTabs[1].SkipMissionButton.OnClick += FinishMissionBOnClick;
		MissionTabs[2].SkipMissionButton.OnClick += FinishMissionCOnClick;

		Back.OnClick += BackButtonOnClick;
		Missions.OnClick += MissionsButtonOnClick;
		DailyTask.OnClick += DailyTaskButtonOnClick;
		Achievements.OnClick += AchievementsButtonOnClick;
		Coins.OnClick += CoinsOnClick;
		Gems.OnClick += GemsOnClick;
	}

	public override void Show ()
	{
		base.Show ();
		// UpdateProgressBar stops early when the game state is Playing and can leave
		// runningCoroutine set, so both are reset here to let the next skip animate at once.
		CoroutineQueue.Clear();
		runningCoroutine = false;


		ResetMissionTabsForAnimation();
		UpdateAllMissionTabs();

		SetMultiplierText(Mission.CurrentRank);
		StartCoroutine(AnimatedShow());

		// The bar width is XP_BAR_MAX_FILL times the fraction of the rank done. For example, 2 of
		// 6 stars gives a width of 3.
		XPBarFill.scale = new Vector3(XP_BAR_MAX_FILL * ((float)Mission.StarsInRank / (float)Mission.Ranks[Mission.CurrentRank].StarsInLevel), XPBarFill.scale.y, XPBarFill.scale.z);
	}

	private void UpdateCoinGem()
	{
		CoinAmount.text = GameData.CoinsToSpend.ToString("N0");
		GemAmount.text = GameData.GemsToSpend.ToString("N0");
	}
	
	/// <summary>
	/// Ranks display 1-based, so rank 0 shows "1" and "2" and uses the badges for levels 1 and 2.
	/// The level labels use the currentRank argument, but the star, coin and progress texts read
	/// Mission.CurrentRank directly.
	/// </summary>
	private void SetMultiplierText(int currentRank)
	{
		if(rightBadge != null)
			Destroy(rightBadge.gameObject);

		if(leftBadge != null)
			Destroy(leftBadge.gameObject);

		leftBadge = (GameObject)Instantiate(MissionBadges.Instance.GetBadgeAtLevel(currentRank+1));
		rightBadge = (GameObject)Instantiate(MissionBadges.Instance.GetBadgeAtLevel(currentRank+2));

		leftBadge.SetActive(true);
		rightBadge.SetActive(true);

		leftBadge.transform.parent = LeftBadgeParent.transform;
		rightBadge.transform.parent = RightBadgeParent.transform;

		leftBadge.transform.localPosition = Vector3.zero;
		rightBadge.transform.localPosition = Vector3.zero;


		CurrentLevel.text = (currentRank+1).ToString();
		CurrentLevelBack.text = CurrentLevel.text;
		// At the last rank there is no next rank, so the next-level labels are blanked.
		if(currentRank < Mission.Ranks.Length-1)
		{
			NextLevel.text = (currentRank+2).ToString();
			NextLevelBack.text = NextLevel.text;
		}
		else
		{
			NextLevel.text = "";
			NextLevelBack.text = NextLevel.text;
		}

		CurrentMultiplier.text = "x" + (Mission.CurrentMultiplier+1) + " multiplier";
		NextMultiplier.text = "x" + (currentRank+2) + " multiplier";

		CurrentMultiplierStar.text = "x" + (Mission.CurrentMultiplier+1);
		// The next star multiplier is one higher only when the current rank's Reward converts to
		// 0. For example, a CurrentMultiplier of 2 gives "x3" and "x4" in that case, and "x3"
		// twice otherwise.
		NextMultiplierStar.text = "x" + (Mission.CurrentMultiplier + 1 + (((int)Mission.Ranks[Mission.CurrentRank].Reward == 0)? 1 : 0));

		NextRankCoinAmount.text = "" + Mission.Ranks[Mission.CurrentRank].CoinReward;

		ProgressToNext.text = Mission.StarsInRank + "/" + Mission.Ranks[Mission.CurrentRank].StarsInLevel;


		UpdateCoinGem();
	}


	#region Popup Animations
	/// <summary>
	/// Panels start offscreen and tween back over 0.4 seconds, and the wait holds MissionsAnimating
	/// until the tweens end.
	/// </summary>
	IEnumerator AnimatedShow()
	{
		MissionsAnimating = true;

		ResetMissionTabsForAnimation();
		AVUtility.TweenPositionEaseInOut(BackObject, 0.4f, initialBackPosition);
		AVUtility.TweenPositionEaseInOut(MissionsObject, 0.4f, initialMissionPosition);
		AVUtility.TweenPositionEaseInOut(AchievementsObject, 0.4f, initialAchievementsPosition);
		AVUtility.TweenPositionEaseInOut(DailyTaskObject, 0.4f, initialDailyTaskPosition);
		AVUtility.TweenPositionEaseInOut(PanelObject, 0.4f, initialPanelPosition);

		yield return new WaitForSeconds(.4f);
		
		MissionsAnimating = false;
	}
		
	/// <summary>
	/// finishAction runs only after the 0.4 second slide-out, so callers can pop the menu once the
	/// panels are gone.
	/// </summary>
	public IEnumerator AnimatedHide(System.Action finishAction)
	{
		MissionsAnimating = true;

		AVUtility.TweenPositionEaseInOut(BackObject, 0.4f, initialBackPosition + ((Vector3.down) * YOffscreenOffset));
		AVUtility.TweenPositionEaseInOut(MissionsObject, 0.4f, initialMissionPosition + ((Vector3.down) * YOffscreenOffset));
		AVUtility.TweenPositionEaseInOut(DailyTaskObject, 0.4f, initialDailyTaskPosition + ((Vector3.down) * YOffscreenOffset));
		AVUtility.TweenPositionEaseInOut(AchievementsObject, 0.4f, initialAchievementsPosition + ((Vector3.down) * YOffscreenOffset));
		// The main panel leaves upward while the other panels leave downward, matching the offsets
		// in ResetMissionTabsForAnimation.
		AVUtility.TweenPositionEaseInOut(PanelObject, 0.4f, initialPanelPosition + ((Vector3.up) * YOffscreenOffset));
		
		yield return new WaitForSeconds(.4f);
		
		MissionsAnimating = false;

		finishAction();
	}

	private void ResetMissionTabsForAnimation()
	{
		BackObject.transform.localPosition = initialBackPosition + ((Vector3.down) * YOffscreenOffset);
		MissionsObject.transform.localPosition = initialMissionPosition + ((Vector3.down) * YOffscreenOffset);
		DailyTaskObject.transform.localPosition = initialDailyTaskPosition + ((Vector3.down) * YOffscreenOffset);
		AchievementsObject.transform.localPosition = initialAchievementsPosition + ((Vector3.down) * YOffscreenOffset);
		PanelObject.transform.localPosition = initialPanelPosition + ((Vector3.up) * YOffscreenOffset);
	}
	#endregion

	#region Mission Select Things
	/// <summary>
	/// Acts only when the mission index is in range and the tab is not animating, so taps made
	/// during a completion animation are ignored.
	/// </summary>
	private void FinishMissionAOnClick()
	{
		if(Mission.CurrentMissionA < Mission.OneStarMissions.Length && (MissionTabs[0].IsAnimating == false))
		{
			SkipMission(Mission.OneStarMissions[Mission.CurrentMissionA], 0);
		}
	}

	private void FinishMissionBOnClick()
	{
		if(Mission.CurrentMissionB < Mission.OneStarMissions.Length && (MissionTabs[1].IsAnimating == false))
		{
			SkipMission(Mission.OneStarMissions[Mission.CurrentMissionB], 1);
		}
	}

	private void FinishMissionCOnClick()
	{
		if(Mission.CurrentMissionC < Mission.OneStarMissions.Length && (MissionTabs[2].IsAnimating == false))
		{
			SkipMission(Mission.OneStarMissions[Mission.CurrentMissionC], 2);
		}
	}

	public void SkipMission(Mission missionToSkip, int tabIndex)
	{
		// Acts only on unfinished missions and when no dialog is open. The cost is 2500 coins per
		// star, so a 3-star mission costs 7500.
		if(missionToSkip.Progress < missionToSkip.Goal && !AVMsgBox.IsShowingDialog())
		{
			AVMsgBox.Show("Are You Sure? ", "Are you sure you want to skip this mission for " + (2500 * missionToSkip.Stars) + " Coins?", AVMsgBoxType.YES_NO, delegate(AVMsgBoxResponse response) 
			{
				if(response == AVMsgBoxResponse.YES)
				{
					if(GameData.CoinsToSpend >= (2500 * missionToSkip.Stars))
					{
						SkipMissionAfterPopup(missionToSkip, tabIndex);
					}
					else 
					{

						// If the player cannot afford the skip, this opens the same shop page as
						// CoinsOnClick.
						NMenuManager.Manager.DisplayShopMenu (2,"Missions");

					}
				}
			}
		);				
		}
	}
	


	/// <summary>
	/// Completes a mission skip after the confirmation popup.
	/// </summary>
	public void SkipMissionAfterPopup(Mission missionToSkip, int tabIndex)
	{
		// Nothing changes unless the spend succeeds.
		if(NMenuManager.Manager.CanSpendAmountAndPurchase(2500 * missionToSkip.Stars) == SpendingResult.SUCCESS)
		{
			UpdateCoinGem();

			#region Copied/Modified Code From SkipMission()
			// Stars and rank are read before the mission is completed, so the bar animates from
			// the values now on screen.
			int missionCurrentStars =  Mission.StarsInRank;
			int currentRank = Mission.CurrentRank;
			missionToSkip.Skip = true;
			missionToSkip.Progress = missionToSkip.Goal;
			
			// Starts at once when idle; otherwise queues the animation so bar fills play one after
			// another.
			if(CoroutineQueue.Count <= 0 && !runningCoroutine)
			{
				StartCoroutine(UpdateProgressBar(missionToSkip.Stars, missionCurrentStars, currentRank));
			}
			else 
			{
				CoroutineQueue.Enqueue(UpdateProgressBar(missionToSkip.Stars, missionCurrentStars, currentRank));
				Debug.Log("SIZE " + CoroutineQueue.Count);
			}
			#endregion

			// Refreshing the tab sees Progress at Goal, advances the mission set and plays the
			// tab's completion animation.
			if (tabIndex == 0) UpdateMissionTabA();
			else if (tabIndex == 1) UpdateMissionTabB();
			else UpdateMissionTabC();
			
			PlayerData.SaveAll();
		}
	}

	/// <summary>
	/// Fills the bar for the stars earned and rolls over to the next rank when it fills. Example
	/// with StarsInLevel 6, 4 stars held and 3 earned: 7 &gt; 6, so 1 star is left over and the bar
	/// fills to 9. The rank goes up, the bar resets, and a new call fills 9 * 1 / 6 = 1.5. With 2
	/// earned, the total of 6 is not over 6, so the bar fills to exactly 9, ranks up and leaves no
	/// stars over.
	/// </summary>
	IEnumerator UpdateProgressBar(int stars, int missionCurrentStars, int currentRank)
	{
		float UpDownTime = 0.7f;
		float UpDownScale = 1.2f;

		CurrentMultiplierStarObject.transform.localScale = Vector3.one;

		StartCoroutine(ScaleUpDown(CurrentMultiplierStarObject,Vector3.one*UpDownScale,UpDownTime));

		runningCoroutine = true;
		float scaleTo = 0;
		Vector3 startScale = XPBarFill.scale;
		if(missionCurrentStars + stars > Mission.Ranks[currentRank].StarsInLevel)
		{
			stars -= Mission.Ranks[currentRank].StarsInLevel - missionCurrentStars;
			scaleTo = XP_BAR_MAX_FILL;
		}
		else
		{
			scaleTo = XP_BAR_MAX_FILL * ((float)(missionCurrentStars + stars) / (float)Mission.Ranks[currentRank].StarsInLevel);
			stars = 0;
		}
			
		float timeToWait = 0.5f;
		float t = 0f;
		// Time advances only while the game is not paused. Reaching the Playing state ends the
		// animation at once, with the bar left mid-fill.
		while(t < timeToWait)
		{
			if(GameData.GameState != GameState.Pause)
				t += Time.deltaTime;

			if(GameData.GameState == GameState.Playing)
				yield break;
			
			XPBarFill.scale = Vector3.Lerp(startScale, new Vector3(scaleTo, XPBarFill.scale.y, XPBarFill.scale.z), t * (1f/timeToWait));
			yield return new WaitForEndOfFrame();
		}
		

		if(XPBarFill.scale.x >= XP_BAR_MAX_FILL)
		{
			XPBarFill.scale = new Vector3(0, XPBarFill.scale.y, XPBarFill.scale.z);
			scaleTo = 0;
			// Clamped so the last rank never goes past the end of Mission.Ranks.
			if(currentRank < Mission.Ranks.Length-1)
				currentRank++;

			StartCoroutine(ScaleUpDown(CurrentMultiplier.gameObject,Vector3.one*UpDownScale,UpDownTime));
			StartCoroutine(ScaleUpDown(NextMultiplier.gameObject,Vector3.one*UpDownScale,UpDownTime));
			StartCoroutine(ScaleUpDown(NextMultiplierStarObject,Vector3.one*UpDownScale,UpDownTime));
			StartCoroutine(ScaleUpDown(CoinAmount.gameObject,Vector3.one*UpDownScale,UpDownTime));
			StartCoroutine(ScaleUpDown(CurrentLevel.gameObject,Vector3.one*UpDownScale,UpDownTime));
			StartCoroutine(ScaleUpDown(NextLevel.gameObject,Vector3.one*UpDownScale,UpDownTime));
			StartCoroutine(ScaleUpDown(CurrentLevelBack.gameObject,Vector3.one*UpDownScale,UpDownTime));
			StartCoroutine(ScaleUpDown(NextLevelBack.gameObject,Vector3.one*UpDownScale,UpDownTime));
			
			// Text swaps at the midpoint of the 0.7 second pulse, when the labels are at their
			// largest.
			yield return new WaitForSeconds(UpDownTime/2);
			SetMultiplierText(currentRank);
			yield return new WaitForSeconds(UpDownTime/2);
			
			if(stars > 0)
			{
				// Leftover stars carry into a new call that starts from an empty bar;
				// runningCoroutine stays true so queued animations wait for the chain to finish.
				StartCoroutine(UpdateProgressBar(stars, 0, currentRank));
				runningCoroutine = true;
			}
			else
				runningCoroutine = false;

		}
		else
			runningCoroutine = false;


		SetMultiplierText(currentRank);

		// Hands the bar to the next queued skip only when this chain has no continuation running.
		if(CoroutineQueue.Count > 0 && !runningCoroutine)
		{
			StartCoroutine(CoroutineQueue.Dequeue());
		}
	}

	/// <summary>
	/// Grows the object to scaleTo over the first half of the time and shrinks it back over the
	/// second half; 0.7 gives 0.35 seconds each way. It follows the same pause and Playing rules as
	/// UpdateProgressBar.
	/// </summary>
	IEnumerator ScaleUpDown(GameObject objToScale, Vector3 scaleTo, float time)
	{
		float timeToWait = time / 2;
		float t = 0f;
		Vector3 startScale = objToScale.transform.localScale;
		while(t < timeToWait)
		{
			if(GameData.GameState != GameState.Pause)
				t += Time.deltaTime;
			
			if(GameData.GameState == GameState.Playing)
				yield break;
			
			objToScale.transform.localScale = Vector3.Lerp(startScale, scaleTo, t * (1f/timeToWait));
			yield return new WaitForEndOfFrame();
		}
		
		timeToWait = time / 2;
		t = 0f;
		while(t < timeToWait)
		{
			if(GameData.GameState != GameState.Pause)
				t += Time.deltaTime;
			
			if(GameData.GameState == GameState.Playing)
				yield break;
			
			objToScale.transform.localScale = Vector3.Lerp(scaleTo ,startScale, t * (1f/timeToWait));
			yield return new WaitForEndOfFrame();
		}
	}
	#endregion

	#region Event Handling
	private void UpdateAllMissionTabs()
	{
		UpdateMissionTabA();
		UpdateMissionTabB();
		UpdateMissionTabC();
	}

	/// <summary>
	/// Shows the current A mission. If that mission is already complete,
	/// Mission.UpdateCurrentMissionSet advances the set, and the tab animates to the new mission at
	/// the re-read index. Tabs B and C follow the same steps.
	/// </summary>
	public void UpdateMissionTabA()
	{
		int index = Mission.CurrentMissionA;
		MissionTabs[0].UpdateWithMission(Mission.OneStarMissions[index], true);

		if(Mission.OneStarMissions[index].Progress >= Mission.OneStarMissions[index].Goal)
		{
			Mission.UpdateCurrentMissionSet();
			index = Mission.CurrentMissionA;
			MissionTabs[0].AnimateComplete(Mission.OneStarMissions[index]);
		}
	}
	
	public void UpdateMissionTabB()
	{
		int index = Mission.CurrentMissionB;
		MissionTabs[1].UpdateWithMission(Mission.OneStarMissions[index], true);
		
		if(Mission.OneStarMissions[index].Progress >= Mission.OneStarMissions[index].Goal)
		{
			Mission.UpdateCurrentMissionSet();
			index = Mission.CurrentMissionB;
			MissionTabs[1].AnimateComplete(Mission.OneStarMissions[index]);
		}
	}
	
	public void UpdateMissionTabC()
	{
		int index = Mission.CurrentMissionC;
		MissionTabs[2].UpdateWithMission(Mission.OneStarMissions[index], true);
		
		if(Mission.OneStarMissions[index].Progress >= Mission.OneStarMissions[index].Goal)
		{
			Mission.UpdateCurrentMissionSet();
			index = Mission.CurrentMissionC;
			MissionTabs[2].AnimateComplete(Mission.OneStarMissions[index]);
		}
	}

	public override void OnBackButtonPressed ()
	{
		BackButtonOnClick ();
	}

	private void BackButtonOnClick()
	{
		// Ignored during a slide so that a second hide cannot start and pop the menu twice.
		if(!MissionsAnimating)
		{
			GameAudioController.PlayMenuBack();
			StartCoroutine( AnimatedHide(() => { NMenuManager.Manager.PopMenu(); }) );
		}
	}

	public override void Hide ()
	{
		pressedSignIn = false;
		base.Hide ();
	}

	private void MissionsButtonOnClick()
	{

	}

	private void DailyTaskButtonOnClick()
	{
		if(!MissionsAnimating)
		{
			// After the slide-out, this menu is popped before the daily task menu is displayed.
			StartCoroutine( AnimatedHide(() =>{ NMenuManager.Manager.PopMenu(); NMenuManager.Manager.DisplayDailyTaskMenu(); }) );
		}
	}

	private void AchievementsButtonOnClick()
	{
		// When signed out, this starts sign-in and sets pressedSignIn instead of showing
		// achievements.
		if(AVGooglePlayInterface.IsSignedIn())
		{
			AVGooglePlayInterface.ShowAchievements();
		}
		else
		{
			AVGooglePlayInterface.SignIn();
			pressedSignIn = true;
		}
	}

	private void CoinsOnClick()
	{
		NMenuManager.Manager.DisplayShopMenu(2,"Missions");
	}
	
	private void GemsOnClick()
	{
		NMenuManager.Manager.DisplayShopMenu(1,"Missions");
	}

	/// <summary>
	/// Polls each frame for a sign-in started from the Achievements button and opens achievements
	/// once, then clears the flag.
	/// </summary>
	void Update()
	{
		if(pressedSignIn && AVGooglePlayInterface.IsSignedIn())
		{
			AVGooglePlayInterface.ShowAchievements();
			pressedSignIn = false;
		}
	}
	#endregion
}
