/*
 * Runs a main menu screen. Start hooks the menu buttons' clicks to handlers and records each
 * widget's resting local position. It then parks the widgets one screen away. Show creates the
 * character once per showing, then either runs a six-second loading bar on first display or goes
 * straight to the camera transition and AnimatedShow, which tweens the widgets back to their
 * recorded positions. Most button handlers run AnimatedHide, which slides the widgets off and then
 * opens another menu. The m_Animating flag blocks clicks while that runs, and rewarded-video
 * callbacks grant a gem or open the mystery card menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuMain2 : IMenu
{
	private const float ADVERT_HEIGHT_OFFSET = 0f;
	private int timesShown;
	public TweenScale wobbleTween;
	/// <summary>
	/// True only while AnimatedHide runs, from its start until after its finish action. Handlers
	/// check it, so a second click during a hide starts no second hide.
	/// </summary>
	private bool m_Animating;
	public tk2dUIItem TapToPlay;
	public tk2dUIItem Settings;
	public tk2dUIItem RobotButton;
	public tk2dUIItem WhatsNewButton;
	public tk2dUIItem ResourcePackButton;
	public tk2dUIItem Daily;
	public tk2dUIItem Friends;
	public tk2dUIItem Characters;
	public tk2dUIItem Shop;
	public tk2dUIItem FreeStuff;
	public tk2dUIItem MysteryCards;
	public tk2dTextMesh FreeStuffFront;
	public tk2dTextMesh FreeStuffBack;
	public GameObject FreeButtonObject;
	public GameObject PaintSplatObject;
	public GameObject TapToPlayObject;
	public GameObject SettingsObject;
	public GameObject RobotButtonObject;
	public GameObject DailyObject;
	public GameObject FriendsObject;
	public GameObject CharactersObject;
	public GameObject ShopObject;
	/// <summary>
	/// Set in Start from the screen size. These are added to resting positions to push widgets one
	/// full screen width or height away.
	/// </summary>
	private Vector3 RightOffset;
	private Vector3 UpOffset;
	private Vector3 DownOffset;
	/// <summary>
	/// Makes Show create the character only once per showing; Hide clears it so the next Show
	/// creates it again.
	/// </summary>
	private bool createdCharacter;
	public tk2dSprite PaintSplat;
	/// <summary>
	/// Resting local positions, captured in Start. AnimatedShow tweens back to them and
	/// AnimatedHide and ResetTransformsForAnimation offset from them.
	/// </summary>
	private Vector3 origEventsPos;
	private Vector3 origSettingePos;
	private Vector3 origEventsRightPos;
	private Vector3 origTapToPlayPos;
	private Vector3 origMissionsPos;
	private Vector3 origDailyPos;
	private Vector3 origFriendsPos;
	private Vector3 origCharactersPos;
	private Vector3 origShopPos;
	private Vector3 origPaintSplatPos;
	private Vector3 origFreeButtonPos;
	private Vector3 origRobotButtonPos;
	private Vector3 origResourcePackButtonPos;
	private Vector3 origWhatsNewButtonPos;
	private Vector3 origMysterCardButtonPos;
	public GameObject Preloader;
	public tk2dClippedSprite LoadingBar;
	public GameObject LoadingText;
	/// <summary>
	/// Guards MoveBottomButtons so a second call during its 0.4 second tween does nothing.
	/// </summary>
	private bool movingButtons;
	private void Start()
	{
		SetPaintSplatSize();
		SetPreloaderSize();
		TapToPlay.OnClick += TapToPlayOnClick;
		Settings.OnClick += SettingsButtonOnClick;
		Daily.OnClick += DailyButtonOnClick;
		Friends.OnClick += FriendsButtonOnClick;
		Characters.OnClick += CharactersButtonOnClick;
		Shop.OnClick += ShopButtonOnClick;
		FreeStuff.OnClick += FreeStuffOnClick;
		MysteryCards.OnClick += MysteryCardOnClick;
		WhatsNewButton.OnClick += MonthlyPopupOnClick;
		ResourcePackButton.OnClick += ResourcePackButtonOnClick;
		AVUnityAdsManager.Instance.OnVideoWatched += VideoShown;
		// These reads must come before ResetTransformsForAnimation at the end of Start. Otherwise
		// the off-screen positions would be stored as the resting ones.
		origSettingePos = SettingsObject.transform.localPosition;
		origTapToPlayPos = TapToPlayObject.transform.localPosition;
		origDailyPos = DailyObject.transform.localPosition;
		origFriendsPos = FriendsObject.transform.localPosition;
		origCharactersPos = CharactersObject.transform.localPosition;
		origPaintSplatPos = PaintSplatObject.transform.localPosition;
		origFreeButtonPos = FreeButtonObject.transform.localPosition;
		origRobotButtonPos = RobotButtonObject.transform.localPosition;
		origMysterCardButtonPos = MysteryCards.gameObject.transform.localPosition;
		origWhatsNewButtonPos = WhatsNewButton.gameObject.transform.localPosition;
		origResourcePackButtonPos = ResourcePackButton.gameObject.transform.localPosition;
		origShopPos = ShopObject.transform.localPosition;
		// For example, a 1080 by 1920 screen gives RightOffset (1080, 0, 0), UpOffset (0, 1920, 0)
		// and DownOffset (0, -1920, 0).
		RightOffset = Vector3.right * Screen.width;
		UpOffset = Vector3.up * Screen.height;
		DownOffset = Vector3.down * Screen.height;
		ResetTransformsForAnimation();
	}
	private void FreeStuffOnClick()
	{
		AVUnityAdsManager.Instance.ShowVideo("mainMenuGem");
	}
	/// <summary>
	/// Handles the ad manager's video-watched event for both placements. The string names which
	/// placement finished.
	/// </summary>
	private void VideoShown(string watched)
	{
		if (watched == "mainMenuGem")
		{
			// The dialog is skipped if another is already open, but the gem below is still
			// granted.
			if (!AVMsgBox.IsShowingDialog())
			{
				AVMsgBox.Show("Reward ", "You earned 1 Gem(s)!", AVMsgBoxType.OK, delegate(AVMsgBoxResponse response)
				{
				});
			}
			PlayerData.GemVideoWatched();
			// Adds one to the spendable count, then copies that count into the saved gem total.
			GameData.GemsToSpend++;
			PlayerData.Gems = GameData.GemsToSpend;
		}
		else if (watched == "mysteryCard")
		{
			NMenuManager.Manager.DisplayMenuMysteryCard();
		}
	}
	private void SetPreloaderSize()
	{
		float baseRatio = 1.6666666f;
		// Height over width. For example, 1080 by 2340 gives about 2.167.
		float screenRatio = (float)Screen.height / Screen.width;
		// Only screens taller than the base ratio are scaled. Max makes the factor at least 1, so
		// 2.167 gives 2.167 / 1.667, about 1.3.
		if (screenRatio > 1.67f)
		{
			Preloader.transform.localScale = Preloader.transform.localScale * Mathf.Max(baseRatio / screenRatio, screenRatio / baseRatio);
		}
	}
	private void SetPaintSplatSize()
	{
		if (PaintSplat != null)
		{
			float baseRatio = 1.6666666f;
			float screenRatio = (float)Screen.height / Screen.width;
			Vector3 scale = PaintSplat.scale;
			// Only x changes. A ratio of 2.167 gives x times about 0.77, and a ratio below the
			// base widens the splat instead.
			scale.x = PaintSplat.scale.x * (baseRatio / screenRatio);
			PaintSplat.scale = scale;
		}
	}
	private void EventsRight_OnClick()
	{
	}
	private void EventsOnClick()
	{
	}
	private void OnLogoClick()
	{
		// Enabling and resetting before Play restarts the wobble from its beginning even if it was
		// mid-play.
		wobbleTween.enabled = true;
		wobbleTween.Reset();
		wobbleTween.Play(true);
	}
	private void TapToPlayOnClick()
	{
		// The game is started even while a hide is running; only the hide animation and the sound
		// are skipped then.
		NMenuManager.Manager.PlayGame();
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate
			{
			}));
			AudioManager.Manager.PlaySound(GameAudioController.Instance.MenuBongoTry);
		}
	}
	private void MysteryCardOnClick()
	{
		AVUnityAdsManager.Instance.ShowVideo("mysteryCard");
	}
	private void ResourcePackButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.DisplayDaredevilPopup(false);
			}));
			GameAudioController.PlayMenuForward();
		}
	}
	private void MonthlyPopupOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.DisplayMonthlyPopup();
			}));
			GameAudioController.PlayMenuForward();
		}
	}
	private void HideRobotButton()
	{
		RobotButton.gameObject.SetActive(false);
	}
	private void HideResourcePackButton()
	{
		ResourcePackButton.gameObject.SetActive(false);
	}
	private void SettingsButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.DisplaySettingsMenu();
			}));
			GameAudioController.PlayMenuForward();
		}
	}
	private void MissionsButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.DisplayMissionsMenu();
			}));
			GameAudioController.PlayMenuForward();
		}
	}
	private void DailyButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.DisplayMissionsMenu();
			}));
			GameAudioController.PlayMenuForward();
		}
	}
	private void FriendsButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.DisplayFriendsMenu();
			}));
			GameAudioController.PlayMenuForward();
		}
	}
	private void CharactersButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.DisplayCharacterSelect();
			}));
			GameAudioController.PlayMenuForward();
		}
	}
	private void ShopButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.DisplayShopMenu(0, "MainMenu");
			}));
			GameAudioController.PlayMenuForward();
		}
	}
	/// <summary>
	/// A showing runs in three stages: button visibility first, then one-time character setup, then
	/// either the loading bar or the show animation.
	/// </summary>
	public override void Show()
	{
		if (PlayerData.ShownMonthlyPopup == 0)
		{
			PlayerData.ShownMonthlyPopup = 1;
		}
		// A nonzero value hides the robot button for this showing.
		if (PlayerData.SignedInToFacebook != 0)
		{
			HideRobotButton();
		}
		HideResourcePackButton();
		timesShown++;
		if (!createdCharacter)
		{
			csGranRun.Instance.CreateCharacter(false, true);
			// Records the current selections as the ones used for the run, only when the character
			// is created.
			GameData.CharacterUsedOnRun = PlayerData.CharacterSelected;
			GameData.BikeUsedOnRun = PlayerData.BikeSelected;
			GameData.BikeCostumeUsedOnRun = GameData.CurrentBikeCostume;
			GameData.CharacterCostumeUsedOnRun = PlayerData.CharacterCostumeSelected;
		}
		createdCharacter = true;
		base.Show();
		// ShownMenuBefore is static on MenuMain and shared across showings. The first showing sets
		// it and runs FakeLoading, while ExitDialogResponse clears it so the loading runs again.
		if (MenuMain.ShownMenuBefore)
		{
			Preloader.SetActive(false);
			LoadingBar.gameObject.SetActive(false);
			LoadingText.gameObject.SetActive(false);
			StartCameraTransition();
			StartCoroutine(AnimatedShow());
			// The free-gem button appears only when a video is ready for that placement and the
			// player may still watch one.
			if (AVUnityAdsManager.Instance.VideoAvailable("mainMenuGem") && PlayerData.CanShowGemVideo())
			{
				FreeStuff.gameObject.SetActive(true);
			}
			else
			{
				FreeStuff.gameObject.SetActive(false);
			}
		}
		else
		{
			Preloader.SetActive(true);
			LoadingBar.gameObject.SetActive(true);
			LoadingText.gameObject.SetActive(true);
			MenuMain.ShownMenuBefore = true;
			StartCoroutine(FakeLoading());
		}
	}
	/// <summary>
	/// Fills the bar from half to full over six seconds; at 3 seconds the clip width is 0.5 + 0.5 ×
	/// 0.5 = 0.75. The loop ends early once IsPanelShowing returns false, and the steps after it
	/// still run.
	/// </summary>
	private IEnumerator FakeLoading()
	{
		float startTime = 0f;
		float duration = 6f;
		while (startTime < duration && IsPanelShowing())
		{
			startTime += Time.deltaTime;
			LoadingBar.ClipRect = new Rect(0f, 0f, 0.5f + 0.5f * (startTime / duration), 1f);
			// Yields once per frame, so deltaTime advances the bar by real frame time.
			yield return new WaitForEndOfFrame();
		}
		Preloader.SetActive(false);
		LoadingBar.gameObject.SetActive(false);
		LoadingText.gameObject.SetActive(false);
		StartCameraTransition();
		StartCoroutine(AnimatedShow());
		if (AVUnityAdsManager.Instance.VideoAvailable("mainMenuGem") && PlayerData.CanShowGemVideo())
		{
			FreeStuff.gameObject.SetActive(true);
		}
		else
		{
			FreeStuff.gameObject.SetActive(false);
		}
	}
	public override void StartCameraTransition()
	{
		csGranRun.Instance.ApplyInstantCameraTransform(CutsceneCameraTransform.AGR2_MAINMENU, true);
	}
	public override void Hide()
	{
		// Clearing this lets the next Show create the character again.
		createdCharacter = false;
		base.Hide();
	}
	/// <summary>
	/// Only SettingsObject is moved. A call made while one is in progress returns at once.
	/// </summary>
	private IEnumerator MoveBottomButtons(Vector3 pos)
	{
		if (movingButtons)
		{
			yield break;
		}
		movingButtons = true;
		AVUtility.TweenPositionEaseInOut(SettingsObject, 0.4f, pos);
		yield return new WaitForSeconds(0.4f);
		movingButtons = false;
	}
	/// <summary>
	/// Snapping to the off-screen positions first makes the tweens always start from the same side,
	/// even if a hide was cut short. All tweens start in the same frame.
	/// </summary>
	private IEnumerator AnimatedShow()
	{
		ResetTransformsForAnimation();
		TweenAlpha.Begin(TapToPlayObject, 0.4f, 1f);
		AVUtility.TweenPositionEaseInOut(SettingsObject, 0.4f, origSettingePos);
		AVUtility.TweenPositionEaseInOut(TapToPlayObject, 0.4f, origTapToPlayPos);
		AVUtility.TweenPositionEaseInOut(PaintSplatObject, 0.4f, origPaintSplatPos);
		AVUtility.TweenPositionEaseInOut(FreeButtonObject, 0.4f, origFreeButtonPos);
		AVUtility.TweenPositionEaseInOut(RobotButtonObject, 0.4f, origRobotButtonPos);
		AVUtility.TweenPositionEaseInOut(MysteryCards.gameObject, 0.4f, origMysterCardButtonPos);
		AVUtility.TweenPositionEaseInOut(WhatsNewButton.gameObject, 0.4f, origWhatsNewButtonPos);
		AVUtility.TweenPositionEaseInOut(ResourcePackButton.gameObject, 0.4f, origResourcePackButtonPos);
		AVUtility.TweenPositionEaseInOut(DailyObject, 0.4f, origDailyPos);
		AVUtility.TweenPositionEaseInOut(FriendsObject, 0.4f, origFriendsPos);
		AVUtility.TweenPositionEaseInOut(CharactersObject, 0.4f, origCharactersPos);
		AVUtility.TweenPositionEaseInOut(ShopObject, 0.4f, origShopPos);
		yield break;
	}
	/// <summary>
	/// The 0.4 second wait matches the tween length, so finishAction opens the next menu only after
	/// the widgets are gone. m_Animating is cleared only after the action runs.
	/// </summary>
	private IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;
		TweenAlpha.Begin(TapToPlayObject, 0.4f, 0f);
		AVUtility.TweenPositionEaseInOut(SettingsObject, 0.4f, origSettingePos + UpOffset);
		AVUtility.TweenPositionEaseInOut(TapToPlayObject, 0.4f, origTapToPlayPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(PaintSplatObject, 0.4f, origPaintSplatPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(FreeButtonObject, 0.4f, origFreeButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(RobotButtonObject, 0.4f, origRobotButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(MysteryCards.gameObject, 0.4f, origMysterCardButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(WhatsNewButton.gameObject, 0.4f, origWhatsNewButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(ResourcePackButton.gameObject, 0.4f, origResourcePackButtonPos + UpOffset);
		AVUtility.TweenPositionEaseInOut(DailyObject, 0.4f, origDailyPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(FriendsObject, 0.4f, origFriendsPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(CharactersObject, 0.4f, origCharactersPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(ShopObject, 0.4f, origShopPos + DownOffset);
		yield return new WaitForSeconds(0.4f);
		finishAction();
		m_Animating = false;
	}
	/// <summary>
	/// Each widget's direction here matches its direction in AnimatedHide, so widgets slide in from
	/// the side they left by.
	/// </summary>
	private void ResetTransformsForAnimation()
	{
		SettingsObject.transform.localPosition = origSettingePos + UpOffset;
		PaintSplatObject.transform.localPosition = origPaintSplatPos + DownOffset;
		FreeButtonObject.transform.localPosition = origFreeButtonPos + RightOffset;
		RobotButtonObject.transform.localPosition = origRobotButtonPos + RightOffset;
		MysteryCards.gameObject.transform.localPosition = origMysterCardButtonPos + RightOffset;
		WhatsNewButton.gameObject.transform.localPosition = origWhatsNewButtonPos + RightOffset;
		ResourcePackButton.gameObject.transform.localPosition = origResourcePackButtonPos + UpOffset;
		TapToPlayObject.transform.localPosition = origTapToPlayPos + DownOffset;
		DailyObject.transform.localPosition = origDailyPos + DownOffset;
		FriendsObject.transform.localPosition = origFriendsPos + DownOffset;
		CharactersObject.transform.localPosition = origCharactersPos + DownOffset;
		ShopObject.transform.localPosition = origShopPos + DownOffset;
	}
	/// <summary>
	/// Calls the static Java method viewExit on an Android class through JNI. The using block
	/// disposes the Java class reference afterwards.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.jalrevan.jalnonix.AcLines"))
		{
			androidJavaClass.CallStatic("viewExit");
		}
	}
	/// <summary>
	/// Acts only on YES while no hide is running. Clearing ShownMenuBefore makes the next showing
	/// run the loading bar again, and the menu is popped only after the hide finishes.
	/// </summary>
	private void ExitDialogResponse(AVMsgBoxResponse response)
	{
		if (response == AVMsgBoxResponse.YES && !m_Animating)
		{
			MenuMain.ShownMenuBefore = false;
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.PopMenu();
			}));
		}
	}
}
