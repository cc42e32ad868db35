using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the stack of open screens: the top one shows, and the back key goes to it.
/// </summary>
public class NMenuManager : MonoBehaviour
{
	public static NMenuManager Manager;

	public IMenu MainMenu;
	public IMenu MissionsMenu;
	public IMenu SettingsMenu;
	public IMenu FriendsMenu;
	public IMenu CharacterSelectMenu;
	public IMenu ShopMenu;
	public IMenu MonthlyPopup;
	public IMenu DaredevilPopup;
	public IMenu MysteryCardMenu;
	public IMenu DailyTaskMenu;

	/// <summary>
	/// The tab the shop opens on, and the screen it was opened from.
	/// </summary>
	[HideInInspector]
	public int ShopTab;
	[HideInInspector]
	public string ShopOpenedFrom;

	private List<IMenu> m_Menus = new List<IMenu>();
	private bool m_ShownMainMenu;

	public IMenu TopMenu
	{
		get { return m_Menus[m_Menus.Count - 1]; }
	}

	void Awake()
	{
		Manager = this;
	}

	void Update()
	{
		// Every menu's Start has run before the first Update, so the main menu can show now.
		if (!m_ShownMainMenu)
		{
			m_ShownMainMenu = true;
			PushMenu(MainMenu);
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			TopMenu.OnBackButtonPressed();
		}
	}

	public void PopMenu()
	{
		TopMenu.Hide();
		m_Menus.RemoveAt(m_Menus.Count - 1);
		TopMenu.Show();
	}

	public void DisplaySettingsMenu()
	{
		PushMenu(SettingsMenu);
	}

	public void DisplayMissionsMenu()
	{
		PushMenu(MissionsMenu);
	}

	public void DisplayFriendsMenu()
	{
		PushMenu(FriendsMenu);
	}

	public void DisplayCharacterSelect()
	{
		PushMenu(CharacterSelectMenu);
	}

	public void DisplayShopMenu(int tab, string from)
	{
		ShopTab = tab;
		ShopOpenedFrom = from;
		PushMenu(ShopMenu);
	}

	public void DisplayMonthlyPopup()
	{
		PushMenu(MonthlyPopup);
	}

	public void DisplayDaredevilPopup(bool fromGame)
	{
		PushMenu(DaredevilPopup);
	}

	public void DisplayMenuMysteryCard()
	{
		PushMenu(MysteryCardMenu);
	}

	public void DisplayDailyTaskMenu()
	{
		PushMenu(DailyTaskMenu);
	}

	public void PlayGame()
	{
		GameData.GameState = GameState.Playing;
	}

	/// <summary>
	/// Takes the coins and saves them when there are enough; otherwise nothing changes.
	/// </summary>
	public SpendingResult CanSpendAmountAndPurchase(int amount)
	{
		if (GameData.CoinsToSpend < amount)
		{
			return SpendingResult.NOT_ENOUGH;
		}
		GameData.CoinsToSpend -= amount;
		PlayerData.SaveAll();
		return SpendingResult.SUCCESS;
	}

	private void PushMenu(IMenu menu)
	{
		if (m_Menus.Count > 0)
		{
			TopMenu.Hide();
		}
		m_Menus.Add(menu);
		menu.Show();
	}
}
