/*
 * Drives the main menu through the stub player loop: each test waits, taps or presses Escape, then
 * checks tween positions, the top menu, logged sounds, ad and Android calls, and saved gems. Slide
 * targets are rest positions offset by the stub screen's 1080 by 1920.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest
{
	private MenuMain2 Menu
	{
		get { return Scene.MainMenu; }
	}

	[Fact]
	public void FirstShowLoadsThenSlidesTheButtonsInWithTheRiderInTheScene()
	{
		PlayerData.CharacterSelected = 4;
		PlayerData.BikeSelected = 2;
		UnityPlayer.RunFrame(1f / 30f);
		Assert.True(Menu.Preloader.activeSelf);
		// The bar starts half full and fills the rest over six seconds: one 1/30 s frame gives 0.5
		// + 0.5 * 0.0333 / 6 ≈ 0.5028, and three seconds more give about 0.75.
		Assert.Equal(0.5f + 0.5f * (1f / 30f) / 6f, Menu.LoadingBar.ClipRect.width, 4);
		// Settings starts one screen height up, at y 860 + 1920 = 2780, and rests at 860 half a
		// second after loading.
		Assert.Equal(new Vector3(-440f, 860f + Screen.height, 0f), Menu.SettingsObject.transform.localPosition);
		// The runner's first two children are clones of the selected character slot 4 and board
		// slot 2.
		Assert.Equal("Characters/Skate Characters/Bomber Girl(Clone)", Scene.Runner.transform.GetChild(0).gameObject.name);
		Assert.Equal("Skateboards/CatBoard(Clone)", Scene.Runner.transform.GetChild(1).gameObject.name);
		Assert.Equal(4, GameData.CharacterUsedOnRun);
		Assert.Equal(2, GameData.BikeUsedOnRun);

		Wait(3f);
		Assert.Equal(0.75f, Menu.LoadingBar.ClipRect.width, 1);
		Wait(3f);
		Assert.False(Menu.Preloader.activeSelf);
		Assert.Equal(new Vector3(0f, 2f, -6f), Scene.Camera.transform.position);
		Assert.True(Menu.FreeStuff.gameObject.activeSelf);
		Wait(0.5f);
		Assert.Equal(new Vector3(-440f, 860f, 0f), Menu.SettingsObject.transform.localPosition);
		Assert.Equal(new Vector3(0f, -500f, 0f), Menu.TapToPlayObject.transform.localPosition);
	}

	[Fact]
	public void EachButtonOpensItsScreenAfterTheSlideAndBackReturns()
	{
		StartGame();
		tk2dUIItem[] buttons = { Menu.Settings, Menu.Daily, Menu.Friends, Menu.Characters, Menu.Shop, Menu.WhatsNewButton };
		IMenu[] screens = { Scene.Menus.SettingsMenu, Scene.Menus.MissionsMenu, Scene.Menus.FriendsMenu, Scene.Menus.CharacterSelectMenu, Scene.Menus.ShopMenu, Scene.Menus.MonthlyPopup };
		for (int i = 0; i < buttons.Length; i++)
		{
			Tap(buttons[i]);
			Assert.Same(Menu, Scene.Menus.TopMenu);
			Wait(1f);
			Assert.Same(screens[i], Scene.Menus.TopMenu);
			Assert.False(Menu.IsPanelShowing());

			UnityPlayer.RunFrame(1f / 30f, KeyCode.Escape);
			Wait(1f);
			Assert.Same(Menu, Scene.Menus.TopMenu);
			Assert.True(Menu.IsPanelShowing());
			Assert.False(Menu.Preloader.activeSelf);
			Assert.Equal(1f, Menu.TapToPlayObject.GetComponent<TweenAlpha>().value);
		}
		// Each of the six taps plays MenuForward once, and the runner still holds just the two
		// clones.
		Assert.Equal(6, Reported("Sound: Audio plays MenuForward").Count);
		Assert.Equal(2, Scene.Runner.transform.childCount);
		Assert.Equal(0, Scene.Menus.ShopTab);
		Assert.Equal("MainMenu", Scene.Menus.ShopOpenedFrom);
	}

	[Fact]
	public void ATapWhileTheButtonsSlideDoesNothing()
	{
		StartGame();
		Tap(Menu.Settings);
		// This tap lands while the buttons slide after Settings, so only Settings opens and one
		// Escape leads back.
		Tap(Menu.Friends);
		Wait(1f);
		Assert.Same(Scene.Menus.SettingsMenu, Scene.Menus.TopMenu);

		UnityPlayer.RunFrame(1f / 30f, KeyCode.Escape);
		Assert.Same(Menu, Scene.Menus.TopMenu);
	}

	[Fact]
	public void TapToPlayStartsTheGameWithTheBongoAndSlidesOut()
	{
		StartGame();
		Tap(Menu.TapToPlay);
		Assert.Equal(GameState.Playing, GameData.GameState);
		Assert.Equal(new[] { "MenuBongoTry" }, Reported("Sound: Audio plays "));

		Wait(0.5f);
		// Tap to play drops one screen height, to -500 - 1920 = -2420, and the free button moves
		// one width right, to 440 + 1080 = 1520.
		Assert.Equal(new Vector3(0f, -500f - Screen.height, 0f), Menu.TapToPlayObject.transform.localPosition);
		Assert.Equal(new Vector3(440f + Screen.width, 300f, 0f), Menu.FreeButtonObject.transform.localPosition);
	}

	[Fact]
	public void AWatchedGemVideoAddsASavedGemAndShowsTheRewardUnlessADialogIsOpen()
	{
		StartGame();
		// The ad stub raises shown, watched and dismissed in this one call, so the gem is counted
		// and saved at once.
		Tap(Menu.FreeStuff);
		Assert.Equal(1, GameData.GemsToSpend);
		Assert.Equal(1, PlayerData.Gems);
		Assert.True(AVMsgBox.IsShowingDialog());
		Assert.Equal("You earned 1 Gem(s)!", Scene.Dialog.Text.text);
		Tap(Scene.Dialog.OkButton);
		Assert.False(AVMsgBox.IsShowingDialog());

		// With another dialog open, the next gem still counts but its reward text does not replace
		// that dialog's.
		AVMsgBox.Show("Other", "Another dialog", AVMsgBoxType.OK, delegate(AVMsgBoxResponse response) { });
		Tap(Menu.FreeStuff);
		Assert.Equal(2, PlayerData.Gems);
		Assert.Equal("Another dialog", Scene.Dialog.Text.text);
	}

	[Fact]
	public void TheFreeGemButtonNeedsAVideoAndTheDailyLimitOnEveryShow()
	{
		Scene.Ads.VideosReady = false;
		StartGame();
		Assert.False(Menu.FreeStuff.gameObject.activeSelf);

		Scene.Ads.VideosReady = true;
		// Five watched videos are expected to reach the daily limit; the Settings round trip shows
		// the menu again to recheck.
		for (int i = 0; i < 5; i++)
		{
			PlayerData.GemVideoWatched();
		}
		Tap(Menu.Settings);
		Wait(0.5f);
		UnityPlayer.RunFrame(1f / 30f, KeyCode.Escape);
		Assert.False(Menu.FreeStuff.gameObject.activeSelf);
	}

	[Fact]
	public void MysteryCardsPlaysItsVideoThenOpensTheScreen()
	{
		StartGame();
		Tap(Menu.MysteryCards);
		Assert.Equal(new[] { "video mysteryCard shown", "video mysteryCard dismissed" }, Reported("Ads: "));
		Assert.Same(Scene.Menus.MysteryCardMenu, Scene.Menus.TopMenu);
	}

	[Fact]
	public void TappingTheLogoWobblesIt()
	{
		StartGame();
		Tap(Menu.wobbleTween.gameObject.GetComponent<tk2dUIItem>());
		Assert.InRange(Menu.wobbleTween.transform.localScale.x, 1.1f, 1.2f);
		Wait(1f);
		Assert.Equal(Vector3.one, Menu.wobbleTween.transform.localScale);
	}

	[Fact]
	public void TheBackKeyOnTheMainMenuMakesTheAndroidExitCall()
	{
		StartGame();
		UnityPlayer.RunFrame(1f / 30f, KeyCode.Escape);
		Assert.Equal(new[] { "com.jalrevan.jalnonix.AcLines.viewExit()", "com.jalrevan.jalnonix.AcLines released" }, Reported("Android: "));
	}
}
