using UnityEngine;

/// <summary>
/// A screen of the menus, shown and hidden with its panel. A screen with no code of its own is a plain IMenu,
/// and the back key on it returns to the screen below.
/// </summary>
public class IMenu : MonoBehaviour
{
	public GameObject Panel;

	public virtual void Show()
	{
		Panel.SetActive(true);
	}

	public virtual void Hide()
	{
		Panel.SetActive(false);
	}

	public virtual void StartCameraTransition()
	{
	}

	public virtual void OnBackButtonPressed()
	{
		NMenuManager.Manager.PopMenu();
	}

	public bool IsPanelShowing()
	{
		return Panel.activeSelf;
	}
}
