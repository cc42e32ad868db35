/*
 * Builds the game's scene in code: cameras, audio, ads, catalogue, runner, badges, dialog and menu
 * screens, with the public fields of each script filled in. Build creates each top-level object
 * through Root, which records it in Roots. Screen, Child, Button and Text then hang panels,
 * buttons and texts beneath those objects at positions relative to their parents. Order matters:
 * Menus must exist before BuildMainMenu and BuildMissions store their screens in it, and Screen
 * must make the panel first, because callers read it back as child 0.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of the game's scene: the objects that Unity would load from the scene file, with every public
/// field of the game's scripts filled in. Art and sound are blank: each clip is silent and named after its field.
/// Positions are in screen units, with the screen's middle at 0, 0.
/// </summary>
public class GameScene
{
	/// <summary>
	/// Only the top-level objects, in creation order. Program's OnScreen starts its depth-first
	/// walk from these, so an object that is neither made by Root nor parented under one is never
	/// listed or tapped.
	/// </summary>
	public readonly List<GameObject> Roots = new List<GameObject>();
	public Camera Camera;
	public GameAudioController Audio;
	public AVUnityAdsManager Ads;
	public BMXCharaceBikeManager Catalogue;
	public csGranRun Runner;
	public AVMsgBox Dialog;
	public NMenuManager Menus;
	public MenuMain2 MainMenu;
	public MenuMissions Missions;

	public static GameScene Build()
	{
		GameScene scene = new GameScene();
		scene.Camera = scene.Root("Main Camera").AddComponent<Camera>();
		// The camera's looping source is the audio that AudioManager mutes and restores through
		// Camera.main.audio around ad videos.
		scene.Camera.gameObject.AddComponent<AudioSource>().loop = true;
		GameObject audio = scene.Root("Audio");
		audio.AddComponent<AudioManager>();
		scene.Audio = audio.AddComponent<GameAudioController>();
		// This runs after AddComponent so that FillClips has the controller instance to write
		// into.
		FillClips(scene.Audio);
		scene.Ads = scene.Root("Ads").AddComponent<AVUnityAdsManager>();
		scene.Catalogue = scene.Root("Catalogue").AddComponent<BMXCharaceBikeManager>();
		scene.Runner = scene.Root("Runner").AddComponent<csGranRun>();
		// The runner gets a single camera transform, its own root, placed at local (0, 2, -6).
		scene.Runner.CameraTransforms = new Transform[] { scene.Root("Main menu shot").transform };
		scene.Runner.CameraTransforms[0].localPosition = new Vector3(0f, 2f, -6f);
		MissionBadges badges = scene.Root("Badges").AddComponent<MissionBadges>();
		// There are six badges, named "Badge 1" to "Badge 6", all hidden.
		// MissionBadges.GetBadgeAtLevel(1) returns Badges[0], and level 9 is clamped to Badges[5].
		badges.Badges = new GameObject[6];
		for (int i = 0; i < badges.Badges.Length; i++)
		{
			badges.Badges[i] = Text(badges.gameObject, "Badge " + (i + 1), 0f, 0f, "[badge " + (i + 1) + "]").gameObject;
			badges.Badges[i].SetActive(false);
		}
		scene.BuildDialog();
		scene.Menus = scene.Root("Menus").AddComponent<NMenuManager>();
		scene.BuildMainMenu();
		scene.BuildMissions();
		scene.Menus.SettingsMenu = scene.PlainScreen("Settings");
		scene.Menus.FriendsMenu = scene.PlainScreen("Friends");
		scene.Menus.CharacterSelectMenu = scene.PlainScreen("Character select");
		scene.Menus.ShopMenu = scene.PlainScreen("Shop");
		scene.Menus.MonthlyPopup = scene.PlainScreen("What's new");
		scene.Menus.DaredevilPopup = scene.PlainScreen("Resource pack");
		scene.Menus.MysteryCardMenu = scene.PlainScreen("Mystery card");
		scene.Menus.DailyTaskMenu = scene.PlainScreen("Daily task");
		return scene;
	}

	/// <summary>
	/// A silent clip of one second for each AudioClip field, and three for each AudioClip[] field.
	/// </summary>
	private static void FillClips(GameAudioController audio)
	{
		// GetFields lists only public fields. A single AudioClip field marked HideInInspector is
		// left as it is.
		foreach (FieldInfo field in typeof(GameAudioController).GetFields())
		{
			if (field.FieldType == typeof(AudioClip) && !field.IsDefined(typeof(HideInInspector)))
			{
				// 44100 samples on 1 channel at 44100 Hz make a clip of exactly one second.
				field.SetValue(audio, AudioClip.Create(field.Name, 44100, 1, 44100, false));
			}
			else if (field.FieldType == typeof(AudioClip[]))
			{
				AudioClip[] clips = new AudioClip[3];
				for (int i = 0; i < clips.Length; i++)
				{
					// An array field named "hits" would get "hits 1", "hits 2" and "hits 3".
					clips[i] = AudioClip.Create(field.Name + " " + (i + 1), 44100, 1, 44100, false);
				}
				field.SetValue(audio, clips);
			}
		}
	}

	private void BuildDialog()
	{
		Dialog = Root("Dialog").AddComponent<AVMsgBox>();
		Dialog.Panel = Child(Dialog.gameObject, "Dialog panel", 0f, 0f);
		Dialog.Title = Text(Dialog.Panel, "Dialog title", 0f, 200f, "");
		Dialog.Text = Text(Dialog.Panel, "Dialog text", 0f, 0f, "");
		Dialog.YesButton = Button(Dialog.Panel, "Yes", -200f, -200f);
		Dialog.NoButton = Button(Dialog.Panel, "No", 200f, -200f);
		Dialog.OkButton = Button(Dialog.Panel, "OK", 0f, -200f);
		// The panel starts hidden. AVMsgBox.Show turns it on and shows Yes and No or OK, and
		// IsShowingDialog reads its activeSelf.
		Dialog.Panel.SetActive(false);
	}

	private void BuildMainMenu()
	{
		MainMenu = Screen("Main menu").AddComponent<MenuMain2>();
		// Screen made the panel the first child, so GetChild(0) is the panel and not a button
		// added later.
		GameObject panel = MainMenu.Panel = MainMenu.transform.GetChild(0).gameObject;
		Menus.MainMenu = MainMenu;
		tk2dUIItem logo = Button(panel, "Logo", 0f, 600f);
		// A tap on the logo sends OnLogoClick to the main menu's object instead of raising a
		// handler on the logo.
		logo.sendMessageTarget = MainMenu.gameObject;
		logo.SendMessageOnClickMethodName = "OnLogoClick";
		MainMenu.wobbleTween = logo.gameObject.AddComponent<TweenScale>();
		MainMenu.wobbleTween.from = new Vector3(1.2f, 1.2f, 1.2f);
		// The tween is created disabled and scales from 1.2. Program.Print reports the logo's
		// scale only while it differs from 1.
		MainMenu.wobbleTween.enabled = false;
		MainMenu.PaintSplat = Child(panel, "Paint splat", 0f, -500f).AddComponent<tk2dSprite>();
		MainMenu.PaintSplatObject = MainMenu.PaintSplat.gameObject;
		MainMenu.TapToPlay = Button(panel, "Tap to Play", 0f, -500f);
		MainMenu.TapToPlayObject = MainMenu.TapToPlay.gameObject;
		MainMenu.Settings = Button(panel, "Settings", -440f, 860f);
		MainMenu.SettingsObject = MainMenu.Settings.gameObject;
		MainMenu.RobotButton = Button(panel, "Robot", 440f, 860f);
		MainMenu.RobotButtonObject = MainMenu.RobotButton.gameObject;
		MainMenu.ResourcePackButton = Button(panel, "Resource Pack", 440f, 700f);
		MainMenu.WhatsNewButton = Button(panel, "What's New", 440f, 500f);
		MainMenu.FreeStuff = Button(panel, "Free stuff", 440f, 300f);
		MainMenu.FreeButtonObject = MainMenu.FreeStuff.gameObject;
		// Front and back texts sit on the same spot, at the centre of the free stuff button.
		MainMenu.FreeStuffFront = Text(MainMenu.FreeButtonObject, "Free stuff front", 0f, 0f, "FREE");
		MainMenu.FreeStuffBack = Text(MainMenu.FreeButtonObject, "Free stuff back", 0f, 0f, "GEM");
		MainMenu.MysteryCards = Button(panel, "Mystery cards", 440f, 100f);
		MainMenu.Daily = Button(panel, "Daily", -405f, -820f);
		MainMenu.DailyObject = MainMenu.Daily.gameObject;
		MainMenu.Friends = Button(panel, "Friends", -135f, -820f);
		MainMenu.FriendsObject = MainMenu.Friends.gameObject;
		MainMenu.Characters = Button(panel, "Characters", 135f, -820f);
		MainMenu.CharactersObject = MainMenu.Characters.gameObject;
		MainMenu.Shop = Button(panel, "Shop", 405f, -820f);
		MainMenu.ShopObject = MainMenu.Shop.gameObject;
		MainMenu.Preloader = Child(panel, "Preloader", 0f, 0f);
		// The preloader sits at the panel's centre, so the bar and text land at y -300 and -200 on
		// screen.
		MainMenu.LoadingBar = Child(MainMenu.Preloader, "Loading bar", 0f, -300f).AddComponent<tk2dClippedSprite>();
		MainMenu.LoadingText = Text(MainMenu.Preloader, "Loading text", 0f, -200f, "Loading...").gameObject;
	}

	private void BuildMissions()
	{
		Missions = Screen("Missions").AddComponent<MenuMissions>();
		GameObject panel = Missions.Panel = Missions.transform.GetChild(0).gameObject;
		Menus.MissionsMenu = Missions;
		Missions.Back = Button(panel, "Back", -405f, -820f);
		Missions.BackObject = Missions.Back.gameObject;
		Missions.Missions = Button(panel, "Missions", -135f, -820f);
		Missions.MissionsObject = Missions.Missions.gameObject;
		Missions.DailyTask = Button(panel, "Daily Task", 135f, -820f);
		Missions.DailyTaskObject = Missions.DailyTask.gameObject;
		Missions.Achievements = Button(panel, "Achievements", 405f, -820f);
		Missions.AchievementsObject = Missions.Achievements.gameObject;
		GameObject board = Missions.PanelObject = Child(panel, "Missions board", 0f, 0f);
		Missions.CurrentLevel = Text(board, "Level", -300f, 800f, "");
		Missions.CurrentLevelBack = Text(Missions.CurrentLevel.gameObject, "Level shadow", 0f, 0f, "");
		Missions.NextLevel = Text(board, "Next level", 300f, 800f, "");
		Missions.NextLevelBack = Text(Missions.NextLevel.gameObject, "Next level shadow", 0f, 0f, "");
		Missions.LeftBadgeParent = Child(board, "Level badge", -300f, 700f);
		Missions.RightBadgeParent = Child(board, "Next level badge", 300f, 700f);
		Missions.CurrentMultiplier = Text(board, "Multiplier", -300f, 600f, "");
		Missions.NextMultiplier = Text(board, "Next multiplier", 300f, 600f, "");
		Missions.CurrentMultiplierStar = Text(board, "Multiplier star", -300f, 500f, "");
		Missions.CurrentMultiplierStarObject = Missions.CurrentMultiplierStar.gameObject;
		Missions.NextMultiplierStar = Text(board, "Next multiplier star", 300f, 500f, "");
		Missions.NextMultiplierStarObject = Missions.NextMultiplierStar.gameObject;
		Missions.ProgressToNext = Text(board, "Stars", 0f, 500f, "");
		Missions.XPBarFill = Child(board, "XP bar", -450f, 400f).AddComponent<tk2dSprite>();
		// An x scale of 0 gives the bar no width until MenuMissions changes it.
		Missions.XPBarFill.scale = new Vector3(0f, 1f, 2f);
		Missions.NextRankCoinAmount = Text(board, "Next rank coins", 300f, 400f, "");
		Missions.CoinAmount = Text(board, "Coins", -300f, 300f, "");
		// The coin and gem texts also carry a tk2dUIItem, so they are listed and tapped as buttons
		// named "Coins" and "Gems".
		Missions.Coins = Missions.CoinAmount.gameObject.AddComponent<tk2dUIItem>();
		Missions.GemAmount = Text(board, "Gems", 300f, 300f, "");
		Missions.Gems = Missions.GemAmount.gameObject.AddComponent<tk2dUIItem>();
		Missions.MissionTabs = new MissionTabObject[3];
		for (int i = 0; i < Missions.MissionTabs.Length; i++)
		{
			string letter = "ABC".Substring(i, 1);
			// Tabs step down 250 from y 100: Mission A at 100, B at -150, C at -400.
			MissionTabObject tab = Missions.MissionTabs[i] = Child(board, "Mission " + letter, 0f, 100f - 250f * i).AddComponent<MissionTabObject>();
			tab.Description = Text(tab.gameObject, "Mission " + letter + " text", -100f, 0f, "");
			tab.Progress = Text(tab.gameObject, "Mission " + letter + " progress", 200f, 0f, "");
			tab.SkipMissionButton = Button(tab.gameObject, "Skip " + letter, 400f, 0f);
		}
	}

	/// <summary>
	/// A screen whose code is not among the game's files: a plain IMenu with a title.
	/// </summary>
	private IMenu PlainScreen(string title)
	{
		// A plain IMenu only toggles its panel, and the back key on it pops back to the screen
		// below.
		IMenu screen = Screen(title).AddComponent<IMenu>();
		screen.Panel = screen.transform.GetChild(0).gameObject;
		Text(screen.Panel, title + " title", 0f, 800f, title);
		return screen;
	}

	/// <summary>
	/// A screen's object, and under it its panel, hidden until the screen shows.
	/// </summary>
	private GameObject Screen(string name)
	{
		GameObject screen = Root(name);
		// Panels start hidden, and only IMenu.Show turns one on, so screens stay off until
		// NMenuManager pushes them.
		Child(screen, name + " panel", 0f, 0f).SetActive(false);
		return screen;
	}

	private GameObject Root(string name)
	{
		GameObject root = new GameObject(name);
		// Names are not checked, so two roots may share a name. Tap then takes the first one found
		// on screen.
		Roots.Add(root);
		return root;
	}

	private static GameObject Child(GameObject parent, string name, float x, float y)
	{
		GameObject child = new GameObject(name);
		// The parent is set before the position, so x and y are local. A button at (0, -200) under
		// the dialog panel lands at (0, -200) because the panel is at the origin.
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0f);
		return child;
	}

	private static tk2dUIItem Button(GameObject parent, string name, float x, float y)
	{
		return Child(parent, name, x, y).AddComponent<tk2dUIItem>();
	}

	private static tk2dTextMesh Text(GameObject parent, string name, float x, float y, string text)
	{
		tk2dTextMesh mesh = Child(parent, name, x, y).AddComponent<tk2dTextMesh>();
		// Texts that start empty are filled later by the scripts that own them.
		mesh.text = text;
		return mesh;
	}
}
