/*
 * Drives the daily missions screen through the shared scene and checks the mission state it works
 * on. Each test sets rank, stars, missions or coins on the static GameData, Mission and
 * PlayerData, opens the screen with taps and waited frames, then compares label texts, badge
 * clones, bar scale and saved values. The skip flow always runs in the same order: tap a tab's
 * skip button, answer the dialog, then wait for the bar and tab animations. The last tests call
 * Mission.UpdateCurrentMissionSet and Mission.Load directly, with no screen.
 */
using UnityEngine;
using Xunit;

public class MissionsTests : SceneTest
{
	private MenuMissions Missions
	{
		get { return Scene.Missions; }
	}

	/// <summary>
	/// From the start: the main menu, then Daily, with the screen slid in.
	/// </summary>
	private void OpenMissions()
	{
		// StartGame runs about six and a half seconds of frames before the menu buttons can be
		// tapped.
		StartGame();
		Tap(Scene.MainMenu.Daily);
		Wait(1f);
	}

	private string TabText(int tab)
	{
		return Missions.MissionTabs[tab].Description.text;
	}

	[Fact]
	public void ShowPutsTheRankTheMissionsAndTheMoneyOnTheScreen()
	{
		GameData.CoinsToSpend = 500;
		GameData.GemsToSpend = 7;
		Mission.StarsInRank = 2;
		StartGame();
		Tap(Scene.MainMenu.Daily);
		// Runs single frames until the screen becomes the top menu, so the next assert sees its
		// panel on the first frame of the slide.
		while (Scene.Menus.TopMenu != Missions)
		{
			UnityPlayer.RunFrame(1f / 30f);
		}
		// The panel starts one screen height up and must be back at zero within half a second.
		Assert.Equal(new Vector3(0f, Screen.height, 0f), Missions.PanelObject.transform.localPosition);
		Wait(0.5f);
		Assert.Equal(Vector3.zero, Missions.PanelObject.transform.localPosition);

		// The first rank is shown as "1", so the shown rank is CurrentRank plus one.
		Assert.Equal(new[] { "1", "1", "2", "2" }, new[] { Missions.CurrentLevel.text, Missions.CurrentLevelBack.text, Missions.NextLevel.text, Missions.NextLevelBack.text });
		Assert.Equal(new[] { "x1 multiplier", "x2 multiplier", "x1", "x2" }, new[] { Missions.CurrentMultiplier.text, Missions.NextMultiplier.text, Missions.CurrentMultiplierStar.text, Missions.NextMultiplierStar.text });
		Assert.Equal("2/3", Missions.ProgressToNext.text);
		Assert.Equal("0", Missions.NextRankCoinAmount.text);
		Assert.Equal(new[] { "500", "7" }, new[] { Missions.CoinAmount.text, Missions.GemAmount.text });
		Assert.Equal("Badge 1(Clone)", Missions.LeftBadgeParent.transform.GetChild(0).gameObject.name);
		Assert.Equal("Badge 2(Clone)", Missions.RightBadgeParent.transform.GetChild(0).gameObject.name);
		// The expected x scales in this class all equal 9 times the stars-to-rank fraction: 2/3
		// gives 6, 1/3 gives 3, 1/4 gives 2.25.
		Assert.Equal(new Vector3(6f, 1f, 2f), Missions.XPBarFill.scale);
		Assert.Equal(Mission.OneStarMissions[2].Description, TabText(2));
		Assert.Equal("0/10", Missions.MissionTabs[0].Progress.text);

		Tap(Missions.Back);
		Wait(0.5f);
		// At the last rank there is no next level, so its label is empty and only the last badge
		// sits on the right.
		Mission.CurrentRank = Mission.Ranks.Length - 1;
		Tap(Scene.MainMenu.Daily);
		Wait(1f);
		Assert.Equal("", Missions.NextLevel.text);
		Assert.Equal("Badge 6(Clone)", Missions.RightBadgeParent.transform.GetChild(0).gameObject.name);
		// One child means the earlier right badge was replaced, not stacked under the new one.
		Assert.Equal(1, Missions.RightBadgeParent.transform.childCount);
	}

	[Fact]
	public void AConfirmedSkipTakesTheCoinsCompletesTheMissionAndMovesTheTabOn()
	{
		GameData.CoinsToSpend = 10000;
		OpenMissions();
		Tap(Missions.MissionTabs[0].SkipMissionButton);
		Assert.Equal("Are you sure you want to skip this mission for 2500 Coins?", Scene.Dialog.Text.text);
		Tap(Scene.Dialog.YesButton);

		Assert.Equal(7500, PlayerData.Coins);
		// The coin label uses the current culture's "N0" format, so the expected text follows it.
		Assert.Equal((7500).ToString("N0"), Missions.CoinAmount.text);
		Assert.True(Mission.OneStarMissions[0].Skip);
		Assert.Equal(10, Mission.OneStarMissions[0].Progress);
		// Slot A moves on to mission 3, the lowest index not already in a slot.
		Assert.Equal(3, Mission.CurrentMissionA);
		// The skipped mission is now complete, so a second tap before the tab moves on must raise
		// no dialog.
		Tap(Missions.MissionTabs[0].SkipMissionButton);
		Assert.False(AVMsgBox.IsShowingDialog());

		// The tab shows its new mission only after its animation, which ends within 1.1 seconds.
		Wait(1.1f);
		Assert.Equal(Mission.OneStarMissions[3].Description, TabText(0));
		Assert.Equal(new Vector3(3f, 1f, 2f), Missions.XPBarFill.scale);
		Assert.Equal("1/3", Missions.ProgressToNext.text);
	}

	[Fact]
	public void NoDoesNothingAndYesWithoutTheCoinsOpensTheCoinShop()
	{
		// One coin below the 2500 that a skip costs in the test above.
		GameData.CoinsToSpend = 2499;
		OpenMissions();
		Tap(Missions.MissionTabs[1].SkipMissionButton);
		Tap(Scene.Dialog.NoButton);
		Assert.False(AVMsgBox.IsShowingDialog());
		Assert.Same(Missions, Scene.Menus.TopMenu);

		Tap(Missions.MissionTabs[1].SkipMissionButton);
		Tap(Scene.Dialog.YesButton);
		Assert.Same(Scene.Menus.ShopMenu, Scene.Menus.TopMenu);
		// Shop tab 2 is the one the Coins button opens (see TheScreensButtonsGoWhereTheySay).
		Assert.Equal(2, Scene.Menus.ShopTab);
		Assert.Equal("Missions", Scene.Menus.ShopOpenedFrom);
		// Opening the shop must neither take the coins nor move the mission on.
		Assert.Equal(2499, GameData.CoinsToSpend);
		Assert.Equal(0, Mission.OneStarMissions[1].Progress);
	}

	[Fact]
	public void AFinishedMissionCannotBeSkipped()
	{
		GameData.CoinsToSpend = 10000;
		OpenMissions();
		// Tab 2 shows the mission in slot C, so that is the mission set to its goal.
		Mission.OneStarMissions[Mission.CurrentMissionC].Progress = Mission.OneStarMissions[Mission.CurrentMissionC].Goal;
		Tap(Missions.MissionTabs[2].SkipMissionButton);
		Assert.False(AVMsgBox.IsShowingDialog());
	}

	[Fact]
	public void AFullRankMovesUpWithItsRewardAndTheStarsLeftOver()
	{
		GameData.CoinsToSpend = 10000;
		Mission.StarsInRank = 2;
		Mission.CurrentMissionA = 4;
		OpenMissions();
		Tap(Missions.MissionTabs[0].SkipMissionButton);
		Tap(Scene.Dialog.YesButton);
		// The test expects 5000 of the 10000 coins left after this skip.
		Assert.Equal(5000, GameData.CoinsToSpend);

		Wait(2f);
		Assert.Equal("2", Missions.CurrentLevel.text);
		Assert.Equal("x2 multiplier", Missions.CurrentMultiplier.text);
		Assert.Equal("1/4", Missions.ProgressToNext.text);
		Assert.Equal("1000", Missions.NextRankCoinAmount.text);
		Assert.Equal("Badge 2(Clone)", Missions.LeftBadgeParent.transform.GetChild(0).gameObject.name);
		// Rank 2 needs 4 stars, so 1 star gives a bar scale of 9 times 1/4, which is 2.25.
		Assert.Equal(new Vector3(2.25f, 1f, 2f), Missions.XPBarFill.scale);
	}

	[Fact]
	public void TwoQuickSkipsAnimateOneAfterTheOther()
	{
		GameData.CoinsToSpend = 10000;
		OpenMissions();
		Tap(Missions.MissionTabs[0].SkipMissionButton);
		Tap(Scene.Dialog.YesButton);
		Tap(Missions.MissionTabs[1].SkipMissionButton);
		Tap(Scene.Dialog.YesButton);

		// Both skips are queued: at 0.35 seconds the bar is still in its first step, below 3.
		Wait(0.35f);
		Assert.InRange(Missions.XPBarFill.scale.x, 0.1f, 3f);
		Wait(0.9f);
		// After both steps the bar shows 2 of 3 stars, which is 6.
		Assert.Equal(6f, Missions.XPBarFill.scale.x, 3);
	}

	[Fact]
	public void TheScreensButtonsGoWhereTheySay()
	{
		OpenMissions();
		Tap(Missions.Coins);
		Assert.Equal(2, Scene.Menus.ShopTab);
		// Escape closes the shop so the next button can be tapped on the missions screen.
		UnityPlayer.RunFrame(1f / 30f, KeyCode.Escape);
		Wait(1f);
		Tap(Missions.Gems);
		Assert.Equal(1, Scene.Menus.ShopTab);
		UnityPlayer.RunFrame(1f / 30f, KeyCode.Escape);
		Wait(1f);

		Tap(Missions.Achievements);
		Tap(Missions.Achievements);
		// Only the first tap signs in, and both taps show the achievements.
		Assert.Equal(new[] { "signed in", "achievements shown", "achievements shown" }, Reported("Google Play: "));

		Tap(Missions.DailyTask);
		Wait(0.5f);
		Assert.Same(Scene.Menus.DailyTaskMenu, Scene.Menus.TopMenu);
		UnityPlayer.RunFrame(1f / 30f, KeyCode.Escape);
		Wait(1f);
		Assert.Same(Scene.MainMenu, Scene.Menus.TopMenu);

		Tap(Scene.MainMenu.Daily);
		Wait(1f);
		Tap(Missions.Back);
		// Back starts a slide-out, and the missions screen stays on top until it ends.
		Assert.Same(Missions, Scene.Menus.TopMenu);
		Wait(0.5f);
		Assert.Same(Scene.MainMenu, Scene.Menus.TopMenu);
		Assert.Contains("MenuBack", Reported("Sound: Audio plays "));
	}

	/// <summary>
	/// Sets progress to the goal without moving any slot; UpdateCurrentMissionSet does that.
	/// </summary>
	private static void Finish(int mission)
	{
		Mission.OneStarMissions[mission].Progress = Mission.OneStarMissions[mission].Goal;
	}

	[Fact]
	public void FinishedSlotsMoveToUnusedMissionsAndAFullRankPaysTheMultiplier()
	{
		Finish(1);
		Mission.UpdateCurrentMissionSet();
		// Only the finished slot changes, to mission 3; slots A and C keep missions 0 and 2, and
		// one star is counted.
		Assert.Equal(new[] { 0, 3, 2 }, new[] { Mission.CurrentMissionA, Mission.CurrentMissionB, Mission.CurrentMissionC });
		Assert.Equal(1, Mission.StarsInRank);

		Finish(0);
		Finish(2);
		Mission.UpdateCurrentMissionSet();
		// The two finished slots take missions 4 and 5, and three stars fill the first rank: rank
		// 1, stars back to 0, multiplier 1.
		Assert.Equal(new[] { 4, 3, 5 }, new[] { Mission.CurrentMissionA, Mission.CurrentMissionB, Mission.CurrentMissionC });
		Assert.Equal(new[] { 1, 0, 1 }, new[] { Mission.CurrentRank, Mission.StarsInRank, Mission.CurrentMultiplier });
	}

	[Fact]
	public void ACoinRankPaysItsCoinsAndTheStarsPastItCarryOver()
	{
		Mission.CurrentRank = 1;
		Mission.StarsInRank = 3;
		Mission.CurrentMissionA = 8;
		Finish(8);
		Mission.UpdateCurrentMissionSet();
		// The multiplier stays at its loaded 0 because this rank pays coins instead.
		Assert.Equal(new[] { 9, 2, 2, 0 }, new[] { Mission.CurrentMissionA, Mission.CurrentRank, Mission.StarsInRank, Mission.CurrentMultiplier });
		Assert.Equal(1000, GameData.CoinsToSpend);
	}

	[Fact]
	public void TheLastRankKeepsEveryStar()
	{
		Mission.CurrentRank = Mission.Ranks.Length - 1;
		Mission.StarsInRank = 7;
		Finish(0);
		Mission.UpdateCurrentMissionSet();
		// The last rank never moves on, so its star count just grows from 7 to 8.
		Assert.Equal(new[] { Mission.Ranks.Length - 1, 8 }, new[] { Mission.CurrentRank, Mission.StarsInRank });
	}

	[Fact]
	public void ASkipWhenNoMissionIsLeftCountsItsStarsAndTheMissionStartsOver()
	{
		GameData.CoinsToSpend = 100000;
		Mission.CurrentMissionA = 9;
		Mission.CurrentMissionB = 10;
		Mission.CurrentMissionC = 11;
		OpenMissions();
		Tap(Missions.MissionTabs[0].SkipMissionButton);
		Tap(Scene.Dialog.YesButton);
		Wait(3f);
		Assert.Equal("2", Missions.CurrentLevel.text);
		Assert.Equal("0/100", Missions.MissionTabs[0].Progress.text);
		// The skipped mission starts over, so its Skip flag is cleared again.
		Assert.False(Mission.OneStarMissions[9].Skip);

		// Clearing the player and loading again reads only what was saved, which shows the rank-up
		// and the mission reached the save file.
		UnityPlayer.Clear();
		Mission.Load();
		Assert.Equal(new[] { 1, 0, 1, 9 }, new[] { Mission.CurrentRank, Mission.StarsInRank, Mission.CurrentMultiplier, Mission.CurrentMissionA });
	}

	[Fact]
	public void TheSavedGameIsReadBackAtTheNextStart()
	{
		GameData.CoinsToSpend = 900;
		Mission.CurrentRank = 2;
		Mission.StarsInRank = 4;
		Mission.CurrentMultiplier = 1;
		Mission.CurrentMissionA = 5;
		Mission.OneStarMissions[5].Progress = 1;
		// Writes to the per-test prefs file that the base class sets through PLAYERPREFS_FILE.
		PlayerData.SaveAll();

		UnityPlayer.Clear();
		Mission.Load();
		Assert.Equal(new[] { 900, 2, 4, 1, 5, 1 }, new[] { PlayerData.Coins, Mission.CurrentRank, Mission.StarsInRank, Mission.CurrentMultiplier, Mission.CurrentMissionA, Mission.OneStarMissions[5].Progress });
	}
}
